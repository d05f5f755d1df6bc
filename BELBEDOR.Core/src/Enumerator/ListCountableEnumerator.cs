/*
 * Countable enumerators over a collection, with Size fixed at the collection's Count when
 * constructed. The non-generic class forwards Current, MoveNext and Reset to the collection's own
 * enumerator. The generic subclass also walks the typed collection alongside an object copy held
 * by the base.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BELBEDOR.Core.Enumerator
{
    [Obsolete("Use IEnumerator, no more need for ICountableEnumerator")]
    public class ListCountableEnumerator : ICountableEnumerator
    {
        private readonly IEnumerator _delegate;
        private readonly long         _size;

        public ListCountableEnumerator(ICollection delegated)
        {
            _delegate = delegated.GetEnumerator();
            _size = delegated.Count;
        }

        public long Size => _size;

        public object Current => _delegate.Current;

        public bool MoveNext()
        {
            return _delegate.MoveNext();
        }

        public void Reset()
        {
            _delegate.Reset();
        }
    }

    [Obsolete("Use IEnumerator, no more need for ICountableEnumerator")]
    public class ListCountableEnumerator<T> : ListCountableEnumerator, ICountableEnumerator<T>
    {
        private readonly IEnumerator<T> _delegate;

        public ListCountableEnumerator(ICollection<T> delegated) : base(delegated.Cast<object>().ToList()) 
        {
            _delegate = delegated.GetEnumerator();
        }

        public void Dispose()
        {
        }

        public new T Current => _delegate.Current;

        /// <summary>
        /// Advances the base copy and the typed enumerator together, so both Current values refer
        /// to the same element. Because this hides the base method, a call made through the base
        /// type moves only the copy.
        /// </summary>
        public new bool MoveNext()
        {
            base.MoveNext();
            return _delegate.MoveNext();
        }
    }
}
