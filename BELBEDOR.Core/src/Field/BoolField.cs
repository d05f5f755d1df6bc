namespace BELBEDOR.Core.Field
{
    using Dto;

    /// <summary>
    /// Stores a bool as "true" or "false"; reading ignores letter case.
    /// </summary>
    public class BoolField : NativeField<bool>
    {
        protected override ValueFormat Format => ValueFormat.Boolean;

        internal override bool FromString(string value)
        {
            return bool.Parse(value);
        }

        internal override string AsString(bool value)
        {
            return value ? "true" : "false";
        }
    }
}
