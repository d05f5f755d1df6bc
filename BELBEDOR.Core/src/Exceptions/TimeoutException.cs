/*
 * SDK exception for timeouts. Inside this namespace, this name refers to this class rather than to
 * System.TimeoutException.
 */
namespace BELBEDOR.Core.Exceptions
{
    public class TimeoutException : SdkException
    {
        public TimeoutException(int code, string message) : base (code, message)
        {
            
        }
    }
}
