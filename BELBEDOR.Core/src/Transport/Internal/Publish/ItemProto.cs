/*
 * A proto-based item that writes itself into client or server envelopes, serializes to bytes with
 * or without metadata, reports its size, locator and correlation id, and converts back to an Item
 * DTO.
 */
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Locator;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Transport.Internal.Publish
{
	public interface ItemProto
	{
        void SetToEnvelope(ExternalItemClientEnvelope envelope);

        void SetToEnvelope(ExternalItemServerEnvelope envelope);

		byte[] ToByteArray();

		byte[] ToByteArrayWithMetadata();

		int CalculateSize();

        ItemLocator Locator { get; }

        string CorrelationId { get; }

        Item AsDto();

	}
}
