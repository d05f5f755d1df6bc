/*
 * Adds a shape to an item. If a shape with the same id already exists, it instead diffs the
 * existing shape against the new one and applies the resulting attribute and relation actions to
 * the item.
 */
using System;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Builders;

namespace BELBEDOR.Core.Rebase.Diff.Action
{
    using Shape = BELBEDOR.Core.Dto.Shape;

    class AddShapeDiffAction : DiffAction
    {
        private readonly Shape _shape;


        public AddShapeDiffAction(Shape shape) {
            _shape = Preconditions.CheckNotNull(shape);
        }

        public void Apply(ItemBuilder item) {
            foreach (var shape in item.Shapes) {
                if (shape.Id != _shape.Id) {
                    continue;
                }
                
                // The existing builder is turned into a DTO because the differs compare Shape
                // DTOs.
                var dto = shape.Build();
             
                // apply diffs to existing shape  
                var attributesDiffActions = AttributesDiffer.Diff(dto, _shape);
                foreach (var action in attributesDiffActions) {
                    // Each action is applied to the whole item and finds its shape again by id.
                    action.Apply(item);
                }

                var relationDiffActions = RelationDiffer.Diff(dto, _shape);
                foreach (var action in relationDiffActions) {
                    action.Apply(item);
                }
                // Only the first shape with a matching id is merged.
                return;
            }

            var newShape = _shape.AsBuilder();

            // Only the shape is marked ADD; its attributes and relations keep the actions they
            // already carry.
            newShape.Action = Dto.Action.ADD;
            
            item.Shapes.Add(newShape);
        }

    }

}
