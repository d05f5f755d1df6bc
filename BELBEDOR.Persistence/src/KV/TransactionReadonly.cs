using System;
using System.Text;

namespace BELBEDOR.Persistence.KV
{
    /// <summary>
    /// The reading half of a transaction: it offers no way to write.
    /// </summary>
    public class TransactionReadonly
    {
        private readonly Transaction _transaction;

        public TransactionReadonly(Transaction transaction)
        {
            _transaction = transaction ?? throw new ArgumentNullException(nameof(transaction));
        }

        public string Name => _transaction.Name;

        public TransactionReadonly Bucket(string name)
        {
            return _transaction.Bucket(name).AsReadonly();
        }

        public byte[] Get(byte[] key)
        {
            return _transaction.Get(key);
        }

        public byte[] Get(string key)
        {
            return Get(Encoding.UTF8.GetBytes(key));
        }

        public bool Contains(byte[] key)
        {
            return _transaction.Contains(key);
        }

        public long Count()
        {
            return _transaction.Count();
        }

        public ICursor Find(Query query)
        {
            return _transaction.Find(query);
        }

        public ICursor Cursor()
        {
            return _transaction.Cursor();
        }
    }
}
