using System;
using System.Collections.Generic;
using BELBEDOR.Persistence.KV.Constant;

namespace BELBEDOR.Persistence
{
    /// <summary>
    /// Buffers added items and hands them to the flush target in batches of the given size. Flush
    /// must be called at the end, or the last partial batch is never written.
    /// </summary>
    public class BatchInserter<T>
    {
        private readonly Action<List<T>> _flush;
        private readonly int _size;
        private List<T> _batch = new List<T>();

        public BatchInserter(Action<List<T>> flush, int size = Defaults.BatchSize)
        {
            _flush = flush ?? throw new ArgumentNullException(nameof(flush));
            _size = size;
        }

        public void Add(T item)
        {
            _batch.Add(item);
            if (_batch.Count >= _size)
            {
                Flush();
            }
        }

        /// <summary>
        /// An empty buffer does not call the target.
        /// </summary>
        public void Flush()
        {
            if (_batch.Count == 0)
            {
                return;
            }

            // The target keeps the list it receives; the inserter starts a new one.
            var batch = _batch;
            _batch = new List<T>();
            _flush(batch);
        }

        /// <summary>
        /// Adds every remaining item and flushes.
        /// </summary>
        public void InsertAll(IEnumerator<T> items)
        {
            while (items.MoveNext())
            {
                Add(items.Current);
            }

            Flush();
        }

        public void InsertAll(IEnumerable<T> items)
        {
            using (var enumerator = items.GetEnumerator())
            {
                InsertAll(enumerator);
            }
        }
    }
}
