/*
 * Adapts ItemEnvelope objects to a key-value item store. It derives each envelope's primary key,
 * persists only the serialized Item, and rebuilds an envelope from stored bytes on read. It also
 * supplies named index functions that the store calls to compute secondary keys. Single indexes
 * give one key per envelope, while multi-indexes give zero or more keys, taken from the item's
 * shapes and their relations. The key builders MakeKeyForRelation and MakeActionTypeKey are
 * reachable from outside so that ItemEnvelopeStore can build query keys byte-for-byte identical to
 * the indexed ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Hashing;
using BELBEDOR.Core.Dto.Serializer;
using BELBEDOR.Core.Internal;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Mapper;
using BELBEDOR.Persistence.Item;
using Action = BELBEDOR.Core.Dto.Action;

namespace BELBEDOR.Core.Transport.Internal.Refresh.Store
{
    internal class EnvelopeStorer : Storer<ItemEnvelope>
    {
        private readonly Channel _channel;
        private readonly Func<Item, Type> _classMapper;
        /// <summary>
        /// Reused packers for composite relation keys; each Use call runs the packing lambda and
        /// returns the resulting bytes.
        /// </summary>
        private readonly PackerPool _packerPool = new PackerPool();

        public EnvelopeStorer(Channel channel, Func<Item, Type> classMapper)
        {
            _channel = Preconditions.CheckNotNull(channel, "Argument can't be null");
            _classMapper = Preconditions.CheckNotNull(classMapper, "Argument can't be null");
        }

        /// <summary>
        /// A non-empty CorrelationId, encoded as UTF-8, is the key. Only when it is null or empty
        /// does the key fall back to the serialized clean locator, which is the same byte value the
        /// "locator" index produces for that envelope.
        /// </summary>
        public override byte[] Key(ItemEnvelope envelope)
        {
            return !string.IsNullOrEmpty(envelope.CorrelationId) ?
                Encoding.UTF8.GetBytes(envelope.CorrelationId) :
                HasherProvider.SerializeLocator(envelope.Locator.CleanDictionary);
        }

        /// <summary>
        /// Only the Item is persisted; the envelope's CorrelationId and Channel are not written
        /// separately.
        /// </summary>
        public override byte[] Encode(ItemEnvelope envelope)
        {
            return Serializer.Serialize(envelope.Item);
        }

        /// <summary>
        /// CorrelationId is restored from the deserialized item, and Channel is always this
        /// storer's channel, not whatever channel the envelope carried when written.
        /// </summary>
        public override ItemEnvelope Decode(byte[] key, byte[] bytes)
        {
            var item = Serializer.Deserialize(bytes);
            return new ItemEnvelope
            {
                Item = item,
                CorrelationId = item.CorrelationId,
                Channel = _channel
            };
        }

        /// <summary>
        /// These names are the strings ItemEnvelopeStore passes to its index lookups, so renaming a
        /// key here breaks those queries.
        /// </summary>
        public override IDictionary<string, Index<ItemEnvelope>> Indexes()
        {
            return new Dictionary<string, Index<ItemEnvelope>>
            {
                {"type", TypeIndex},
                {"action", ActionIndex},
                {"actionType", ActionTypeIndex},
                {"locator", LocatorIndex}
            };
        }

        public override IDictionary<string, MultiIndex<ItemEnvelope>> MultiIndexes()
        {
            return new Dictionary<string, MultiIndex<ItemEnvelope>>
            {
                {"relationToCorrelationId", RelationToCorrelationIdIndex},
                {"relationToCorrelationIdWithName", RelationToCorrelationIdIndexWithName},
                {"relationToItemLocator", RelationToItemLocatorIndex},
                {"relationToItemLocatorWithName", RelationToItemLocatorIndexWithName},
                {"shapeId", ShapeIdIndex},
                {"shapeType", ShapeTypeIndex}
            };
        }

        /// <summary>
        /// Uses the simple Type.Name, so two mapped classes with the same name in different
        /// namespaces share one key, and items the mapper cannot place are grouped under the
        /// sentinel name.
        /// </summary>
        private byte[] TypeIndex(string indexName, ItemEnvelope envelope)
        {
            var clazz = _classMapper(envelope.Item);
            return Encoding.UTF8.GetBytes(clazz == null ? "__belbedor_unknown_type__" : clazz.Name);
        }

        private static byte[] ActionIndex(string indexName, ItemEnvelope envelope)
        {
            // The key is the action enum's ToString, matching the action.ToString() lookup in
            // ItemEnvelopeStore.ByAction.
            return Encoding.UTF8.GetBytes(envelope.Item.Action.ToString());
        }

        private static byte[] LocatorIndex(string indexName, ItemEnvelope envelope)
        {
            return HasherProvider.SerializeLocator(envelope.Locator.CleanDictionary);
        }

        /// <summary>
        /// For a class named Order, the key is the UTF-8 of "Order#" followed by the action's name,
        /// built by the same helper the store uses for queries.
        /// </summary>
        private byte[] ActionTypeIndex(string indexName, ItemEnvelope envelope)
        {
            var clazz = _classMapper(envelope.Item);
            string clazzName = clazz == null ? "__belbedor_unknown_type__" : clazz.Name;
            return MakeActionTypeKey(envelope.Item.Action, clazzName);
        }

        /// <summary>
        /// Yields one key per relation whose link locator holds a target correlation id; relations
        /// without one add nothing, and two relations to the same target yield the same key twice.
        /// </summary>
        private static IEnumerable<byte[]> RelationToCorrelationIdIndex(string indexName, ItemEnvelope envelope)
        {
            return envelope.Item.Shapes
                .SelectMany(shape => shape.Relations, (shape, relation) => relation.LinkLocator.Get("__x_platform_targetCorrelationId"))
                .Where(correlationId => !string.IsNullOrEmpty(correlationId))
                .Select(correlationId => Encoding.UTF8.GetBytes(correlationId));
        }

        /// <summary>
        /// Same relation filter as above, but each key packs the relation name with the correlation
        /// id, so lookups can be narrowed to one relation name.
        /// </summary>
        private IEnumerable<byte[]> RelationToCorrelationIdIndexWithName(string indexName, ItemEnvelope envelope)
        {
            return envelope.Item.Shapes
                .SelectMany(shape => shape.Relations, (shape, relation) => new { shape, relation })
                .Select(c => new {c, correlationId = c.relation.LinkLocator.Get("__x_platform_targetCorrelationId") })
                .Where(d => !string.IsNullOrEmpty(d.correlationId))
                .Select(e => MakeKeyForRelation(e.correlationId, e.c.relation.Name));
        }

        /// <summary>
        /// Packs the relation name first and the correlation id second. The query side must pack in
        /// the same order, since the index compares raw bytes.
        /// </summary>
        public byte[] MakeKeyForRelation(string correlationId, string relationName)
        {
            return _packerPool.Use(p =>
            {
                p.PackString(relationName);
                p.PackString(correlationId);
            });
        }

        /// <summary>
        /// Writes the relation name and then the serialized clean locator into the same packer, so
        /// both end up in one key.
        /// </summary>
        public byte[] MakeKeyForRelation(ItemLocator locator, string relationName)
        {
            return _packerPool.Use(p =>
            {
                p.PackString(relationName);
                new LocatorSerializer(p).Serialize(locator.CleanDictionary);
            });
        }

        /// <summary>
        /// Borrows a hasher from HasherProvider and delegates to the overload that serializes each
        /// relation target locator.
        /// </summary>
        private static IEnumerable<byte[]> RelationToItemLocatorIndex(string indexName, ItemEnvelope envelope)
        {
            return HasherProvider.Execute(hasher => RelationToItemLocatorIndex(envelope, hasher));
        }

        /// <summary>
        /// Keys each relation with a non-empty target locator by its name plus that locator, using
        /// the locator overload of MakeKeyForRelation.
        /// </summary>
        private IEnumerable<byte[]> RelationToItemLocatorIndexWithName(string indexName, ItemEnvelope envelope)
        {
            return envelope.Item.Shapes
                .SelectMany(shape => shape.Relations, (shape, relation) => new { shape, relation })
                .Select(c => new { c, locator = c.relation.TargetAddress.Locator })
                .Where(d => !d.locator.IsEmpty())
                .Select(e => MakeKeyForRelation(e.locator, e.c.relation.Name));
        }

        /// <summary>
        /// One key per shape, so shapes that share an id produce repeated keys.
        /// </summary>
        private static IEnumerable<byte[]> ShapeIdIndex(string indexName, ItemEnvelope envelope)
        {
            return envelope.Item.Shapes.Select(shape => Encoding.UTF8.GetBytes(shape.Id));
        }

        private static IEnumerable<byte[]> ShapeTypeIndex(string indexName, ItemEnvelope envelope)
        {
            return envelope.Item.Shapes.Select(shape => Encoding.UTF8.GetBytes(shape.Type));
        }

        /// <summary>
        /// Relations whose target locator is empty are skipped. ItemEnvelopeStore queries this
        /// index with HasherProvider.SerializeLocator on a clean locator dictionary.
        /// </summary>
        private static IEnumerable<byte[]> RelationToItemLocatorIndex(ItemEnvelope envelope, Hasher hasher)
        {
            return envelope.Item.Shapes
                .SelectMany(shape => shape.Relations, (shape, relation) => relation.TargetAddress.Locator)
                .Where(locator => !locator.IsEmpty())
                .Select(locator => hasher.Serialize(locator.CleanDictionary));
        }

        /// <summary>
        /// The format is class name, "#", then the action name.
        /// </summary>
        internal static byte[] MakeActionTypeKey(Action action, string clazzName)
        {
            return Encoding.UTF8.GetBytes(clazzName + "#" + action);
        }
    }
}
