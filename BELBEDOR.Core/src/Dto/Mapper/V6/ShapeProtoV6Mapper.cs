/*
 * Maps one shape between the DTO and ShapeProtoV6. Id, type and order are copied as they are.
 * Attributes pass through the injected mapper between the dictionary and a PropertyMessage list,
 * and relations pass through the relation list mapper. Reading yields a ShapeBuilder whose
 * relations are still RelationBuilders, so building them is left to whoever builds the shape.
 */
using System.Collections.Generic;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Dto.Mapper.V6
{
    public class ShapeProtoV6Mapper : ProtoMapperWithBuilder<Shape, ShapeBuilder, ShapeProtoV6>
    {
        /// <summary>
        /// Maps attributes to a list of PropertyMessage, not to a map as in V5.
        /// </summary>
        private readonly ProtoMapper<IDictionary<string, Value>, IList<PropertyMessage>> _valueMapMapper;
        private readonly ProtoMapperWithBuilder<IList<Relation>, IList<RelationBuilder>, IList<RelationProtoV6>> _relationListMapper;

        public ShapeProtoV6Mapper(ProtoMapper<IDictionary<string, Value>, IList<PropertyMessage>> valueMapMapper,
                                  ProtoMapperWithBuilder<IList<Relation>, IList<RelationBuilder>, IList<RelationProtoV6>> relationListMapper)
        {
            _valueMapMapper = Preconditions.CheckNotNull(valueMapMapper, "Argument can't be null");
            _relationListMapper = Preconditions.CheckNotNull(relationListMapper, "Argument can't be null");
        }

        public ShapeBuilder MapProtoToDtoBuilder(ShapeProtoV6 proto)
        {
            return new ShapeBuilder
            {
                Id = proto.ShapeId,
                Type = proto.ShapeType,
                Order = proto.Order,
                Attributes = _valueMapMapper.MapProtoToDto(proto.Attributes),
                Relations = _relationListMapper.MapProtoToDtoBuilder(proto.Relations)
            };
        }

        public ShapeProtoV6 MapDtoToProto(Shape dto)
        {
            return new ShapeProtoV6
            {
                ShapeId = dto.Id,
                ShapeType = dto.Type,
                Order = dto.Order,
                Attributes = { _valueMapMapper.MapDtoToProto(dto.Attributes) },
                Relations = { _relationListMapper.MapDtoToProto(dto.Relations) }
            };
        }
    }
}
