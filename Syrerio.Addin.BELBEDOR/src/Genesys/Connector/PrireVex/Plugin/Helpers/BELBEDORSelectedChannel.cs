/*
 * Parses and rebuilds a five-part channel string made of channel name, project, viewpoint, package
 * and subscription name, joined by a single-character delimiter.
 */
using System;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Helpers
{
    public class BELBEDORSelectedChannel
    {
        public string ChannelName = string.Empty;
        public Guid ProjectId = Guid.Empty;
        public Guid ViewpointId = Guid.Empty;
        public Guid PackageId = Guid.Empty;
        public string SubscriptionName = string.Empty;
        private char _Delimiter;

        public BELBEDORSelectedChannel(string value, char delimiter)
        {
            _Delimiter = delimiter;
            string[] chunks = value.Split(_Delimiter);
            // With fewer than five parts, every field keeps its default. Parts after the fifth are
            // ignored, so a subscription name that contains the delimiter is cut short.
            if (chunks.Length < 5)
                return;
            ChannelName = chunks[0];
            // A part that is not a valid Guid leaves the field as Guid.Empty without raising an
            // error.
            Guid.TryParse(chunks[1], out ProjectId);
            Guid.TryParse(chunks[2], out ViewpointId);
            Guid.TryParse(chunks[3], out PackageId);
            SubscriptionName = chunks[4];
        }

        public override string ToString()
        {
            return $"{ChannelName}{_Delimiter}{ProjectId}{_Delimiter}{ViewpointId}{_Delimiter}{PackageId}{_Delimiter}{SubscriptionName}";
        }

        public static BELBEDORSelectedChannel ConstructChannelString(string channelName, Guid projectId, Guid viewpointId, Guid packageId, string subscriptionName, char delimiter )
        {
            // The string is built and then parsed again, so a channel name that contains the
            // delimiter shifts every later field.
            return new BELBEDORSelectedChannel($"{channelName}{delimiter}{projectId}{delimiter}{viewpointId}{delimiter}{packageId}{delimiter}{subscriptionName}", delimiter);
        }
    }
}
