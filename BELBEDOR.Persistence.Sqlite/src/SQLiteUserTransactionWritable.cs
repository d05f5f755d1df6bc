/*
 * Adapts SQLiteUserTransaction to the writable and read-only IUserTransaction interfaces. The
 * writable wrapper forwards every call unchanged. The read-only wrapper returns AsReadonly views
 * of the buckets; its Commit and Rollback do nothing, so its transaction ends only through
 * Dispose.
 */
using BELBEDOR.Persistence.KV;
using System;

namespace BELBEDOR.Persistence.Sqlite
{
    public class SQLiteUserTransactionWritable : IUserTransaction<Transaction>, IDisposable
    {
        readonly SQLiteUserTransaction _trx;

        public SQLiteUserTransactionWritable(SQLiteUserTransaction trx)
        {
            _trx = trx;
        }

        public void Dispose()
        {
            _trx.Dispose();
        }

        public Transaction Bucket(string name)
        {
            return _trx.Bucket(name);
        }

        public void Commit()
        {
            _trx.Commit();
        }

        public void Rollback()
        {
            _trx.Rollback();
        }
    }

    public class SQLiteUserTransactionReadonly : IUserTransaction<TransactionReadonly>, IDisposable
    {
        readonly SQLiteUserTransaction _trx;

        public SQLiteUserTransactionReadonly(SQLiteUserTransaction trx)
        {
            _trx = trx;
        }

        public void Dispose()
        {
            _trx.Dispose();
        }

        public TransactionReadonly Bucket(string name)
        {
            // A bucket that does not exist is still created here, because the underlying Bucket
            // call creates absent tables.
            return _trx.Bucket(name).AsReadonly();
        }

        public void Commit()
        {
        }

        public void Rollback()
        {
        }
    }
}
