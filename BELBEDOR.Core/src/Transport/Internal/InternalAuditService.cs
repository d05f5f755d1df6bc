/*
 * Turns caller audit requests into internal audit requests and sends them through the audit
 * transport. Each call first fetches the user name once, then tags every request with that name
 * and the client id. A request without a channel gets the name of the current channel. The single
 * and batch overloads differ only in how many requests they wrap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BELBEDOR.Core.Domain.Audit;

namespace BELBEDOR.Core.Transport.Internal
{
    public class InternalAuditService : IAuditService
    {
        protected readonly CurrentChannel _currentChannel;

        protected readonly String _clientId;
        protected readonly UsernameProvider _usernameProvider;
        protected readonly IAuditTransport _transport;

        public InternalAuditService(
            UsernameProvider provider,
            String clientId,
            CurrentChannel currentChannel,
            IAuditTransport transport
        )
        {
            _usernameProvider = Preconditions.CheckNotNull(provider, "Argument can't be null");
            _clientId = Preconditions.CheckNotNull(clientId, "Argument can't be null");
            _currentChannel = Preconditions.CheckNotNull(currentChannel, "Argument can't be null");
            _transport = Preconditions.CheckNotNull(transport, "Argument can't be null");
        }

        public async Task<Audit> CreateAudit(String trackingId, AuditRequest request)
        {
            var username = await _usernameProvider.GetUserName();
            return await _transport.CreateAudit(trackingId, AsInternalAuditRequest(request, username));
        }

        public async Task<IList<Audit>> CreateAudit(string trackingId, ICollection<AuditRequest> request)
        {
            var username = await _usernameProvider.GetUserName();
            // The user name is fetched once per batch and shared by every request in it. The list
            // is built fully before anything is sent.
            var internalRequests = request.Select(x => AsInternalAuditRequest(x, username)).ToList();
            return await _transport.CreateAudit(trackingId, internalRequests);
        }

        private InternalAuditRequest AsInternalAuditRequest(AuditRequest request, string userName)
        {
            return new InternalAuditRequest(EnhanceRequest(request), _clientId, userName);
        }

        private AuditRequest EnhanceRequest(AuditRequest request)
        {
            // A null or empty channel is filled from the current channel. If no channel is
            // connected, CheckNotNull throws, so auditing needs either a connection or an explicit
            // channel.
            if (string.IsNullOrEmpty(request.Channel))
            {
                return request with { Channel = Preconditions.CheckNotNull(_currentChannel.Get(), "Argument can't be null").Name };
            }

            return request;
        }
    }
}
