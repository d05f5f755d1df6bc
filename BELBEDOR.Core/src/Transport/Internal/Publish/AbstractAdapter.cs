/*
 * Wraps one typed protobuf item message together with its correlation id and a locator built from
 * a dictionary. It gives the message the version-neutral ItemProto surface: size, raw bytes, bytes
 * with a metadata header, conversion back to an Item, and placement into client or server
 * envelopes. Each version subclass supplies the envelope placement.
 */
using System.IO;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Core.Dto.Mapper;
using BELBEDOR.Core.Locator;
using BELBEDOR.Grpc.Service;
using Google.Protobuf;
using System.Collections.Generic;

namespace BELBEDOR.Core.Transport.Internal.Publish
{
    abstract class AbstractAdapter<T> : ItemProto where T : IMessage
    {
        protected readonly T _itemProto;
        protected readonly string _correlationId;
        protected readonly IVersionedItemProtoMapper<T> _protoMapper;

        protected AbstractAdapter(T itemProto, IDictionary<string, string> locator, string correlationId, IVersionedItemProtoMapper<T> protoMapper)
        {
            _protoMapper = protoMapper;
            _itemProto = Preconditions.CheckNotNull(itemProto, "Argument can't be null");
            _correlationId = Preconditions.CheckNotNull(correlationId, "Argument can't be null");
            Locator = ItemLocator.FromDict(locator);
        }

        public byte[] ToByteArray()
        {
            return _itemProto.ToByteArray();
        }

        public byte[] ToByteArrayWithMetadata()
        {
            // The layout written here is a MsgPack integer 1, then a MsgPack string holding the
            // correlation id, then the raw protobuf bytes. ProtoMapperAbstract.ProtoFromBytes
            // reads this layout back.
            using (var stream = new MemoryStream())
            {
                var packer = MsgPack.Packer.Create(stream, MsgPack.PackerCompatibilityOptions.None);

                //0-older, 1-contains headers
                packer.Pack(1);

                packer.Pack<string>(_correlationId);
                // Flush pushes the packed header into the stream before the protobuf bytes are
                // written after it.
                packer.Flush();

                _itemProto.WriteTo(stream);
                return stream.ToArray();
            }
        }

        public int CalculateSize()
        {
            return _itemProto.CalculateSize();
        }

        public ItemLocator Locator { get; }

        public string CorrelationId => _correlationId;

        public Item AsDto()
        {
            ItemBuilder builder = _protoMapper.MapProtoToDtoBuilder(_itemProto);
            // The correlation id is kept outside the proto, so it is set on the builder here.
            builder.CorrelationId = _correlationId;

            return builder.Build();
        }

        public abstract void SetToEnvelope(ExternalItemClientEnvelope envelope);

        public abstract void SetToEnvelope(ExternalItemServerEnvelope envelope);
    }
}
