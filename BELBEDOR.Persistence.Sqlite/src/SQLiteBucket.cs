/*
 * Represents one bucket table of an SQLiteStore, used outside any user transaction. Find opens its
 * own connection and transaction and hands both to the cursor it returns. CopyToBucket copies all
 * rows with one SQL statement when both buckets share a connection string, and otherwise falls
 * back to the base class copy.
 */
using BELBEDOR.Persistence.KV;
using System.Data.SQLite;
using System.Data;
using System;

namespace BELBEDOR.Persistence.Sqlite
{
    public class SQLiteBucket : Bucket
    {
        private readonly SQLiteConnectionStringBuilder _connectionStringBuilder;
        private readonly SQLiteStore _sqlLiteStore;
        private readonly SQLiteBucketName _sqlBucketName;
        /// <summary>
        /// Comparing connection strings decides whether source and destination are the same
        /// database.
        /// </summary>
        private string ConnStr => _connectionStringBuilder.ConnectionString;

        public SQLiteBucket(SQLiteBucketName bucketName, SQLiteStore transactioner, SQLiteConnectionStringBuilder connectionStringBuilder) : base(bucketName, transactioner)
        {
            _connectionStringBuilder = connectionStringBuilder ?? throw new ArgumentNullException(nameof(connectionStringBuilder));
            _sqlLiteStore = transactioner ?? throw new ArgumentNullException(nameof(transactioner));
            _sqlBucketName = bucketName;
        }

        public override ICursor Find(Query query)
        {
            var conn = _sqlLiteStore.GetConnection();
            // The connection and transaction are not disposed here; the returned
            // SQLiteBucketCursor owns them and releases both when the caller disposes it.
            var tx = conn.BeginTransaction(IsolationLevel.ReadCommitted);

            var cursor = new KvSQLiteTransaction(_sqlBucketName, tx, _sqlLiteStore).Find(query);

            return new SQLiteBucketCursor(cursor, tx, conn);
        }

        public override void CopyToBucket(Bucket destination)
        {
            var destinationSqlBucket = destination as SQLiteBucket;
            if (destinationSqlBucket == null)
            {
                base.CopyToBucket(destination);
                return;
            }

            // Only buckets with an identical connection string can be copied by a single statement
            // on one connection.
            if (destinationSqlBucket.ConnStr != ConnStr)
            {
                base.CopyToBucket(destinationSqlBucket);
                return;
            }

            using (var conn = _sqlLiteStore.GetConnection())
            using (var tx = conn.BeginTransaction(IsolationLevel.Serializable))
            {
                try
                {
                    // Relies on both tables having the key, value column layout from
                    // SQLiteStore.CreateBucket; keys already in the destination take the source
                    // value. On any failure the rollback and rethrow leave the destination
                    // unchanged.
                    using (var cmd = new SQLiteCommand("INSERT OR REPLACE INTO " + destinationSqlBucket._sqlBucketName.AsTableName() + " SELECT * FROM " + _sqlBucketName.AsTableName(), tx.Connection, tx))
                    {
                        cmd.ExecuteNonQuery();
                        tx.Commit();
                    }
                }
                catch (Exception)
                {
                    tx.Rollback();
                    throw;
                }
            }
        }
    }    
}
