/*
 * Reads a bucket table in key order one page at a time, keeping up to Prefetch rows in a queue.
 * Paging is by key: each new query starts after the last key already fetched instead of using an
 * offset. Next serves rows from the queue and queries again only when the queue is empty and the
 * previous page was full. Bounds and direction come from the Query. The transaction must stay open
 * for as long as the cursor is read.
 */
using System.Data.SQLite;
using BELBEDOR.Persistence.KV;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BELBEDOR.Persistence.Sqlite
{    
    public class SQLiteCursor : ICursor, IDisposable
    {
        readonly SQLiteTransaction _transaction;
        readonly string _tableName;
        readonly Queue<KeyValue> _cache = new Queue<KeyValue>(1000);
        readonly Query _query;
        readonly SimpleSqlSelectBuilder.Direction _orderByDirection;
        /// <summary>
        /// These start as the query's start bound; after each page they become the last key
        /// fetched, made exclusive, so no row is returned twice.
        /// </summary>
        byte[] _lastKey;
        bool _lastKeyInclusive;
        bool _hasMore = true;

        public SQLiteCursor(SQLiteTransaction transaction, string tableName, Query query)
        {
            _transaction = transaction;
            _tableName = tableName;
            _query = query;
            _orderByDirection = query.Reversed
                ? SimpleSqlSelectBuilder.Direction.DESC
                : SimpleSqlSelectBuilder.Direction.ASC;
            _lastKey = query.StartKey;
            _lastKeyInclusive = query.StartKeyInclusive;
        }

        public KeyValue Next()
        {
            if (_cache.Count == 0 && _hasMore)
            {
                FetchMore(_lastKey, _lastKeyInclusive);
                if (_cache.Count == 0)
                {
                    return null;
                }

                _lastKey = _cache.Last().Key;
                _lastKeyInclusive = false;
                // A short page means the table is exhausted. With Prefetch 1000 and 2500 rows,
                // pages of 1000, 1000 and 500 are read. With exactly 2000 rows, a third query
                // returns nothing and Next yields null.
                _hasMore = _cache.Count == _query.Prefetch;
            }

            return _cache.Count != 0 ? _cache.Dequeue() : null;
        }

        public void Dispose()
        {
        }

        private void FetchMore(byte[] startKey, bool lastKeyInclusive)
        {
            var sql = SimpleSqlSelectBuilder
                .From(_tableName)
                .Column("key", "value")
                .OrderBy("key", _orderByDirection)
                .Limit(_query.Prefetch);

            if (startKey != null)
            {
                // Descending order flips both comparisons: an inclusive start key with DESC gives
                // key <= start, and the end bound then uses > or >=.
                var dir = _orderByDirection == SimpleSqlSelectBuilder.Direction.ASC ? ">" : "<";
                var startOp = dir + (lastKeyInclusive ? "=" : "");

                sql.Where($"key {startOp} ?", startKey);
            }

            if (_query.EndKey != null)
            {
                var dir = _orderByDirection == SimpleSqlSelectBuilder.Direction.ASC ? "<" : ">";
                var endOp = dir + (_query.EndKeyInclusive ? "=" : "");

                sql.Where($"key {endOp} ?", _query.EndKey);
            }

            using (var cmd = sql.SetBinds(new SQLiteCommand(sql.ToSql(), _transaction.Connection, _transaction)))
            using (var dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    var key = new byte[dr.GetBytes(0, 0, null, 0, int.MaxValue)];
                    dr.GetBytes(0, 0, key, 0, key.Length);

                    var value = new byte[dr.GetBytes(1, 0, null, 0, int.MaxValue)];
                    dr.GetBytes(1, 0, value, 0, value.Length);

                    _cache.Enqueue(new KeyValue(key, value));
                }
            }
        }
    }
}
