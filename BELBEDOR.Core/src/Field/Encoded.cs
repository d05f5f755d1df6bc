using Newtonsoft.Json;

namespace BELBEDOR.Core.Field
{
	/// <summary>
	/// Represents encoded content: its media type, character set and the encoded value.
	/// </summary>
	internal record Encoded
	{
		/// <summary>
		/// Gets the media type of the content.
		/// </summary>
		[JsonProperty("mediaType")]
		public string MediaType { get; init; } = "";

		/// <summary>
		/// Gets the character set of the decoded text.
		/// </summary>
		[JsonProperty("charset")]
		public string Charset { get; init; } = "";

		/// <summary>
		/// Gets the encoding type of the value.
		/// </summary>
		[JsonProperty("encoding")]
		public string Encoding { get; init; } = "base64";

		/// <summary>
		/// Gets the encoded value.
		/// </summary>
		[JsonProperty("value")]
		public string Value { get; init; } = "";
	}
}
