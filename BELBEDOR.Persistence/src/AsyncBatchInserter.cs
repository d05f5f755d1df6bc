using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BELBEDOR.Persistence
{
    /// <summary>
    /// Buffers added items and awaits the flush target for every full batch. Flush must be
    /// awaited at the end, or the last partial batch is never sent.
    /// </summary>
    public class AsyncBatchInserter<T>
    {
        private readonly object _lock = new object();
        private readonly int _size;
        private readonly Func<List<T>, Task> _flush;
        private List<T> _batch = new List<T>();

        public AsyncBatchInserter(int size, Func<List<T>, Task> flush)
        {
            _size = size;
            _flush = flush ?? throw new ArgumentNullException(nameof(flush));
        }

        public async Task Add(T item)
        {
            List<T> full = null;
            lock (_lock)
            {
                _batch.Add(item);
                if (_batch.Count >= _size)
                {
                    full = TakeBatch();
                }
            }

            if (full != null)
            {
                await _flush(full);
            }
        }

        /// <summary>
        /// An empty buffer does not call the target.
        /// </summary>
        public async Task Flush()
        {
            List<T> batch;
            lock (_lock)
            {
                batch = TakeBatch();
            }

            if (batch.Count != 0)
            {
                await _flush(batch);
            }
        }

        private List<T> TakeBatch()
        {
            var batch = _batch;
            _batch = new List<T>();
            return batch;
        }
    }
}
