/*
 * Media type string for binary Protocol Buffers content.
 */
namespace BELBEDOR.Core.Transport
{
	public static class MediaType
	{
		public const string BinProtoBuf = "application/x-protobuf";
	}
}
