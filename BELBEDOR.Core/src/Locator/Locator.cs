using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

using BELBEDOR.Core.Extensions;

namespace BELBEDOR.Core.Locator
{
    /// <summary>
    ///     <para>
    ///         Fundamental BELBEDOR class that represents where items are located in a distributed medium
    ///         is defined by its Locator. A Locator can be thought as a simple type of Map or Hash.
    ///     </para>
    ///     
    ///     <para>
    ///         Locators are implemented as an immutable map. Locator objects shouldn't be built manually,
    ///         one may require the use of specific builders tied to particular Locator types.
    ///     </para>
    /// </summary>
    public abstract class Locator
    {
        /// <summary>
        ///     Instance's immutable dictionary, sorted by key.
        /// </summary>
        /// <value>Dictionary of key value pairs</value>
        public ImmutableSortedDictionary<string, string> Dictionary { get; }

        /// <summary>
        /// Strips internal metadata keys on every access, so each read builds a fresh dictionary.
        /// </summary>
        internal IDictionary<string, string> CleanDictionary => LocatorCleaner.Clean(Dictionary);

        /// <summary>
        /// Keys starting with this prefix are metadata; LocatorCleaner removes them from cleaned
        /// views.
        /// </summary>
        internal const string BelbedorDictionaryKeyPrefix = "__belbedor_";
        internal const string BelbedorType = BelbedorDictionaryKeyPrefix + "type";

        /// <summary>
        /// Gets the value of the specified key in the Locator.
        /// </summary>
        /// <param name="key">The Key</param>
        /// <returns>The Value, or an empty string if the key is not present</returns>
        public string Get(string key)
            => Dictionary.GetValueOrDefault(key) ?? "";

        /// <summary>
        /// Represents the Locator as a human friendly formatted string.
        /// </summary>
        /// <returns>A classic awesome string representation of the Locator</returns>
        public override string ToString()
            => Dicts.PrettyPrint(Dictionary);

        /// <summary>
        /// Copies the input into a sorted immutable map, so later changes to the caller's
        /// dictionary do not affect the locator. A null dictionary is rejected.
        /// </summary>
        internal Locator(IDictionary<string, string> dictionary)
        {
            Dictionary = Preconditions.CheckNotNull(dictionary, "Argument can't be null").ToImmutableSortedDictionary();
        }

        protected static ImmutableDictionary<string, string>.Builder InternalBuilder()
            => ImmutableDictionary.CreateBuilder<string, string>();

        /// <summary>
        /// Duplicate keys in the map cause ImmutableDictionary.CreateRange to throw.
        /// </summary>
        protected static ImmutableDictionary<string, string>.Builder InternalBuilder(IEnumerable<KeyValuePair<string, string>> map)
            => ImmutableDictionary.CreateRange(map).ToBuilder();

        protected static ImmutableDictionary<string, string>.Builder InternalBuilder(Locator copy)
             => InternalBuilder(copy.Dictionary);


        /// <summary>
        /// Abstract Locator Builder
        /// </summary>
        /// <typeparam name="L">The Locator Type</typeparam>
        public abstract class LocatorBuilder<L>
        {
            public abstract L Build();

            protected ImmutableDictionary<string, string>.Builder Builder { get; }

            /// <summary>
            /// Subclasses pass in the builder that Add and AddAll write into; it may not be null.
            /// </summary>
            protected LocatorBuilder(ImmutableDictionary<string, string>.Builder builder)
            {
                Builder = Preconditions.CheckNotNull(builder, "Argument can't be null");
            }


            /// <summary>
            /// Adds/replaces a key-value pair into the locator
            /// </summary>
            /// <param name="key">The Key</param>
            /// <param name="value">The Value</param>
            /// <returns>The Builder to maintain a fluent interface</returns>
            public LocatorBuilder<L> Add(string key, string value)
            {
                // Builder.Add throws if the key is already present with a different value, so
                // despite the summary this never replaces an existing entry.
                Builder.Add(key, value);
                return this;
            }

            /// <summary>
            /// Add all values in a given Map to the locator
            /// </summary>
            /// <param name="dict">Dictionary of values to be added</param>
            /// <returns>The Builder to maintain a fluent interface</returns>
            public LocatorBuilder<L> AddAll(IDictionary<string, string> dict)
            {
                // A key that clashes partway through throws after the earlier pairs have already
                // been added, leaving the builder partly filled.
                foreach (var pair in dict)
                {
                    Builder.Add(pair.Key, pair.Value);
                }

                return this;
            }
        }
    }

    /// <summary>
    /// Separates user keys from metadata keys, which start with "__belbedor_" or "__x_platform_".
    /// </summary>
    public static class LocatorCleaner
    {
        public static ImmutableDictionary<string, string> Clean(Locator locator)
        {
            return Clean(locator.Dictionary);
        }

        public static ImmutableDictionary<string, string> Clean(IDictionary<string, string> dictionary)
        {
            var builder = ImmutableDictionary.CreateBuilder<string, string>();

            foreach (var pair in dictionary)
            {
                if (!IsMetaKey(pair.Key))
                {
                    builder.Add(pair);
                }
            }

            return builder.ToImmutable();
        }

        public static bool IsEmpty(Locator locator)
        {
            return IsEmpty(locator.Dictionary);
        }

        public static bool IsEmpty(IDictionary<string, string> map)
        {
            // A map holding only metadata keys counts as empty, and so does a map with no entries
            // at all.
            return map.All(entry => IsMetaKey(entry.Key));
        }

        private static bool IsMetaKey(string key)
        {
            // This one platform key is user data despite its prefix; the comparison ignores case,
            // while the prefix checks below are case sensitive.
            if ("__x_platform_fqn".Equals(key, System.StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (key.StartsWith(Locator.BelbedorDictionaryKeyPrefix))
            {
                return true;
            }

            if (key.StartsWith("__x_platform_"))
            {
                return true;
            }

            return false;
        }
    }
}
