/*
 * Converts addresses between the DTO and AddressProtoV6 the same way the V5 mapper does. The type
 * string is parsed with BelbedorItemTypeParser, and the external locator map becomes an
 * ItemLocator.
 */
using BELBEDOR.Core.Locator;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Dto.Mapper.V6
{
    public class AddressProtoV6Mapper : ProtoMapper<Address, AddressProtoV6>
    {
        public Address MapProtoToDto(AddressProtoV6 proto)
        {
            return new Address
            {
                Type = BelbedorItemTypeParser.ValueOf(proto.ObjectType),
                Name = proto.ExternalName,
                Locator = ItemLocator.Builder(proto.ExternalLocator).Build()
            };
        }

        public AddressProtoV6 MapDtoToProto(Address dto)
        {
            return new AddressProtoV6
            {
                ExternalName = dto.Name,
                ObjectType = dto.Type.ToString(),
                ExternalLocator = { dto.Locator.Dictionary }
            };
        }
    }
}
