using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading.Tasks;
using NLog;
using BELBEDOR.Core.Extensions;
using BELBEDOR.Core.Rest;
using BELBEDOR.Core.Transport;
using BELBEDOR.Core.Transport.Internal.Format;
using BELBEDOR.Core.Transport.Internal.Items.Store.Envelope;
using BELBEDOR.Grpc.Service;
using BELBEDOR.Persistence;

namespace BELBEDOR.Core.Transport.Internal.Refresh
{
    /// <summary>
    /// Requests a refresh ticket, waits until the server has items ready, then streams the
    /// envelopes into the channel's envelope store.
    /// </summary>
    public class GatewayRefreshService
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        private readonly IRefreshTransport _refreshTransport;
        private readonly ContentFormat _contentFormat;
        private readonly TrackingService _trackingService;
        private readonly ConnectorInfo _connectorInfo;
        private readonly EnvelopeStoreFactory _envelopeStoreFactory;

        public GatewayRefreshService(IRefreshTransport refreshTransport,
            ContentFormat contentFormat,
            TrackingService trackingService, ConnectorInfo connectorInfo, EnvelopeStoreFactory envelopeStoreFactory)
        {
            _refreshTransport = Preconditions.CheckNotNull(refreshTransport);
            _contentFormat = Preconditions.CheckNotNull(contentFormat);
            _trackingService = Preconditions.CheckNotNull(trackingService);
            _connectorInfo = Preconditions.CheckNotNull(connectorInfo);
            _envelopeStoreFactory = Preconditions.CheckNotNull(envelopeStoreFactory);
        }


        public async Task<RemoteItems> WaitAndFetchItemEnvelopes(string commitId, RefreshOptions opts)
        {
            var ticket = await WaitForReadyItems(commitId, opts);
           

            // If we already synchronized with this commit or empty itemset, then
            // it means server has nothing to refresh or we are already synchronised,
            // so we bypass the external request for items and proceed to rebase - rebase will
            // figure out that there is nothing to do and will respond accordingly
            switch (ticket.Status)
            {
                case Operation.Status.Current:
                {
                    // Current means nothing new on the server, so the envelopes already stored for
                    // the channel are reused without fetching.
                    return new RemoteItems(ticket, _envelopeStoreFactory.Create(opts.MustGetChannel()));
                }
                case Operation.Status.Empty:
                    // An empty item set comes back with no envelope store at all, so callers must
                    // handle a null store.
                    return new RemoteItems(ticket, null);
            }
            var envelopes = await FetchItemEnvelopes(ticket, opts);
            // we return here the commit id that is returned by the ticket - if empty then it is the default empty commit id
            // or more up to date if the ticket has something else
            return new RemoteItems(ticket with {CommitId = envelopes.GetCommitIdOrDefault(commitId)}, envelopes.Store);
        }

        private async Task<ItemsEnvelope> FetchItemEnvelopes(Ticket ticket, RefreshOptions opts)
        {
            // The store is cleared first so that, after this fetch, it holds only the envelopes of
            // this refresh.
            var envelopesStore = _envelopeStoreFactory.Create(opts.MustGetChannel());
            // clear out previous envelopes
            envelopesStore.Clear();
            logger.Debug("storing envelopes into the store");
            var inserter = new BatchInserter<ExternalItemServerEnvelope>(envelopesStore.PutAll);
            var headers = await _refreshTransport.GetItemsEnvelope(ticket.AsProto(), inserter.Add);
            // Flush writes the envelopes still buffered after streaming; skipping it would lose
            // the final batch.
            inserter.Flush();
            logger.Debug("storing envelopes into the store: done");


            return new ItemsEnvelope(headers, envelopesStore);
        }
        
        async Task<Ticket> WaitForReadyItems(string commitId, RefreshOptions opts)
        {
            logger.Debug("WaitForReadyItems: commitId={}, channel={}", commitId, opts.MustGetChannel().Name );
            // this call blocks while waiting for the ExternalItemsReplyRef to be
            // available on the server - when ticket is configured for 
            // metadata only transport ( which is the current default), the call
            // can be considered non blocking, with items directly available...
            var ticket = await GetFreshTicket(commitId, opts);
            // A failed ticket is thrown rather than returned, so callers never receive a failed
            // status from here.
            if (ticket.Status.IsFailed())
            {
                logger.Debug("WaitForReadyItems: ticket failed {}", ticket);
                throw new TicketFailedStatusException(ticket);
            }

            // The before hook runs once the ticket is known to be good, before any waiting for
            // items.
            opts.BeforeRefreshHook(ticket);
           
            // edge case, if we are in bulk mode we can immediately
            // return, as the ExternalItemsReplyRef has been returned to us, even if it
            // could be empty itemset
            // this would prevent us to hang on empty bulk archives in gws
            var state = ticket.Status is Operation.Status.Buffered || ticket.Status.IsEmptyOrCurrent()
                ? ticket.Status
                : await _trackingService.WaitForReadyRefresh(ticket.TrackingId, new TrackingService.Options {
                    MaxTime = opts.Timeout,
                    Listener = opts.StatusChangeListener
                });

            // The ticket carries the status reached after waiting, which may differ from the
            // status it was issued with.
            var tick = ticket with {Status = state};
            opts.AfterItemsBufferedHook(tick);
            return tick;
        }

        private async Task<Ticket> GetFreshTicket(string commitId, RefreshOptions opts)
        {
            return Ticket.Of(await GetRefreshTicket(_refreshTransport, commitId,
                opts.MergeHeaders(CreateHeaders(opts).Add("medium", _refreshTransport.Type))));
        }

        private async Task<TicketMessage> GetRefreshTicket(IRefreshTransport transport,
            string commitId, RefreshOptions opts)
        {
            var request = new RefreshRequestMessage
            {
                ContentFormat = _contentFormat.Item,
                ContentType = "application/x-protobuf",
                Channel = opts.Channel.Name,
                CommitId = commitId ?? "",
                TrackingId = opts.TrackingId
            };
            logger.Debug("GetRefreshTicket: {}", request);


            return await transport.Refresh(request, opts);
        }
        
        private ImmutableDictionary<string, object> CreateHeaders(RefreshOptions opts)
        {
            var dict = ImmutableDictionary.CreateRange(CreateBaseHeaders(opts.Channel))
                .Add("intent", opts.Intent.ToEnumMemberAttrValue());
            if (!string.IsNullOrEmpty(opts.TrackingId))
            {
                // Set only if the key is absent from the dictionary built just above.
                dict = dict.SetItemIfNotPresent("tracking-id", opts.TrackingId);
            }

            return dict;
        }

        private IDictionary<string, object> CreateBaseHeaders(Channel channel)
        {
            return new Dictionary<string, object>()
            {
                {"subject", "refresh"},
                {"content-type", "application/x-protobuf"},
                {"content-format", _contentFormat.Item},
                {"content-format-version", _contentFormat.Version},
                {"from", _connectorInfo.Name},
                {"to", "digitalThread"},
                {"direction", "outbound"},
                {"channel", channel.Name},
                {"datasource", channel.DataSource}
            };
        }
    }
}
