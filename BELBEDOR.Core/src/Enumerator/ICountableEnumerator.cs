using System;
using System.Collections;
using System.Collections.Generic;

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

	/// <summary>
	/// Typed form of ICountableEnumerator.
	/// </summary>
	[Obsolete("Use IEnumerator, no more need for ICountableEnumerator")]
	public interface ICountableEnumerator<out T> : ICountableEnumerator, IEnumerator<T>
	{
	}
}
