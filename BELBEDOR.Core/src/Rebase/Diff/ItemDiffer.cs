/*
 * Builds the list of actions that turns one item into another: the name, the correlation id, then
 * the shapes. It also applies such a list to an item's builder. Apply keeps entries marked REMOVE.
 * ForceApply strips them and then recomputes the NOOP markers from the bottom up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Core.Rebase.Diff.Action;

namespace BELBEDOR.Core.Rebase.Diff
{
    class ItemDiffer
    {

        private readonly ShapesDiffer _shapesDiffer = new ShapesDiffer();

        public IList<DiffAction> Diff(Item oldItem, Item newItem) {
            var actions = new List<DiffAction>();

            // A null old name throws here.
            if (!oldItem.Name.Equals(newItem.Name))
            {
                actions.Add(new ChangeNameDiffAction(newItem.Name));
            }

            // The action is added whenever the chosen id is non-empty, even when the old and new
            // ids are equal.
            var correlationId = MoreObjects.FirstNonEmptyOrDefault(oldItem.CorrelationId, newItem.CorrelationId);
            if (!string.IsNullOrEmpty(correlationId))
            {
                actions.Add(new SetCorrelationIdDiffAction(correlationId));
            }

            actions.AddRange(_shapesDiffer.Diff(oldItem.ShapesById, newItem.ShapesById));

            return actions;
        }

        public Item Apply(Item item, IList<DiffAction> actions) {
            // With no actions the same item instance is returned, without a rebuild.
            if (actions.Count == 0) {
                return item;
            }
            return ApplyDiffs(item, actions).Build();
        }

        public Item ForceApply(Item item, IList<DiffAction> actions) {
            if (actions.Count == 0) {
                return item;
            }
            var builder = ApplyDiffs(item, actions);

            return ApplyRemoves(builder).Build();
        }

        public static ItemBuilder ApplyRemoves(ItemBuilder builder) {

            // Shapes marked REMOVE are dropped first, so they take no part in the NOOP checks
            // below.
            builder.Shapes = builder.Shapes.Where(x => x.Action != Dto.Action.REMOVE).ToList();
            foreach (var shape in builder.Shapes)
            {
                shape.Relations = shape.Relations.Where(x=> x.Action != Dto.Action.REMOVE).ToList();
                shape.Attributes = shape.Attributes.Where(e=> e.Value.Action != Dto.Action.REMOVE)
                    .ToDictionary(e => e.Key, e => e.Value);
                // A shape becomes NOOP only when every remaining relation and attribute is NOOP. A
                // shape left with neither also becomes NOOP, because All is true on an empty
                // sequence.
                var isNoop = shape.Relations.Select(x => x.Action).Concat(shape.Attributes.Values.Select(x => x.Action))
                    .All(x => x == Dto.Action.NOOP);
                if (isNoop) {
                    shape.Action = Dto.Action.NOOP;
                }
            }
            // The item becomes NOOP when every remaining shape is NOOP, which includes the case
            // where no shapes remain.
            var isShapesNoop = builder.Shapes.Select(x => x.Action)
                .All(x => x == Dto.Action.NOOP);
            if (isShapesNoop) {
                builder.Action = Dto.Action.NOOP;
            }
            return builder;
        }

        private static ItemBuilder ApplyDiffs(Item item, IEnumerable<DiffAction> actions) {
            var builder = item.AsBuilder();
            // Actions run in list order, so a later action on the same entry overwrites an earlier
            // one.
            foreach (var action in actions)
            {
                action.Apply(builder);
            }
            return builder;
        }

    }

}
