/*
 * Maintains secondary indexes for items described by a Storer, with one bucket per index named
 * under the item bucket. Each index bucket maps an index value to a MessagePack list of item keys.
 * AddIndexes and DeleteIndexes rewrite that list when an item is written or removed, and FindKeys
 * and HasKeys read it back. Plain, unique and multi indexes share this layout and differ only in
 * how many values an item yields and whether a second key may join a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELBEDOR.Persistence.KV;
using MsgPack;
using MsgPack.Serialization;

namespace BELBEDOR.Persistence.Item
{
    /// <summary>
    /// Maps an item to one index value, or to null to leave the item out of that index.
    /// </summary>
    public delegate byte[] Index<in T>(string indexName, T value);

    /// <summary>
    /// Maps an item to any number of index values, each of which gets the item's key; null leaves
    /// the item out.
    /// </summary>
    public delegate IEnumerable<byte[]> MultiIndex<in T>(string indexName, T value);

    public class Indexer<T>
    {
        private readonly Storer<T> _storer;
        private readonly ISet<string> _allIndexes;
        private readonly string _bucketName;

        /// <summary>
        /// Each MsgPacker owns a reusable stream, so one is borrowed from the pool for a single
        /// packing call.
        /// </summary>
        private readonly ObjectPool<MsgPacker> _packers = new ObjectPool<MsgPacker>(() => new MsgPacker());

        public Indexer(Storer<T> storer, string bucketName)
        {
            _storer = storer ?? throw new ArgumentException(null, "storer");
            _bucketName = bucketName ?? throw new ArgumentException(null, "bucketName");
            // Names of all three index kinds, read once here; lookups, truncation, dropping and
            // bucket setup all work from this set.
            _allIndexes = new HashSet<string>(storer.Indexes().Keys.Union(storer.UniqueIndexes().Keys)
                .Union(storer.MultiIndexes().Keys));
        }

        public bool HasKeys(TransactionReadonly trx, string index, byte[] value)
        {
            CheckIndexExists(index);
            // Unknown index names throw before any lookup.
            return trx.Bucket(IndexBucketName(index)).Contains(value);
        }

        public IList<byte[]> FindKeys(TransactionReadonly trx, string index, byte[] value)
        {
            CheckIndexExists(index);
            var indexValues = trx.Bucket(IndexBucketName(index)).Get(value);
            // A value with no entry yields a new empty list rather than null.
            return indexValues == null ? new List<byte[]>() : UnpackByteArrays(indexValues);
        }

        public void AddIndexes(Transaction trx, byte[] key, T value)
        {
            UpdateIndexes(trx, key, value, false);
        }

        /// <summary>
        /// The values to remove are recomputed from originalValue, so it must be the value as it
        /// was indexed.
        /// </summary>
        public void DeleteIndexes(Transaction trx, byte[] key, T originalValue)
        {
            UpdateIndexes(trx, key, originalValue, true);
        }

        /// <summary>
        /// Lists every index value stored in the index in cursor order; unlike FindKeys, this does
        /// not check the name.
        /// </summary>
        public IList<byte[]> GetIndexKeys(TransactionReadonly trx, string index)
        {
            var indexBucket = trx.Bucket(IndexBucketName(index));
            var keys = new List<byte[]>();
            using(var indexCursor = indexBucket.Cursor())
            {
                var elements = CursorEnumerator.Enumerate(indexCursor);
                while (elements.MoveNext())
                {
                    var keyValue = elements.Current;
                    keys.Add(keyValue.Key);
                }
                return keys;
            }
        }

        public void Reindex(Transaction trx)
        {
            // Entries are cleared first so that values the Storer no longer produces do not
            // survive. Every stored item is then decoded and indexed again in the same
            // transaction.
            TruncateIndexes(trx);
            using (var cursor = trx.Cursor())
            {
                var elements = CursorEnumerator.Enumerate(cursor);
                while (elements.MoveNext())
                {
                    var keyValue = elements.Current;
                    AddIndexes(trx, keyValue.Key, _storer.Decode(keyValue.Key, keyValue.Value));
                }
            }
        }

        public void TruncateIndexes(Transaction trx)
        {
            foreach (var current in _allIndexes)
            {
                trx.Bucket(IndexBucketName(current)).Truncate();
            }
        }

        public void DropIndexes(Store store)
        {
            foreach(var current in _allIndexes)
            {
                DropIndex(store, current);
            }
        }

        public void DropIndex(Store store, string name)
        {
            store.DropBucket(IndexBucketName(name));
        }

        private void UpdateIndexes(Transaction trx, byte[] key, T value, bool delete)
        {
            // Entries whose function returns null are skipped, and no bucket is opened for them.
            void IterateIndexDict(IDictionary<string, Index<T>> dictionary, bool unique)
            {
                foreach (var current in dictionary)
                {
                    var valueFunction = current.Value;
                    var name = current.Key;
                    var indexValue = valueFunction(name, value);
                    if (indexValue != null)
                    {
                        var writable = trx.Bucket(IndexBucketName(name));
                        UpdateIndex(writable, unique, indexValue, key, delete);
                    }
                }
            }

            IterateIndexDict(_storer.Indexes(), false);
            IterateIndexDict(_storer.UniqueIndexes(), true);
            // Multi indexes are never unique, so each yielded value only adds or removes key.
            foreach (var multiIndex in _storer.MultiIndexes())
            {
                var indexName = multiIndex.Key;
                var indexValues = multiIndex.Value(indexName, value);
                if (indexValues != null)
                {
                    var writable = trx.Bucket(IndexBucketName(indexName));
                    foreach (var indexValue in indexValues)
                    {
                        UpdateIndex(writable, false, indexValue, key, delete);
                    }
                }
            }
        }

        /// <summary>
        /// Read-modify-write of one entry. Example: value v holds [k1]; adding k2 stores [k1,k2];
        /// deleting k1 stores [k2]; deleting k2 removes the entry.
        /// </summary>
        private void UpdateIndex(Writable indexes, bool unique, byte[] indexKey, byte[] key, bool delete)
        {
            var existing = new List<byte[]>();
            var indexValues = indexes.Get(indexKey);
            if (indexValues != null)
            {
                // An occupied value is rejected even when it holds the same key, so callers delete
                // old entries first, as ItemStore.UpsertTx does.
                if (unique && !delete)
                {
                    throw new UniqueIndexViolationException(indexes.Name);
                }
                existing = UnpackByteArrays(indexValues);
            }
            if (delete)
            {
                // Removes every copy of key by content. Adding does not check for an existing
                // copy.
                existing = existing.Where(x => !x.SequenceEqual(key)).ToList();
            }
            else
            {
                existing.Add(key);
            }
            if (!existing.Any())
            {
                indexes.Delete(indexKey);
            }
            else
            {
                indexes.Put(indexKey, PackByteArrays(existing));
            }
        }

        /// <summary>
        /// Encodes the keys as an array of arrays, with each byte packed as its own integer.
        /// Example: {01 02} and {03} become header 2, header 2, 1, 2, header 1, 3.
        /// </summary>
        private byte[] PackByteArrays(ICollection<byte[]> values)
        {
            return Using(packer =>
            {
                packer.PackArrayHeader(values.Count);
                foreach (var bytes in values)
                {
                    packer.PackArrayHeader(bytes.Length);
                    foreach (var b in bytes)
                    {
                        packer.Pack(b);
                    }
                }
            });
        }

        private static List<byte[]> UnpackByteArrays(byte[] indexValues)
        {
            using (var unpacker = Unpacker.Create(indexValues))
            {
                long numberOfArrays;
                unpacker.ReadArrayLength(out numberOfArrays);
                var outList = new List<byte[]>();
                for (var i = 0; i < numberOfArrays; i++)
                {
                    outList.Add(UnpackByteArray(unpacker));
                }

                return outList;
            }
        }

        private static byte[] UnpackByteArray(Unpacker unpacker)
        {
            long arrayLen;
            unpacker.ReadArrayLength(out arrayLen);
            var array = new byte[arrayLen];
            for (var i = 0; i < arrayLen; i++)
            {
                byte b;
                unpacker.ReadByte(out b);
                array[i] = b;
            }
            return array;
        }

        private string IndexBucketName(string index)
        {
            // Example: bucket "__items/User" and index "email" give
            // "__items/User/__indexes/email".
            return _bucketName + "/__indexes/" + index;
        }

        private byte[] Using(Action<Packer> action)
        {
            return _packers.Use(packer => packer.WithPacker(action));
        }

        /// <summary>
        /// Opens every index bucket name in one transaction without reading or writing it.
        /// </summary>
        internal void EnsureBucketIndexes(Bucket bucket)
        {
            bucket.Execute(trx =>
            {
                foreach (string current in _allIndexes)
                {
                    trx.Bucket(IndexBucketName(current));
                }
            });
        }

        private void CheckIndexExists(string index)
        {
            if (!_allIndexes.Contains(index))
            {
                throw new ArgumentException("Index " + index + " does not exists");
            }
        }
    }
}
