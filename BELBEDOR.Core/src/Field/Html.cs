namespace BELBEDOR.Core.Field
{
	/// <summary>
	/// Represents an HTML document or fragment.
	/// </summary>
	public record Html
	{
		/// <summary>
		/// Gets the HTML text.
		/// </summary>
		public string Value { get; init; } = "";
	}
}
