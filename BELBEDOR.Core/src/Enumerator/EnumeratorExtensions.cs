/*
 * Lazy Filter and Map wrappers over an enumerator: the source is advanced only as the result is
 * read, each result is single-pass, and these methods never reset or dispose the source.
 */
using System;
using System.Collections.Generic;

namespace BELBEDOR.Core.Enumerator
{
    public static class EnumeratorExtensions
    {
        public static IEnumerator<T> Filter<T>(this IEnumerator<T> enumerator, Func<T, bool> filter) 
        {
            while (enumerator.MoveNext()) 
            {
                if (filter(enumerator.Current))
                {
                    yield return enumerator.Current;
                }
            }
        }

        public static IEnumerator<U> Map<T, U>(this IEnumerator<T> enumerator, Func<T, U> mapper) 
        {
            while (enumerator.MoveNext()) 
            {
                yield return mapper(enumerator.Current);
            }
        }
    }
}
