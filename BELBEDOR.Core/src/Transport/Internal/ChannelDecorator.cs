/*
 * Stamps channels with a fixed data source type and with links built from templates. Both Decorate
 * overloads return a copy made by a with-expression, so the input record keeps its own values. The
 * one-argument form reuses the channel's own properties. The attach-UI link goes to the same
 * template links with the same data source type string.
 */
using System;
using System.Collections.Generic;

namespace BELBEDOR.Core.Transport.Internal
{
    public class ChannelDecorator
    {
        private readonly ChannelTemplateLinks _templateLinks;
        private readonly Types.DataSourceType _dataSourceType;

        public ChannelDecorator(ChannelTemplateLinks templateLinks, Types.DataSourceType dataSourceType)
        {
            _templateLinks = Preconditions.CheckNotNull(templateLinks, "Argument can't be null");
            _dataSourceType = Preconditions.CheckNotNull(dataSourceType, "Argument can't be null");
        }

        public Channel Decorate(Channel channel)
        {
            return Decorate(channel, channel.Properties);
        }

        public Channel Decorate(Channel channel, IDictionary<string, string> allProps)
        {
            return channel with
            {
                Name = channel.Name,
                DataSourceType = _dataSourceType.AsString(),
                Properties = allProps,
                Links = _templateLinks.Create(_dataSourceType.AsString(), allProps, channel),
            };
        }

        public String GetAttachUiLink(IDictionary<string, string> channelProperties)
        {
            return _templateLinks.GetAttachUiLink(_dataSourceType.AsString(), channelProperties);
        }
    }
}
