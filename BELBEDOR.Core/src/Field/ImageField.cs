namespace BELBEDOR.Core.Field
{
    using System.Collections.Immutable;
    using System.Linq;
    using Exceptions;

    /// <summary>
    /// Stores an image as JSON with its media type and its bytes in Base64.
    /// </summary>
    internal class ImageField : CustomField<Image, EncodedImage>
    {
        protected override string type => "image";

        /// <summary>
        /// Only base64 is supported, matched ignoring case; any other encoding throws
        /// InvalidEncodingException.
        /// </summary>
        public override Image Deserialize(EncodedImage value)
        {
            if (!"base64".Equals(value.Encoding?.ToLower()))
            {
                throw new InvalidEncodingException(value.Encoding);
            }

            return new Image
            {
                MediaType = value.MediaType,
                Value = ImmutableArray.Create(Base64.Decode(value.Value))
            };
        }

        public override EncodedImage Serialize(Image value)
        {
            return new EncodedImage
            {
                MediaType = value.MediaType,
                Value = value.Value.IsDefaultOrEmpty ? "" : Base64.Encode(value.Value.ToArray())
            };
        }
    }
}
