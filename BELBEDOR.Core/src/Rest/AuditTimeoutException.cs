/*
 * Timeout exception with a fixed error code that keeps the last audit seen before giving up, which
 * may be null.
 */
using BELBEDOR.Core.Exceptions;

namespace BELBEDOR.Core.Rest
{
    public class AuditTimeoutException : TimeoutException
    {
        private readonly Domain.Audit.Audit _audit;

        public Domain.Audit.Audit LatestAudit => _audit;

        public AuditTimeoutException(string message, Domain.Audit.Audit audit) : base(SdkError.AuditTimeoutException, message)
        {
            _audit = audit;
        }
    }
}
