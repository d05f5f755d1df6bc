/*
 * Describes content format version 5: its version label, the item type name and a factory for
 * ProtoMapperV5.
 */
using BELBEDOR.Core.Transport.Internal.Publish;

namespace BELBEDOR.Core.Transport.Internal.Format
{
    public class ContentFormatV5 : ContentFormat
    {
        public string Version => "5";

        public string Item => "com.prirevex.interchange.dto.v5.ExternalItemDTOV5";

        public DtoToProtoMapper CreateProtoMapper()
        {
            return new ProtoMapperV5();
        }
    }
}
