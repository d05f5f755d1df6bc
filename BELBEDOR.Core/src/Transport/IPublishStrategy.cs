/*
 * Controls publishing for a Ticket: reset and full sync steps, whether to retry, the maximum
 * number of attempts, and the default retry delay in milliseconds.
 */
using BELBEDOR.Core.Rest.Permission;

namespace BELBEDOR.Core.Transport
{
	public interface IPublishStrategy
	{
		public Ticket DoResetSync(Ticket ticket, PublishOptions opts);
		
		public Ticket DoFullSync(Ticket ticket, PublishOptions opts, string commitId);

		public bool ShouldRetry(Ticket ticket);

		public int MaxAttempts();

		public long GetDefaultRetryInMilliseconds();
	}
}
