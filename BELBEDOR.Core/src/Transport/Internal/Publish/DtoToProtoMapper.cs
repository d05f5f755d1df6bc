/*
 * Converts Item DTOs to ItemProto, and reads Items or ItemProtos from bytes or from a server
 * envelope, for an integer format Version.
 */
using BELBEDOR.Core.Dto;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Transport.Internal.Publish
{
	public interface DtoToProtoMapper
	{
        ItemProto MapDtoToProto(Item item);

        Item FromBytes(byte[] bytes);

        ItemProto ProtoFromBytes(byte[] bytes);

        int Version { get; }

        Item FromEnvelope(ExternalItemServerEnvelope envelope);
	}
}
