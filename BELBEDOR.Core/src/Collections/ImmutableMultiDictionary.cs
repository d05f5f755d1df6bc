/*
 * Read-only view over a MultiDictionary that copies its source at construction, so later changes
 * to that source are not seen. Lookups, key checks and enumeration all go to the private copy, and
 * no method adds or removes entries.
 */
using System.Collections;
using System.Collections.Generic;

namespace BELBEDOR.Core.Collections
{
    public class ImmutableMultiDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, IList<TValue>>>
    {
        /// <summary>
        /// Owned copy, never shared with the caller that supplied the source.
        /// </summary>
        private readonly MultiDictionary<TKey, TValue> delegateDict;

        public ImmutableMultiDictionary()
        {
            this.delegateDict = new MultiDictionary<TKey, TValue>();
        }

        /// <summary>
        /// Copies each key with all of its values, in their existing order.
        /// </summary>
        public ImmutableMultiDictionary(MultiDictionary<TKey, TValue> delegateDict)
        {
            this.delegateDict = CopyOf(Preconditions.CheckNotNull(delegateDict, "Argument can't be null"));
        }

        /// <summary>
        /// Each key of a plain dictionary becomes a one-element value list.
        /// </summary>
        public ImmutableMultiDictionary(IDictionary<TKey, TValue> delegateDict)
        {
            this.delegateDict = CopyOf(Preconditions.CheckNotNull(delegateDict, "Argument can't be null"));
        }

        public IEnumerable<TKey> Keys => delegateDict.Keys;

        public bool ContainsKey(TKey key)
        {
            return delegateDict.ContainsKey(key);
        }

        /// <summary>
        /// Throws KeyNotFoundException for an absent key rather than returning an empty list.
        /// </summary>
        public IList<TValue> this[TKey key] => delegateDict[key];

        public IEnumerator<KeyValuePair<TKey, IList<TValue>>> GetEnumerator()
        {
            return delegateDict.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private static MultiDictionary<TKey, TValue> CopyOf(MultiDictionary<TKey, TValue> map)
        {
            MultiDictionary<TKey, TValue> copy = new MultiDictionary<TKey, TValue>();
            // Values are re-added one at a time, which builds fresh lists instead of sharing the
            // source's lists.
            foreach (KeyValuePair<TKey, IList<TValue>> entry in map)
            {
                foreach (TValue v in entry.Value)
                {
                    copy.Add(entry.Key, v);
                }
            }

            return copy;
        }

        private static MultiDictionary<TKey, TValue> CopyOf(IDictionary<TKey, TValue> map)
        {
            MultiDictionary<TKey, TValue> copy = new MultiDictionary<TKey, TValue>();
            foreach (KeyValuePair<TKey, TValue> entry in map)
            {
                copy.Add(entry.Key, entry.Value);
            }

            return copy;
        }
    }
}
