using System.Data.SQLite;
using BELBEDOR.Persistence.KV;
using System;
using System.Collections.Generic;
using System.Data;
using NLog;

namespace BELBEDOR.Persistence.Sqlite
{
    public class SQLiteStore : Store
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Must match the prefix used by TableName and SQLiteBucketName.AsTableName; SearchBuckets
        /// strips exactly this many characters from each table name.
        /// </summary>
        internal const string BUCKET_TABLE_PREFIX = "bucket_";
        private readonly SQLiteConnectionStringBuilder _connectionStringBuilder;

        public SQLiteStore(string connectionString)
        : this(
            new SQLiteConnectionStringBuilder(connectionString))
        {
        }

        public SQLiteStore(SQLiteConnectionStringBuilder connectionStringBuilder)
        {
            _connectionStringBuilder = connectionStringBuilder ?? throw new ArgumentNullException(nameof(connectionStringBuilder));
            // These settings change the builder that was passed in, so a caller's own builder ends
            // up with them too. BusyTimeout makes a locked database wait up to 60000 milliseconds
            // before failing.
            _connectionStringBuilder.Pooling = true;
            _connectionStringBuilder.JournalMode = SQLiteJournalModeEnum.Wal;
            _connectionStringBuilder.SyncMode = SynchronizationModes.Normal;
            _connectionStringBuilder.DefaultIsolationLevel = IsolationLevel.ReadCommitted;
            _connectionStringBuilder.BusyTimeout = 60000;
            // Vacuuming at startup cannot make construction fail, because Vacuum only logs its
            // errors.
            Vacuum();
        }

        public override IUserTransaction<Transaction> CreateTransaction()
        {
            // Writable transactions use Serializable and read-only ones ReadCommitted; each gets a
            // fresh connection of its own.
            return new SQLiteUserTransactionWritable(CreateSQLiteUserTransaction(IsolationLevel.Serializable));
        }

        public override IUserTransaction<TransactionReadonly> CreateReadonlyTransaction()
        {
            return new SQLiteUserTransactionReadonly(CreateSQLiteUserTransaction(IsolationLevel.ReadCommitted));
        }


        public override IEnumerable<string> FindAllBucketsByPrefix(string prefix)
        {
            using (var conn = GetConnection())
            {
                // The result is a fully built list, so it stays usable after the connection is
                // disposed.
                return FindAllBucketsByPrefix(prefix, conn);
            }
        }

        public IEnumerable<string> FindAllBucketsByPrefix(string prefix, SQLiteConnection connection)
        {
            // Matches with LIKE on the full table name, so prefix "a" finds tables starting
            // bucket_a, and an empty prefix finds every bucket table.
            return SearchBuckets(BUCKET_TABLE_PREFIX + prefix + "%", connection);
        }

        /// <summary>
        /// Checks, then creates, ignoring a create that lost a race to another creator; the plain
        /// name is returned either way.
        /// </summary>
        public BucketName CreateBucketIfNotExists(string name, SQLiteConnection connection)
        {
            var bucketName = new BucketName(name);
            if (!BucketExists(bucketName, connection))
            {
                try
                {
                    CreateBucket(bucketName, connection);
                }
                catch (BucketAlreadyExistsException) { }
            }

            return bucketName;
        }

        public override bool BucketExists(BucketName bucketName)
        {
            using (var conn = GetConnection())
            {
                return BucketExists(bucketName, conn);
            }
        }

        public bool BucketExists(BucketName bucketName, SQLiteConnection connection)
        {
            using (var cmd = new SQLiteCommand(
                "SELECT 1 FROM sqlite_master WHERE type = 'table' AND tbl_name = @name",
                connection))
            {
                // sqlite_master stores table names without the surrounding quotes, so the unquoted
                // bucket_ plus name is compared.
                cmd.Parameters.Add(new SQLiteParameter("@name", BUCKET_TABLE_PREFIX + bucketName.Name));

                using (var reader = cmd.ExecuteReader())
                {
                    // Read returns true only if a row came back, meaning the table exists.
                    return reader.Read();
                }
            }
        }

        public override void DropBucket(BucketName bucketName)
        {
            using (var conn = GetConnection())
            {
                // Thanks to IF EXISTS, dropping a missing bucket is not an error; the vacuum
                // afterwards reclaims the freed pages.
                DropBucketVia(bucketName.Name, conn);
                Vacuum(conn);
            }
        }

        protected override void DropBucketsViaNames(IList<BucketName> bucketsToDelete)
        {
            using (var conn = GetConnection())
            {
                foreach(var bucket in bucketsToDelete)
                {
                    DropBucketVia(bucket.Name, conn);
                }

                Vacuum(conn);
            }
        }


        public void DropBucketVia(string bucketName, SQLiteConnection connection)
        {
            using (var cmd = new SQLiteCommand($"DROP TABLE IF EXISTS {TableName(bucketName)}", connection))
            {
                cmd.ExecuteNonQuery();
            }
        }

        public void Vacuum()
        {
            using (var conn = GetConnection())
            {
                Vacuum(conn);
            }
        }

