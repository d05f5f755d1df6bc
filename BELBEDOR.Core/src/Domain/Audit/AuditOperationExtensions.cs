/*
 * Maps an audit operation to its full intent: PUBLISH gives FULL_PUBLISH, and REFRESH gives
 * FULL_REFRESH.
 */
using System;
using BELBEDOR.Core.Types;

namespace BELBEDOR.Core.Domain.Audit
{
    public static class AuditOperationExtensions
    {
        public static Intent AsIntent(
            this AuditOperation operation)
        {
            switch (operation)
            {
                case AuditOperation.PUBLISH:
                    return Intent.FULL_PUBLISH;
                case AuditOperation.REFRESH:
                    return Intent.FULL_REFRESH;
                // Any other operation has no matching intent and throws.
                default:
                    throw new ArgumentOutOfRangeException(nameof(operation));
            }
        }
    }
}
