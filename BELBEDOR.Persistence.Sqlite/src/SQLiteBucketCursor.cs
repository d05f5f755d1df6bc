/*
 * Wraps a cursor so that it owns the transaction and connection it reads through. Next forwards
 * unchanged, and Dispose disposes the transaction before the connection that carries it.
 */
using System.Data.SQLite;
using BELBEDOR.Persistence.KV;
using System;

namespace BELBEDOR.Persistence.Sqlite
{
    class SQLiteBucketCursor : ICursor, IDisposable
    {
        readonly ICursor _cursor;
        readonly SQLiteTransaction _transaction;
        readonly SQLiteConnection _connection;

        public SQLiteBucketCursor(ICursor cursor, SQLiteTransaction transaction, SQLiteConnection connection)
        {
            _cursor = cursor;
            _transaction = transaction;
            _connection = connection;
        }


        public void Dispose()
        {
            _transaction.Dispose();
            _connection.Dispose();
        }

        public KeyValue Next()
        {
            return _cursor.Next();
        }
    }
}