        /// <summary>
        /// Any failure is logged and swallowed, so callers such as the constructor, DropBucket and
        /// Dispose carry on.
        /// </summary>
        public void Vacuum(SQLiteConnection connection)
        {
            try
            {
                using (var cmd = new SQLiteCommand($"VACUUM", connection))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "vacuum failed");
            }
        }

        public void Optimize()
        {
            // Failures are logged and swallowed in the same way as in Vacuum, so Dispose still
            // reaches the pool clearing.
            try
            {
                using (var conn = GetConnection())
                {
                    using (var cmd = new SQLiteCommand($"PRAGMA optimize", conn))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "optimize failed");
            }
        }

        public override void Truncate()
        {
            using (var conn = GetConnection())
            {
                // An empty prefix lists every bucket table, and each is then dropped on this same
                // connection.
                var buckets = FindAllBucketsByPrefix("", conn);
                foreach (var bucketName in buckets)
                {
                    DropBucketVia(bucketName, conn);
                }
                Vacuum(conn);
            }
        }

        public override Bucket CreateBucketInstance(BucketName name)
        {
            return new SQLiteBucket(SQLiteBucketName.From(name), this, _connectionStringBuilder);
        }

        public override void CreateBucket(BucketName name)
        {
            using (var conn = GetConnection())
            {
                CreateBucket(name, conn);
            }
        }

        public void CreateBucket(BucketName name, SQLiteConnection connection)
        {
            try
            {
                // The key is the primary key with binary collation, so keys compare byte by byte;
                // that is the order SQLiteCursor pages through. Neither column accepts null.
                using (var cmd = new SQLiteCommand($@"
                CREATE TABLE {TableName(name.Name)} ( 
                    key   BLOB COLLATE binary NOT NULL,  
                    value BLOB COLLATE binary NOT NULL,  
                    PRIMARY KEY (key) 
                )", connection))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            catch (SQLiteException e)
            {
                // An existing table is detected by the text "already exists" in the SQLite error
                // and turned into BucketAlreadyExistsException. CreateBucketIfNotExists and
                // KvSQLiteTransaction.Bucket rely on this to ignore a lost race. Other SQLite
                // errors are rethrown unchanged.
                if (e.Message.Contains("already exists"))
                {
                    throw new BucketAlreadyExistsException(name.Name);
                }
                else
                {
                    throw;
                }
            }
        }

        protected override void RenameSingle(string source, string destination)
        {
            using (var conn = GetConnection())
            {
                // Any existing destination table is dropped first so the rename cannot collide
                // with it; the two statements run without a transaction.
                DropBucketVia(destination, conn);

                using (var cmd = new SQLiteCommand($"ALTER TABLE {TableName(source)} RENAME TO {TableName(destination)}", conn))
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }

        private SQLiteUserTransaction CreateSQLiteUserTransaction(IsolationLevel isolationLevel)
        {
            // This connection is not opened here and does not pass through ApplyPragmas;
            // SQLiteUserTransaction opens it.
            var conn = new SQLiteConnection(_connectionStringBuilder.ConnectionString);
            return new SQLiteUserTransaction(conn, this, isolationLevel);
        }

        private IEnumerable<string> SearchBuckets(string like, SQLiteConnection connection)
        {
            var buckets = new List<string>();
            using (var cmd = new SQLiteCommand(
                "SELECT name FROM sqlite_master WHERE type = 'table' AND tbl_name like @name", connection))
            {
                cmd.Parameters.Add(new SQLiteParameter("@name", like));

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Strips the bucket_ prefix so callers get the plain bucket name back; for
                        // example, bucket_orders yields orders.
                        buckets.Add(reader.GetString(0).Substring(BUCKET_TABLE_PREFIX.Length));
                    }

                    return buckets;
                }
            }
        }

        public override void Dispose()
        {
            Vacuum();
            Optimize();

            // ClearAllPools empties every System.Data.SQLite connection pool in the process, not
            // only this store's.
            SQLiteConnection.ClearAllPools();
        }

        internal SQLiteConnection GetConnection()
        {
            return GetConnection(_connectionStringBuilder.ConnectionString);
        }

        private SQLiteConnection GetConnection(string connectionString)
        {
            var connection = new SQLiteConnection(connectionString);
            connection.Open();
            ApplyPragmas(connection);

            return connection;
        }

        private void ApplyPragmas(SQLiteConnection connection)
        {
            using (var pragmaCmd = connection.CreateCommand())
            {
                pragmaCmd.CommandText = $"PRAGMA temp_store = memory";
                pragmaCmd.ExecuteNonQuery();
                
                pragmaCmd.CommandText = $"PRAGMA mmap_size = 30000000000";
                pragmaCmd.ExecuteNonQuery();
            }
        }

        private static string TableName(string name)
        {
            // Produces the same quoted form as SQLiteBucketName.AsTableName; doubling embedded
            // quotes keeps the name a single identifier.
            return "\"" + BUCKET_TABLE_PREFIX + (name ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }
    }
}
