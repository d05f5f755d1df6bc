/*
 * Version 5 mapper. One static ItemProtoV5Mapper from MapperV5Factory serves both the base
 * conversions and each AdapterV5 created here. Envelopes are read through ExternalItemBin, and
 * bytes are parsed with the V5 parser.
 */
using BELBEDOR.Grpc.Service;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Mapper.V5;

namespace BELBEDOR.Core.Transport.Internal.Publish
{
    public class ProtoMapperV5 : ProtoMapperAbstract<ExternalItemProtoV5>
    {
        private static readonly ItemProtoV5Mapper _itemProtoMapper = MapperV5Factory.Create();

        public ProtoMapperV5()
            : base(
                _itemProtoMapper,
                (proto) => proto.ExternalItemBin,
                (stream) => ExternalItemProtoV5.Parser.ParseFrom(stream))
        {
        }

        protected override ItemProto CreateAdapter(ExternalItemProtoV5 itemProto, string correlationId)
        {
            return new AdapterV5(itemProto, correlationId, _itemProtoMapper);
        }

        public override int Version => 5;
    }
}
