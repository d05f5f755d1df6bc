/*
 * Keeps native items in an IApi<E> store, and beside each item a SubscriptionMapping keyed by the
 * item's Identity.Key and named after the correlation's subscription. The shape-aware Create and
 * Delete also record new, changed and removed items in three pending lists.
 * GetEntitiesBySubscription reads those lists for one subscription by matching item keys to
 * mapping keys, and ClearPendingEntities empties the lists and can truncate both stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrerio.Genesys.Connector.PrireVex.Api;
using Syrerio.Genesys.Connector.PrireVex.Api.Domain;
using Syrerio.Genesys.Connector.PrireVex.Api.Repository;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Subscription;
using Syrerio.Genesys.Logging;
using Syrerio.Genesys.Logging.Impl;
using BELBEDOR.Core;
using BELBEDOR.Core.Enumerator;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Shape.Dto;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Repository
{
    public class NativeItemRepositoryImpl<E> : ISearchableNativeItemRepository<E> where E : IWithIdentity
    {
        private readonly Func<Identity, E> _factory;
        private readonly IApi<E> _repository;
        private readonly IApi<SubscriptionMapping> _subscriptionRepository;
        /// <summary>
        /// The getters below return these lists themselves, so a caller that changes a returned
        /// list changes this repository's pending state.
        /// </summary>
        private List<E> _newEntites;
        private List<E> _updateEntites;
        private List<E> _deleteEntites;

        public NativeItemRepositoryImpl(Func<Identity, E> factory, IApi<E> repository,
            IApi<SubscriptionMapping> subscriptionRepository)
        {
            _factory = factory;
            _repository = repository;
            _subscriptionRepository = subscriptionRepository;
            _newEntites = new List<E>();
            _updateEntites = new List<E>();
            _deleteEntites = new List<E>();
        }

        /// <summary>
        /// Clears the pending lists and both stores first, then saves each entity with no
        /// correlation, which writes a mapping with a null name and id for its key. Each entity
        /// must be an E, or the cast throws.
        /// </summary>
        internal void Initialize(List<IWithIdentity> entities, List<SubscriptionMapping> subscriptions)
        {
            ClearPendingEntities(true);
            foreach (var entity in entities)
            {
                Save(null, (E)entity);
            }

            foreach (var sub in subscriptions)
            {
                _subscriptionRepository.Save(sub);
            }

            // Entities whose Identity.Name equals the name of any given subscription are then
            // removed from the item store again, while their mappings stay. subNames is a deferred
            // query and is re-run for each entity tested.
            var subNames = subscriptions.Select(s => s.Identity.Name).Distinct();
            foreach (var identifiedEntity in entities.Where(e => subNames.Contains(e.Identity.Name)))
            {
                _repository.Remove((E)identifiedEntity);
            }
        }

        public List<E> GetAllEntities()
        {
            return _repository.FindAll();
        }

        public List<E> GetNewEntities()
        {
            return _newEntites;
        }

        public List<E> GetUpdatingEntities()
        {
            return _updateEntites;
        }

        public List<E> GetDeletedEntities()
        {
            return _deleteEntites;
        }

        public void ClearPendingEntities(bool clearRepo = false)
        {
            _newEntites.Clear();
            _updateEntites.Clear();
            _deleteEntites.Clear();
            if (clearRepo)
            {
                _repository.Truncate();
                _subscriptionRepository.Truncate();
            }
        }

        /// <summary>
        /// With a name, keys come from mappings that match it under CheckSubscriptionName. With a
        /// null or empty name, keys come from mappings that have no name or are named
        /// "Authoritative" in any letter case, which covers the null names Save writes without a
        /// correlation. Each returned list is a fresh filtered copy of a pending list.
        /// </summary>
        public (List<E> newEntites, List<E> updateEntites, List<E> deleteEntites) GetEntitiesBySubscription(
            string subscriptionName)
        {
            List<String> keys = new List<string>();
            if (!string.IsNullOrEmpty(subscriptionName))
            {
                keys = _subscriptionRepository.FindAll()
                    .Where(s => !string.IsNullOrEmpty(s.Identity.Name) && CheckSubscriptionName(s.Identity.Name, subscriptionName))
                    .Select(s => s.Identity.Key).ToList();
            }
            else
            {
                keys = _subscriptionRepository.FindAll()
                    .Where(s => string.IsNullOrEmpty(s.Identity.Name) || s.Identity.Name.Equals("Authoritative",StringComparison.InvariantCultureIgnoreCase))
                    .Select(s => s.Identity.Key).ToList();
            }
            return (_newEntites.Where(e => keys.Contains(e.Identity.Key)).ToList(),
                _updateEntites.Where(e => keys.Contains(e.Identity.Key)).ToList(),
                _deleteEntites.Where(e => keys.Contains(e.Identity.Key)).ToList());
        }

        /// <summary>
        /// Matches a stored mapping name against a requested name in one of three ways: exact
        /// equality; the request, with underscores read as dots, extending the mapper name at a
        /// dot; or the mapper name extending the request at a dot.
        /// </summary>
        private bool CheckSubscriptionName(string mapperName, string subscriptionName)
        {
            var result = mapperName.Equals(subscriptionName);
            if (!result)
            {
                // For mapper "a.b", request "a_b_c" becomes "a.b.c", which is longer, starts with
                // "a.b" and has '.' at index 3, so it matches; request "a.bc" fails here because
                // index 3 is 'c'.
                var dottedSubscriptionName = subscriptionName.Replace("_", ".");
                // A name that equals the mapper only once underscores are read as dots is no
                // strict prefix. An IndexOf of 0 alone does not prove a strict prefix.
                result = dottedSubscriptionName.Length > mapperName.Length && dottedSubscriptionName.IndexOf(mapperName) == 0 && '.' == dottedSubscriptionName[mapperName.Length];
                if (!result)
                {
                    // For mapper "a.b" and request "a", the mapper starts with "a" and has '.' at
                    // index 1, so it matches.
                    result = mapperName.IndexOf(subscriptionName) == 0 && '.' == mapperName[subscriptionName.Length];
                }
            }

            return result;
        }

        // SEARCH 
        ICountableEnumerator ISearchableNativeItemRepository<E>.FindAllBy(Channel channel)
        {
            // The channel is not used; every stored item is enumerated.
            return new ListCountableEnumerator(_repository.FindAll());
        }

        public E Find(ItemLocator locator)
        {
            // Lookup uses the "genesysId" locator entry, which CorrelationDefinitionFactory fills
            // with Identity.Key.
            return _repository.Find(locator.Get("genesysId"));
        }

        public E CreateEmptyInstance(Correlation correlation)
        {
            return _factory(IdentityFrom(correlation));
        }

        /// <summary>
        /// The item is saved whether or not it is stored already, and errors are logged and
        /// swallowed.
        /// </summary>
        public E Create(Correlation correlation, E item)
        {
            try
            {
                // This overload adds nothing to the pending lists, so items saved only through it
                // do not show up in GetEntitiesBySubscription.
                Save(correlation, item);
            }
            catch (Exception e)
            {
                Logger.LogException(e, LogCategory.Import);
            }

            return item;
        }

        /// <summary>
        /// A null correlation is allowed; the mapping is then written with a null subscription name
        /// and id, which GetEntitiesBySubscription counts as authoritative.
        /// </summary>
        public E Save(Correlation correlation, E item)
        {
            _repository.Save(item);
            _subscriptionRepository.Save(SubscriptionMapping.Create(item.Identity, correlation?.SubscriptionRef.Name,
                correlation?.SubscriptionRef.Id));
            return item;
        }

        public void Delete(ItemLocator locator)
        {
            try
            {
                // Only a found item is removed and recorded as deleted. Its subscription mapping
                // is left in place, so GetEntitiesBySubscription can still match it by key.
                E found = _repository.Find(locator.Get("genesysId"));
                if (found != null)
                {
                    _repository.Remove(found);
                    _deleteEntites.Add(found);
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e, LogCategory.Import);
            }
        }

        protected Identity IdentityFrom(Correlation correlation)
        {
            var key = correlation.Prop("genesysId");
            if (string.IsNullOrEmpty(key))
            {
                key = Identity.CreateNew().Key;
            }

            return new Identity
            {
                Name = correlation.Name,
                Key = key,
            };
        }

        public E CreateEmptyInstance(Correlation correlation, ShapesByName shapesByName)
        {
            return CreateEmptyInstance(correlation);
        }

        public E Create(Correlation correlation, ShapesByName shapesByName, E item)
        {
            // A stored item with the same identity turns this into an update. The update happens
            // only when the stored item does not Equal the incoming one: the stored ShapeId is
            // kept, and the item is saved and recorded as updating. An equal item is returned
            // without being saved.
            BELBEDORBaseClass saved = _repository.Find(item.Identity) as BELBEDORBaseClass;
            if (saved != null)
            {
                if (!saved.Equals(item))
                {
                    (item as BELBEDORBaseClass).ShapeId = saved.ShapeId;
                    var updatedItem = Save(correlation, shapesByName, item);
                    _updateEntites.Add(updatedItem);
                }

                return item;
            }

            // A new item takes the first shape id offered and is saved and recorded as new; with
            // no shapes at all it is returned unsaved and unrecorded.
            var id = shapesByName.Value.Keys.FirstOrDefault();
            if (id != null)
            {
                (item as BELBEDORBaseClass).ShapeId = id;
                E newItem = Save(correlation, shapesByName, item);
                _newEntites.Add(newItem);
                return newItem;
            }


            return item;
        }

        public E Save(Correlation correlation, ShapesByName shapesByName, E item)
        {
            // persist  
            _repository.Save(item);
            // Unlike the other Save, this one needs a non-null correlation, because its
            // SubscriptionRef is read directly; the shapes are not used.
            _subscriptionRepository.Save(SubscriptionMapping.Create(item.Identity, correlation.SubscriptionRef.Name,
                correlation.SubscriptionRef.Id));
            return item;
        }

        private void ResolveRelations(ShapesByName shapesByName, BELBEDORBaseClass item)
        {
            IDictionary<string, RelationDefinition> relations = shapesByName.Get(item.ShapeId).Relations;
            foreach (string relId in relations.Keys)
            {
                foreach (var target in relations[relId].Targets)
                {
                    string gkey = target.Correlation.ItemLocator.Get("genesysId");
                    string gname = target.Correlation.Name;
                    var found = new BELBEDORBaseClass
                    {
                        Identity= new Identity{Key = gkey, Name = gname},
                    };
                    try
                    {
                        found = _repository.Find(found.Identity) as BELBEDORBaseClass;
                    }
                    catch {}
                    (item).AddRelation(relId, BELBEDOR.Core.Shape.Link<BELBEDORBaseClass>.To(found));
                }
            }
        }

        internal Dictionary<string, string> GetLastSubscriptions()
        {
            // Maps each subscription name to its id for mappings that have an id. Distinct drops
            // repeated name and id pairs, but two ids for one name, or a null name, make
            // ToDictionary throw, and an empty dictionary is returned.
            var result = new Dictionary<string, string>();
            try
            {
                result = _subscriptionRepository.FindAll().Where(s => s.SubscriptionId != null)
                    .Select(s => new {Name = s.Identity.Name, SubscriptionId = s.SubscriptionId}).Distinct()
                    .ToDictionary(r => r.Name, r => r.SubscriptionId);
            }
            catch (Exception e)
            {
                Logger.LogException(e, LogCategory.Import);
            }

            return result;
        }
    }
}
