/*
 * Deletes links between items, each described by a typed link locator. The target item is looked
 * up first, then the source item, both through the item definition repository. If either lookup
 * fails, the call ends silently. Otherwise it walks from the source's definition to the shape with
 * the locator's shape id, then to the relation with its relation name, and asks that relation to
 * remove the link. A missing definition, shape or relation at any step also ends the call without
 * effect.
 */
using System.Collections.Generic;

using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Shape;

namespace BELBEDOR.Core.Mapper
{
    public class LinkDeleter
    {
        private readonly IItemDefinitionRepository _itemDefinitionRepository;

        public LinkDeleter(IItemDefinitionRepository itemDefinitionRepository)
        {
            _itemDefinitionRepository = Preconditions.CheckNotNull(itemDefinitionRepository);
        }

        public void DeleteAll(IList<TypedLinkLocator> linkLocators)
        {
            foreach (var linkLocator in linkLocators)
            {
                Delete(linkLocator);
            }
        }

        public void Delete(TypedLinkLocator linkLocator)
        {
            object target = FindItemBy(linkLocator.Target);
            // Checking the target first means a missing target skips the source lookup entirely.
            if (target == null)
            {
                return;
            }

            object source = FindItemBy(linkLocator.Source);
            if (source == null)
            {
                return;
            }

            // Each null-conditional step stops the chain once a definition, shape or relation is
            // not found, so nothing is removed.
            _itemDefinitionRepository.GetItemDefinitionByTypeName(linkLocator.Source.GetType())
                                       ?.GetShapes(source).Find(s => s.ShapeId.Id == linkLocator.GetShapeId())
                                       ?.GetRelations(source).Find(r => r.Name == linkLocator.GetRelationName())
                                       ?.RemoveLink(source, linkLocator.GetLinkLocator(), target);
        }

        private object FindItemBy(TypedItemLocator locator)
        {
            // The definition is picked by the locator's GetType() value. With no matching
            // definition this returns null, and Delete treats that as a missing item.
            return _itemDefinitionRepository.GetItemDefinitionByTypeName(locator.GetType())?.Find(locator.AsLocator());
        }
    }
}
