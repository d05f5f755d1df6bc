/*
 * Creates audits under a tracking id, either for one request or for a whole collection, which
 * returns a list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BELBEDOR.Core.Domain.Audit
{
	public interface IAuditService
	{
		Task<Audit> CreateAudit(string trackingId, AuditRequest request);
		Task<IList<Audit>> CreateAudit(string trackingId, ICollection<AuditRequest> request);
	}
}
