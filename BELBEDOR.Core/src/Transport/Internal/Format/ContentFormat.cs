/*
 * A content format with version and item strings that creates its own DtoToProtoMapper.
 */
using BELBEDOR.Core.Transport.Internal.Publish;

namespace BELBEDOR.Core.Transport.Internal.Format
{
	public interface ContentFormat
	{
		string Version { get; }

		string Item { get; }
		DtoToProtoMapper CreateProtoMapper();
	}
}
