/*
 * Converts int field values to and from text in the Integer format, and as a native field it can
 * also produce a list field.
 */
namespace BELBEDOR.Core.Field
{
    using System.Globalization;
    using Dto;

    public class IntegerField : NativeField<int>
    {
        protected override ValueFormat Format => ValueFormat.Integer;

        internal override int FromString(string value)
        {
            // int.Parse throws on text that is not a whole number or lies outside the int range.
            return int.Parse(value);
        }

        internal override string AsString(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
