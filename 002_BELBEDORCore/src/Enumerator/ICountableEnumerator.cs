using System;
using System.Collections;

namespace BELBEDOR.Core.Enumerator
{
	/// <summary>
	/// !!! deprecarted: use IEnumeration without size
	/// 
	/// Интерфейс с Enumerator'ом, который имеет представление о размере
	/// </summary>
	[Obsolete("Use IEnumerator, no more need for ICountableEnumerator")]
	public interface ICountableEnumerator : IEnumerator
	{
		/// <summary>
		/// Размер
		/// </summary>
		long Size { get; }
	}
}
