/*
 * Registers values taken from a Configuration as instances in a DryIoc container, each under its
 * own static type. It also sets up ContentFormat so it comes from a ProtoVersionSupport method
 * instead of being built directly.
 */
using DryIoc;
using DryIoc.Modules;
using BELBEDOR.Core.Transport.Internal.Format;

namespace BELBEDOR.Core.Services.Module
{
    internal class ConfigurationModule : IModule
    {
        private readonly Configuration _configuration;

        public ConfigurationModule(Configuration configuration)
        {
            _configuration = Preconditions.CheckNotNull(configuration, "Argument can't be null");
        }

        public void Register(IRegistrator container)
        {
            container.RegisterInstance(_configuration.Version);
            container.RegisterInstance(_configuration.DataSourceType);
            container.RegisterInstance(_configuration.TemplateLinks);

            container.Register<ProtoVersionSupport>();
            // DryIoc resolves ProtoVersionSupport and takes the result of its GetProtoVersion call
            // as the ContentFormat; Replace overrides any earlier ContentFormat registration.
            container.Register<ContentFormat>(made: Made.Of(
                r => ServiceInfo.Of<ProtoVersionSupport>(), 
                f => f.GetProtoVersion()), 
                ifAlreadyRegistered: IfAlreadyRegistered.Replace
                );
        }
    }
}
