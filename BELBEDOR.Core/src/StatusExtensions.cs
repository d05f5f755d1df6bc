/*
 * Classifies Operation.Status values into groups through extension methods.
 */
using System.Collections.Generic;

namespace BELBEDOR.Core
{
    public static class StatusExtensions
    {
        /// <summary>
        /// Only these three count as failed; Warning, Unknown and every other status return false
        /// from IsFailed.
        /// </summary>
        private static readonly ISet<Operation.Status> failedStatuses = new HashSet<Operation.Status>
        {
            Operation.Status.Failed,
            Operation.Status.Rejected,
            Operation.Status.Cancelled
        };

        /// <summary>
        /// Check whether status is considered to be failure
        /// </summary>
        /// <returns>true if failed, false otherwise</returns>
        public static bool IsFailed(this Operation.Status status)
        {
            return failedStatuses.Contains(status);
        }
        /// <summary>
        /// True only for Empty and Current, neither of which IsFailed treats as failed.
        /// </summary>
        public static bool IsEmptyOrCurrent(this Operation.Status status)
        {
            return status == Operation.Status.Empty || status == Operation.Status.Current;
        }
    }
}
