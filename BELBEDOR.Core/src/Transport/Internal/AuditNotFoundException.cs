/*
 * Thrown when no audit is found yet; Retryer retries on it.
 */
using System;

namespace BELBEDOR.Core.Transport.Internal
{
    public class AuditNotFoundException : Exception
    {
        public AuditNotFoundException(String message) : base(message)
        {
        }
    }
}
