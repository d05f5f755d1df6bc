/*
 * Sorts raw locator dictionaries into item locators and link locators to be deleted. From tries
 * each dictionary first as an item locator and only then as a link locator. A dictionary accepted
 * by both ends up only among the items, and one accepted by neither is dropped without error. The
 * getters return immutable copies, so callers cannot change the internal lists.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

using BELBEDOR.Core.Locator;

namespace BELBEDOR.Core.Mapper
{
    public class LocatorsToDelete
    {
        private readonly List<TypedItemLocator> _items;
        private readonly List<TypedLinkLocator> _links;

        public LocatorsToDelete()
        {
            _links = new List<TypedLinkLocator>();
            _items = new List<TypedItemLocator>();
        }

        public ImmutableList<TypedItemLocator> GetItemLocators()
        {
            // The builder copies the current contents, so the returned list does not follow later
            // additions to _items.
            var builder = ImmutableList.CreateBuilder<TypedItemLocator>();
            builder.AddRange(_items);
            return builder.ToImmutable();
        }

        public ImmutableList<TypedLinkLocator> GetLinkLocators()
        {
            var builder = ImmutableList.CreateBuilder<TypedLinkLocator>();
            builder.AddRange(_links);
            return builder.ToImmutable();
        }

        public static LocatorsToDelete From(IList<Dictionary<string, string>> locatorsToDelete)
        {
            LocatorsToDelete items = new LocatorsToDelete();
            foreach (var dictionary in locatorsToDelete)
            {
                // Item parsing wins. A dictionary that TypedItemLocator.TryOf accepts is never
                // offered to TypedLinkLocator.TryOf.
                Optional<TypedItemLocator> itemLocator = TypedItemLocator.TryOf(dictionary);
                if (itemLocator.IsPresent)
                {
                    items._items.Add(itemLocator.Get());
                }
                else
                {
                    // Reached only when the dictionary is not an item locator. If it is not a link
                    // locator either, nothing is recorded.
                    Optional<TypedLinkLocator> linkLocator = TypedLinkLocator.TryOf(dictionary);
                    if (linkLocator.IsPresent)
                    {
                        items._links.Add(linkLocator.Get());
                    }
                }
            }
            return items;
        }
    }
}
