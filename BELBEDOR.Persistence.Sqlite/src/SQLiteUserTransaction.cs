/*
 * Owns one connection, and one transaction opened on it, for the whole of a user-level unit of
 * work, and hands out per-bucket views that all share that transaction. The constructor opens the
 * connection and begins the transaction at once. Callers must therefore Commit or Rollback and
 * then Dispose.
 */
using System.Data.SQLite;
using BELBEDOR.Persistence.KV;
using System;
using System.Data;


namespace BELBEDOR.Persistence.Sqlite
{
    public class SQLiteUserTransaction
    {
        private readonly SQLiteConnection _connection;
        private readonly SQLiteTransaction _transaction;
        private readonly SQLiteStore _store;

        public SQLiteUserTransaction(
            SQLiteConnection connection,
            SQLiteStore store,
            IsolationLevel level)
        {
            _connection = connection ?? throw new ArgumentNullException(nameof(connection));
            _connection.Open();

            // The transaction is bound to this connection, which is why Dispose releases the
            // transaction before the connection.
            _transaction = connection.BeginTransaction(level);
            _store = store ?? throw new ArgumentNullException(nameof(store));
        }

        public void Dispose()
        {
            _transaction.Dispose();
            _connection.Dispose();
        }

        public Transaction Bucket(string name)
        {
            // The bucket table is created if it is missing, on the transaction's connection,
            // before the view is built.
            return new KvSQLiteTransaction(SQLiteBucketName.From(_store.CreateBucketIfNotExists(name, _transaction.Connection)), _transaction, _store);
        }

        public void Commit()
        {
            _transaction.Commit();
        }

        public void Rollback()
        {
            _transaction.Rollback();
        }
    }
}
