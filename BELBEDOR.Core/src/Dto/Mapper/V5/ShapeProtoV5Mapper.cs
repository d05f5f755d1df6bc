/*
 * Maps one shape between the DTO and ShapeProtoV5. Id, type and order are copied directly.
 * Attributes go through the injected string-map mapper and relations through the injected relation
 * list mapper, and the same pair handles both directions. Reading yields a ShapeBuilder whose
 * relations are still builders, so building them is left to the caller.
 */
using System.Collections.Generic;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Dto.Mapper.V5
{
    public class ShapeProtoV5Mapper : ProtoMapperWithBuilder<Shape, ShapeBuilder, ShapeProtoV5>
    {
        private readonly ProtoMapper<IDictionary<string, Value>, IDictionary<string, ValueMessage>> _valueMapMapper;
        private readonly ProtoMapperWithBuilder<IList<Relation>, IList<RelationBuilder>, IList<RelationProtoV5>> _relationListMapper;

        public ShapeProtoV5Mapper(ProtoMapper<IDictionary<string, Value>, IDictionary<string, ValueMessage>> valueMapMapper,
                                  ProtoMapperWithBuilder<IList<Relation>, IList<RelationBuilder>, IList<RelationProtoV5>> relationListMapper)
        {
            _valueMapMapper = Preconditions.CheckNotNull(valueMapMapper, "Argument can't be null");
            _relationListMapper = Preconditions.CheckNotNull(relationListMapper, "Argument can't be null");
        }

        public ShapeBuilder MapProtoToDtoBuilder(ShapeProtoV5 proto)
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

        public ShapeProtoV5 MapDtoToProto(Shape dto)
        {
            return new ShapeProtoV5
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
