/*
 * Converts server envelopes into ItemEnvelope records lazily, one per envelope, pairing each built
 * item with the envelope's correlation id and the channel given at construction.
 */
using System.Collections.Generic;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Mapper;
using BELBEDOR.Core.Rebase.Diff.Action;
using BELBEDOR.Core.Transport.Internal.Refresh;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Transport.Internal.Items.Store.Envelope
{
    internal class ItemEnvelopeEnumerable
    {
        private readonly ItemProtoMapper _itemProtoMapper;
        private readonly Channel _channel;

        public ItemEnvelopeEnumerable(ItemProtoMapper itemProtoMapper, Channel channel)
        {
            _itemProtoMapper = Preconditions.CheckNotNull(itemProtoMapper, "Argument can't be null");
            _channel = Preconditions.CheckNotNull(channel, "Argument can't be null");
        }

        public IEnumerable<ItemEnvelope> Create(IEnumerable<ExternalItemServerEnvelope> envelopes)
        {
            foreach (var envelope in envelopes)
            {
                var itemBuilder = _itemProtoMapper.GetItemDto(envelope);
                // Each archived link found in the correlation tree is applied to the builder as a
                // remove-relation action before the item is built.
                foreach (var link in ServerEnvelope.FindDeletedLinks(envelope))
                {
                    RemoveRelationDiffAction.AppendOnlyFrom(link).Apply(itemBuilder);
                }

                yield return new ItemEnvelope
                {
                    Item = itemBuilder.Build(),
                    CorrelationId = envelope.CorrelationId,
                    Channel = _channel
                };
            }
        }
    }
}
