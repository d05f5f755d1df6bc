/*
 * Turns a stored Value into a typed field and decodes base64 payloads into text. FromValue accepts
 * only JSON values whose type name matches Type regardless of case, and yields CreateNull for
 * anything else. Decode accepts the encoding label in any case, so "BASE64" passes, and throws
 * InvalidEncodingException for any other label.
 */
using System;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Exceptions;

namespace BELBEDOR.Core.Field
{
    public abstract class Base64EncodedField<T> : Field<T>
    {
        /// <summary>
        /// One JsonField&lt;Encoded&gt; instance is shared by every closed generic type of this
        /// class.
        /// </summary>
        internal static readonly JsonField<Encoded> _backingField = new JsonField<Encoded>();

        protected override ValueFormat Format => ValueFormat.Json;

        public override T FromValue(Value value)
        {
            if (!value.Format.Equals(Format) || !value.Type.Equals(Type, StringComparison.OrdinalIgnoreCase))
            {
                return CreateNull();
            }

            return FromNullableString(value.Plain);
        }

        internal static string Decode(Encoded encoded, System.Text.Encoding encoding)
        {
            if (encoded.Encoding.ToLower().Equals("base64"))
            {
                return encoding.GetString(Base64.Decode(encoded.Value));
            }
            throw new InvalidEncodingException(encoded.Encoding);
        }
    }

}
