using System;
using Newtonsoft.Json;

namespace BELBEDOR.Core.Field
{
	/// <summary>
	/// Represents an encoded matrix.
	/// </summary>
	internal record EncodedMatrix<T>
	{
		/// <summary>
		/// Gets the data of the matrix.
		/// </summary>
		[JsonProperty("value")]
		public T[][] Value { get; init; } = Array.Empty<T[]>();

		/// <summary>
		/// Gets the length of the M dimension.
		/// </summary>
		[JsonProperty("m")]
		public int M => this.Value.Length;

		/// <summary>
		/// Gets the length of the N dimension.
		/// </summary>
		[JsonProperty("n")]
		public int N
		{
			get
			{
				// An empty matrix has no first row to measure, so N reports zero.
				if (M <= 0)
					return 0;

				// Only the first row is measured; other rows of the jagged array may differ in
				// length.
				return this.Value[0].Length;
			}
		}
	}
}
