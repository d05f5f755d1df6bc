/*
 * Turns server item envelopes into item builders, using the V5 or V6 protobuf mapper depending on
 * which payload the envelope carries. GetItemDto builds on CreateBuilderAndMap and then sets the
 * action and correlation id on the result. GetSubscriptionName reads the subscription name from
 * the same payload without mapping the item.
 */
using System;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Core.Dto.Mapper;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Mapper;
using BELBEDOR.Core.Transport.Internal.Items.Store.Envelope;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Transport.Internal.Refresh
{
    public class ItemProtoMapper
    {
        /// <summary>
        /// Created once for the type and shared by every instance, as is the V6 mapper below.
        /// </summary>
        private static readonly ProtoMapperWithBuilder<Item,ItemBuilder,ExternalItemProtoV5> _itemProtoMapperV5 =
            Dto.Mapper.V5.MapperV5Factory.Create();
        private static readonly ProtoMapperWithBuilder<Item,ItemBuilder,ExternalItemProtoV6> _itemProtoMapperV6 =
            Dto.Mapper.V6.MapperV6Factory.Create();


        public ItemBuilder GetItemDto(ExternalItemServerEnvelope envelope)
        {
            // The action is REMOVE whenever ServerEnvelope.IsModelDelete reports the envelope as a
            // delete, and ADD for every other envelope.
            var dtoAction = ServerEnvelope.IsModelDelete(envelope) ? Dto.Action.REMOVE : Dto.Action.ADD;

            var dtoBuild = CreateBuilderAndMap(envelope);
            if (dtoAction == Dto.Action.REMOVE)
            {
                // This is a deleted object that does not yet exist. We are essentially creating a placeholder entry that will be deleted
                // This sort of operation is common when sync'ing with Gateway functions after an archive load
                dtoBuild.Locator = ItemLocator.FromDict(envelope.CorrelationTree.LocatorMap);
            }

            // These are set after mapping, so they replace any action or correlation id that the
            // mapped payload supplied.
            dtoBuild.Action = dtoAction;
            dtoBuild.CorrelationId = envelope.CorrelationId;
            return dtoBuild;
        }

        public ItemBuilder CreateBuilderAndMap(ExternalItemServerEnvelope envelope)
        {
            // An envelope with no payload yields an empty builder. Any payload case other than the
            // two handled versions throws ArgumentException.
            switch (envelope.ExternalItemCase)
            {
                case ExternalItemServerEnvelope.ExternalItemOneofCase.ExternalItemBin: 
                    return AsV5(envelope);
                case ExternalItemServerEnvelope.ExternalItemOneofCase.ExternalItemBinV6:
                    return AsV6(envelope);
                case ExternalItemServerEnvelope.ExternalItemOneofCase.None:
                    return new ItemBuilder();
                default:
                    throw new ArgumentException(
                        $"Unexpected external item case: {envelope.ExternalItemCase}");
            }
        }

        public string GetSubscriptionName(ExternalItemServerEnvelope envelope)
        {
            // Unlike CreateBuilderAndMap, this does not throw on an unknown payload case; it
            // returns an empty name, the same as for a missing payload.
            switch (envelope.ExternalItemCase)
            {
                case ExternalItemServerEnvelope.ExternalItemOneofCase.ExternalItemBin: 
                    return envelope.ExternalItemBin.SubscriptionName;
                case ExternalItemServerEnvelope.ExternalItemOneofCase.ExternalItemBinV6:
                    return envelope.ExternalItemBinV6.SubscriptionName;
                case ExternalItemServerEnvelope.ExternalItemOneofCase.None:
                    return "";
                default:
                    return "";
            }
        }

        private static ItemBuilder AsV5(ExternalItemServerEnvelope envelope) =>
            _itemProtoMapperV5.MapProtoToDtoBuilder(envelope.ExternalItemBin);
        
        private static ItemBuilder AsV6(ExternalItemServerEnvelope envelope) =>
            _itemProtoMapperV6.MapProtoToDtoBuilder(envelope.ExternalItemBinV6);
    }
}
