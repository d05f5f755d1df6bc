/*
 * Marks an existing property REMOVE in the matching shape and leaves it in the map;
 * ItemDiffer.ApplyRemoves drops it later.
 */
using System;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Builders;

namespace BELBEDOR.Core.Rebase.Diff.Action
{

    class RemovePropertyDiffAction : ShapeDiffAction
    {

        private readonly string _propId;


        public RemovePropertyDiffAction(string shapeId, 
            string propId
        ) : base(shapeId) 
        {
            _propId = Preconditions.CheckNotNull(propId);
        }

        protected override void Apply(ShapeBuilder shape) {
            shape.Attributes.TryGetValue(_propId, out var value);

            // An absent key, or a key that holds null, leaves the shape unchanged; no REMOVE entry
            // is added.
            if (value == null)
            {
                return;
            }

            shape.Attributes[_propId] = value with { Action = Dto.Action.REMOVE };
        }

    }

}
