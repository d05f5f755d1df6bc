/*
 * Converts between Item objects and version-specific protobuf messages, wrapping each message in
 * the adapter that CreateAdapter returns. Subclasses pass in three things: the typed mapper, a
 * delegate that pulls their message out of a server envelope, and one that parses it from a
 * stream. The base class uses these for mapping, byte decoding and envelope decoding.
 */
using System;
using System.IO;
using MsgPack;
using BELBEDOR.Grpc.Service;
using Google.Protobuf;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Core.Dto.Mapper;

namespace BELBEDOR.Core.Transport.Internal.Publish
{
    public abstract class ProtoMapperAbstract<T> : DtoToProtoMapper where T : IMessage
    {
        protected readonly ProtoMapperWithBuilder<Item, ItemBuilder, T> _protoMapper;
        protected readonly DelegateFromEnvelope _fromEnvelope;
        protected readonly DelegateFromStream _fromStream;

        public abstract int Version { get; }

        protected abstract ItemProto CreateAdapter(T itemProto, String itemCorrelationId);

        protected ProtoMapperAbstract(ProtoMapperWithBuilder<Item, ItemBuilder, T> protoMapper, DelegateFromEnvelope fromEnvelope, DelegateFromStream fromStream)
        {
            _protoMapper = Preconditions.CheckNotNull(protoMapper, "Argument can't be null");
            _fromEnvelope = Preconditions.CheckNotNull(fromEnvelope, "Argument can't be null");
            _fromStream = Preconditions.CheckNotNull(fromStream, "Argument can't be null");
        }

        public ItemProto MapDtoToProto(Item item)
        {
            var itemProto = _protoMapper.MapDtoToProto(item);
            // The item's correlation id travels with the adapter, not inside the proto.
            return CreateAdapter(itemProto, item.CorrelationId);
        }

        public Item FromBytes(byte[] bytes)
        {
            return ProtoFromBytes(bytes).AsDto();
        }

        public ItemProto ProtoFromBytes(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                // The leading value is read from the byte array itself, so the stream stays at
                // position zero. When that value is not 1, the whole array is parsed as a bare
                // proto with an empty correlation id.
                var format = Unpacking.UnpackInt32(bytes);
                if (format.Value == 1)
                {
                    // The stream has not moved yet, so the format integer is read again here to
                    // step past it before reading the correlation id.
                    Unpacking.UnpackInt32(stream);
                    var correlationId = Unpacking.UnpackString(stream);
                    var proto = _fromStream(stream);
                    return CreateAdapter(proto, correlationId);
                }
                return CreateAdapter(_fromStream(stream), "");
            }
        }

        public Item FromEnvelope(ExternalItemServerEnvelope envelope)
        {
            var builder = _protoMapper.MapProtoToDtoBuilder(_fromEnvelope(envelope));
            // For envelopes the correlation id is taken from the envelope, not from the proto.
            builder.CorrelationId = envelope.CorrelationId;

            return builder.Build();
        }

        public delegate T DelegateFromEnvelope(ExternalItemServerEnvelope proto);

        public delegate T DelegateFromStream(Stream stream);
    }
}
