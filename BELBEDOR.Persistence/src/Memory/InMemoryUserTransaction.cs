using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using BELBEDOR.Persistence.KV;

namespace BELBEDOR.Persistence.Memory
{
    using Buckets = ImmutableDictionary<string, ImmutableSortedDictionary<byte[], byte[]>>;

    /// <summary>
    /// Applies its changes to its own snapshot at once and records them for Commit; disposing it
    /// without Commit discards them.
    /// </summary>
    internal class InMemoryUserTransaction : IUserTransaction<Transaction>
    {
        private readonly InMemoryStore _store;
        private readonly List<Func<Buckets, Buckets>> _changes = new List<Func<Buckets, Buckets>>();
        private Buckets _state;

        internal InMemoryUserTransaction(InMemoryStore store)
        {
            _store = store;
            _state = store.Snapshot;
        }

        /// <summary>
        /// A missing bucket is created inside this transaction, so a rollback undoes it.
        /// </summary>
        public Transaction Bucket(string name)
        {
            Change(buckets => buckets.ContainsKey(name) ? buckets : buckets.Add(name, InMemoryStore.EmptyBucket));
            return new InMemoryTransaction(name, this);
        }

        public void Commit()
        {
            _store.Apply(_changes);
            _changes.Clear();
        }

        public void Rollback()
        {
            _changes.Clear();
            _state = _store.Snapshot;
        }

        public void Dispose()
        {
            _changes.Clear();
        }

        internal ImmutableSortedDictionary<byte[], byte[]> Entries(string bucket)
        {
            return _state.TryGetValue(bucket, out var entries) ? entries : InMemoryStore.EmptyBucket;
        }

        internal void Change(string bucket, Func<ImmutableSortedDictionary<byte[], byte[]>, ImmutableSortedDictionary<byte[], byte[]>> change)
        {
            Change(buckets => buckets.SetItem(bucket,
                change(buckets.TryGetValue(bucket, out var entries) ? entries : InMemoryStore.EmptyBucket)));
        }

        private void Change(Func<Buckets, Buckets> change)
        {
            _state = change(_state);
            _changes.Add(change);
        }
    }

    /// <summary>
    /// Hands out read-only views and never commits.
    /// </summary>
    internal class InMemoryUserTransactionReadonly : IUserTransaction<TransactionReadonly>
    {
        private readonly InMemoryUserTransaction _trx;

        internal InMemoryUserTransactionReadonly(InMemoryUserTransaction trx)
        {
            _trx = trx;
        }

        public TransactionReadonly Bucket(string name)
        {
            return _trx.Bucket(name).AsReadonly();
        }

        public void Commit()
        {
        }

        public void Rollback()
        {
        }

        public void Dispose()
        {
            _trx.Dispose();
        }
    }
}
