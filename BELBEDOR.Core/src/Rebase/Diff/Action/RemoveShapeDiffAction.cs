/*
 * Marks the first shape whose id equals the stored shape's id as REMOVE and leaves it in the list
 * for ItemDiffer.ApplyRemoves. The stored shape supplies only its id, and when no shape matches
 * nothing happens.
 */
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Builders;
using System;

namespace BELBEDOR.Core.Rebase.Diff.Action
{
    using Shape = BELBEDOR.Core.Dto.Shape;
    class RemoveShapeDiffAction : DiffAction
    {
        private readonly Shape _shape;

        public RemoveShapeDiffAction(Shape shape) {
            _shape = Preconditions.CheckNotNull(shape);
        }

        public void Apply(ItemBuilder item) {
            var shapeToDelete = _shape.Id;
            foreach (var shape in item.Shapes) {
                if (shape.Id != shapeToDelete) {
                    continue;
                }
                shape.Action = Dto.Action.REMOVE;
                return;
            }
        }

    }

}
