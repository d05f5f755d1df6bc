/*
 * Describes content format version 6: its version label, the item type name and a factory for
 * ProtoMapperV6.
 */
using BELBEDOR.Core.Transport.Internal.Publish;

namespace BELBEDOR.Core.Transport.Internal.Format
{
    public class ContentFormatV6 : ContentFormat
    {
        public string Version => "6";

        public string Item => "com.prirevex.interchange.dto.v6.ExternalItemDTOV6";

        public DtoToProtoMapper CreateProtoMapper()
        {
            return new ProtoMapperV6();
        }
    }
}
