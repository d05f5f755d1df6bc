using System.Collections.Generic;
using System.Collections.Immutable;
using BELBEDOR.Core.Extensions;

namespace BELBEDOR.Core.Locator
{
    /// <summary>
    /// A key-value locator. Its builder always adds a "__belbedor_type" entry with value "item",
    /// and equality depends only on the entries.
    /// </summary>
    public class ItemLocator : Locator
    {
        /// <summary>
        /// An empty immutable locator instance.
        /// </summary>
        public static readonly ItemLocator Empty = Builder().Build();
        /// <summary>
        /// Stored under the "__belbedor_type" key when ItemLocatorBuilder.Build runs.
        /// </summary>
        internal const string TypeItemLocator = "item";

        /// <summary>
        /// Creates an empty locator instance.
        /// </summary>
        /// <returns>An empty locator instance.</returns>
        public new static ItemLocatorBuilder Builder() => new(InternalBuilder());

        /// <summary>
        /// Creates a new builder using the given map as a starting point.
        /// The manifest in the provided map will be discarded, and a new one constructed
        /// from the keys of the map.
        /// </summary>
        /// <param name="map">A map to populate the initial state of the builder.</param>
        /// <returns>A new builder object with the current context.</returns>
        public new static ItemLocatorBuilder Builder(IEnumerable<KeyValuePair<string, string>> map) =>
            new (InternalBuilder(map));

        /// <summary>
        /// Copies the given locator.
        /// </summary>
        /// <param name="copy">An instance to copy from.</param>
        /// <returns>A new builder object with the current context.</returns>
        public new static ItemLocatorBuilder Builder(ItemLocator copy)
            => new(InternalBuilder(copy));
        /// <summary>
        /// Internal, so code outside the assembly gets instances only through the builders, Empty
        /// or FromDict.
        /// </summary>
        internal ItemLocator(IDictionary<string, string> dictionary) : base(dictionary) { }

        /// <summary>
        /// Overrides the type on the locator with the given value. All locators in BELBEDOR need to have a type.
        /// Calling this method will return <strong>a new instance</strong> with the type overridden.
        /// </summary>
        /// <param name="type">The type of the locator.</param>
        /// <returns>A new locator instance.</returns>
        public TypedItemLocator WithType(string type) => new(Dictionary, type);

        /// <summary>
        /// Compares entries only, including the type entry, so two separate instances with equal
        /// entries are equal.
        /// </summary>
        protected bool Equals(ItemLocator other) => Dictionary.DictEquals(other.Dictionary);

        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Instances of derived types pass this check and are compared by entries alone.
            if (obj is not ItemLocator locator)
            {
                return false;
            }

            return Equals(locator);
        }

        /// <summary>
        /// Built from the same dictionary as Equals, so equal locators hash alike.
        /// </summary>
        public override int GetHashCode() => Dictionary.DictHashCode();

        /// <summary>
        /// object.Equals treats two nulls as equal and one null as unequal before calling the
        /// overridden Equals.
        /// </summary>
        public static bool operator ==(ItemLocator? left, ItemLocator? right) => object.Equals(left, right);

        public static bool operator !=(ItemLocator? left, ItemLocator? right) => !object.Equals(left, right);

        /// <summary>
        /// Converts a dictionary into a Locator instance.
        /// </summary>
        /// <param name="dict">The dictionary to convert.</param>
        /// <returns>A Locator instance.</returns>
        public static ItemLocator FromDict(IDictionary<string, string> dict) => Builder().AddAll(dict).Build();

        /// <summary>
        /// Checks whether this <see cref="ItemLocator" /> is empty.
        /// A locator is empty if it does not contain any entry with some value.
        /// </summary>
        /// <returns><see langword="true"/> if this <see cref="ItemLocator" /> is empty; <see langword="false"/> otherwise.</returns>
        public bool IsEmpty() => LocatorCleaner.IsEmpty(this);

        public class ItemLocatorBuilder : LocatorBuilder<ItemLocator>
        {
            public ItemLocatorBuilder(
                ImmutableDictionary<string, string>.Builder builder
            ) : base(builder) { }


            public override ItemLocator Build()
            {
                // This writes into the builder itself, so the entry remains after Build. If the
                // key already holds a different value, Add throws ArgumentException; if it holds
                // the same value, nothing changes.
                Builder.Add("__belbedor_type", TypeItemLocator);
                // ToImmutable takes a snapshot, so later edits to the builder do not affect this
                // locator.
                return new ItemLocator(Builder.ToImmutable());
            }
        }
    }
}
