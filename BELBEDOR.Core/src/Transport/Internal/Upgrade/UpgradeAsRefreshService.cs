/*
 * Acts as a refresh service during an upgrade. Each refresh waits for item envelopes from the
 * gateway. Non-removed, non-authoritative subscriptions with a non-empty locator are handed to the
 * upgrade handler. The items are then applied through InternalRefreshService.HandleCrud. A
 * non-empty new commit id is saved to the commit store, and the outcome is reported to the
 * readiness service as Refreshed or Failed before the response or the exception reaches the
 * caller.
 */
using BELBEDOR.Core.Commit;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Core.Internal;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Mapper;
using BELBEDOR.Core.Rebase;
using BELBEDOR.Core.Services;
using BELBEDOR.Core.Transport.Internal.Refresh;
using BELBEDOR.Core.Transport.Upgrade;
using BELBEDOR.Grpc.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BELBEDOR.Core.Transport.Internal.Upgrade
{
    internal class UpgradeAsRefreshService : IRefreshService
    {
        /// <summary>
        /// One mapper per instance turns server envelopes into item DTOs and reads their
        /// subscription names.
        /// </summary>
        private readonly ItemProtoMapper _itemProtoMapper = new ItemProtoMapper();
        private readonly GatewayRefreshService _gatewayRefreshService;
        private readonly InternalReadinessService _readinessService;
        private readonly UpgradeSubscriptions _handler;
        private readonly InternalRefreshService _refreshService;
        private readonly ICommitStore _commitStore;

        public UpgradeAsRefreshService(UpgradeSubscriptions handler, InternalRefreshService refreshService,
            ICommitStore commitStore, GatewayRefreshService gatewayRefreshService,
            InternalReadinessService readinessService)
        {
            _handler = Preconditions.CheckNotNull(handler, "Argument can't be null");
            _refreshService = Preconditions.CheckNotNull(refreshService, "Argument can't be null");
            _commitStore = Preconditions.CheckNotNull(commitStore, "Argument can't be null");
            _gatewayRefreshService = Preconditions.CheckNotNull(gatewayRefreshService, "Argument can't be null");
            _readinessService = Preconditions.CheckNotNull(readinessService, "Argument can't be null");
        }

        public async Task<RefreshResponse> Refresh(RefreshOptions? opts = null, IRefreshStrategy? strategy = null)
        {
            // The options must carry a channel here. Its name is the key for the stored commit id,
            // which may be null; the overload below turns a null into "".
            var commitId = await _commitStore.Get(opts!.Channel.Name);
            return await Refresh(commitId!, opts, strategy);
        }

        public async Task<RefreshResponse> Refresh(string commitId, RefreshOptions? opts = null,
            IRefreshStrategy? strategy = null)
        {
            commitId ??= "";
            opts ??= RefreshOptions.Default;
            try
            {
                var refreshResponse = await InternalRefresh(commitId, opts);
                // The "" default means the store is only written when the response carries a real
                // new commit id, so an empty result leaves the stored commit as it was.
                var newCommitId = refreshResponse.GetCommitIdOrDefault("");
                if (!string.IsNullOrEmpty(newCommitId))
                {
                    await _commitStore.Save(opts.MustGetChannel().Name, newCommitId);
                }

                // Success is reported only after the commit is saved. Any exception, including one
                // from the save, is instead reported as Failed with the exception and then
                // rethrown, so the caller still sees it.
                await _readinessService.ReportRefreshDone(Operation.Status.Refreshed, opts, null);
                return refreshResponse;
            }
            catch (Exception e)
            {
                await _readinessService.ReportRefreshDone(Operation.Status.Failed, opts, e);
                throw;
            }
        }

        public Task<RefreshResponse> Rebase(RebaseStrategyType strategy, RefreshOptions? opts = null)
        {
            throw new NotImplementedException("rebase is not supported during the upgrade");
        }

        private async Task<RefreshResponse> InternalRefresh(string commitId,
            RefreshOptions? opts = null)
        {
            opts ??= RefreshOptions.Default;
            var channel = Preconditions.CheckNotNull(opts.Channel, "Argument can't be null");
            var fetched = await _gatewayRefreshService.WaitAndFetchItemEnvelopes(commitId, opts);
            // An empty or current ticket has nothing to apply, so the handler is not called and
            // the store is not read.
            if (fetched.Ticket.Status.IsEmptyOrCurrent())
            {
                return RefreshResponseFactory.CreateForEmptyOrCurrentTicket(channel, fetched.Ticket, commitId);
            }

            // Subscriptions go to the handler before the items are applied, so the handler runs
            // first. When the ticket is neither empty nor current, the store is taken to be
            // present.
            await HandleSubscriptionUpdate(fetched.Store!.FetchAllProtos(), channel);
            return await _refreshService.HandleCrud(fetched.Ticket, opts, fetched.Store!.FetchAll());
        }


        private Task HandleSubscriptionUpdate(IEnumerable<ExternalItemServerEnvelope> envelopes, Channel channel)
        {
            // Removals come back null and are dropped, then authoritative subscription ids and
            // empty locators are filtered out. ToList builds the whole list before the handler
            // runs, and the handler is called even when the list is empty.
            var upgradeSubscriptions = envelopes
                .Select(envelope => AsUpgradeSubscription(envelope, channel))
                .Where(x => x != null)
                .Cast<UpgradeSubscription>()
                .Where(x => !Authoritative.Is(x.ItemEnvelope.Item.Subscription.Id))
                .Where(x => !LocatorCleaner.IsEmpty(x.ItemEnvelope.Locator))
                .ToList();
            return _handler.Invoke(upgradeSubscriptions!);
        }

        private UpgradeSubscription? AsUpgradeSubscription(ExternalItemServerEnvelope envelope, Channel channel)
        {
            var itemDto = _itemProtoMapper.GetItemDto(envelope);
            // Removed items do not produce an upgrade subscription.
            if (itemDto.Action == Dto.Action.REMOVE)
            {
                return null;
            }

            // The old subscription name is parsed from the envelope's raw subscription name and
            // paired with the DTO's current subscription and a built item envelope on this
            // channel.
            return new UpgradeSubscription(
                itemDto.Subscription,
                SubscriptionParser.ParseOldSubscriptionName(_itemProtoMapper.GetSubscriptionName(envelope)),
                new ItemEnvelope
                {
                    Item = itemDto.Build(),
                    CorrelationId = envelope.CorrelationId,
                    Channel = channel,
                }
            );
        }
    }
}
