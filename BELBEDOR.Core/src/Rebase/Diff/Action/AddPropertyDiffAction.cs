/*
 * Writes a property value into the matching shape's attributes. The value is marked UPDATE when
 * the key already exists and ADD when it does not.
 */
using System;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Builders;

namespace BELBEDOR.Core.Rebase.Diff.Action
{

    class AddPropertyDiffAction : ShapeDiffAction
    {

        private readonly string _propId;
        private readonly Value _value;

        
        public AddPropertyDiffAction(string shapeId, 
            string propId, 
            Value value
        ) : base(shapeId) 
        {
            _propId = Preconditions.CheckNotNull(propId);
            _value = Preconditions.CheckNotNull(value);
        }

        protected override void Apply(ShapeBuilder shape)
        {
            bool exists = shape.Attributes.ContainsKey(_propId);
            // Any old value is overwritten. For example, an existing key "color" is stored as
            // UPDATE, and a new key "size" is stored as ADD.
            shape.Attributes[_propId] = _value with { Action = exists ? Dto.Action.UPDATE : Dto.Action.ADD };
        }

    }

}
