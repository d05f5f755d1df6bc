/*
 * Refresh at the transport level: send a RefreshRequestMessage to get a TicketMessage, then pass
 * that ticket's server envelopes to a callback and return a dictionary keyed by string.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Transport
{
	public interface IRefreshTransport
	{
		string Type { get; }
        Task<TicketMessage> Refresh(RefreshRequestMessage request, RefreshOptions opts);
		Task<IDictionary<string, object>> GetItemsEnvelope(TicketMessage ticket, Action<ExternalItemServerEnvelope> consumer);
	}
}
