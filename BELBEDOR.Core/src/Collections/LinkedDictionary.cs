/*
 * Generic dictionary that keeps entries in insertion order. It wraps a non-generic
 * OrderedDictionary and casts keys and values back to TKey and TValue on the way out. Every read
 * goes through the backing store, and Keys, Values and CopyTo produce snapshot lists rather than
 * live views.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace BELBEDOR.Core.Collections
{
    public sealed class LinkedDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        private readonly OrderedDictionary _backing = new OrderedDictionary();

        /// <summary>
        /// Lazily projects the backing entries into typed pairs in insertion order; the casts hold
        /// because only the typed methods write to the backing store.
        /// </summary>
        private IEnumerable<KeyValuePair<TKey, TValue>> KeyValuePairs =>
            _backing.OfType<DictionaryEntry>()
                .Select(e => new KeyValuePair<TKey, TValue>((TKey) e.Key, (TValue) e.Value));

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return KeyValuePairs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Writes through the indexer, so a duplicate key replaces the stored value instead of
        /// throwing as Add(key, value) does.
        /// </summary>
        public void Add(KeyValuePair<TKey, TValue> item)
        {
            _backing[item.Key] = item.Value;
        }

        public void Clear()
        {
            _backing.Clear();
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return _backing.Contains(item.Key);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            KeyValuePairs.ToList().CopyTo(array, arrayIndex);
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            // Removes the entry only when the key exists and its value matches by object.Equals.
            // For example, removing (k, 2) when k maps to 3 returns false and keeps the entry.
            if (!TryGetValue(item.Key, out var val) || !Equals(val, item.Value))
            {
                return false;
            }

            Remove(item.Key);
            return true;
        }

        public int Count => _backing.Count;

        public bool IsReadOnly => _backing.IsReadOnly;

        public bool ContainsKey(TKey key)
        {
            return _backing.Contains(key);
        }

        public void Add(TKey key, TValue value)
        {
            // OrderedDictionary.Add throws ArgumentException when the key is already present.
            _backing.Add(key, value);
        }

        public bool Remove(TKey key)
        {
            // Checked first because OrderedDictionary.Remove does not report whether anything was
            // removed.
            var ret = _backing.Contains(key);
            if (ret)
            {
                _backing.Remove(key);
            }

            return ret;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            if (_backing.Contains(key))
            {
                value = (TValue) _backing[key];
                return true;
            }

            // A missing key yields default(TValue) and false.
            value = default;
            return false;
        }

        public TValue this[TKey key]
        {
            get
            {
                if (TryGetValue(key, out var val))
                {
                    return val;
                }

                throw new KeyNotFoundException();
            }
            // Adds a new key at the end, or replaces the value of an existing key.
            set => _backing[key] = value;
        }

        /// <summary>
        /// These are snapshots: later changes to the dictionary do not show in a list that was
        /// already returned.
        /// </summary>
        public ICollection<TKey> Keys => _backing.Keys.OfType<TKey>().ToList();

        public ICollection<TValue> Values => _backing.Values.Cast<TValue>().ToList();
    }
}
