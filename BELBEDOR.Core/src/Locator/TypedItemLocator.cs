using System;
using System.Collections.Generic;
using System.Collections.Immutable;

using static BELBEDOR.Core.Locator.Locator;

namespace BELBEDOR.Core.Locator
{
    public class TypedItemLocator : ItemLocator
    {
        /// <summary>
        /// Resolves to "__belbedor_item_type"; TypedLinkLocator looks this key up by its literal
        /// text, so both must stay equal.
        /// </summary>
        internal const string BelbedorItemType = BelbedorDictionaryKeyPrefix + "item_" + "type";

        /// <summary>
        /// TypedItemLocator can be constructed from a Dictionary containing __belbedor_item_type.
        /// </summary>
        public TypedItemLocator(IDictionary<string, string> dictionary, string type)
            : base(ImmutableDictionary.CreateRange(dictionary).SetItem(BelbedorItemType, Preconditions.CheckNotNull(type, "Argument can't be null")))
        {
        }

        /// <summary>
        /// Hides object.GetType, so only calls made through a TypedItemLocator reference reach this
        /// method.
        /// </summary>
        public string GetType() => Dictionary[BelbedorItemType];
        public IDictionary<string, string> AsDictionary() => Dictionary;
        public ItemLocator AsLocator() => ItemLocator.Builder(AsDictionary()).Build();

        /// <summary>
        /// Creates a TypedItemLocator from a Dictionary or HashMap.
        /// </summary>
        /// <param name="locator">The Dictionary containing __belbedor_item_type</param>
        /// <returns>The TypedItemLocator; throws a FormatException if no item locator can be found from the dictionary</returns>
        public static TypedItemLocator Of(IDictionary<string, string> locator)
        {
            return TryOf(locator).OrElseThrow(new FormatException($"Dictionary is not a valid Item Locator: {locator}"));
        }

        /// <summary>
        /// Attempts to create a TypedItemLocator from a Dictionary or HashMap.
        /// </summary>
        /// <param name="locator">The Dictionary containing __belbedor_item_type</param>
        /// <returns>Optional of TypedItemLocator. Empty if no item locator can be found from the dictionary</returns>
        public static Optional<TypedItemLocator> TryOf(IDictionary<string, string> locator)
        {
            string metadataType;
            // Only a dictionary whose metadata type equals TypeItemLocator exactly (case
            // sensitive) is accepted.
            if (!locator.TryGetValue(BelbedorType, out metadataType) || !metadataType.Equals(TypeItemLocator))
            {
                return Optional<TypedItemLocator>.Empty();
            }

            string type;
            if (locator.TryGetValue(BelbedorItemType, out type))
            {
                // The constructor sets the item type key a second time; ImmutableDictionary.SetItem
                // replaces the existing value with the same value read here.
                return Optional<TypedItemLocator>.Of(new TypedItemLocator(locator, type));
            }
            return Optional<TypedItemLocator>.Empty();
        }
    }
}
