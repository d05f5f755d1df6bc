/*
 * Version 6 mapper. One static ItemProtoV6Mapper from MapperV6Factory serves both the base
 * conversions and each AdapterV6 created here. Envelopes are read through ExternalItemBinV6, and
 * bytes are parsed with the V6 parser.
 */
using BELBEDOR.Grpc.Service;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Mapper.V6;

namespace BELBEDOR.Core.Transport.Internal.Publish
{
    public class ProtoMapperV6 : ProtoMapperAbstract<ExternalItemProtoV6>
    {
        private static readonly ItemProtoV6Mapper _itemProtoMapper = MapperV6Factory.Create();

        public ProtoMapperV6()
            : base(
                _itemProtoMapper,
                (proto) => proto.ExternalItemBinV6,
                (stream) => ExternalItemProtoV6.Parser.ParseFrom(stream))
        {
        }

        protected override ItemProto CreateAdapter(ExternalItemProtoV6 itemProto, string correlationId)
        {
            return new AdapterV6(itemProto, correlationId, _itemProtoMapper);
        }

        public override int Version => 6;
    }
}
