/*
 * Template for turning an item envelope into a native object. MapToNativeItem stores the envelope
 * and builds a ShapesMapper for its channel, then asks the subclass to create an instance. It
 * applies each shape that the item carries, including extra shapes whose ids the definition does
 * not declare, which are mapped and resolved through the definition. Finally it asks the subclass
 * to save the instance and returns MoreObjects.FirstNonNull of the saved result and the created
 * instance. _envelope and _shapeMapper are overwritten on every call and are shared by the helper
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Shape;
using BELBEDOR.Core.Shape.Dto;
using BELBEDOR.Core.Shape.Dynamic;

namespace BELBEDOR.Core.Mapper
{
    public abstract class NativeItemMapper
    {
        protected readonly IItemDefinition _definition;
        protected readonly IItemRepository _itemRepository;

        /// <summary>
        /// Both fields are replaced on each MapToNativeItem call. GetExtraShapes and
        /// GetExtraRelations read _shapeMapper, so they need a prior call.
        /// </summary>
        protected ItemEnvelope _envelope;
        protected ShapesMapper _shapeMapper;

        protected abstract object CreateNativeInstance(Correlation correlation, ShapesByName shapesByName);

        protected abstract object SaveInstance(Correlation correlation, ShapesByName shapesByName, object instance);

        protected abstract void ApplyShape(object instance, IShape shape, BELBEDOR.Core.Dto.Shape shapeDto);

        internal NativeItemMapper(IItemDefinition definition, IItemRepository repository)
        {
            _definition = Preconditions.CheckNotNull(definition);
            _itemRepository = Preconditions.CheckNotNull(repository);
        }

        public object MapToNativeItem(ItemEnvelope envelope)
        {
            _envelope = Preconditions.CheckNotNull(envelope);
            // The shape mapper must exist before AsShapesByName and GetAllShapes, which may map
            // extra shapes through it.
            _shapeMapper = new ShapesMapper(envelope.Channel);

            Dto.Item item = envelope.Item;
            var shapesByName = _shapeMapper.AsShapesByName(item.Shapes);
            var correlation = Correlation.From(_envelope);
            var instance = CreateNativeInstance(correlation, shapesByName);
            // Shapes are resolved after the instance is created, so CreateNativeInstance sees only
            // the ShapesByName view.
            var shapes = GetAllShapes(item);
            ApplyShapes(instance, item.ShapesById, shapes);
            var saved = SaveInstance(correlation, shapesByName, instance);
            return MoreObjects.FirstNonNull(saved, instance);
        }

        protected ImmutableList<IShape> GetAllShapes(Dto.Item item)
        {
            var resolvedShapes = GetExtraShapes(item.ShapesById, _definition.Shapes);
            // Declared shapes come first and extras are appended, which fixes the order
            // ApplyShapes uses.
            return _definition.Shapes.AddRange(resolvedShapes);
        }

        protected IList<IShape> GetExtraShapes(IDictionary<string, Dto.Shape> dtoShapes, IList<IShape> shapes)
        {
            // Example: DTO keys {a, b, c} with declared ids {a} leave {b, c} as extras.
            HashSet<string> extraShapeIds = new HashSet<string>(dtoShapes.Keys);

            // Declared ids that the DTO lacks are simply not in the set, and Remove ignores them.
            shapes.Select(x => x.ShapeId.Id).ToList().ForEach(x => extraShapeIds.Remove(x));

            if (extraShapeIds.Count == 0)
            {
                return ImmutableList.Create<IShape>();
            }

            // Each extra id is keyed to the definition mapped from its own DTO shape.
            var shapesDefinition = extraShapeIds.ToDictionary(x => x, name => _shapeMapper.MapToShapeDefinition(dtoShapes[name]));
            return _definition.ResolveShapes(shapesDefinition);
        }

        protected ImmutableList<IRelation> GetAllRelations(IShape shape, Dto.Shape shapeDto)
        {
            return shape.Relations.AddRange(GetExtraRelations(shape, shapeDto, shape.Relations));
        }

        protected ImmutableList<IRelation> GetExtraRelations(IShape shape, Dto.Shape shapeDto, ImmutableList<IRelation> relations)
        {
            // Starts from the DTO's relation names and removes each declared name. Example: DTO
            // {owner, tags} with declared {owner} leaves {tags}.
            ImmutableHashSet<string> extraRelationNames = relations
                .Select(x => x.Name)
                .Aggregate(shapeDto.Relations.Select(x => x.Name).ToImmutableHashSet(), (current, relName) => current.Remove(relName));
            if (extraRelationNames.IsEmpty)
            {
                return ImmutableList<IRelation>.Empty;
            }

            // Keeps every DTO relation whose name is extra, in DTO order, including repeated
            // names.
            var extraDtoRelations = shapeDto.Relations
              .Where(p => extraRelationNames.Contains(p.Name))
              .Aggregate(ImmutableList<Dto.Relation>.Empty, (current, dtoRel) => current.Add(dtoRel));

            return shape.ResolveRelations(_shapeMapper.MapToListRelationDefinition(extraDtoRelations), CreateTargetResolver());
        }

        private TargetResolver CreateTargetResolver()
        {
            // The resolver reads the target's correlation locator. It yields empty when that
            // locator is not a typed item locator or when the repository returns no class for its
            // type.
            return target =>
            {
                var locator = TypedItemLocator.TryOf(target.Correlation.ItemLocator.Dictionary);
                if (!locator.IsEmpty)
                {
                    return Optional<Type>.OfNullable(_itemRepository.GetClazzByType(locator.Get().GetType()));
                }

                return Optional<Type>.Empty();
            };
        }

        private void ApplyShapes(object instance, ImmutableSortedDictionary<string, Dto.Shape> dtoShapes, ImmutableList<IShape> shapes)
        {
            foreach (var shape in shapes)
            {
                // A shape whose id has no DTO entry is skipped, so the subclass never sees it.
                var shapeDto = dtoShapes.GetValueOrDefault(shape.ShapeId.Id, null);
                if (shapeDto != null)
                {
                    ApplyShape(instance, shape, shapeDto);
                }
            }
        }
    }
}
