using System.Collections.Generic;
using BELBEDOR.Core.Transport.Internal.Items.Store.Envelope;

namespace BELBEDOR.Core.Transport.Internal.Refresh
{
    /// <summary>
    /// The envelopes fetched for a ticket, with the headers the server sent after the last one.
    /// </summary>
    public class ItemsEnvelope
    {
        public ItemsEnvelope(IDictionary<string, object> headers, EnvelopeStore store)
        {
            Headers = Preconditions.CheckNotNull(headers, "Argument can't be null");
            Store = Preconditions.CheckNotNull(store, "Argument can't be null");
        }

        public IDictionary<string, object> Headers { get; }

        public EnvelopeStore Store { get; }

        /// <summary>
        /// The commit id from the "commit-id" header; the given default when it is not set.
        /// </summary>
        public string GetCommitIdOrDefault(string defaultCommitId)
        {
            return MoreObjects.FirstNonEmptyOrDefault(Header(Keys.CommitId), defaultCommitId);
        }

        private string Header(string key) => Headers.TryGetValue(key, out var value) ? value?.ToString() : null;
    }
}
