/*
 * Builds a single-table SQLite SELECT statement through chained calls and then applies its
 * parameters to a command. Callers collect columns, WHERE conditions, one ORDER BY column and an
 * optional LIMIT, then call ToSql for the text and SetBinds to attach matching parameters.
 * Byte-array values given to Where are kept in call order, both as parameter factories for
 * SetBinds and as raw values for GetBinds and ToString. The limit is sent as the named parameter
 * @Limit after the positional ones.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Text;

namespace BELBEDOR.Persistence.Sqlite
{
    internal class SimpleSqlSelectBuilder
    {
        internal enum Direction
        {
            ASC,
            DESC
        }

        /// <summary>
        /// When empty, ToSql selects "*".
        /// </summary>
        private readonly List<string> _columns = new List<string>();

        /// <summary>
        /// Conditions are joined with AND; only the byte-array Where overload adds entries to the
        /// two bind lists, so those stay equal in length and order.
        /// </summary>
        private readonly List<string> _conditions = new List<string>();
        private readonly List<Func<SQLiteParameter>> _binds = new List<Func<SQLiteParameter>>();
        private readonly List<object> _bindValues = new List<object>();
        private readonly string _table;
        private string _orderBy;
        private Direction _direction;
        private int _limit = -1;

        public SimpleSqlSelectBuilder(string table)
        {
            _table = table ?? throw new ArgumentNullException(nameof(table));
        }

        public static SimpleSqlSelectBuilder From(string table) => new SimpleSqlSelectBuilder(table);

        /// <summary>
        /// A null element throws after the earlier elements have already been added.
        /// </summary>
        public SimpleSqlSelectBuilder Column(params string[] columns)
        {
            foreach (var col in columns)
            {
                _columns.Add(col ?? throw new ArgumentNullException(nameof(columns)));
            }

            return this;
        }

        /// <summary>
        /// A later call replaces the earlier column and direction, since only one ORDER BY column
        /// is kept.
        /// </summary>
        public SimpleSqlSelectBuilder OrderBy(string column, Direction direction = Direction.ASC)
        {
            _orderBy = column ?? throw new ArgumentNullException(nameof(column));
            _direction = direction;
            return this;
        }

        /// <summary>
        /// Zero is kept and emits LIMIT 0; a negative value removes the limit.
        /// </summary>
        public SimpleSqlSelectBuilder Limit(int limit)
        {
            _limit = limit;
            return this;
        }

        /// <summary>
        /// Adds no parameter, so the condition text must not expect a bound value.
        /// </summary>
        public SimpleSqlSelectBuilder Where(string condition)
        {
            _conditions.Add(condition ?? throw new ArgumentNullException(nameof(condition)));
            return this;
        }

        public SimpleSqlSelectBuilder Where(string condition, byte[] value)
        {
            _conditions.Add(condition ?? throw new ArgumentNullException(nameof(condition)));
            _bindValues.Add(value ?? throw new ArgumentNullException(nameof(value)));
            // The parameter has an empty name, so it binds by position; each call of the factory
            // makes a new parameter, so the builder can fill several commands.
            _binds.Add(() => new SQLiteParameter("", value));
            return this;
        }

        public SQLiteCommand SetBinds(SQLiteCommand cmd)
        {
            foreach (var fun in _binds)
            {
                cmd.Parameters.Add(fun());
            }

            if (_limit >= 0)
            {
                cmd.Parameters.AddWithValue("@Limit", _limit);
            }

            return cmd;
        }

        /// <summary>
        /// Gets the SQL with ? placed as param holder; use with <see cref="GetBinds"/>.
        /// </summary>
        public string ToSql()
        {
            // Example: From("t").Column("a","b").Where("id = ?", v).OrderBy("a",
            // Direction.DESC).Limit(5) gives "SELECT a, b FROM t WHERE id = ? ORDER BY a DESC
            // LIMIT @Limit".
            var sb = new StringBuilder("SELECT ");
            sb.Append(_columns.Count == 0 ? "*" : string.Join(", ", _columns));

            sb.Append(" FROM ");
            sb.Append(_table);

            if (_conditions.Count > 0)
            {
                sb.Append(" WHERE ");
                sb.Append(string.Join(" AND ", _conditions));
            }

            if (_orderBy != null)
            {
                sb.Append(" ORDER BY ");
                sb.Append(_orderBy);
                sb.Append(" ");
                // The enum name itself, ASC or DESC, is written as SQL.
                sb.Append(_direction.ToString());
            }

            if (_limit >= 0)
            {
                sb.Append(" LIMIT @Limit");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Byte-array binds print as their type name, not their contents.
        /// </summary>
        public override string ToString() => new StringBuilder()
            .Append("SQL: ").Append(ToSql())
            .Append(" | ")
            .Append("Binds: ").Append(string.Join(",", GetBinds().Select(x => x.ToString())))
            .ToString();

        public IEnumerable<object> GetBinds()
        {
            // Returns a new list, with the limit appended last when it is set.
            var binds = new List<object>(_bindValues);
            if (_limit >= 0) 
            {
                binds.Add(_limit);
            }

            return binds;
        }

        #region Equals and HashCode

        protected bool Equals(SimpleSqlSelectBuilder other)
        {
            return _columns.Equals(other._columns)
                   && _conditions.Equals(other._conditions)
                   && _binds.Equals(other._binds)
                   && _bindValues.Equals(other._bindValues)
                   && _table == other._table
                   && _orderBy == other._orderBy
                   && _direction == other._direction
                   && _limit == other._limit;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((SimpleSqlSelectBuilder) obj);
        }

        public override int GetHashCode()
        {
            // The multiply-by-397 steps may overflow, and unchecked lets them wrap.
            unchecked
            {
                var hashCode = _columns.GetHashCode();
                hashCode = (hashCode*397) ^ _conditions.GetHashCode();
                hashCode = (hashCode*397) ^ _binds.GetHashCode();
                hashCode = (hashCode*397) ^ _bindValues.GetHashCode();
                hashCode = (hashCode*397) ^ _table.GetHashCode();
                hashCode = (hashCode*397) ^ (_orderBy != null ? _orderBy.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (int) _direction;
                hashCode = (hashCode*397) ^ _limit;
                return hashCode;
            }
        }

        /// <summary>
        /// The static object.Equals returns true when both sides are null and false when only one
        /// is, and otherwise calls the Equals override.
        /// </summary>
        public static bool operator ==(SimpleSqlSelectBuilder left, SimpleSqlSelectBuilder right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(SimpleSqlSelectBuilder left, SimpleSqlSelectBuilder right)
        {
            return !Equals(left, right);
        }

        #endregion
    }
}
