/*
 * Hands out the upgrade service. The constructor requires the concrete internal implementation,
 * and each CreateWoburnUpgradeService call returns that same instance rather than a new one.
 */
using BELBEDOR.Core.Transport.Upgrade;

namespace BELBEDOR.Core.Transport.Internal.Upgrade
{
    public class InternalUpgradeServiceFactory : IUpgradeServiceFactory
    {
        private readonly IWoburnUpgradeService _woburnUpgradeService;

        public InternalUpgradeServiceFactory(InternalWoburnUpgradeService woburnUpgradeService)
        {
            _woburnUpgradeService = Preconditions.CheckNotNull(woburnUpgradeService, "Argument can't be null");
        }

        public IWoburnUpgradeService CreateWoburnUpgradeService()
        {
            return _woburnUpgradeService;
        }
    }
}
