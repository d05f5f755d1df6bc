/*
 * Stores URIs as a JSON Encoded record that holds the media type "text/uri", the UTF-8 charset and
 * the URI text's UTF-8 bytes in Base64. Reading accepts only values in this field's format whose
 * type is "URL" in any letter case, and other values give the field's null value.
 */
namespace BELBEDOR.Core.Field
{
    using System;
    using System.Text;
    using Dto;

    public class UrlField : Base64EncodedField<Uri>
    {
        public override string Type => "URL";

        public override Uri FromValue(Value value)
        {
            if (value.Format.Equals(Format) && value.Type.Equals(Type, StringComparison.OrdinalIgnoreCase))
            {
                return FromNullableString(value.Plain);
            }

            return CreateNull();
        }

        internal override Uri FromString(string value)
        {
            var encoded = _backingField.FromString(value);
            // A JSON null record reads as null, and decoded text that is not a valid absolute URI
            // makes the Uri constructor throw.
            return encoded != null ? new Uri(Decode(encoded, Encoding.UTF8)) : null;
        }

        internal override string AsString(Uri value)
        {
            return _backingField.AsString(new Encoded
            {
                MediaType = "text/uri",
                Charset = Encoding.UTF8.WebName,
                Value = Base64.Encode(Encoding.UTF8.GetBytes(value.ToString())),
            });
        }
    }
}
