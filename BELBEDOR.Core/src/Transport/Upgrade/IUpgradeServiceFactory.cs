/*
 * Creates an IWoburnUpgradeService.
 */
namespace BELBEDOR.Core.Transport.Upgrade
{
	public interface IUpgradeServiceFactory
	{
		IWoburnUpgradeService CreateWoburnUpgradeService();
	}
}
