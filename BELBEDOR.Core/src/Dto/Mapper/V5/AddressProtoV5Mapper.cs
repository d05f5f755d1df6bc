/*
 * Converts addresses between the DTO and AddressProtoV5. The object type string is parsed with
 * BelbedorItemTypeParser, the external locator map becomes an ItemLocator, and the reverse copies
 * them back.
 */
using BELBEDOR.Core.Locator;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Dto.Mapper.V5
{
    public class AddressProtoV5Mapper : ProtoMapper<Address, AddressProtoV5>
    {
        public Address MapProtoToDto(AddressProtoV5 proto)
        {
            return new Address
            {
                Type = BelbedorItemTypeParser.ValueOf(proto.ObjectType),
                Name = proto.ExternalName,
                Locator = ItemLocator.Builder(proto.ExternalLocator).Build()
            };
        }

        public AddressProtoV5 MapDtoToProto(Address dto)
        {
            return new AddressProtoV5
            {
                ExternalName = dto.Name,
                ObjectType = dto.Type.ToString(),
                ExternalLocator = { dto.Locator.Dictionary }
            };
        }
    }
}
