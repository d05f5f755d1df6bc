/*
 * Maps an envelope onto an object that already exists instead of building a new one. The instance
 * passed to the constructor is handed back as the native instance, and shape attributes are
 * written onto it. Saving does nothing and returns that same object.
 */
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Shape;
using BELBEDOR.Core.Shape.Dto;

namespace BELBEDOR.Core.Mapper
{
    internal class JustMap<S> : NativeItemMapper
    {
        private readonly S _instance;

        public JustMap(IItemDefinition definition, IItemRepository repository, S instance) : base(definition, repository)
        {
            _instance = Preconditions.CheckNotNull(instance);
        }

        protected override void ApplyShape(object instance, IShape shape, Dto.Shape shapeDto)
        {
            // A CLEAR shape leaves the instance untouched. Otherwise only attributes are applied;
            // relations in the shape DTO are not touched here.
            if(shapeDto.Action == Action.CLEAR)
            {
                return;
            }
            shape.ApplyAttributes(instance, shapeDto.Attributes);
        }

        protected override object CreateNativeInstance(Correlation correlation, ShapesByName shapesByName)
        {
            return _instance;
        }

        protected override object SaveInstance(Correlation correlation, ShapesByName shapesByName, object instance)
        {
            return instance;
        }
    }
}
