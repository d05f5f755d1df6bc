/*
 * Hands out the REST service objects by resolving them from the DryIoc resolver given at
 * construction; each Provide method is a single Resolve call, so lifetimes follow the container's
 * registrations.
 */
using BELBEDOR.Core.Rest.Permission;
using DryIoc;

namespace BELBEDOR.Core.Rest
{
    
    public class RestServicesFactory
    {
        private readonly IResolver _resolver;

        /// <summary>
        /// Internal constructor: only code in this assembly can create the factory and supply the
        /// resolver.
        /// </summary>
        internal RestServicesFactory(IResolver resolver)
        {
            _resolver = Preconditions.CheckNotNull(resolver, "Argument can't be null");
        }

        public CommitService ProvideCommitService()
        {
            return _resolver.Resolve<CommitService>();
        }

        public AuditService ProvideAuditService()
        {
            return _resolver.Resolve<AuditService>();
        }

        public PermissionService ProvidePermissionService()
        {
            return _resolver.Resolve<PermissionService>();
        }

        public TrackingService ProvideTrackingService()
        {
            return _resolver.Resolve<TrackingService>();
        }
    }
}
