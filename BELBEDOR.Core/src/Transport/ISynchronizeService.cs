/*
 * Runs a synchronization that takes both refresh and publish options, optionally from a commit id
 * and with a refresh retry strategy, or rebases with a RebaseStrategyType; every call returns a
 * Ticket.
 */
using System.Threading.Tasks;
using BELBEDOR.Core.Rebase;
using BELBEDOR.Core.Rest.Permission;

namespace BELBEDOR.Core.Transport
{
	public interface ISynchronizeService
	{
		Task<Ticket> Synchronize(RefreshOptions refreshOptions = null, PublishOptions publishOptions = null, IRefreshStrategy refreshStrategy = null);

		Task<Ticket> Synchronize(string commitId, RefreshOptions refreshOptions = null, PublishOptions publishOptions = null, IRefreshStrategy refreshStrategy = null);
		
		Task<Ticket> Rebase(RebaseStrategyType strategy, RefreshOptions opts = null, PublishOptions pubOpts = null);
	}
}
