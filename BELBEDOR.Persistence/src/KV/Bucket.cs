using System;
using System.Collections.Generic;
using System.Text;

namespace BELBEDOR.Persistence.KV
{
    /// <summary>
    /// A named set of entries ordered by key. Every call runs in a transaction of its own; Execute
    /// groups several operations into one. String keys and values are UTF-8 encoded.
    /// </summary>
    public class Bucket
    {
        private readonly BucketName _name;
        private readonly Transactioner _transactioner;

        public Bucket(BucketName name, Transactioner transactioner)
        {
            _name = name ?? throw new ArgumentNullException(nameof(name));
            _transactioner = transactioner ?? throw new ArgumentNullException(nameof(transactioner));
        }

        public string Name => _name.Name;

        public void Execute(Action<Transaction> action)
        {
            Execute<object>(trx =>
            {
                action(trx);
                return null;
            });
        }

        /// <summary>
        /// Commits only when the action returns; an exception leaves the store unchanged.
        /// </summary>
        public U Execute<U>(Func<Transaction, U> action)
        {
            using (var trx = _transactioner.CreateTransaction())
            {
                var result = action(trx.Bucket(Name));
                trx.Commit();
                return result;
            }
        }

        public void ExecuteReadonly(Action<TransactionReadonly> action)
        {
            ExecuteReadonly<object>(trx =>
            {
                action(trx);
                return null;
            });
        }

        public U ExecuteReadonly<U>(Func<TransactionReadonly, U> action)
        {
            using (var trx = _transactioner.CreateReadonlyTransaction())
            {
                return action(trx.Bucket(Name));
            }
        }

        /// <summary>
        /// Null when the key is missing.
        /// </summary>
        public byte[] Get(byte[] key)
        {
            return ExecuteReadonly(trx => trx.Get(key));
        }

        public byte[] Get(string key)
        {
            return Get(Encoding.UTF8.GetBytes(key));
        }

        public string GetString(string key)
        {
            var value = Get(key);
            return value == null ? null : Encoding.UTF8.GetString(value);
        }

        public bool Contains(byte[] key)
        {
            return ExecuteReadonly(trx => trx.Contains(key));
        }

        public void Put(byte[] key, byte[] value)
        {
            Execute(trx => trx.Put(key, value));
        }

        public void Put(string key, byte[] value)
        {
            Put(Encoding.UTF8.GetBytes(key), value);
        }

        public void Put(string key, string value)
        {
            Put(key, Encoding.UTF8.GetBytes(value));
        }

        public void Delete(byte[] key)
        {
            Execute(trx => trx.Delete(key));
        }

        public void Delete(string key)
        {
            Delete(Encoding.UTF8.GetBytes(key));
        }

        public void Truncate()
        {
            Execute(trx => trx.Truncate());
        }

        public long Count()
        {
            return ExecuteReadonly(trx => trx.Count());
        }

        /// <summary>
        /// The cursor keeps its read transaction open until it is disposed.
        /// </summary>
        public virtual ICursor Find(Query query)
        {
            var trx = _transactioner.CreateReadonlyTransaction();
            try
            {
                return new TransactionCursor(trx.Bucket(Name).Find(query), trx);
            }
            catch
            {
                trx.Dispose();
                throw;
            }
        }

        public ICursor Cursor()
        {
            return Find(new Query());
        }

        public void ForEach(Action<KeyValue> action)
        {
            var elements = CursorEnumerator.Enumerate(Cursor());
            using (elements)
            {
                while (elements.MoveNext())
                {
                    action(elements.Current);
                }
            }
        }

        /// <summary>
        /// All items are written in one transaction.
        /// </summary>
        public void BulkPut<T>(IEnumerable<T> items, Action<Transaction, T> put)
        {
            Execute(trx =>
            {
                foreach (var item in items)
                {
                    put(trx, item);
                }
            });
        }

        public void CopyFromBucket(Bucket source)
        {
            source.CopyToBucket(this);
        }

        /// <summary>
        /// Source values overwrite equal destination keys; other destination entries are kept.
        /// </summary>
        public virtual void CopyToBucket(Bucket destination)
        {
            destination.BulkPut(CursorEnumerator.Enumerate(Cursor, kv => kv), (trx, kv) => trx.Put(kv));
        }

        /// <summary>
        /// Copies every entry to the destination, then empties this bucket.
        /// </summary>
        public void MoveToBucket(Bucket destination)
        {
            CopyToBucket(destination);
            Truncate();
        }

        public void Drop()
        {
            _transactioner.DropBucket(Name);
        }

        private class TransactionCursor : ICursor
        {
            private readonly ICursor _cursor;
            private readonly IDisposable _transaction;

            internal TransactionCursor(ICursor cursor, IDisposable transaction)
            {
                _cursor = cursor;
                _transaction = transaction;
            }

            public KeyValue Next()
            {
                return _cursor.Next();
            }

            public void Dispose()
            {
                _cursor.Dispose();
                _transaction.Dispose();
            }
        }
    }
}
