/*
 * Stores items of one type in a key-value bucket and keeps their secondary indexes in step with
 * every write. A write removes the item's old indexes using its stored value, puts the new bytes,
 * and then adds indexes for the new value. Index lookups first fetch the key list from the Indexer
 * and then decode each item. Most public methods open their own transaction, while the Trx and Tx
 * variants run inside one the caller already holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BELBEDOR.Persistence.KV;

namespace BELBEDOR.Persistence.Item
{
    public class ItemStore<T> where T : class
    {
        private readonly Storer<T> _storer;
        private readonly Bucket _bucket;
        private readonly Indexer<T> _indexer;

        /// <summary>
        /// Items of a type live in bucket "__items/" plus the type name, such as "__items/User".
        /// </summary>
        public ItemStore(Store store, Storer<T> storer, string type) : this(store.Bucket("__items/" + type), storer)
        {
        }

        public ItemStore(Bucket bucket, Storer<T> storer)
        {
            _storer = storer ?? throw new ArgumentNullException(nameof(storer));
            _bucket = bucket ?? throw new ArgumentNullException(nameof(bucket));
            _indexer = new Indexer<T>(storer, bucket.Name);
            _indexer.EnsureBucketIndexes(_bucket);
        }

        public IEnumerable<T> FindAll()
        {
            using (var cursor = _bucket.Cursor())
            {
                // Lazy: the cursor stays open until enumeration ends or the enumerator is
                // disposed. Each item is re-read by FindByKey in its own readonly transaction, and
                // keys that return null are skipped.
                while (cursor.Next() is KeyValue next)
                {
                    var value = FindByKey(next.Key);
                    if (value == null) continue;
                    yield return value;
                }
            }
        }

        public void ForEach(Action<T> action)
        {
            // Decodes straight from the cursor's key and value, with no second read per item.
            _bucket.ForEach(next => action(_storer.Decode(next.Key, next.Value)));
        }

        public void Execute(Action<Transaction> actions)
        {
            _bucket.Execute(actions);
        }

        public void ExecuteReadonly(Action<TransactionReadonly> actions)
        {
            _bucket.ExecuteReadonly(actions);
        }

        public U Execute<U>(Func<Transaction, U> actions)
        {
            return _bucket.Execute(actions);
        }

        public U ExecuteReadonly<U>(Func<TransactionReadonly, U> actions)
        {
            return _bucket.ExecuteReadonly(actions);
        }

        public void Upsert(T item)
        {
            _bucket.Execute(trx => UpsertTx(trx, item));
        }

        public void UpsertTx(Transaction trx, T item)
        {
            byte[] key = _storer.Key(item);
            byte[] original = trx.Get(key);
            if (original != null)
            {
                // Old indexes must go before the overwrite. Otherwise stale entries remain, and a
                // unique index would reject the item's own unchanged value.
                _indexer.DeleteIndexes(trx, key, _storer.Decode(key, original));
            }
            byte[] value = _storer.Encode(item);
            trx.Put(key, value);
            _indexer.AddIndexes(trx, key, item);
        }

        public T FindByKey(string key)
        {
            // String keys are UTF-8 encoded, so they match only items whose Storer key is the
            // UTF-8 form of that string.
            return FindByKey(Encoding.UTF8.GetBytes(key));
        }

        public T FindByKey(T key)
        {
            return FindByKey(_storer.Key(key));
        }

        public T FindByKey(byte[] key)
        {
            return _bucket.ExecuteReadonly(trx => FindByKeyTrx(key, trx));
        }

        public T FindByKeyTrx(T key, TransactionReadonly trx)
        {
            return FindByKeyTrx(_storer.Key(key), trx);
        }

        public T FindByKeyTrx(byte[] key, TransactionReadonly trx)
        {
            byte[] value = trx.Get(key);
            // A missing key yields null, which relies on T being a class.
            return value == null ? null : _storer.Decode(key, value);
        }

        public IList<T> FindByIndex(string index, string value)
        {
            return FindByIndex(index, Encoding.UTF8.GetBytes(value));
        }

        public IEnumerable<T> LazyFindByIndex(string index, string value)
        {
            return LazyFindByIndex(index, Encoding.UTF8.GetBytes(value));
        }

        public IList<T> FindByIndex(string index, byte[] value)
        {
            return _bucket.ExecuteReadonly(trx => FindByIndexTrx(trx, index, value));
        }

        public bool IndexContains(string index, byte[] value)
        {
            return _bucket.ExecuteReadonly(trx => IndexContainsTrx(trx, index, value));
        }

        public IEnumerable<T> LazyFindByIndex(string index, byte[] value)
        {
            // The key list is read inside this transaction, but items are fetched through
            // _bucket.Get only when the result is enumerated.
            return _bucket.ExecuteReadonly(trx => LazyFindByIndexTrx(trx, index, value));
        }

        public IList<T> FindByIndexTrx(TransactionReadonly trx, string index, byte[] value)
        {
            return LazyFindByIndexTrx(trx, index, value).ToList();
        }

        public IEnumerable<T> LazyFindByIndexTrx(TransactionReadonly trx, string index, byte[] value)
        {
            IList<byte[]> keys = _indexer.FindKeys(trx, index, value);
            // Keys whose item is missing are skipped, so the result can be shorter than the key
            // list.
            return keys.Count == 0 ? new List<T>() : LazyFindByIndexByKeys(keys);
        }

        public IList<byte[]> FindKeysByIndex(string index, byte[] value)
        {
            return _bucket.ExecuteReadonly(trx => _indexer.FindKeys(trx, index, value));
        }

        public IList<byte[]> FindKeysByIndexTrx(TransactionReadonly trx, string index, byte[] value)
        {
            return _indexer.FindKeys(trx, index, value);
        }

        public bool IndexContainsTrx(TransactionReadonly trx, string index, byte[] value)
        {
            return _indexer.HasKeys(trx, index, value);
        }

        public ICollection<byte[]> GetIndexKeys(string index)
        {
            return _bucket.ExecuteReadonly(trx => _indexer.GetIndexKeys(trx, index));
        }

        public T Delete(T item)
        {
            return Delete(_storer.Key(item));
        }

        public T Delete(string key)
        {
            return Delete(Encoding.UTF8.GetBytes(key));
        }

        public T Delete(byte[] key)
        {
            return _bucket.Execute(trx => DeleteTx(trx, key));
        }

        public T DeleteTx(Transaction trx, byte[] key)
        {
            var value = trx.Get(key);
            // An absent key returns null without touching the indexes.
            if (value == null) return null;
            trx.Delete(key);
            T decode = _storer.Decode(key, value);
            // Index entries are recomputed from the bytes read before the delete.
            _indexer.DeleteIndexes(trx, key, decode);
            return decode;
        }

        public void Reindex()
        {
            _bucket.Execute(trx => { _indexer.Reindex(trx); });
        }

        public void BulkUpsert(IList<T> items)
        {
            // Each item goes through UpsertTx, so indexes are kept as in Upsert; batching is left
            // to Bucket.BulkPut.
            _bucket.BulkPut(items, UpsertTx);
        }

        public void Drop()
        {
            // Only the item bucket is dropped here; index buckets are removed through DropIndex.
            _bucket.Drop();
        }

        public void DropIndex(Store store, string name)
        {
            _indexer.DropIndex(store, name);
        }

        public void Truncate()
        {
            // Items and all index buckets are cleared in the same transaction.
            _bucket.Execute(trx =>
            {
                trx.Truncate();
                _indexer.TruncateIndexes(trx);
            });
        }

        public long Size()
        {
            // Counts entries in the item bucket only.
            return _bucket.Count();
        }

        public bool IsEmpty()
        {
            return Size() == 0;
        }

        private IEnumerable<T> LazyFindByIndexByKeys(IEnumerable<byte[]> keys)
        {
            foreach (var key in keys)
            {
                var value = _bucket.Get(key);
                if (value != null)
                    yield return _storer.Decode(key, value);
            }
        }
    }
}
