namespace BELBEDOR.Core.Field
{
    using System.Globalization;
    using Dto;

    /// <summary>
    /// Stores a float as invariant-culture round-trip text under the float format.
    /// </summary>
    public class FloatField : NativeField<float>
    {
        protected override ValueFormat Format => ValueFormat.Float;

        internal override float FromString(string value)
        {
            return float.Parse(value, CultureInfo.InvariantCulture);
        }

        internal override string AsString(float value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
