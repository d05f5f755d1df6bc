using System.Collections.Generic;
using System.Linq;
using BELBEDOR.Persistence.KV;

namespace BELBEDOR.Persistence.Memory
{
    /// <summary>
    /// One bucket of an in-memory transaction. Keys and values are copied in and out, so callers
    /// never share arrays with the store.
    /// </summary>
    internal class InMemoryTransaction : Transaction
    {
        private readonly string _name;
        private readonly InMemoryUserTransaction _trx;

        internal InMemoryTransaction(string name, InMemoryUserTransaction trx)
        {
            _name = name;
            _trx = trx;
        }

        public override string Name => _name;

        public override Transaction Bucket(string name)
        {
            return _trx.Bucket(name);
        }

        public override byte[] Get(byte[] key)
        {
            return _trx.Entries(_name).TryGetValue(key, out var value) ? Copy(value) : null;
        }

        public override bool Contains(byte[] key)
        {
            return _trx.Entries(_name).ContainsKey(key);
        }

        public override void Put(byte[] key, byte[] value)
        {
            var keyCopy = Copy(key);
            var valueCopy = Copy(value);
            _trx.Change(_name, entries => entries.SetItem(keyCopy, valueCopy));
        }

        public override void Delete(byte[] key)
        {
            var keyCopy = Copy(key);
            _trx.Change(_name, entries => entries.Remove(keyCopy));
        }

        public override void Truncate()
        {
            _trx.Change(_name, entries => entries.Clear());
        }

        public override long Count()
        {
            return _trx.Entries(_name).Count;
        }

        /// <summary>
        /// Walks the bucket as it is now; later writes do not reach an open cursor. In reversed
        /// order the start key is the upper bound.
        /// </summary>
        public override ICursor Find(Query query)
        {
            var comparer = ByteArrayComparer.Instance;
            var direction = query.Reversed ? -1 : 1;
            IEnumerable<KeyValuePair<byte[], byte[]>> entries = _trx.Entries(_name);
            if (query.Reversed)
            {
                entries = entries.Reverse();
            }

            var range = entries.Where(entry =>
                (query.StartKey == null || direction * comparer.Compare(entry.Key, query.StartKey) >= (query.StartKeyInclusive ? 0 : 1)) &&
                (query.EndKey == null || direction * comparer.Compare(entry.Key, query.EndKey) <= (query.EndKeyInclusive ? 0 : -1)));
            return new FilteredCursor(new InMemoryCursor(range.GetEnumerator()), query.Predicates);
        }

        private static byte[] Copy(byte[] bytes)
        {
            return (byte[]) bytes.Clone();
        }

        private class InMemoryCursor : ICursor
        {
            private readonly IEnumerator<KeyValuePair<byte[], byte[]>> _entries;

            internal InMemoryCursor(IEnumerator<KeyValuePair<byte[], byte[]>> entries)
            {
                _entries = entries;
            }

            public KeyValue Next()
            {
                return _entries.MoveNext() ? new KeyValue(Copy(_entries.Current.Key), Copy(_entries.Current.Value)) : null;
            }

            public void Dispose()
            {
                _entries.Dispose();
            }
        }
    }
}
