/*
 * Tracks which channel the process is connected to and connects through the transport when needed.
 * Connect by name returns the current channel, with no transport call, when the names match.
 * Otherwise the transport results are decorated, and only when exactly one channel comes back does
 * it become the current channel. MustConnect lets callers pass an explicit channel or fall back to
 * the current one.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using BELBEDOR.Core.Domain;
using BELBEDOR.Core.Types;
using Exception = System.Exception;

namespace BELBEDOR.Core.Transport.Internal
{
    public class InternalConnectService: ConnectService

    {
        private readonly CurrentChannel _currentChannel;
        private readonly ChannelDecorator _channelDecorator;
        private readonly IConnectTransport _connectTransport;
        private readonly DataSourceType _dataSourceType;

        public InternalConnectService(CurrentChannel currentChannel, ChannelDecorator channelDecorator,
            IConnectTransport connectTransport, DataSourceType dataSourceType)
        {
            _currentChannel = Preconditions.CheckNotNull(currentChannel, "Argument can't be null");
            _channelDecorator = Preconditions.CheckNotNull(channelDecorator, "Argument can't be null");
            _connectTransport = Preconditions.CheckNotNull(connectTransport, "Argument can't be null");
            _dataSourceType = Preconditions.CheckNotNull(dataSourceType, "Argument can't be null");
        }

        public Channel MustConnect(Channel channel)
        {
            // An explicit channel wins; the current channel is only a fallback, and having neither
            // is an error.
            if (channel != null) return channel;
            var c = _currentChannel.Get();
            Preconditions.CheckState(c != null, () => new Exception("Need to connect first or provide channel via options"));
            return c;
        }
        
        public override async Task<IList<Channel>> Connect(string channelName, IDictionary<string, string> properties)
        {
            var c = _currentChannel.Get();
            if (IsCurrentChannel(channelName, c)) return ImmutableList.Create(c);
            var connected = (await _connectTransport.Connect(_dataSourceType.AsString(), channelName, properties))
                .Select(c => _channelDecorator.Decorate(c)).ToList();
            // With zero or several results, none is chosen. The caller gets the whole list and
            // must pick one through Connect(Channel).
            if (connected.Count == 1)
            {
                Connect(connected[0]);
            }

            return connected;
        }

        public override string GetAttachUiLink(IDictionary<string, string> properties)
        {
            return _channelDecorator.GetAttachUiLink(properties);
        }

        public override void Connect(Channel channel)
        {
            _currentChannel.Set(channel);
        }

        private static bool IsCurrentChannel(string channelName, Channel current)
        {
            // Names are compared exactly and case-sensitively; with no current channel there is
            // never a match.
            return current != null && current.Name.Equals(channelName);
        }
    }
}
