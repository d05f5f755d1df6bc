/*
 * Exception raised when a tracked audit reaches a failed status; the base gets a fixed error code
 * plus that status, and Audit exposes the full record.
 */
using BELBEDOR.Core.Exceptions;
using FailedStatusException = BELBEDOR.Core.Exceptions.FailedStatusException;

namespace BELBEDOR.Core.Rest
{
    public class AuditFailedStatusException : FailedStatusException
    {
        private readonly Domain.Audit.Audit _audit;

        public Domain.Audit.Audit Audit => _audit;

        public AuditFailedStatusException(Domain.Audit.Audit audit) : base(SdkError.AuditFailedStatusException, audit.Status)
        {
            _audit = audit;
        }
    }
}
