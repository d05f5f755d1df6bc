using System.Collections.Generic;
using System.Collections.Immutable;
using BELBEDOR.Core.Extensions;

namespace BELBEDOR.Core.Locator
{
    /// <summary>
    /// A key-value locator of a link between two items. Its builder always adds a
    /// "__belbedor_type" entry with value "link", and equality depends only on the entries.
    /// </summary>
    public class LinkLocator : Locator
    {
        /// <summary>
        /// An empty immutable link locator instance.
        /// </summary>
        public static readonly LinkLocator Empty = Builder().Build();

        /// <summary>
        /// Stored under the "__belbedor_type" key when LinkLocatorBuilder.Build runs;
        /// TypedLinkLocator.TryOf accepts only this value.
        /// </summary>
        internal const string TypeLinkLocator = "link";

        /// <summary>
        /// Creates an empty builder.
        /// </summary>
        public new static LinkLocatorBuilder Builder() => new(InternalBuilder());

        /// <summary>
        /// Creates a new builder using the given map as a starting point.
        /// </summary>
        public new static LinkLocatorBuilder Builder(IEnumerable<KeyValuePair<string, string>> map) =>
            new(InternalBuilder(map));

        internal LinkLocator(IDictionary<string, string> dictionary) : base(dictionary) { }

        /// <summary>
        /// Converts a dictionary into a LinkLocator instance carrying the given relation name.
        /// </summary>
        public static LinkLocator FromDict(IDictionary<string, string> dict, string relationName) =>
            Builder(dict).WithRelationName(relationName).Build();

        protected bool Equals(LinkLocator other) => Dictionary.DictEquals(other.Dictionary);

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

            if (obj is not LinkLocator locator)
            {
                return false;
            }

            return Equals(locator);
        }

        public override int GetHashCode() => Dictionary.DictHashCode();

        public static bool operator ==(LinkLocator? left, LinkLocator? right) => object.Equals(left, right);

        public static bool operator !=(LinkLocator? left, LinkLocator? right) => !object.Equals(left, right);

        public class LinkLocatorBuilder : LocatorBuilder<LinkLocator>
        {
            public LinkLocatorBuilder(
                ImmutableDictionary<string, string>.Builder builder
            ) : base(builder) { }

            /// <summary>
            /// Stores the relation name under "__belbedor_relation", replacing any name already
            /// there, so the link can be found again by name.
            /// </summary>
            public LinkLocatorBuilder WithRelationName(string relationName)
            {
                Builder[TypedLinkLocator.BelbedorRelation] = Preconditions.CheckNotNull(relationName, "Argument can't be null");
                return this;
            }

            public override LinkLocator Build()
            {
                // Same as for item locators: a different value already under the key makes Add
                // throw, the same value changes nothing.
                Builder.Add(BelbedorType, TypeLinkLocator);
                return new LinkLocator(Builder.ToImmutable());
            }
        }
    }
}
