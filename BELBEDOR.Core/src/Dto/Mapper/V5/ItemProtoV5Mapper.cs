/*
 * Maps items between the DTO and ExternalItemProtoV5 and hands shapes to an injected list mapper.
 * Reading builds an ItemBuilder, which MapProtoToDto then builds. Writing fills the scalar fields
 * first and then the shapes map, keyed by shape id.
 */
using System.Collections.Generic;
using System.Linq;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Core.Internal;
using BELBEDOR.Core.Locator;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Dto.Mapper.V5
{
    public class ItemProtoV5Mapper : IVersionedItemProtoMapper<ExternalItemProtoV5>
    {
        private readonly ProtoMapperWithBuilder<IList<Shape>, IList<ShapeBuilder>, IList<ShapeProtoV5>> _shapeListMapper;

        public ItemProtoV5Mapper(ProtoMapperWithBuilder<IList<Shape>, IList<ShapeBuilder>, IList<ShapeProtoV5>> shapeListMapper)
        {
            _shapeListMapper = Preconditions.CheckNotNull(shapeListMapper, "Argument can't be null");
        }

        public ItemBuilder MapProtoToDtoBuilder(ExternalItemProtoV5 proto)
        {
            return new ItemBuilder
            {
                Type = BelbedorItemTypeParser.ValueOf(proto.ObjectType),
                Name = proto.ExternalName,
                Locator = ItemLocator.Builder(proto.ExternalLocator).Build(),
                Shapes = _shapeListMapper.MapProtoToDtoBuilder(proto.Shapes.Values.ToList()),
                Subscription = new Reference(proto.SubscriptionName, proto.SubscriptionName)
            };
        }

        public Item MapProtoToDto(ExternalItemProtoV5 proto)
        {
            return MapProtoToDtoBuilder(proto).Build();
        }

        public ExternalItemProtoV5 MapDtoToProto(Item dto)
        {
            var proto = new ExternalItemProtoV5
            {
                ExternalName = dto.Name,
                ObjectType = dto.Type.ToString(),
                SubscriptionName = Hashing.ItemHasher.GetSubscription(dto),
                ExternalLocator = { dto.Locator.Dictionary }
            };
            // ToDictionary throws ArgumentException if two shapes share a ShapeId.
            proto.Shapes.Add(_shapeListMapper.MapDtoToProto(dto.Shapes).ToDictionary(x => x.ShapeId, x => x));
            return proto;
        }
    }
}
