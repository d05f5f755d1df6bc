/*
 * Base for failures that carry an operation status. Only subclasses can build it, and its message
 * names that status.
 */
using BELBEDOR.Core.Extensions;

namespace BELBEDOR.Core.Exceptions
{
    public class FailedStatusException : SdkException
    {
        protected FailedStatusException(int code, Operation.Status status) 
            : base(code, $"Operation status = {status}")
        {
            Status = Preconditions.CheckNotNull(status, "Argument can't be null");
        }

        public Operation.Status Status { get; }
    }
}
