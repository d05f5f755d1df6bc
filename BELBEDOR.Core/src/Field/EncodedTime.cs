using Newtonsoft.Json;

namespace BELBEDOR.Core.Field
{
	/// <summary>
	/// Represents a time of day.
	/// </summary>
	internal record EncodedTime
	{
		/// <summary>
		/// Gets the number of hours in the range [0, 23].
		/// </summary>
		[JsonProperty("hh")]
		public int HH { get; init; }

		/// <summary>
		/// Gets the number of minutes in the range [0, 59].
		/// </summary>
		[JsonProperty("mm")]
		public int MM { get; init; }

		/// <summary>
		/// Gets the number of seconds in the range [0, 59].
		/// </summary>
		[JsonProperty("ss")]
		public int SS { get; init; }

		/// <summary>
		/// Gets the number of milliseconds including decimal fraction.
		/// </summary>
		[JsonProperty("sss")]
		public double SSS { get; init; }
	}
}
