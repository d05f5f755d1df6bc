/*
 * Keeps server envelopes for one channel in an ItemStore over the given bucket, with encoding and
 * indexing done by EnvelopeStorer. Envelopes can be read back raw or as ItemEnvelope objects
 * tagged with the channel, added in bulk, or wiped.
 */
using System.Collections.Generic;
using Google.Protobuf;
using NLog;
using BELBEDOR.Core.Mapper;
using BELBEDOR.Core.Transport.Internal.Refresh;
using BELBEDOR.Grpc.Service;
using BELBEDOR.Persistence;
using BELBEDOR.Persistence.Item;
using BELBEDOR.Persistence.KV;

namespace BELBEDOR.Core.Transport.Internal.Items.Store.Envelope
{
    public class EnvelopeStore
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private readonly ItemStore<ExternalItemServerEnvelope> _itemStore;
        private readonly ItemProtoMapper _itemProtoMapper;
        private readonly Channel _channel;

        public EnvelopeStore(Bucket bucket, ItemProtoMapper itemProtoMapper, Channel channel)
        {
            _itemProtoMapper = Preconditions.CheckNotNull(itemProtoMapper, "Argument can't be null");
            _channel = Preconditions.CheckNotNull(channel, "Argument can't be null");
            _itemStore = new ItemStore<ExternalItemServerEnvelope>(bucket, new EnvelopeStorer());
        }

        public IEnumerable<ExternalItemServerEnvelope> FetchAllProtos()
        {
            return _itemStore.FindAll();
        }

        public IEnumerable<ItemEnvelope> FetchAll()
        {
            // Mapping is lazy: each envelope is converted, with its archived links applied, only
            // as the caller enumerates.
            return new ItemEnvelopeEnumerable(_itemProtoMapper, _channel).Create(_itemStore.FindAll());
        }

        public void Clear()
        {
            _itemStore.Truncate();
        }

        /// <summary>
        /// All envelopes are upserted in a single transaction. An envelope whose correlation id is
        /// already stored takes that slot, because EnvelopeStorer uses the id as the storage key.
        /// </summary>
        public void PutAll(ICollection<ExternalItemServerEnvelope> envelopes)
        {
            _itemStore.Execute((trx) =>
            {
                foreach (var envelope in envelopes)
                {
                    _itemStore.UpsertTx(trx, envelope);

                    logger.Trace("ExternalItemServerEnvelope={ExternalItemServerEnvelope}", envelope);
                }
            });
        }
    }
}
