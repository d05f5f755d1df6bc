using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using BELBEDOR.Persistence.KV;

namespace BELBEDOR.Persistence.Memory
{
    using Buckets = ImmutableDictionary<string, ImmutableSortedDictionary<byte[], byte[]>>;

    /// <summary>
    /// Keeps all buckets in memory. Every transaction works on the snapshot taken when it began;
    /// Commit replays its changes on the current state, so the last writer of a key wins.
    /// Nothing survives the instance.
    /// </summary>
    public class InMemoryStore : Store
    {
        internal static readonly Buckets NoBuckets = ImmutableDictionary.Create<string, ImmutableSortedDictionary<byte[], byte[]>>(StringComparer.Ordinal);
        internal static readonly ImmutableSortedDictionary<byte[], byte[]> EmptyBucket = ImmutableSortedDictionary.Create<byte[], byte[]>(ByteArrayComparer.Instance);

        private readonly object _lock = new object();
        private volatile Buckets _buckets = NoBuckets;

        public InMemoryStore()
        {
        }

        internal Buckets Snapshot => _buckets;

        public override IUserTransaction<Transaction> CreateTransaction()
        {
            return new InMemoryUserTransaction(this);
        }

        public override IUserTransaction<TransactionReadonly> CreateReadonlyTransaction()
        {
            return new InMemoryUserTransactionReadonly(new InMemoryUserTransaction(this));
        }

        public override bool BucketExists(BucketName bucketName)
        {
            return _buckets.ContainsKey(bucketName.Name);
        }

        public override IEnumerable<string> FindAllBucketsByPrefix(string prefix)
        {
            return _buckets.Keys
                .Where(name => name.StartsWith(prefix, StringComparison.Ordinal))
                .OrderBy(name => name, StringComparer.Ordinal)
                .ToList();
        }

        public override void DropBucket(BucketName bucketName)
        {
            Apply(new Func<Buckets, Buckets>[] { buckets => buckets.Remove(bucketName.Name) });
        }

        public override void Truncate()
        {
            Apply(new Func<Buckets, Buckets>[] { _ => NoBuckets });
        }

        public override void CreateBucket(BucketName name)
        {
            lock (_lock)
            {
                if (_buckets.ContainsKey(name.Name))
                {
                    throw new BucketAlreadyExistsException(name.Name);
                }

                _buckets = _buckets.Add(name.Name, EmptyBucket);
            }
        }

        protected override void RenameSingle(string source, string destination)
        {
            Apply(new Func<Buckets, Buckets>[]
            {
                buckets => buckets.TryGetValue(source, out var entries)
                    ? buckets.Remove(source).SetItem(destination, entries)
                    : buckets
            });
        }

        internal void Apply(IEnumerable<Func<Buckets, Buckets>> changes)
        {
            lock (_lock)
            {
                var buckets = _buckets;
                foreach (var change in changes)
                {
                    buckets = change(buckets);
                }

                _buckets = buckets;
            }
        }
    }
}
