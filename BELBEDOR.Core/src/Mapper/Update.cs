using System;
using System.Collections.Generic;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Shape;
using BELBEDOR.Core.Shape.Dto;
using BELBEDOR.Core.Collections;
using BELBEDOR.Core.Locator;
using Action = BELBEDOR.Core.Dto.Action;

namespace BELBEDOR.Core.Mapper
{
    /// <summary>
    /// Maps an UPDATE DTO, a.k.a. an <see cref="Item"/>, into a native instance.
    /// </summary>
    public class Update : NativeItemMapper
    {
        public Update(IItemDefinition definition, IItemRepository repository) : base(definition, repository)
        {
        }

        /// <inheritdoc cref="NativeItemMapper"/>
        protected override void ApplyShape(object instance, IShape shape, Core.Dto.Shape shapeDto)
        {
            if (shapeDto.Action == Action.NOOP)
            {
                return;
            }

            shape.ApplyAttributes(instance, shapeDto.Attributes);
            // Relations are applied after attributes and only for shapes whose action is not NOOP.
            ApplyRelations(instance, shape, shapeDto);
        }

        /// <inheritdoc cref="NativeItemMapper"/>
        protected override object CreateNativeInstance(Correlation correlation, ShapesByName shapesByName)
        {
            // The existing instance is loaded by the correlation's locator instead of being built
            // empty as on create.
            return _definition.Find(correlation.ItemLocator);
        }

        /// <inheritdoc cref="NativeItemMapper"/>
        protected override object SaveInstance(Correlation correlation, ShapesByName shapesByName, object instance)
        {
            return _definition.Save(correlation, shapesByName, instance);
        }

        /// <summary>
        /// Applies relations between shapes and other items. For that purpose we must have the items it relates to
        /// in memory. Therefore, this function:
        ///  * Loads all the items that are related with the current one according to the relation DTO;
        ///  * Changes the relation according to the relation DTO suitable with the target item in memory.
        /// </summary>
        /// <param name="instance">The upstream native instance to apply the relations to.</param>
        /// <param name="shape">The upstream Shape corresponding to the DTO being mapped.</param>
        /// <param name="shapeDto">The DTO with the data to most with the upstream instance.</param>
        private void ApplyRelations(object instance, IShape shape, Core.Dto.Shape shapeDto)
        {
            // Several relation DTOs may share one name, so they are grouped by name and processed
            // per group.
            var shapeRelationsByName = MultiDictionary<string, Core.Dto.Relation>.IndexBy(
                shapeDto.Relations,
                r => r.Name
            );

            var allRelations = GetAllRelations(shape, shapeDto);
            // Iteration follows the shape's known relations. DTO relations whose name matches none
            // of them are ignored.
            foreach (var relation in allRelations)
            {
                if (shapeRelationsByName.ContainsKey(relation.Name))
                {
                    foreach (var relationDto in SortRelations(shapeRelationsByName[relation.Name]))
                    {
                        var targetTypeClass = relation.TargetType;
                        // The target is looked up in this envelope's channel, whatever channel it
                        // was created in.
                        var targetCorrelation = Correlation.From(relationDto.TargetAddress, _envelope.Channel);
                        var targetInstance = _itemRepository.FindItem(targetTypeClass, targetCorrelation.ItemLocator);
                        // A target that cannot be found is skipped without error, and that DTO
                        // leaves no trace on the instance.
                        if (targetInstance != null)
                        {
                            var linkLocator = ShapesMapper.CreateLinkLocator(relationDto);
                            // A REMOVE relation removes its link; any other action creates it. The
                            // link locator is built from the whole DTO.
                            if (relationDto.Action == Action.REMOVE)
                            {
                                relation.RemoveLink(instance, linkLocator, targetInstance);
                            }
                            else
                            {
                                relation.CreateLink(instance, linkLocator, targetInstance);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A special relation ordering. We order the relations by their actions prioritizing removal first.
        /// For example, if on the collection of relations there is a removal and also an update, we want the
        /// removal to happen first. Otherwise, the update would fail to find the relation being updated
        /// and nothing would happen.
        /// </summary>
        /// <param name="relations">The relation DTOs to be sorted.</param>
        /// <returns>The relations sorted to be applied without trouble.</returns>
        private static IList<Relation> SortRelations(IList<Relation> relations)
        {
            // Copying leaves the caller's list in its original order.
            var removalFirst = new List<Relation>(relations);
            // List.Sort is not stable, so relations with equal actions may come out in a different
            // relative order. Example: [UPDATE, REMOVE, ADD] becomes [REMOVE, ADD, UPDATE].
            removalFirst.Sort((x, y) => GetActionOrder(x.Action).CompareTo(GetActionOrder(y.Action)));
            return removalFirst;
        }
        private static int GetActionOrder(Action action)
        {
            // An action outside these four throws ArgumentException and stops the relation pass
            // for the whole item.
            return action switch
            {
                Action.REMOVE => 0,
                Action.NOOP => 1,
                Action.ADD => 2,
                Action.UPDATE => 3,
                _ => throw new ArgumentException("Unknown action: " + action.ToString())
            };
        }
    }
}
