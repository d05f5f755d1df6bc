namespace BELBEDOR.Core.Field
{
    using System.Text;

    /// <summary>
    /// The HTML text is stored as UTF-8 bytes in Base64 inside an Encoded record with media type
    /// "text/html".
    /// </summary>
    public class HtmlField : Base64EncodedField<Html>
    {
        public override string Type => "html";

        internal override Html FromString(string value)
        {
            var encoded = _backingField.FromString(value);
            // A JSON null record reads as null.
            return encoded != null ? new Html { Value = Decode(encoded, Encoding.UTF8) } : null;
        }

        internal override string AsString(Html value)
        {
            return _backingField.AsString(new Encoded
            {
                MediaType = "text/html",
                Charset = Encoding.UTF8.WebName,
                Value = Base64.Encode(Encoding.UTF8.GetBytes(value.Value)),
            });
        }
    }
}
