/*
 * Passes strings through unchanged in the String format, and the field's null value is an empty
 * string rather than null.
 */
namespace BELBEDOR.Core.Field
{
    using Dto;

    public class StringField : NativeField<string>
    {
        protected override ValueFormat Format => ValueFormat.String;

        internal override string FromString(string value)
        {
            return value;
        }

        protected override string CreateNull()
        {
            return "";
        }
    }
}
