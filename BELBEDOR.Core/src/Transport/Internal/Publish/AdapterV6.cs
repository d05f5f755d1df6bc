/*
 * Adapter for version 6 item messages. The locator comes from the message's ExternalLocator, and
 * both client and server envelopes receive the message in their ExternalItemBinV6 field rather
 * than ExternalItemBin.
 */
using BELBEDOR.Grpc.Service;
using BELBEDOR.Core.Dto.Mapper.V6;

namespace BELBEDOR.Core.Transport.Internal.Publish
{
    class AdapterV6 : AbstractAdapter<ExternalItemProtoV6>
    {
        public AdapterV6(ExternalItemProtoV6 itemProto, string correlationId, ItemProtoV6Mapper protoMapper)
            : base(itemProto, itemProto.ExternalLocator, correlationId, protoMapper)
        {
        }

        public override void SetToEnvelope(ExternalItemClientEnvelope envelope)
        {
            envelope.ExternalItemBinV6 = _itemProto;
        }

        public override void SetToEnvelope(ExternalItemServerEnvelope envelope)
        {
            envelope.ExternalItemBinV6 = _itemProto;
        }
    }
}
