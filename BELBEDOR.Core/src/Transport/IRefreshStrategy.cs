/*
 * Retry policy for refresh: whether to retry a Ticket, the maximum number of attempts, and the
 * default delay in milliseconds.
 */
using BELBEDOR.Core.Internal;
using BELBEDOR.Core.Mapper;
using BELBEDOR.Core.Rest.Permission;

namespace BELBEDOR.Core.Transport
{
	public interface IRefreshStrategy
	{
		bool ShouldRetry(Ticket ticket);

		int MaxAttempts();

		long GetDefaultRetryInMilliseconds();
	}
}
