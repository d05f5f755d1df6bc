namespace BELBEDOR.Core.Field
{
    using Dto;

    /// <summary>
    /// Stores raw bytes as Base64 text under the base64 format.
    /// </summary>
    public class Base64Field : Field<byte[]>
    {
        protected override ValueFormat Format => ValueFormat.Base64;

        internal override byte[] FromString(string value)
        {
            return Base64.Decode(value);
        }

        internal override string AsString(byte[] value)
        {
            return Base64.Encode(value);
        }
    }
}
