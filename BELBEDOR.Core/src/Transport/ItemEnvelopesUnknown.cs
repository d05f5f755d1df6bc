/*
 * Holds UNKNOWN_TYPE, a reserved type-name string.
 */
namespace BELBEDOR.Core.Transport
{
	public static class ItemEnvelopesUnknown
	{
		public const string UNKNOWN_TYPE = "__belbedor_unknown_type__";
	}
}
