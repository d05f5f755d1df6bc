/*
 * Binds one member of TObject to a typed Field so it can be read out as a Value and written back
 * from one: CreateValue runs the getter and lets the field convert the result, and SetFromValue
 * lets the field convert the Value and passes it to the setter.
 */
using System;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Field;

namespace BELBEDOR.Core.Shape
{
    public class Property<TObject, TField> : IProperty<TObject>
    {
        private readonly Field<TField> _field;
        private readonly Func<TObject, TField> _getter;
        private readonly Action<TObject, TField> _setter;

        public Property(Field<TField> field, Func<TObject, TField> getter, Action<TObject, TField> setter)
        {
            _field = Preconditions.CheckNotNull(field, "Field cannot be null");
            _getter = Preconditions.CheckNotNull(getter, "Getter cannot be null");
            _setter = Preconditions.CheckNotNull(setter, "Setter cannot be null");
        }

        public Value CreateValue(TObject owner)
        {
            return _field.CreateValue(_getter(owner));
        }

        public void SetFromValue(TObject owner, Value value)
        {
            _setter(owner, _field.FromValue(value));
        }
    }
}
