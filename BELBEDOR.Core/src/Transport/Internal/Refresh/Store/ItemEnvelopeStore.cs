/*
 * Persists ItemEnvelope objects in a bucket through an EnvelopeStorer and answers queries on that
 * storer's indexes. Put does its work in one transaction: it loads the envelope already stored
 * under the same key, and if the locator changed, it retargets relations in other envelopes that
 * pointed at the old envelope before upserting. Enumeration and action queries follow the
 * configured type order when one is given. Listed types come first in list order, then any other
 * stored type names in no defined order. Relation queries resolve a correlation id to its envelope
 * and then load every envelope referring to it, inside one read-only transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Core.Dto.Hashing;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Mapper;
using BELBEDOR.Persistence;
using BELBEDOR.Persistence.Item;
using BELBEDOR.Persistence.KV;
using Action = BELBEDOR.Core.Dto.Action;

namespace BELBEDOR.Core.Transport.Internal.Refresh.Store
{
    public class ItemEnvelopeStore : ItemEnvelopes, IEnumerable<ItemEnvelope>
    {
        private readonly ItemStore<ItemEnvelope> _envelopeStore;
        /// <summary>
        /// Type priority for enumeration and ByAction; an empty list means the store's own order is
        /// used.
        /// </summary>
        private readonly IList<Type> _order;
        private readonly EnvelopeStorer _envelopeStorer;

        public ItemEnvelopeStore(Channel channel, Bucket bucket, Func<Item, Type> classMapper, IList<Type> order)
        {
            // The storer is built first because the item store needs it for keys, encoding and
            // indexes.
            _envelopeStorer = new EnvelopeStorer(channel, classMapper);
            _envelopeStore = new ItemStore<ItemEnvelope>(bucket, _envelopeStorer);
            _order = Preconditions.CheckNotNull(order, "Argument can't be null");
        }

        /// <summary>
        /// Looks up by the simple type name, matching what TypeIndex stores; results are lazy.
        /// </summary>
        public IEnumerable<ItemEnvelope> ByType(Type type)
        {
            return _envelopeStore.LazyFindByIndex("type", type.Name);
        }

        public IEnumerable<ItemEnvelope> ByType(string type)
        {
            return _envelopeStore.LazyFindByIndex("type", type);
        }

        /// <summary>
        /// Builds the key with the same helper the index uses, e.g. type Order gives "Order#" plus
        /// the action name.
        /// </summary>
        public IEnumerable<ItemEnvelope> ByActionAndType(Type type, Action action)
        {
            return _envelopeStore.LazyFindByIndex("actionType", EnvelopeStorer.MakeActionTypeKey(action, type.Name));
        }

        public IEnumerable<ItemEnvelope> ByActionAndType(string type, Action action)
        {
            return _envelopeStore.LazyFindByIndex("actionType", EnvelopeStorer.MakeActionTypeKey(action, type));
        }

        public IEnumerable<ItemEnvelope> ByAction(Action action)
        {
            // With a non-empty order, the query runs one actionType lookup per ordered type name,
            // so results come grouped by type in that order.
            return _order.Count != 0 ? ByActionOrdered(action) : _envelopeStore.LazyFindByIndex("action", action.ToString());
        }

        public ItemEnvelopeStore PutAll(IEnumerator<ItemEnvelope> envelopes)
        {
            // Bulk path: envelopes are upserted in batches, without the reference rewriting that
            // Put performs.
            new BatchInserter<ItemEnvelope>(_envelopeStore.BulkUpsert).InsertAll(envelopes);
            return this;
        }

        public ItemEnvelopeStore PutAll(IEnumerable<ItemEnvelope> envelopes)
        {
            new BatchInserter<ItemEnvelope>(_envelopeStore.BulkUpsert).InsertAll(envelopes);
            return this;
        }

        public void Put(ItemEnvelope envelope)
        {
            // The old-envelope lookup and the upsert share one transaction, so referrers are
            // rewritten and the envelope is replaced together.
            _envelopeStore.Execute(trx =>
            {
                // Finds the envelope stored under this envelope's key, which is its correlation
                // id, or its locator when the id is empty.
                var oldEnvelope = _envelopeStore.FindByKeyTrx(envelope, trx.AsReadonly());
                if (oldEnvelope != null)
                {
                    UpdateReferences(trx, envelope, oldEnvelope);
                }
                _envelopeStore.UpsertTx(trx, envelope);
            });
        }

        public long Size()
        {
            return _envelopeStore.Size();
        }

        public ItemEnvelope ByCorrelationId(string correlationId)
        {
            // Matches only envelopes keyed by a non-empty correlation id.
            return _envelopeStore.FindByKey(correlationId);
        }

        public string GetCorrelationId(ItemLocator locator)
        {
            // First tries the clean locator, then the full locator. A match counts only when
            // exactly one envelope is found; none or several in both tries give an empty string.
            return _envelopeStore.ExecuteReadonly(trx =>
            {
                var envelopes = _envelopeStore.FindByIndexTrx(trx, "locator", HasherProvider.SerializeLocator(locator.CleanDictionary));
                if (envelopes.Count == 1)
                {
                    return envelopes[0].CorrelationId;
                }
                var locatorEnvelopes = _envelopeStore.FindByIndexTrx(trx, "locator", HasherProvider.SerializeLocator(locator));
                return locatorEnvelopes.Count == 1 ? locatorEnvelopes[0].CorrelationId : "";
            });
        }

        /**
         * Use this method to fetch elements with the shapeId
         *
         * @param shapeId the shape id
         * @return <code>List<ItemEnvelope></code> of the corresponding elements
         */
        public IList<ItemEnvelope> ByShapeId(string shapeId)
        {
            return _envelopeStore.FindByIndex("shapeId", shapeId);
        }

        /**
         * Use this method to fetch elements with shape type
         *
         * @param shapeType the shape type
         * @return <code>List<ItemEnvelope></code> of the corresponding elements
         */
        public IList<ItemEnvelope> ByShapeType(string shapeType)
        {
            return _envelopeStore.FindByIndex("shapeType", shapeType);
        }

        public IList<ItemEnvelope> GetElementsWithRelationToCorrelationId(string correlationId)
        {
            // Finds referrers through the locator index when the target has a locator, otherwise
            // through the correlation-id index.
            return GetElementsWithRelationToCorrelationId(correlationId, GetItemsWithRelationTo);
        }

        public IList<ItemEnvelope> GetElementsWithRelationToCorrelationId(string correlationId, string relationName)
        {
            return GetElementsWithRelationToCorrelationId(correlationId, (trx, envelope) => GetItemsWithRelationTo(trx, envelope, relationName));
        }

        private IList<ItemEnvelope> GetElementsWithRelationToCorrelationId(string correlationId, Func<TransactionReadonly, ItemEnvelope, IEnumerable<byte[]>> mapper)
        {
            // An empty id short-circuits to an empty list without opening a transaction.
            if (string.IsNullOrEmpty(correlationId))
            {
                return new List<ItemEnvelope>();
            }
            return _envelopeStore.ExecuteReadonly(trx =>
            {
                // Resolves the id as a primary key, so a target stored under its locator instead
                // of an id is not found and the result is empty.
                var envelope = _envelopeStore.FindByKeyTrx(Encoding.UTF8.GetBytes(correlationId), trx);
                return envelope == null ? new List<ItemEnvelope>() : FetchItems(trx, mapper(trx, envelope));
            });
        }

        private IList<ItemEnvelope> FetchItems(TransactionReadonly trx, IEnumerable<byte[]> keys)
        {
            // Keys whose envelope is no longer present are dropped rather than returned as null.
            return keys.Select(key => _envelopeStore.FindByKeyTrx(key, trx)).Where(itemEnvelope => itemEnvelope != null).ToList();
        }

        public IEnumerator<ItemEnvelope> GetEnumerator()
        {
            return _order.Count != 0 ? EnumeratorViaOrder() : _envelopeStore.FindAll().GetEnumerator();
        }

        private IEnumerator<ItemEnvelope> EnumeratorViaOrder()
        {
            // This is an iterator, so the type list is computed when enumeration starts, not when
            // GetEnumerator is called.
            var types = GetAllTypesOrdered();
            foreach (var type in types)
            {
                foreach (var envelope in _envelopeStore.LazyFindByIndex("type", type))
                {
                    yield return envelope;    
                }
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private IEnumerable<ItemEnvelope> ByActionOrdered(Action action)
        {
            return GetAllTypesOrdered().SelectMany(type => _envelopeStore.LazyFindByIndex("actionType", EnvelopeStorer.MakeActionTypeKey(action, type)));
        }

        private IEnumerable<string> GetAllTypesOrdered()
        {
            // Example: order [B, A] with stored types {A, C, D} gives B, A, then C and D in set
            // order. B is listed even with no stored envelopes and simply yields nothing.
            var types = new HashSet<string>(GetAllTypes());
            var allTypesOrdered = new List<string>();
            foreach (var type in _order)
            {
                string clazzName = type.Name;
                types.Remove(clazzName);
                allTypesOrdered.Add(clazzName);
            }
            allTypesOrdered.AddRange(types);
            return allTypesOrdered;
        }

        private IEnumerable<string> GetAllTypes()
        {
            // Reads every distinct key of the type index back as a class name string.
            return _envelopeStore.GetIndexKeys("type").Select(x => Encoding.UTF8.GetString(x));
        }

        private void UpdateReferences(Transaction trx, ItemEnvelope newEnvelope, ItemEnvelope oldEnvelope)
        {
            // An unchanged locator means referrers still resolve, so nothing is rewritten.
            if (newEnvelope.Locator.Equals(oldEnvelope.Locator))
            {
                return;
            }
            TransactionReadonly trxRead = trx.AsReadonly();
            foreach (var key in GetItemsWithRelationTo(trxRead, oldEnvelope))
            {
                var envelope = _envelopeStore.FindByKeyTrx(key, trxRead);
                if (envelope == null)
                {
                    // A referrer key with no stored envelope is skipped.
                    continue;
                }

                var builder = envelope.Item.AsBuilder();
                UpdateReferences(builder, oldEnvelope, newEnvelope.Locator);
                // Writes a copy of the referrer with the rebuilt item in the same transaction.
                _envelopeStore.UpsertTx(trx, envelope with { Item = builder.Build() });
            }
        }

        private static void UpdateReferences(ItemBuilder item, ItemEnvelope oldEnvelope, ItemLocator newLocator)
        {
            var correlationId = oldEnvelope.CorrelationId;
            var fromLocator = oldEnvelope.Locator.CleanDictionary;
            // With an empty old locator, locator matching is turned off; otherwise every relation
            // with an empty address locator would count as pointing to the old envelope.
            bool isLocatorNotEmpty = fromLocator.Count > 0;
            foreach (var shape in item.Shapes)
            {
                foreach (var relation in shape.Relations)
                {
                    var linkToCorrelationId = relation.LinkLocator.Get("__x_platform_targetCorrelationId");
                    var toLocator = relation.Address.Locator.CleanDictionary;
                    bool pointsToOldLocator = isLocatorNotEmpty && Extensions.Dicts.DictEquals(toLocator, fromLocator);
                    // A relation is retargeted if its target correlation id equals the old
                    // envelope's id, or if its address locator equals the old clean locator. The
                    // non-short-circuit | evaluates both conditions.
                    if (correlationId.Equals(linkToCorrelationId) | pointsToOldLocator)
                    {
                        relation.Address = relation.Address with { Locator = newLocator };
                    }
                }
            }
        }

        private IEnumerable<byte[]> GetItemsWithRelationTo(TransactionReadonly trx, ItemEnvelope oldEnvelope)
        {
            // A non-empty locator is used in preference to the correlation id when searching for
            // referrers.
            if (!oldEnvelope.Locator.IsEmpty())
            {
                return GetItemsWithRelationTo(trx, oldEnvelope.Locator);
            }
            return GetItemsWithRelationTo(trx, Encoding.UTF8.GetBytes(oldEnvelope.CorrelationId));
        }

        private IList<byte[]> GetItemsWithRelationTo(TransactionReadonly trx, ItemLocator locator)
        {
            if (locator.IsEmpty())
            {
                return new List<byte[]>();
            }
            return _envelopeStore.FindKeysByIndexTrx(trx, "relationToItemLocator", HasherProvider.SerializeLocator(locator.CleanDictionary));
        }

        private IList<byte[]> GetItemsWithRelationTo(TransactionReadonly trx, byte[] thisCorrelationId)
        {
            return _envelopeStore.FindKeysByIndexTrx(trx, "relationToCorrelationId", thisCorrelationId);
        }

        private IEnumerable<byte[]> GetItemsWithRelationTo(TransactionReadonly trx, ItemEnvelope oldEnvelope, string relationName)
        {
            // Picks the named index by the same rule: by correlation id when the locator is empty,
            // otherwise by locator, with keys built by the storer so the byte layout matches.
            return oldEnvelope.Locator.IsEmpty() ?
                _envelopeStore.FindKeysByIndexTrx(trx, "relationToCorrelationIdWithName", _envelopeStorer.MakeKeyForRelation(oldEnvelope.CorrelationId, relationName)) :
                _envelopeStore.FindKeysByIndexTrx(trx, "relationToItemLocatorWithName", _envelopeStorer.MakeKeyForRelation(oldEnvelope.Locator, relationName));
        }

        public bool IsEmpty()
        {
            return _envelopeStore.IsEmpty();
        }

        public ItemEnvelopeStore Clear()
        {
            // Removes all stored envelopes and returns this store for chaining.
            _envelopeStore.Truncate();
            return this;
        }
    }
}
