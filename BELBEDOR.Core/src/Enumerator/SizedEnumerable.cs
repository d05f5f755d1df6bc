namespace BELBEDOR.Core.Enumerator;

using System.Collections;
using System.Collections.Generic;

/// <summary>
/// SizedEnumerable is the facilitate enumerable structure for use case where the size of the collection
/// you want to enumerate is known in advance but you don't want to bring whole collection in memory.
/// </summary>
/// <typeparam name="T">the type contained in the enumerable</typeparam>
public record SizedEnumerable<T>(IEnumerable<T> Enumerable, long Size) : IEnumerable<T>
{
    /// <summary>
    /// Returns the enumerator for the wrapped enumerable
    /// </summary>
    /// <returns>the enumerator of the wrapped enumerable</returns>
    public IEnumerator<T> GetEnumerator()
    {
        // Each call starts a fresh pass over the wrapped sequence, so it is read again every time.
        // Size is kept as given and is never checked against what a pass yields.
        return Enumerable.GetEnumerator();
    }

    /// <summary>
    /// Returns the enumerator for the wrapped enumerable
    /// </summary>
    /// <returns>the enumerator of the wrapped enumerable</returns>
    IEnumerator IEnumerable.GetEnumerator()
    {
        // The non-generic path hands back the same kind of fresh pass.
        return Enumerable.GetEnumerator();
    }
}
