/*
 * Raised for an unexpected operation status, with code "72100" and a message that names the status
 * by its EnumMember value when it has one.
 */
using BELBEDOR.Core.Extensions;

namespace BELBEDOR.Core.Exceptions
{
    public class UnexpectedStatusException : SdkException
    {
        public UnexpectedStatusException(Operation.Status status) 
            : base(100, "Unexpected Status " + status.ToEnumMemberAttrValue())
        {
            Status = Preconditions.CheckNotNull(status, "Argument can't be null");
        }

        public Operation.Status Status { get; }
    }
}
