/*
 * Joins several countable enumerators into one that yields all of the first one's elements, then
 * the next one's, in the given order. Size is summed once at construction, so sizes 2 and 3 give
 * 5, and it does not change while elements are read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BELBEDOR.Core.Enumerator
{
    [Obsolete("Use IEnumerator, no more need for ICountableEnumerator")]
    public class ConcatenatingCountableEnumerator : ICountableEnumerator 
    {
        private readonly IEnumerator _delegate;
        public long Size { get; }

        public ConcatenatingCountableEnumerator(params ICountableEnumerator[] delegates)
            : this(new List<ICountableEnumerator>(delegates))
        {

        }

        public ConcatenatingCountableEnumerator(IReadOnlyCollection<ICountableEnumerator> delegates)
        {
            _delegate = Enumerators.Concat(delegates);
            Size = delegates.Sum(e => e.Size);
        }

        public object Current => _delegate.Current;

        public bool MoveNext()
        {
            return _delegate.MoveNext();
        }

        public void Reset()
        {
            throw new NotSupportedException();
        }
    }
}
