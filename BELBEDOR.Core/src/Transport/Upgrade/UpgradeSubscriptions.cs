/*
 * An async callback that receives the list of subscriptions to upgrade.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BELBEDOR.Core.Transport.Upgrade
{
	public delegate Task UpgradeSubscriptions(IList<UpgradeSubscription> toUpgrade);
}
