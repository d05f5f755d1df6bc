/*
 * Fills URL templates with a channel's data source type, data source, name, partition and entity
 * set, each escaped with Uri.EscapeDataString once at construction. Render applies the five
 * placeholders in turn. RenderWithProps appends a query string built from the channel-related
 * properties, and RenderWithTrackingId returns a function that substitutes a tracking id later. A
 * placeholder that is present but whose value is empty collapses the whole result to an empty
 * string, and an empty result stays empty through every method.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using BELBEDOR.Core.Rest.Internal;

namespace BELBEDOR.Core
{
    internal class LinksReplacer
    {
        private static readonly Regex DataSourceTypePattern = new Regex(@"\{dataSourceTypeName}");
        private static readonly Regex DataSourcePattern = new Regex(@"\{dataSource}");
        private static readonly Regex ChannelPattern = new Regex(@"\{channel}");
        private static readonly Regex PartitionPattern = new Regex(@"\{partitionName}");
        private static readonly Regex EntitySetPattern = new Regex(@"\{entitySetName}");
        private static readonly Regex TrackingIdPattern = new Regex(@"\{tracking-id}");
            
        private readonly string _dataSourceType;
        private readonly string _dataSource;
        private readonly string _channelName;
        private readonly string _queryString;
        private readonly string _partitionName;
        private readonly string _entitySetName;

        public LinksReplacer(Channel channel, string dataSourceType, IDictionary<string, string> props)
        {
            _dataSourceType = Uri.EscapeDataString(dataSourceType);
            _dataSource = Uri.EscapeDataString(channel.DataSource);
            _channelName = Uri.EscapeDataString(channel.Name);
            _partitionName = Uri.EscapeDataString(channel.Partition);
            _entitySetName = Uri.EscapeDataString(channel.EntitySet);
            _queryString = HttpQuery.From(PropertiesFilter.OnlyChannelProps(props)).ToString();
        }

        public string RenderWithProps(string template)
        {
            var url = Render(template);
            // Example: template '/{channel}' with channel 'a b' gives '/a%20b?' followed by the
            // query string; an empty rendering gets no '?'.
            return !string.Equals(url, "") ? url+"?"+_queryString : "";
        }

        public string Render(string template)
        {
            return Replace(
                Replace(
                    Replace(
                        Replace(
                            Replace(template, DataSourceTypePattern, _dataSourceType),
                            DataSourcePattern, _dataSource),
                        ChannelPattern, _channelName), PartitionPattern, _partitionName), EntitySetPattern, _entitySetName);
        }

        public Func<string, string> RenderWithTrackingId(string template)
        {
            var url = Render(template);
            // An empty rendering comes from an empty template or a placeholder with no value, and
            // the returned function then ignores its argument.
            if (url == "") return _ => "";
            return trackingId=>Replace(url, TrackingIdPattern, Uri.EscapeDataString(trackingId));
        }

        public static string Replace(string url, Regex pattern, string replacement)
        {
            if (string.IsNullOrEmpty(url))
                return "";
            // A template without this placeholder passes through unchanged, so an empty value only
            // matters where the template actually uses it.
            if (!pattern.Match(url).Success)
                return url;
            return string.IsNullOrEmpty(replacement) ? "" : pattern.Replace(url, replacement);
        }
    }
}
