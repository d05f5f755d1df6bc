/*
 * Applies a set of item envelopes to a native system in three phases that always run in this
 * order: removals, then additions, then updates. Each phase is wrapped by the matching before and
 * after hooks from the options. A Handler walks the envelopes of one action at a time. Removals
 * are deleted through the refresh support by item type and locator. Creates and updates map each
 * envelope to a native item, build a locator from it and put the resulting envelope back into the
 * same envelope collection. Failures are caught per item, logged, counted in the options' stats
 * and passed to the options' exception handler.
 */
using System;
using NLog;

namespace BELBEDOR.Core.Transport.Internal.Items {
    public class InternalNativeItemsUpdaterV2 : INativeItemsUpdaterV2 {
        internal static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Nothing here catches exceptions from the hooks, so a hook that throws stops the later
        /// phases. Item failures inside a phase are handled per envelope by Handler.
        /// </summary>
        public void Handle(RefreshOptions opts, IItemRefreshSupport itemRefreshSupport, ItemEnvelopes envelopes) {
            var handler = new Handler(opts, envelopes, itemRefreshSupport);

            opts.DeleteHook.Before();
            handler.HandleRemove();
            opts.DeleteHook.After();

            opts.CreateHook.Before();
            handler.HandleCreate();
            opts.CreateHook.After();

            opts.UpdateHook.Before();
            handler.HandleUpdate();
            opts.UpdateHook.After();
        }
    }

    /// <summary>
    /// Keeps the options, envelopes and refresh support for one run. The V1-to-V2 wrapper also uses
    /// it, for its removal phase only.
    /// </summary>
    internal class Handler {
        private readonly RefreshOptions _opts;
        private readonly ItemEnvelopes _envelopes;
        private readonly IItemRefreshSupport _itemRefreshSupport;
        internal static readonly Logger logger = InternalNativeItemsUpdaterV2.logger;

        public Handler(RefreshOptions opts, ItemEnvelopes envelopes, IItemRefreshSupport itemRefreshSupport) {
            _opts = Preconditions.CheckNotNull(opts, "Argument can't be null");
            _envelopes = Preconditions.CheckNotNull(envelopes, "Argument can't be null");
            _itemRefreshSupport = Preconditions.CheckNotNull(itemRefreshSupport, "Argument can't be null");
        }

        public void HandleRemove() {
            HandleItems(BELBEDOR.Core.Dto.Action.REMOVE, envelope => {
                var locator = envelope.Item.Locator;
                logger.Trace("found item to be deleted: {@Locator}", locator.Dictionary);
                // The native type name is read from the locator itself. An envelope whose locator
                // has no value here is skipped without error, and HandleItems still counts it as a
                // processed removal.
                var itemName = locator.Get("__belbedor_item_type");
                if (string.IsNullOrEmpty(itemName)) {
                    return;
                }

                logger.Trace("deleting the item: {@Locator}", locator.Dictionary);
                _itemRefreshSupport.Delete(itemName, locator);
            });
        }

        public void HandleCreate() {
            // The envelope returned by CreateItem carries the locator of the new native item and
            // is written back into the envelopes in place of the incoming one.
            HandleItems(BELBEDOR.Core.Dto.Action.ADD, envelope => { _envelopes.Put(CreateItem(envelope)); });
        }

        public void HandleUpdate() {
            HandleItems(BELBEDOR.Core.Dto.Action.UPDATE, envelope => { _envelopes.Put(UpdateItem(envelope)); });
        }

        /// <summary>
        /// The locator comes from the mapped native item, not from the envelope, so the stored
        /// envelope points at the item that now exists natively.
        /// </summary>
        private Mapper.ItemEnvelope CreateItem(Mapper.ItemEnvelope envelope) {
            object item = _itemRefreshSupport.MapToNativeItem(envelope, Mapper.MappingOperation.CREATE);
            var locator = _itemRefreshSupport.CreateItemLocator(item);
            return envelope.AsCreated(locator);
        }

        private Mapper.ItemEnvelope UpdateItem(Mapper.ItemEnvelope envelope) {
            object item = _itemRefreshSupport.MapToNativeItem(envelope, Mapper.MappingOperation.UPDATE);
            var locator = _itemRefreshSupport.CreateItemLocator(item);
            return envelope.AsUpdated(locator);
        }

        /// <summary>
        /// The prefix uses the enum's text, for example ADD gives "handleADD". It names both the
        /// batch logger and the per-item log lines.
        /// </summary>
        private void HandleItems(BELBEDOR.Core.Dto.Action action, Action<Mapper.ItemEnvelope> consumer) {
            var prefix = $"handle{action}";
            var batchLogger = BELBEDOR.Core.Internal.BatchLoggerFactory.CreateBatchLogger(prefix, logger, 100);
            // Shows in trace output the value IncrementBy returned for the last success; it stays
            // 0 until the first item succeeds.
            long itemNum = 0;
            foreach (var envelope in _envelopes.ByAction(action)) {
                batchLogger.Tick();
                try {
                    if (logger.IsTraceEnabled) {
                        logger.Trace("{} {}: envelope: {}", prefix, itemNum, envelope);
                    }
                    // The item hook runs before the consumer. If the hook throws, the consumer is
                    // skipped and the action counter is not incremented.
                    _opts.OnItemHook(envelope);
                    consumer(envelope);
                    itemNum = _opts.Stats.IncrementBy(action);
                } catch (Exception e) {
                    logger.Error(e, "{Name}: item failed\n{Envelope}", prefix, envelope);
                    _opts.Stats.IncrementException();
                    _opts.RefreshExceptionHandler(e, _opts.Stats);
                }
            }

            batchLogger.Done();
        }
    }
}
