/*
 * Dictionary helpers for bulk adding, comparing, hashing, lookup without exceptions and printing.
 * Each works only on the dictionaries it is given and shares no state.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace BELBEDOR.Core.Extensions
{
    internal static class Dicts
    {
        public static void  AddRange<K,V>(this IDictionary<K, V> target, IDictionary<K, V> source)
        {
            foreach (KeyValuePair<K, V> pair in source)
            {
                // A key already present in target makes Add throw, and the pairs added before it
                // stay added.
                target.Add(pair.Key, pair.Value);
            }
        }
        
        public static bool DictEquals<K, V>(this IDictionary<K, V> x, IDictionary<K, V> y)
        {
            if (x == null && y == null)
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            // Two dictionaries are equal when the set difference of their key-value pairs is empty
            // in both directions, so {a:1} and {a:2} differ.
            return !x.Except(y).Concat(y.Except(x)).ToList().Any();
        }

        public static int DictHashCode<K,V>(this IDictionary<K, V> obj)
        {
            if (obj == null)
            {
                return 31; 
            }

            int hash = 0;
            // Sorting requires keys that the default comparer can compare, but it does not change
            // the sum. A null value throws when its hash is taken.
            foreach (KeyValuePair<K, V> pair in obj.ToImmutableSortedDictionary())
            {
                hash += 31 * (pair.Key.GetHashCode() + pair.Value.GetHashCode());
            }
            return hash;
        }

        public static R RemoveAndGet<K, R>(this IDictionary<K, R> d, K k)
        {
            d.TryGetValue(k, out R r);
            // Returns default(R) when the key was absent, so a stored default value cannot be told
            // apart from a missing key.
            return d.Remove(k) ? r : default(R);
        }

        public static R Get<K, R>(this IDictionary<K, R> d, K k)
        {
            d.TryGetValue(k, out R r);
            return r;
        }

        public static ImmutableDictionary<K, V> SetItemIfNotPresent<K, V>(this ImmutableDictionary<K, V> dict, K key, V value)
        {
            if (dict.ContainsKey(key))
            {
                return dict;
            }

            return dict.Add(key, value);
        }

        public static string PrettyPrint<K, V>(this IDictionary<K, V> dict)
        {
            return dict.Aggregate("{\n", (current, pair) => current + $" {pair.Key}: {pair.Value}\n") + "}";
        }
    }
}
