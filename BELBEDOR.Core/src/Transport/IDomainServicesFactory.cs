/*
 * Supplies the partition, entity set and subscription domain services from a single factory.
 */
using BELBEDOR.Core.Domain.EntitySet;
using BELBEDOR.Core.Domain.Partition;
using BELBEDOR.Core.Domain.Subscription;

namespace BELBEDOR.Core.Transport
{
	public interface IDomainServicesFactory
	{
		IPartitionService ProvidePartitionService();

		IEntitySetService ProvideEntitySetService();

		ISubscriptionService ProvideSubscriptionService();
	}
}
