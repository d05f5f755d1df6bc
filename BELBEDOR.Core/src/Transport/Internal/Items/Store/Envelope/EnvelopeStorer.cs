/*
 * Tells ItemStore how to persist server envelopes. The key is the UTF-8 bytes of the correlation
 * id, and the value is the protobuf encoding. A single index named locator maps each envelope to
 * its serialized external locator. Decoding parses the stored bytes and ignores the key.
 */
using System.Collections.Generic;
using System.Text;
using Google.Protobuf;
using Google.Protobuf.Collections;
using BELBEDOR.Core.Dto.Hashing;
using BELBEDOR.Core.Locator;
using BELBEDOR.Grpc.Service;
using BELBEDOR.Persistence.Item;

namespace BELBEDOR.Core.Transport.Internal.Items.Store.Envelope
{
    internal class EnvelopeStorer : Storer<ExternalItemServerEnvelope>
    {
        public override byte[] Key(ExternalItemServerEnvelope item)
        {
            return Encoding.UTF8.GetBytes(item.CorrelationId);
        }

        public override byte[] Encode(ExternalItemServerEnvelope item)
        {
            return item.ToByteArray();
        }

        public override ExternalItemServerEnvelope Decode(byte[] key, byte[] bytes)
        {
            return ExternalItemServerEnvelope.Parser.ParseFrom(bytes);
        }

        public override IDictionary<string, Index<ExternalItemServerEnvelope>> Indexes()
        {
            return new Dictionary<string, Index<ExternalItemServerEnvelope>>
            {
                {"locator", new Index<ExternalItemServerEnvelope>(IndexLocator)}
            };
        }

        /// <summary>
        /// The locator map is turned into an ItemLocator and only its CleanDictionary is
        /// serialized, so any lookup must build its key the same way. Envelopes without a locator
        /// get null.
        /// </summary>
        public byte[] IndexLocator(string indexName, ExternalItemServerEnvelope envelope)
        {
            var locatorMap = GetLocator(envelope);
            return locatorMap != null
                ? HasherProvider.SerializeLocator(ItemLocator.FromDict(locatorMap).CleanDictionary)
                : null;
        }

        private static IDictionary<string, string> GetLocator(ExternalItemServerEnvelope envelope)
        {
            MapField<string, string> locator;
            // Only the two bin variants carry a locator; an unset or other case leaves it null.
            switch (envelope.ExternalItemCase)
            {
                case ExternalItemServerEnvelope.ExternalItemOneofCase.ExternalItemBin:
                    locator = envelope.ExternalItemBin.ExternalLocator;
                    break;
                case ExternalItemServerEnvelope.ExternalItemOneofCase.ExternalItemBinV6:
                    locator = envelope.ExternalItemBinV6.ExternalLocator;
                    break;
                default:
                    locator = null;
                    break;
            }

            return locator;
        }
    }
}
