/*
 * Maps items between the DTO and ExternalItemProtoV6 with an injected shape list mapper. Unlike
 * V5, shapes travel as a repeated list, so no keying by shape id happens in either direction. The
 * subscription name is read back through SubscriptionParser.Parse.
 */
using System.Collections.Generic;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Core.Internal;
using BELBEDOR.Core.Locator;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Dto.Mapper.V6
{
    public class ItemProtoV6Mapper : IVersionedItemProtoMapper<ExternalItemProtoV6>
    {
        private readonly ProtoMapperWithBuilder<IList<Shape>, IList<ShapeBuilder>, IList<ShapeProtoV6>> _shapeListMapper;

        public ItemProtoV6Mapper(ProtoMapperWithBuilder<IList<Shape>, IList<ShapeBuilder>, IList<ShapeProtoV6>> shapeListMapper)
        {
            _shapeListMapper = Preconditions.CheckNotNull(shapeListMapper, "Argument can't be null");
        }

        public ItemBuilder MapProtoToDtoBuilder(ExternalItemProtoV6 proto)
        {
            return new ItemBuilder
            {
                Type = BelbedorItemTypeParser.ValueOf(proto.ObjectType),
                Name = proto.ExternalName,
                Locator = ItemLocator.Builder(proto.ExternalLocator).Build(),
                Shapes = _shapeListMapper.MapProtoToDtoBuilder(proto.Shapes),
                Subscription = SubscriptionParser.Parse(proto.SubscriptionName)
            };
        }

        /// <summary>
        /// Builds from MapProtoToDtoBuilder, so both read paths produce the same item.
        /// </summary>
        public Item MapProtoToDto(ExternalItemProtoV6 proto)
        {
            return MapProtoToDtoBuilder(proto).Build();
        }

        public ExternalItemProtoV6 MapDtoToProto(Item dto)
        {
            return new ExternalItemProtoV6
            {
                ExternalName = dto.Name,
                ObjectType = dto.Type.ToString(),
                SubscriptionName = Hashing.ItemHasher.GetSubscription(dto),
                ExternalLocator = { dto.Locator.Dictionary },
                Shapes = { _shapeListMapper.MapDtoToProto(dto.Shapes) }
            };
        }
    }
}
