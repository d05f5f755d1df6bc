/*
 * Adapter for version 5 item messages. The locator comes from the message's ExternalLocator, and
 * both client and server envelopes receive the message in their ExternalItemBin field.
 */
using BELBEDOR.Grpc.Service;
using BELBEDOR.Core.Dto.Mapper.V5;

namespace BELBEDOR.Core.Transport.Internal.Publish
{
    class AdapterV5 : AbstractAdapter<ExternalItemProtoV5>
    {
        public AdapterV5(ExternalItemProtoV5 itemProto, string correlationId, ItemProtoV5Mapper protoMapper)
            : base(itemProto, itemProto.ExternalLocator, correlationId, protoMapper)
        {
        }

        public override void SetToEnvelope(ExternalItemClientEnvelope envelope)
        {
            envelope.ExternalItemBin = _itemProto;
        }

        public override void SetToEnvelope(ExternalItemServerEnvelope envelope)
        {
            envelope.ExternalItemBin = _itemProto;
        }
    }
}
