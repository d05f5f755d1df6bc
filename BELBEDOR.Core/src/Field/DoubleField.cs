namespace BELBEDOR.Core.Field
{
    using System.Globalization;
    using Dto;

    /// <summary>
    /// Stores a double as invariant-culture round-trip text under the float format.
    /// </summary>
    public class DoubleField : NativeField<double>
    {
        protected override ValueFormat Format => ValueFormat.Float;

        internal override double FromString(string value)
        {
            return double.Parse(value, CultureInfo.InvariantCulture);
        }

        internal override string AsString(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
