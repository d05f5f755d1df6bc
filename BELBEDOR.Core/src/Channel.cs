/*
 * Holds one channel's identity (name, data source type, data source, partition, entity set), a
 * property map and its links as a record. FromProto copies a ConnectionMessage into a new
 * instance, and WithProperties returns a copy with a replaced map. The two filtered property views
 * are recomputed from Properties on each read. Empty is a shared default instance whose blank Name
 * makes IsEmpty true.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Google.Protobuf.Collections;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core {
    public record Channel {
        public static readonly Channel Empty = new();

        public string Name { get; internal init; } = "";
        public string DataSourceType { get; internal init; } = "";
        public string DataSource { get; internal init; } = "";
        public string Partition { get; internal init; } = "";
        public string EntitySet { get; internal init; } = "";
        public IDictionary<string, string> Properties { get; internal init; } = ImmutableDictionary<string, string>.Empty;
        /// <summary>
        /// Each access passes the current Properties to PropertiesFilter, so a with-copy's views
        /// follow the map that copy carries.
        /// </summary>
        public IDictionary<string, string> ChannelProperties => PropertiesFilter.OnlyChannelProps(Properties);
        public IDictionary<string, string> DataSourceProperties => PropertiesFilter.OnlyDataSourceProps(Properties);
        public ChannelLinks Links { get; internal init; } = new();

        /// <summary>
        /// Links is not set here, so a channel built from a message keeps a default ChannelLinks.
        /// </summary>
        public static Channel FromProto(ConnectionMessage proto) => new () {
            Name = proto.Channel, 
            DataSourceType = proto.DataSourceType,
            DataSource = proto.DataSource,
            Properties = CreateDictionary(proto.Params),
            Partition = proto.Partition,
            EntitySet = proto.EntitySet
        };

        /// <summary>
        /// Entries are copied into a new mutable Dictionary, so later changes to the message's map
        /// don't reach the channel.
        /// </summary>
        private static IDictionary<string, string> CreateDictionary(MapField<string, string> map) {
            var dict = new Dictionary<string, string>();
            foreach (var kvp in map) {
                dict[kvp.Key] = kvp.Value;
            }
            return dict;
        }

        public Channel WithProperties(IDictionary<string, string> properties) {
            // CreateRange snapshots the given map, so later changes by the caller leave this copy
            // unchanged; all other members, Links included, come from this instance.
            return this with { Properties = ImmutableDictionary.CreateRange(properties) };
        }

        public bool IsEmpty() => string.IsNullOrEmpty(Name);
    }
}
