/*
 * Base class for actions that change a single shape. It finds the first shape with the stored id
 * and hands that shape to the subclass's Apply. When no shape matches, the action does nothing and
 * reports nothing.
 */
using System;
using BELBEDOR.Core.Dto.Builders;

namespace BELBEDOR.Core.Rebase.Diff.Action
{
    abstract class ShapeDiffAction : DiffAction {
        private readonly string _shapeId;

        protected ShapeDiffAction(string shapeId) {
            _shapeId = Preconditions.CheckNotNull(shapeId);
        }

        public void Apply(ItemBuilder item) {
            foreach (var shape in item.Shapes) {
                if (shape.Id != _shapeId) {
                    continue;
                }
                Apply(shape);
                return;
            }
        }

        protected abstract void Apply(ShapeBuilder shape);

    }

}
