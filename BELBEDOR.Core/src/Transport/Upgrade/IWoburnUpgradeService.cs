/*
 * Upgrades a channel from a commit id, taking an UpgradeSubscriptions handler and optional refresh
 * and publish options, and yields a Ticket.
 */
using System.Threading.Tasks;

namespace BELBEDOR.Core.Transport.Upgrade
{
	public interface IWoburnUpgradeService
	{
		Task<Ticket> Upgrade(string commitId, Channel channel, UpgradeSubscriptions handler, RefreshOptions opts = null, PublishOptions pubOpts = null);
	}
}
