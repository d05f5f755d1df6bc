/*
 * Abstract keyed item store: lookup by locator, a full read, a membership test on raw keys, and a
 * difference against another bucket built on that test.
 */
using System;
using System.Collections.Generic;
using BELBEDOR.Core.Locator;

namespace BELBEDOR.Core.Transport.Internal.Items {
    public abstract class ItemBucket<T> {
        public abstract T FindByLocator(ItemLocator locator);

        public abstract IEnumerable<T> FetchAll();

        public abstract IEnumerable<T> Minus(Func<byte[], bool> otherContains);

        public abstract bool ContainsKey(byte[] key);

        /// <summary>
        /// Keeps items whose raw key the other bucket lacks; only the other bucket's ContainsKey is
        /// used.
        /// </summary>
        public IEnumerable<T> Minus(ItemBucket<T> other) {
            return Minus(other.ContainsKey);
        }
    }
}
