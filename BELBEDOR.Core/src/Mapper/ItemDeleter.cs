/*
 * Deletes a batch of items: for each typed locator it looks up an item definition and passes it
 * the plain locator. The callback runs once per deletion. Locators with no matching definition are
 * skipped silently and are not counted.
 */
using System.Collections.Generic;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Core.Locator;

namespace BELBEDOR.Core.Mapper
{
    public class ItemDeleter
    {
        private readonly IItemDefinitionRepository _itemDefinitionRepository;

        public ItemDeleter(IItemDefinitionRepository itemDefinitionRepository)
        {
            _itemDefinitionRepository = Preconditions.CheckNotNull(itemDefinitionRepository);
        }

        public void DeleteAll(IList<TypedItemLocator> itemLocators, 
            System.Action incrementDeletedItems
        )
        {
            foreach (var itemLocator in itemLocators)
            {
                var itemDefinition = _itemDefinitionRepository.GetItemDefinitionByTypeName(itemLocator.GetType());

                if (itemDefinition != null)
                {
                    itemDefinition.DeleteItem(itemLocator.AsLocator());
                    // The counter runs only after DeleteItem returns. If one deletion throws, the
                    // loop stops, and the deletions before it have already been counted.
                    incrementDeletedItems();
                }
            }
        }
    }
}
