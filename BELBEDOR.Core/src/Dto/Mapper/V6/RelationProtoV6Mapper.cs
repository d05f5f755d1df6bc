/*
 * Maps relations between the DTO and RelationProtoV6, sending the target address through the
 * injected address mapper in both directions.
 */
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Core.Locator;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Dto.Mapper.V6
{
    public class RelationProtoV6Mapper : ProtoMapperWithBuilder<Relation, RelationBuilder, RelationProtoV6>
    {
        private readonly ProtoMapper<Address, AddressProtoV6> _addressMapper;

        public RelationProtoV6Mapper(ProtoMapper<Address, AddressProtoV6> addressMapper)
        {
            _addressMapper = Preconditions.CheckNotNull(addressMapper, "Argument can't be null");
        }

        public RelationBuilder MapProtoToDtoBuilder(RelationProtoV6 proto)
        {
            return new RelationBuilder
            {
                Name = proto.RelationName,
                LinkLocator = LinkLocator.Builder(proto.LinkLocator).WithRelationName(proto.RelationName).Build(),
                Address = _addressMapper.MapProtoToDto(proto.TargetAddress)
            };
        }

        public RelationProtoV6 MapDtoToProto(Relation dto)
        {
            return new RelationProtoV6
            {
                RelationName = dto.Name,
                TargetAddress = _addressMapper.MapDtoToProto(dto.TargetAddress),
                LinkLocator = { dto.LinkLocator.Dictionary }
            };
        }
    }
}
