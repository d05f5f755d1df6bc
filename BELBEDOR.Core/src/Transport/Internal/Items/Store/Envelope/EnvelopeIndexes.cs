/*
 * Internal index name "locator"; ItemEnvelopeIndexes.Locator holds the same string.
 */
namespace BELBEDOR.Core.Transport.Internal.Items.Store.Envelope
{
	internal static class EnvelopeIndexes
	{
		internal const string Locator = "locator";
	}
}
