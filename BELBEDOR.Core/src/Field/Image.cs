using Newtonsoft.Json;

namespace BELBEDOR.Core.Field
{
	#region using directives
	using System.Collections.Immutable;
	#endregion

	/// <summary>
	/// Represents an image with its media type and a byte array holding its data.
	/// </summary>
	public record Image
	{
		/// <summary>
		/// Gets the media type of the image.
		/// </summary>
		public string MediaType { get; init; } = "";

		/// <summary>
		/// Gets the data of the image.
		/// </summary>
		public ImmutableArray<byte> Value { get; init; }
	}

	/// <summary>
	/// Represents an encoded image.
	/// </summary>
	internal record EncodedImage
	{
		/// <summary>
		/// Gets the media type of the image.
		/// </summary>
		[JsonProperty("mediaType")]
		public string MediaType { get; init; } = "";

		/// <summary>
		/// Gets the image encoding type.
		/// </summary>
		[JsonProperty("encoding")]
		public string Encoding { get; init; } = "base64";

		/// <summary>
		/// Gets the value as a base64 string.
		/// </summary>
		[JsonProperty("value")]
		public string Value { get; init; } = "";
	}
}
