/*
 * Gives case-insensitive lookup over a string-keyed map. Every key is wrapped in Key, whose
 * equality and hash use only the lowercased text, while Original keeps the spelling that was
 * given. The map is built once in the constructor and never changes. Get returns default(E) when
 * no key matches.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace BELBEDOR.Core.Shape {
    internal class CaseInsensitiveStringDictionary<E> {
        private readonly ImmutableDictionary<Key, E> _delegate;

        public CaseInsensitiveStringDictionary(IDictionary<string, E> dict) {
            _delegate = ImmutableDictionary.CreateRange(LowercaseKey(MoreObjects.FirstNonNull(dict, ImmutableDictionary<string, E>.Empty)));
        }

        public IEnumerable<Key> Keys {
            get {
                return _delegate.Keys;
            }
        }

        public E Get(string key) {
            return Get(new Key(key));
        }

        public E Get(Key k) {
            return _delegate.GetValueOrDefault(k);
        }

        private static IEnumerable<KeyValuePair<Key, E> > LowercaseKey(IDictionary<string, E> dict) {
            // ToDictionary throws ArgumentException if two keys differ only in case, such as
            // "Name" and "name", because both become equal Keys.
            return dict.ToDictionary(x => new Key(x.Key), x => x.Value);
        }
    }

    internal class Key {
        private readonly string _key;

        public Key(string key) {
            Original = key;
            _key = key.ToLower();
        }

        public string Lower {
            get {
                return _key;
            }
        }

        public string Original { get; }

        public override string ToString() {
            return Original;
        }

        public override bool Equals(object obj) {
            var other = obj as Key;
            return (other != null) && (Lower == other.Lower);
        }

        public override int GetHashCode() {
            return Lower.GetHashCode();
        }
    }
}
