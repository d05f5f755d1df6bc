/*
 * Describes a link between two typed items as one flat string dictionary. The link's own keys sit
 * alongside the source and target item keys, which are stored under the "__belbedor_source_" and
 * "__belbedor_target_" prefixes, plus shape and relation keys. Instances come either from Builder
 * or from an existing dictionary. The dictionary path, used by TryOf, rebuilds Source and Target
 * by stripping those prefixes. AsDictionary, GetInternalLinkLocator, GetLinkLocator and AsLocator
 * all read from the same internal map. Only GetLinkLocator drops the metadata keys.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace BELBEDOR.Core.Locator
{

    public class TypedLinkLocator
    {
        /// <summary>
        /// TryOf demands these four keys. The two type keys resolve to
        /// "__belbedor_source___belbedor_item_type" and "__belbedor_target___belbedor_item_type".
        /// Using the constants declared below is fine because they are compile-time constants.
        /// </summary>
        internal static readonly List<string> requiredKeys = new List<string>() { BelbedorShape, BelbedorRelation, BelbedorSource + TypedItemLocator.BelbedorItemType, BelbedorTarget + TypedItemLocator.BelbedorItemType };

        internal const string BelbedorTarget = Locator.BelbedorDictionaryKeyPrefix + "target_";
        internal const string BelbedorSource = Locator.BelbedorDictionaryKeyPrefix + "source_";
        internal const string BelbedorShape = Locator.BelbedorDictionaryKeyPrefix + "shape";
        internal const string BelbedorRelation = Locator.BelbedorDictionaryKeyPrefix + "relation";

        /// <summary>
        /// Filled only by the constructors and never modified afterwards.
        /// </summary>
        private readonly Dictionary<string, string> _locator;
        public TypedItemLocator Source { get; }
        public TypedItemLocator Target { get; }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key. If the link locator already
        /// holds a shape, relation or prefixed key, construction fails instead of overwriting it.
        /// </summary>
        private TypedLinkLocator(Builder builder)
        {
            _locator = new Dictionary<string, string>(Preconditions.CheckNotNull(builder.LinkLocator, "Argument can't be null").Dictionary);

            this.Source = Preconditions.CheckNotNull(builder.Source, "Argument can't be null");
            this.Target = Preconditions.CheckNotNull(builder.Target, "Argument can't be null");

            AddWithPrefix(this.Source, BelbedorSource);
            AddWithPrefix(this.Target, BelbedorTarget);

            _locator.Add(BelbedorShape, Preconditions.CheckNotNull(builder.ShapeId, "Argument can't be null"));
            _locator.Add(BelbedorRelation, Preconditions.CheckNotNull(builder.RelationName, "Argument can't be null"));
        }

        /// <summary>
        /// Does no validation itself. A dictionary without both prefixed item type keys makes
        /// CreateUsingPrefix throw KeyNotFoundException, so callers should go through TryOf.
        /// </summary>
        public TypedLinkLocator(IDictionary<string, string> dictionary)
        {
            _locator = new Dictionary<string, string>(dictionary);

            Source = CreateUsingPrefix(BelbedorSource);
            Target = CreateUsingPrefix(BelbedorTarget);
        }

        private void AddWithPrefix(TypedItemLocator itemLocator, string prefix)
        {
            foreach (var pair in itemLocator.AsDictionary())
            {
                // For example, the item key "id" becomes "__belbedor_source_id", and the item's
                // own type key becomes "__belbedor_source___belbedor_item_type".
                _locator.Add(prefix + pair.Key, pair.Value);
            }
        }

        private TypedItemLocator CreateUsingPrefix(string prefix)
        {
            // Strips the prefix, so "__belbedor_source_id" becomes "id" and
            // "__belbedor_source___belbedor_item_type" becomes "__belbedor_item_type". Keys of the
            // other item do not match this prefix and are left out.
            var dictionary = _locator.Where((entry) => entry.Key.StartsWith(prefix))
                                     .ToDictionary((entry) => entry.Key.Substring(prefix.Length), (entry) => entry.Value);

            // This literal must equal TypedItemLocator.BelbedorItemType, or the lookup after
            // stripping finds nothing.
            var type = dictionary["__belbedor_item_type"];

            return ItemLocator.Builder(dictionary).Build().WithType(type);
        }

        /// <summary>
        /// Returns a sorted, immutable copy that still contains every metadata and prefixed key.
        /// </summary>
        public ImmutableSortedDictionary<string, string> AsDictionary()
        {
            var builder = ImmutableSortedDictionary.CreateBuilder<string, string>();
            builder.AddRange(_locator);
            return builder.ToImmutable();
        }

        internal LinkLocator GetInternalLinkLocator()
        {
            // Keeps every metadata key, unlike GetLinkLocator.
            return LinkLocator.Builder(AsDictionary()).WithRelationName(GetRelationName()).Build();
        }

        public LinkLocator GetLinkLocator()
        {
            // LocatorCleaner removes every key starting with "__belbedor_" or "__x_platform_"
            // except "__x_platform_fqn". All prefixed item keys, shape and relation disappear
            // here, and the relation name is passed back in separately.
            return LinkLocator.Builder(LocatorCleaner.Clean(AsDictionary())).WithRelationName(GetRelationName()).Build();
        }

        /// <summary>
        /// Both getters throw KeyNotFoundException when the key is absent. That can happen only for
        /// instances built from a dictionary that lacks it.
        /// </summary>
        public string GetRelationName() => _locator[BelbedorRelation];
        public string GetShapeId() => _locator[BelbedorShape];

        /// <summary>
        /// Creates a TypedLinkLocator from a Dictionary or HashMap.
        /// </summary>
        /// <param name="locator">The Dictionary containing the link keys</param>
        /// <returns>The TypedLinkLocator; throws a FormatException if no link locator can be found from the dictionary</returns>
        public static TypedLinkLocator Of(IDictionary<string, string> locator)
        {
            return TryOf(locator).OrElseThrow(new FormatException($"Dictionary is not a valid Item Locator: {locator}"));
        }


        /// <summary>
        /// Attempts to create a TypedLinkLocator from a Dictionary or HashMap.
        /// </summary>
        /// <param name="locator">The Dictionary containing the link keys</param>
        /// <returns>An Optional of TypedLinkLocator, empty if no link locator can be found from the dictionary</returns>
        public static Optional<TypedLinkLocator> TryOf(IDictionary<string, string> locator)
        {
            string metadataType;

            // The type must be exactly "link", compared with case.
            if (!locator.TryGetValue(Locator.BelbedorType, out metadataType) || !metadataType.Equals("link"))
            {
                return Optional<TypedLinkLocator>.Empty();
            }

            // One missing required key is enough to return Empty rather than throw.
            bool keysMissing = requiredKeys.Any(requiredKey => !locator.ContainsKey(requiredKey));
            return keysMissing ? Optional<TypedLinkLocator>.Empty() : Optional<TypedLinkLocator>.Of(new TypedLinkLocator(locator));
        }

        public LinkLocator AsLocator()
        {
            // Passes the full internal map, metadata included, together with the relation name.
            return LinkLocator.FromDict(_locator, GetRelationName());
        }

        public static Builder NewBuilder() => new Builder();

        /// <summary>
        /// Gathers the parts for the private constructor, and each setter rejects null. The setters
        /// can be called in any order. A part that was never set is still null when Build runs, so
        /// Build fails in the constructor's null checks. Each Build creates a new locator from the
        /// builder's current values.
        /// </summary>
        public class Builder
        {
            public LinkLocator LinkLocator { get; private set; }
            public TypedItemLocator Source { get; private set; }
            public TypedItemLocator Target { get; private set; }
            public string ShapeId { get; private set; }
            public string RelationName { get; private set; }

            internal Builder() { }

            public Builder WithLinkLocator(LinkLocator linkLocator)
            {
                Preconditions.CheckNotNull(linkLocator, "Argument can't be null");

                this.LinkLocator = linkLocator;
                return this;
            }

            public Builder WithSourceLocator(TypedItemLocator sourceLocator)
            {
                Preconditions.CheckNotNull(sourceLocator, "Argument can't be null");

                this.Source = sourceLocator;
                return this;
            }

            public Builder WithTargetLocator(TypedItemLocator targetLocator)
            {
                Preconditions.CheckNotNull(targetLocator, "Argument can't be null");

                this.Target = targetLocator;
                return this;
            }

            public Builder WithShapeId(string shapeId)
            {
                Preconditions.CheckNotNull(shapeId, "Argument can't be null");

                this.ShapeId = shapeId;
                return this;
            }

            public Builder WithRelationName(string relationName)
            {
                Preconditions.CheckNotNull(relationName, "Argument can't be null");

                this.RelationName = relationName;
                return this;
            }

            public TypedLinkLocator Build()
            {
                return new TypedLinkLocator(this);
            }
        }
    }
}
