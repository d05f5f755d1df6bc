/*
 * Maps relations between the DTO and RelationProtoV5, sending the target address through the
 * injected address mapper in both directions.
 */
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Core.Locator;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Dto.Mapper.V5
{
    public class RelationProtoV5Mapper : ProtoMapperWithBuilder<Relation, RelationBuilder, RelationProtoV5>
    {
        private readonly ProtoMapper<Address, AddressProtoV5> _addressMapper;

        public RelationProtoV5Mapper(ProtoMapper<Address, AddressProtoV5> addressMapper)
        {
            _addressMapper = Preconditions.CheckNotNull(addressMapper, "Argument can't be null");
        }

        public RelationBuilder MapProtoToDtoBuilder(RelationProtoV5 proto)
        {
            return new RelationBuilder
            {
                Name = proto.RelationName,
                LinkLocator = LinkLocator.Builder(proto.LinkLocator).WithRelationName(proto.RelationName).Build(),
                Address = _addressMapper.MapProtoToDto(proto.TargetAddress)
            };
        }

        public RelationProtoV5 MapDtoToProto(Relation dto)
        {
            return new RelationProtoV5
            {
                RelationName = dto.Name,
                TargetAddress = _addressMapper.MapDtoToProto(dto.TargetAddress),
                LinkLocator = { dto.LinkLocator.Dictionary }
            };
        }
    }
}
