/*
 * Builds a new native instance for a create: it starts from an empty instance made by the item
 * definition, copies the attributes of each shape not marked NOOP, and passes the result to the
 * definition's Create method.
 */
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Shape;
using BELBEDOR.Core.Shape.Dto;

namespace BELBEDOR.Core.Mapper
{
    /// <summary>
    /// Maps a CREATE data transfer object, namely a <see cref="Item"/>, into a native instance.
    /// </summary>
    public class Create : NativeItemMapper
    {
        public Create(IItemDefinition definition, IItemRepository repository) : base(definition, repository)
        {
        }

        /// <inheritdoc cref="NativeItemMapper"/>
        protected override void ApplyShape(object instance, IShape shape, Core.Dto.Shape shapeDto)
        {
            // A NOOP shape leaves the instance unchanged for that shape.
            if (shapeDto.Action == Action.NOOP)
            {
                return;
            }

            // Only attributes are applied here; unlike Update, relation DTOs in the shape are not
            // linked.
            shape.ApplyAttributes(instance, shapeDto.Attributes);
        }

        /// <inheritdoc cref="NativeItemMapper"/>
        protected override object? CreateNativeInstance(Correlation correlation, ShapesByName shapesByName)
        {
            return _definition.CreateEmptyInstance(correlation, shapesByName);
        }

        /// <inheritdoc cref="NativeItemMapper"/>
        protected override object? SaveInstance(Correlation correlation, ShapesByName shapesByName, object? instance)
        {
            // The instance may be null, since CreateNativeInstance is declared to return a
            // nullable object.
            return _definition.Create(correlation, shapesByName, instance);
        }
    }
}
