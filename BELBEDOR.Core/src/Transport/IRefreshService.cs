/*
 * Refreshes, optionally from a commit id and with options and a retry strategy, or rebases with a
 * chosen RebaseStrategyType; every call returns a RefreshResponse.
 */
using System.Threading.Tasks;
using BELBEDOR.Core.Mapper;
using BELBEDOR.Core.Rebase;
using BELBEDOR.Core.Transport.Upgrade;

namespace BELBEDOR.Core.Transport
{
	public interface IRefreshService
	{
		Task<RefreshResponse> Refresh(RefreshOptions opts = null, IRefreshStrategy strategy = null);

		Task<RefreshResponse> Refresh(string commitId, RefreshOptions opts = null, IRefreshStrategy strategy = null);
		
		Task<RefreshResponse> Rebase(RebaseStrategyType strategy, RefreshOptions opts = null);
	}
}
