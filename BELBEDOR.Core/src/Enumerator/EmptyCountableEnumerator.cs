/*
 * Countable enumerators over nothing: Size is 0 and MoveNext always returns false. Reset and the
 * generic Dispose do nothing. Reading Current, whether untyped or through the generic typed
 * property, always throws InvalidOperationException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BELBEDOR.Core.Enumerator
{
    [Obsolete("Use IEnumerator, no more need for ICountableEnumerator")]
    public class EmptyCountableEnumerator : ICountableEnumerator 
    {
        public long Size => 0;
        object IEnumerator.Current => throw new InvalidOperationException();

        public bool MoveNext()
        {
            return false;
        }

        public void Reset() {
        }
    }

    [Obsolete("Use IEnumerator, no more need for ICountableEnumerator")]
    public class EmptyCountableEnumerator<T> : EmptyCountableEnumerator, ICountableEnumerator<T>
    {
        public void Dispose()
        {
        }
        public T Current => throw new InvalidOperationException();
    }
}
