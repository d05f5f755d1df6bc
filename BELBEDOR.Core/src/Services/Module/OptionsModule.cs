/*
 * Puts four values from a caller-supplied SharedOptions into the container as instances: the
 * metrics root, client id, connector info and readiness service.
 */
using DryIoc;
using DryIoc.Modules;

namespace BELBEDOR.Core.Services.Module
{
    internal class OptionsModule : IModule
    {
        private readonly SharedOptions _options;

        public OptionsModule(SharedOptions options)
        {
            // A null options object fails here, before any registration can run.
            _options = Preconditions.CheckNotNull(options, "Argument can't be null");
        }

        public void Register(DryIoc.IRegistrator container)
        {
            container.RegisterInstance(_options.MetricsRoot);
            container.RegisterInstance(_options.ClientId);
            container.RegisterInstance(_options.ConnectorInfo);
            container.RegisterInstance(_options.ReadinessService);
        }
    }
}
