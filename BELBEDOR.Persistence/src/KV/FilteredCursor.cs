using System;
using System.Collections.Generic;
using System.Linq;

namespace BELBEDOR.Persistence.KV
{
    /// <summary>
    /// Passes on only the entries that satisfy every predicate; disposing it disposes the wrapped
    /// cursor.
    /// </summary>
    public class FilteredCursor : ICursor
    {
        private readonly ICursor _cursor;
        private readonly IList<Func<KeyValue, bool>> _predicates;

        public FilteredCursor(ICursor cursor, IList<Func<KeyValue, bool>> predicates)
        {
            _cursor = cursor ?? throw new ArgumentNullException(nameof(cursor));
            _predicates = predicates ?? new List<Func<KeyValue, bool>>();
        }

        public KeyValue Next()
        {
            KeyValue next;
            while ((next = _cursor.Next()) != null)
            {
                if (_predicates.All(predicate => predicate(next)))
                {
                    return next;
                }
            }

            return null;
        }

        public void Dispose()
        {
            _cursor.Dispose();
        }
    }
}
