using BELBEDOR.Core.Rest.Internal;

namespace BELBEDOR.Core.Rest.Permission
{
    /// <summary>
    /// Looks up permissions on the permissions endpoint.
    /// </summary>
    public class PermissionService
    {
        private readonly RestClient _restClient;

        internal PermissionService(RestClient restClient)
        {
            _restClient = Preconditions.CheckNotNull(restClient, "Argument can't be null");
        }

    }
}
