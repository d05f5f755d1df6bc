/*
 * Runs key-value operations for one bucket inside an SQLite transaction that is already open. Each
 * bucket is its own table with a binary key as primary key and a binary value column. Every
 * command runs on the transaction's connection and is bound to that transaction, so reads see its
 * uncommitted writes. Nothing is committed, rolled back or disposed here; that belongs to whoever
 * owns the SQLiteTransaction. Bucket returns sibling instances that share the same transaction and
 * store, so work across several buckets commits or rolls back as one.
 */
using System.Data.SQLite;
using BELBEDOR.Persistence.KV;
using System;

namespace BELBEDOR.Persistence.Sqlite
{
    public class KvSQLiteTransaction : Transaction
    {
        private readonly BucketName _name;
        private readonly string _tableName;
        private readonly SQLiteTransaction _transaction;
        private readonly SQLiteStore _store;

        public KvSQLiteTransaction(SQLiteBucketName name, SQLiteTransaction transaction, SQLiteStore store)
        {
            _name = name ?? throw new ArgumentNullException(nameof(name));
            // The quoted table name is computed once and concatenated into every statement below;
            // only key and value are passed as parameters.
            _tableName = name.AsTableName();
            _transaction = transaction ?? throw new ArgumentNullException(nameof(transaction));
            _store = store ?? throw new ArgumentNullException(nameof(store));
        }

        public override string Name => _name.Name;

        /// <summary>
        /// Makes sure the named table exists on this transaction's connection, then returns a view
        /// of it that shares this transaction. A BucketAlreadyExistsException means another creator
        /// got in between the check and the create; it is ignored because the table then exists
        /// anyway.
        /// </summary>
        public override Transaction Bucket(string name)
        {
            var bucketName = new BucketName(name);
            if(!_store.BucketExists(bucketName, _transaction.Connection))
            {
                try
                {
                    _store.CreateBucket(bucketName, _transaction.Connection);
                }
                catch (BucketAlreadyExistsException) { }
            }

            return new KvSQLiteTransaction(SQLiteBucketName.From(bucketName), _transaction, _store);
        }

        public override long Count()
        {
            using (var cmd = new SQLiteCommand(
                "SELECT COUNT(*) FROM " + _tableName, _transaction.Connection, _transaction))
            using (var reader = cmd.ExecuteReader())
            {
                // COUNT(*) yields exactly one row, so the loop returns on its first pass; the
                // final return 0 is reached only if no row comes back.
                while (reader.Read())
                {
                    return reader.GetInt64(0);
                }

                return 0;
            }
        }

        /// <summary>
        /// The SQL cursor handles only key range, direction and paging; query.Predicates are handed
        /// to FilteredCursor together with the rows the SQL cursor yields.
        /// </summary>
        public override ICursor Find(Query query)
        {
            return new FilteredCursor(
                new SQLiteCursor(_transaction, _tableName, query),
                query.Predicates);
        }

        public override byte[] Get(byte[] key)
        {
            using (var cmd = new SQLiteCommand(
                "SELECT value FROM " + _tableName + " WHERE key = @key", _transaction.Connection, _transaction))
            {
                cmd.Parameters.Add(new SQLiteParameter("@key", key));

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // GetBytes with a null buffer returns the blob's length, which sizes the
                        // array before the second call copies the bytes in; a 5-byte value gives a
                        // 5-element array.
                        var value = new byte[reader.GetBytes(0, 0, null, 0, int.MaxValue)];
                        reader.GetBytes(0, 0, value, 0, value.Length);

                        return value;
                    }

                    // A missing key gives null rather than an exception.
                    return null;
                }
            }
        }

        public override bool Contains(byte[] key)
        {
            using (var cmd = new SQLiteCommand(
                "SELECT 1 FROM " + _tableName + " WHERE key = @key", _transaction.Connection, _transaction))
            {
                cmd.Parameters.Add(new SQLiteParameter("@key", key));

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        return true;
                    }

                    return false;
                }
            }
        }


        /// <summary>
        /// Upsert: a new key inserts a row, while an existing key keeps its row and only its value
        /// is replaced by the incoming one.
        /// </summary>
        public override void Put(byte[] key, byte[] value)
        {
            using (var cmd = new SQLiteCommand(
                "INSERT INTO " + _tableName + "(key, value) VALUES(@key, @value) ON CONFLICT DO UPDATE SET value = EXCLUDED.value",
                _transaction.Connection, _transaction))
            {
                cmd.Parameters.Add(new SQLiteParameter("@key", key));
                cmd.Parameters.Add(new SQLiteParameter("@value", value));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deleting a key that is not present affects no rows and does not fail.
        /// </summary>
        public override void Delete(byte[] key)
        {
            using (var cmd = new SQLiteCommand(
                "DELETE FROM " + _tableName + " WHERE key = @key", _transaction.Connection, _transaction))
            {
                cmd.Parameters.Add(new SQLiteParameter("@key", key));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Removes every row but keeps the table, so the bucket still exists afterwards.
        /// </summary>
        public override void Truncate()
        {
            using (var cmd = new SQLiteCommand(
                "DELETE FROM " + _tableName, _transaction.Connection, _transaction))
            {
                cmd.ExecuteNonQuery();
            }
        }
    }
}
