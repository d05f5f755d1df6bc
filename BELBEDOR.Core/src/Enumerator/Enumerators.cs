/*
 * Builds lazy enumerators that concatenate sources in order, cast or box elements, or yield
 * nothing. As iterators, they touch no source until the first MoveNext, and each result is
 * single-pass.
 */
using System.Collections;
using System.Collections.Generic;

namespace BELBEDOR.Core.Enumerator
{
    public static class Enumerators
    {
        public static IEnumerator<T> Concat<T>(params IEnumerator<T>[] inputs)
        {
            return Concat(new List<IEnumerator<T>>(inputs));
        }

        /// <summary>
        /// Drains each source fully before moving to the next. A source that was already partly
        /// read contributes only its remaining elements, and no source is disposed.
        /// </summary>
        public static IEnumerator<T> Concat<T>(IEnumerable<IEnumerator<T>> inputs)
        {
            foreach (IEnumerator<T> source in inputs)
            {
                while (source.MoveNext())
                {
                    yield return source.Current;
                }
            }
        }

        public static IEnumerator Concat(IEnumerable<IEnumerator> inputs)
        {
            foreach (IEnumerator source in inputs)
            {
                while (source.MoveNext())
                {
                    yield return source.Current;
                }
            }
        }

        public static IEnumerator<T> CastTo<T>(this IEnumerator source)
        { 
            while (source.MoveNext()) 
            {
                // A wrong element type throws InvalidCastException here, when that element is
                // reached, not when CastTo is called.
                yield return (T) source.Current;
            }
        }

        public static IEnumerator<object> CastToObject<T>(IEnumerable<T> source)
        {
            foreach (T s in source) 
            {
                yield return s;
            }
        }

        public static IEnumerator<object> Empty()
        {
            yield break;
        }

        public static IEnumerator<T> Empty<T>()
        {
            yield break;
        }
    }
}
