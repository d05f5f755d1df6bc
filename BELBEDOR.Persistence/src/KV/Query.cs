using System;
using System.Collections.Generic;
using BELBEDOR.Persistence.KV.Constant;

namespace BELBEDOR.Persistence.KV
{
    /// <summary>
    /// A key range walked in key order (or reversed); a null start or end key leaves that side
    /// open. Predicates filter the entries of the range.
    /// </summary>
    public class Query
    {
        public byte[] StartKey { get; set; }

        public bool StartKeyInclusive { get; set; } = true;

        public byte[] EndKey { get; set; }

        public bool EndKeyInclusive { get; set; } = true;

        public bool Reversed { get; set; }

        public int Prefetch { get; set; } = Defaults.Prefetch;

        public IList<Func<KeyValue, bool>> Predicates { get; set; } = new List<Func<KeyValue, bool>>();
    }
}
