/*
 * Base for per-type codecs: subclasses turn an item into its key and bytes, decode bytes back, and
 * may declare named plain, unique and multi indexes.
 */
using System.Collections.Generic;
using BELBEDOR.Persistence.KV;

namespace BELBEDOR.Persistence.Item
{
    public abstract class Storer<T>
    {
        private readonly Dictionary<string, Index<T>> EMPTY_INDEX = new Dictionary<string, Index<T>>();
        private readonly Dictionary<string, MultiIndex<T>> EMPTY_MULTI_INDEX = new Dictionary<string, MultiIndex<T>>();

        public abstract byte[] Key(T item);

        public abstract byte[] Encode(T item);

        public abstract T Decode(byte[] key, byte[] bytes);

        /// <summary>
        /// The defaults are empty, so a subclass without overrides is stored with no indexes.
        /// </summary>
        public virtual IDictionary<string, Index<T>> Indexes()
        {
            return EMPTY_INDEX;
        }

        public virtual IDictionary<string, Index<T>> UniqueIndexes()
        {
            return EMPTY_INDEX;
        }

        public virtual IDictionary<string, MultiIndex<T>> MultiIndexes()
        {
            return EMPTY_MULTI_INDEX;
        }
    }
}
