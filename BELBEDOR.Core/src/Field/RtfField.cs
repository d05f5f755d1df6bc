/*
 * Stores RTF text as a JSON Encoded record that holds the media type "rtf", the UTF-8 charset and
 * the text's UTF-8 bytes in Base64. It uses the base class's backing field and its Decode helper.
 */
namespace BELBEDOR.Core.Field
{
    using System.Text;
    using Dto;

    public class RtfField : Base64EncodedField<string>
    {
        public override string Type => "rtf";

        internal override string FromString(string value)
        {
            var encoded = _backingField.FromString(value);
            // A JSON null record reads as null instead of being decoded.
            return encoded != null ? Decode(encoded, Encoding.UTF8) : null;
        }

        internal override string AsString(string value)
        {
            return _backingField.AsString(new Encoded
            {
                MediaType = "rtf",
                Charset = Encoding.UTF8.WebName,
                Value = Base64.Encode(Encoding.UTF8.GetBytes(value)),
            });
        }
    }
}
