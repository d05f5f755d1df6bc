/*
 * Subscription operations: subscribe from a request, list the subscriptions that match an
 * EntitySetLike, unsubscribe by an existing subscription or by a delete request, and merge.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BELBEDOR.Core.Domain.EntitySet;

namespace BELBEDOR.Core.Domain.Subscription
{
	public interface ISubscriptionService
	{
		Task<Subscription> Subscribe(SubscriptionRequest request);

		Task<IList<Subscription>> List(EntitySetLike entitySetLike);

		Task Unsubscribe(Subscription request);

		Task Unsubscribe(SubscriptionDeleteRequest request);

		Task Merge(MergeRequest request);
	}
}
