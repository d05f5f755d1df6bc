/*
 * Adapts a V1 native updater to the V2 call. Removals run first through the shared Handler,
 * followed by deleting links that update envelopes mark as removed, and both steps sit inside the
 * delete hooks. The V1 updater then gets an IList view of the non-removed envelopes, ordered by
 * the given types, and its returned locator-to-correlation-id map becomes a lookup function.
 * EnvelopesListAdapter stores only correlation ids and resolves each entry through the envelopes
 * when read. Writes through the list also put the envelope back into the envelopes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Mapper;
using BELBEDOR.Core.Rebase.Diff;

namespace BELBEDOR.Core.Transport.Internal.Items {
    class NativeItemsUpdaterV1ToV2Wrapper {
        private readonly INativeItemsUpdater _nativeItemsUpdater;
        private readonly ItemMapper _itemMapper;

        public NativeItemsUpdaterV1ToV2Wrapper(INativeItemsUpdater nativeItemsUpdater, ItemMapper itemMapper) {
            _nativeItemsUpdater = Preconditions.CheckNotNull(nativeItemsUpdater, "Argument can't be null");
            _itemMapper =  Preconditions.CheckNotNull(itemMapper, "Argument can't be null");
        }

        /// <summary>
        /// Removals are handled here; the V1 updater gets the remaining envelopes in the order the
        /// options give, and its answer maps native locators to correlation ids.
        /// </summary>
        public Func<ItemLocator, string> Handle(RefreshOptions opts, IItemRefreshSupport itemRefreshSupport, ItemEnvelopes envelopes) {
            HandleRemove(opts, envelopes, itemRefreshSupport);
            var correlationIds = _nativeItemsUpdater.Handle(opts, itemRefreshSupport, CreateList(envelopes, opts.Order));
            // Locators missing from the V1 result map to null.
            return locator => correlationIds.TryGetValue(locator, out var correlationId) ? correlationId : null;
        }

        private IList<ItemEnvelope> CreateList(ItemEnvelopes envelopes, IList<Type> order) {
            return new EnvelopesListAdapter(envelopes, _itemMapper, order);
        }

        private void HandleRemove(RefreshOptions opts, ItemEnvelopes envelopes, IItemRefreshSupport itemRefreshSupport) {
            // Link deletion runs after item removals but still inside the delete hooks.
            opts.DeleteHook.Before();
            var handler = new Handler(opts, envelopes, itemRefreshSupport);
            handler.HandleRemove();
            RemoveLinks(envelopes, opts.Channel);
            opts.DeleteHook.After();
        }

        /// <summary>
        /// Only relations with action REMOVE, inside shapes with action UPDATE, inside UPDATE
        /// envelopes, are considered. A link locator that cannot be turned into a TypedLinkLocator
        /// is skipped silently.
        /// </summary>
        private void RemoveLinks(ItemEnvelopes envelopes, Channel channel) {
            var linkDeleter = _itemMapper.CreateLinkDeleter(channel);
            foreach (var envelope in envelopes.ByAction(Dto.Action.UPDATE)) {
                foreach (var shape in envelope.Item.Shapes) {
                    if (shape.Action == Dto.Action.UPDATE) {
                        foreach (var relation in shape.Relations) {
                            if (BELBEDOR.Core.Dto.Action.REMOVE == relation.Action) {
                                var typedLinkLocator = TypedLinkLocator.TryOf(relation.LinkLocator.Dictionary).OrElse(null);
                                if (typedLinkLocator != null) {
                                    linkDeleter.Delete(typedLinkLocator);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Keeps the order as a list of correlation ids. The envelopes stay the source of every item
    /// returned.
    /// </summary>
    internal class EnvelopesListAdapter : IList<ItemEnvelope> {
        private readonly List<string> _correlationIds = new List<string>();
        private readonly ItemEnvelopes _envelopes;

        /// <summary>
        /// Builds the order in two passes. First, each listed type's non-removed envelopes in
        /// ByType order. Second, the non-removed envelopes whose type name is not listed, in
        /// collection order. Example: order [A, B] and envelopes x:B, y:C, z:A removed, w:A. Pass
        /// one adds w, then x. Pass two adds only y. The result is [w, x, y]. Types are matched by
        /// simple Name only. A type listed twice has its ids added twice.
        /// </summary>
        public EnvelopesListAdapter(ItemEnvelopes envelopes, ItemMapper itemMapper, IList<Type> order) {
            _envelopes = envelopes;

            var orderHashSet = new HashSet<string>(order.Select(x => x.Name).ToList());
            foreach (var type in order) {
                foreach (var itemEnvelope in envelopes.ByType(type)) {
                    if (itemEnvelope.Item.Action != Dto.Action.REMOVE) {
                        _correlationIds.Add(itemEnvelope.CorrelationId);
                    }
                }
            }

            foreach (var itemEnvelope in envelopes) {
                if (itemEnvelope.Item.Action != Dto.Action.REMOVE) {
                    var itemType = itemMapper.GetItemType(itemEnvelope.Item);
                    // An envelope whose type cannot be resolved is placed in the second pass
                    // unless a listed type carries this exact name.
                    string typeS = itemType == null ? "__belbedor_unknown_type__" : itemType.Name;
                    if (!orderHashSet.Contains(typeS)) {
                        _correlationIds.Add(itemEnvelope.CorrelationId);
                    }
                }
            }
        }

        /// <summary>
        /// Enumeration follows the ordered ID list, resolving each ID through the envelopes, and
        /// strips removed parts from each item.
        /// </summary>
        public IEnumerator<ItemEnvelope> GetEnumerator() {
            return _correlationIds.Select(id => StripRemove(_envelopes.ByCorrelationId(id)))
                .GetEnumerator();
        }

        public void Add(ItemEnvelope item) {
            _correlationIds.Add(item.CorrelationId);
            _envelopes.Put(item);
        }

        /// <summary>
        /// Clears only the id list; the envelopes keep their entries.
        /// </summary>
        public void Clear() {
            _correlationIds.Clear();
        }

        /// <summary>
        /// Checks the envelopes, not the id list, so an entry removed from this list still counts
        /// as contained while its envelope exists.
        /// </summary>
        public bool Contains(ItemEnvelope item) {
            return _envelopes.ByCorrelationId(item.CorrelationId) != null;
        }

        public void CopyTo(ItemEnvelope[] array, int arrayIndex) {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Drops the id only; the envelope stays in the envelopes.
        /// </summary>
        public bool Remove(ItemEnvelope item) {
            return _correlationIds.Remove(item.CorrelationId);
        }

        public int Count => _correlationIds.Count;

        public bool IsReadOnly => false;

        public int IndexOf(ItemEnvelope item) {
            return _correlationIds.IndexOf(item.CorrelationId);
        }

        public void Insert(int index, ItemEnvelope item) {
            _correlationIds.Insert(index, item.CorrelationId);
            _envelopes.Put(item);
        }

        public void RemoveAt(int index) {
            _correlationIds.RemoveAt(index);
        }

        public ItemEnvelope this[int index] {
            // Each read resolves the id again and strips removes, so repeated reads return new
            // envelope instances.
            get { return StripRemove(_envelopes.ByCorrelationId(_correlationIds[index])); }
            set {
                _correlationIds[index] = value.CorrelationId;
                _envelopes.Put(value);
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        /// <summary>
        /// The with expression builds a new envelope with a rebuilt item. The stored envelope keeps
        /// its original Item reference.
        /// </summary>
        private static ItemEnvelope StripRemove(ItemEnvelope envelope) {
            return envelope with {
                Item = ItemDiffer.ApplyRemoves(envelope.Item.AsBuilder()).Build()
            };
        }
    }
}
