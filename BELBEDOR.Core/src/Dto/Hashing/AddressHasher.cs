/*
 * Writes an address into a shared MessagePack packer in a fixed order: the lowercased type name,
 * then the name, then the locator through the locator serializer.
 */
using MsgPack;
using BELBEDOR.Core.Dto.Serializer;

namespace BELBEDOR.Core.Dto.Hashing
{
    public class AddressHasher
    {
        private readonly Packer _packer;
        private readonly LocatorSerializer _locatorSerializer;

        public AddressHasher(Packer packer, LocatorSerializer locatorSerializer)
        {
            _packer = Preconditions.CheckNotNull(packer, "Argument can't be null");
            _locatorSerializer = Preconditions.CheckNotNull(locatorSerializer, "Argument can't be null");
        }

        public void Pack(Address address)
        {
            // Lowercasing writes an enum member named Foo as "foo".
            _packer.PackString(address.Type.ToString().ToLower());
            _packer.PackString(address.Name);
            _locatorSerializer.Serialize(address.Locator);
        }
    }
}
