using System.Text;

namespace BELBEDOR.Persistence.KV
{
    /// <summary>
    /// One bucket inside a read-write transaction. String keys are UTF-8 encoded.
    /// </summary>
    public abstract class Transaction : Writable
    {
        public abstract string Name { get; }

        /// <summary>
        /// Another bucket inside the same transaction; a missing bucket is created.
        /// </summary>
        public abstract Transaction Bucket(string name);

        public abstract byte[] Get(byte[] key);

        public byte[] Get(string key)
        {
            return Get(Encoding.UTF8.GetBytes(key));
        }

        public abstract bool Contains(byte[] key);

        public abstract void Put(byte[] key, byte[] value);

        public void Put(string key, byte[] value)
        {
            Put(Encoding.UTF8.GetBytes(key), value);
        }

        public Transaction Put(KeyValue keyValue)
        {
            Put(keyValue.Key, keyValue.Value);
            return this;
        }

        public abstract void Delete(byte[] key);

        public void Delete(string key)
        {
            Delete(Encoding.UTF8.GetBytes(key));
        }

        public abstract void Truncate();

        public abstract long Count();

        public abstract ICursor Find(Query query);

        public ICursor Cursor()
        {
            return Find(new Query());
        }

        public TransactionReadonly AsReadonly()
        {
            return new TransactionReadonly(this);
        }
    }
}
