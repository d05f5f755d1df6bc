/*
 * Maps each key to a list of values, backed by an ordinary dictionary of lists. Add appends to a
 * key's list and creates it on first use, while Set replaces the whole list. The static builders
 * fill a new instance by running every item through key and value selectors.
 */
using System.Collections;
using System.Collections.Generic;

namespace BELBEDOR.Core.Collections
{
    public class MultiDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, IList<TValue>>>
    {
        private readonly IDictionary<TKey, IList<TValue>> storage;

        public MultiDictionary() : this(new Dictionary<TKey, IList<TValue>>())
        {
        }

        /// <summary>
        /// Stores the given dictionary itself, so entries added through either reference appear in
        /// both.
        /// </summary>
        public MultiDictionary(IDictionary<TKey, IList<TValue>> backing)
        {
            this.storage = Preconditions.CheckNotNull(backing, "Argument can't be null");
        }

        /// <summary>
        /// Groups items under the selected key. For example, "ab", "ac" and "b" keyed by their
        /// first character give 'a' mapped to ["ab","ac"] and 'b' mapped to ["b"].
        /// </summary>
        public static MultiDictionary<K, V> IndexBy<K, V>(IEnumerable<V> items, Getter<V, K> keyGetter)
        {
            return From(items, keyGetter, x => x);
        }

        public static MultiDictionary<K, V> From<K, V, I>(IEnumerable<I> items, Getter<I, K> keyGetter,
            Getter<I, V> valueGetter)
        {
            MultiDictionary<K, V> result = new MultiDictionary<K, V>();
            foreach (I item in items)
            {
                result.Add(keyGetter(item), valueGetter(item));
            }

            return result;
        }

        /// <summary>
        /// Duplicates are kept, and values stay in insertion order within a key's list.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            if (!storage.ContainsKey(key))
            {
                storage.Add(key, new List<TValue>());
            }

            storage[key].Add(value);
        }

        public void Set(TKey key, TValue value)
        {
            // Replaces rather than appends, so any earlier values under the key are discarded.
            storage[key] = new List<TValue> {value};
        }

        public IEnumerable<TKey> Keys => storage.Keys;

        public bool ContainsKey(TKey key)
        {
            return storage.ContainsKey(key);
        }

        /// <summary>
        /// Returns the stored list itself, so changes made to it alter the dictionary.
        /// </summary>
        public IList<TValue> this[TKey key]
        {
            get
            {
                if (!storage.ContainsKey(key))
                    throw new KeyNotFoundException(
                        $"The given key {key} was not found in the collection.");
                return storage[key];
            }
        }

        public IEnumerator<KeyValuePair<TKey, IList<TValue>>> GetEnumerator()
        {
            return storage.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
