/*
 * Registers the REST-side services in a DryIoc container: the HTTP client and its factory, the
 * REST client and factory, and the commit, audit, permission and tracking services.
 */
using System.Net.Http;
using DryIoc;
using DryIoc.Modules;
using BELBEDOR.Core.Rest;
using BELBEDOR.Core.Rest.Internal;
using BELBEDOR.Core.Rest.Permission;
using BELBEDOR.Core.Transport;

namespace BELBEDOR.Core.Services.Module
{
    internal class RestServicesModule : IModule
    {
        public void Register(DryIoc.IRegistrator container)
        {
            // An HttpClient is produced by resolving HttpClientFactory and calling its Create
            // method. The factory is registered on a later line, which works because it is looked
            // up when HttpClient is resolved.
            container.Register<HttpClient>(made: Made.Of(
                r => ServiceInfo.Of<HttpClientFactory>(), 
                f => f.Create()
                ));
            container.Register<HttpClientFactory>();

            container.Register<RestServicesFactory>();
            container.Register<RestClient>();
            container.Register<CommitService>();
            container.Register<AuditService>();
            // IAuditTransport is mapped onto the AuditService registration, so both types resolve
            // through that one registration.
            container.RegisterMapping<IAuditTransport, AuditService>();
            container.Register<PermissionService>();
            container.Register<TrackingService>();
        }
    }
}
