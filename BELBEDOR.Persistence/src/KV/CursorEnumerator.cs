using System;
using System.Collections.Generic;

namespace BELBEDOR.Persistence.KV
{
    /// <summary>
    /// Adapts cursors to enumerators; a cursor is disposed once its entries are used up or the
    /// enumerator is disposed.
    /// </summary>
    public static class CursorEnumerator
    {
        public static IEnumerator<KeyValue> Enumerate(ICursor cursor)
        {
            using (cursor)
            {
                KeyValue next;
                while ((next = cursor.Next()) != null)
                {
                    yield return next;
                }
            }
        }

        /// <summary>
        /// Each enumeration opens a fresh cursor from the factory, so the result can be walked
        /// more than once.
        /// </summary>
        public static IEnumerable<T> Enumerate<T>(Func<ICursor> cursorFactory, Func<KeyValue, T> mapper)
        {
            var elements = Enumerate(cursorFactory());
            using (elements)
            {
                while (elements.MoveNext())
                {
                    yield return mapper(elements.Current);
                }
            }
        }
    }
}
