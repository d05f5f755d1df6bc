/*
 * Creates audits at the transport level under a tracking id, taking InternalAuditRequest instead
 * of AuditRequest, for one request or a whole collection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BELBEDOR.Core.Domain.Audit;

namespace BELBEDOR.Core.Transport
{
	public interface IAuditTransport
	{
		Task<Audit> CreateAudit(string trackingId, InternalAuditRequest request);

		Task<IList<Audit>> CreateAudit(string trackingId, ICollection<InternalAuditRequest> requests);
	}
}
