/*
 * Converts long field values to and from text in the Integer format, and as a native field it can
 * also produce a list field.
 */
namespace BELBEDOR.Core.Field
{
    using System.Globalization;
    using Dto;

    public class LongField : NativeField<long>
    {
        protected override ValueFormat Format => ValueFormat.Integer;

        internal override long FromString(string value)
        {
            // long.Parse throws on text that is not a whole number or lies outside the long range.
            return long.Parse(value);
        }

        internal override string AsString(long value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
