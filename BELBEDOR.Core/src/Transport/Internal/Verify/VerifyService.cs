/*
 * Verifies a channel's items. The channel is connected and refresh options with VERIFY intent are
 * built. The stored commit id is read and a handshake is done. For the allowed statuses, readiness
 * is checked, remote envelopes are fetched into a fresh store, and the caller's handler inspects
 * them through ItemsWrapper while writing findings to an audit reporter. Readiness is then told
 * Assessed or Failed. ItemsWrapper is a read-only view that forwards each query to the envelope
 * store.
 */
using NLog;
using BELBEDOR.Core.Domain.Audit;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Exceptions;
using BELBEDOR.Core.Extensions;
using BELBEDOR.Core.Mapper;
using BELBEDOR.Core.Services;
using BELBEDOR.Core.Transport.Internal.Refresh;
using BELBEDOR.Core.Transport.Internal.Refresh.Store;
using BELBEDOR.Core.Types;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using BELBEDOR.Core.Commit;

namespace BELBEDOR.Core.Transport.Internal.Verify
{
    internal class InternalVerificationService : IVerificationService
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly InternalConnectService _connectService;
        private readonly IHandshakeService _handshakeService;
        private readonly ICommitStore _commitStore;
        private readonly InternalReadinessService _readinessService;
        private readonly GatewayRefreshService _gatewayRefreshService;
        private readonly ItemEnvelopesFactory _envelopeStoreFactory;
        private readonly IAuditService _auditService;

        public InternalVerificationService(
            InternalConnectService connectService,
            IHandshakeService handshakeService,
            ICommitStore commitStore,
            InternalReadinessService readinessService,
            GatewayRefreshService gatewayRefreshService,
            ItemEnvelopesFactory envelopeStoreFactory,
            IAuditService auditService)
        {
            _connectService = Preconditions.CheckNotNull(connectService, "Argument can't be null");
            _handshakeService = Preconditions.CheckNotNull(handshakeService, "Argument can't be null");
            _commitStore = Preconditions.CheckNotNull(commitStore, "Argument can't be null");
            _readinessService = Preconditions.CheckNotNull(readinessService, "Argument can't be null");
            _gatewayRefreshService = Preconditions.CheckNotNull(gatewayRefreshService, "Argument can't be null");
            _envelopeStoreFactory = Preconditions.CheckNotNull(envelopeStoreFactory, "Argument can't be null");
            _auditService = Preconditions.CheckNotNull(auditService, "Argument can't be null");
        }

        public async Task<Ticket> Verify(VerifyOptions verifyOpts, IVerificationHandler handler)
        {
            // MustConnect resolves the channel before anything else, and that channel is used for
            // every later step.
            var channel = _connectService.MustConnect(verifyOpts.Channel);
            var opts = RefreshOptions.From(verifyOpts).WithIntent(Intent.VERIFY).WithChannel(channel);
            // With no stored commit, "" is sent to both the handshake and the fetch.
            var commitId = await _commitStore.Get(channel.Name) ?? "";
            var ticket = await DoHandshake(commitId, opts);
            // The tracking id is taken from the ticket before the status check. Later steps depend
            // on it: the audit reporter is built from opts.TrackingId.
            opts = opts.WithTrackingId(ticket.TrackingId);

            if (ticket.Status.IsFailed())
            {
                logger.Debug("failed ticket for channel={}", opts.MustGetChannel().Name);
                return ticket;
            }

            // After the failed check, only Forwarded, Unknown and Initiated go on to verify. Any
            // other status throws UnexpectedStatusException, and readiness is not told.
            switch (ticket.Status)
            {
                case Operation.Status.Forwarded:
                case Operation.Status.Unknown:
                case Operation.Status.Initiated:
                    // The readiness check runs outside CallAndReport, so an exception here is not
                    // reported as a failed verify.
                    await _readinessService.CheckReadinessForRefresh(opts);
                    return await CallAndReport(opts, options => doVerify(handler, commitId, options));
                default:
                    throw new UnexpectedStatusException(ticket.Status);
            }
        }

        private async Task<Ticket> doVerify(IVerificationHandler handler, string commitId, RefreshOptions opts)
        {
            logger.Debug("will do {}", opts.Intent);
            var remoteItems = await _gatewayRefreshService.WaitAndFetchItemEnvelopes(commitId, opts);
            // Without a store there is nothing to verify. The ticket is returned without calling
            // the handler, and CallAndReport still reports Assessed.
            if (remoteItems.Store == null)
            {
                return remoteItems.Ticket;
            }

            // The fetched envelopes are inserted into a new store built for these options, and the
            // handler queries that store.
            var store = _envelopeStoreFactory.CreateAndInsert(opts, remoteItems.Store.FetchAll());
            // Each verification gets its own reporter, tied to the ticket's tracking id and the
            // channel.
            var reporter = new AuditLevel3Reporter(opts.TrackingId!, opts.MustGetChannel(), _auditService);
            await handler.Handle(reporter, new ItemsWrapper(store));
            // Audit entries are flushed only after the handler returns. If the handler throws, no
            // flush happens and the failure goes to CallAndReport.
            await reporter.Flush();
            return remoteItems.Ticket;
        }

        /// <summary>
        /// Runs the verify callback and reports its outcome to readiness: Assessed with no error on
        /// success. Any exception is reported as Failed with the exception, then rethrown
        /// unchanged.
        /// </summary>
        private async Task<Ticket> CallAndReport(RefreshOptions opts, Func<RefreshOptions, Task<Ticket>> callback)
        {
            try
            {
                var response = await callback(opts);
                await _readinessService.ReportVerifyDone(Operation.Status.Assessed, opts, null);
                return response;
            }
            catch (Exception e)
            {
                await _readinessService.ReportVerifyDone(Operation.Status.Failed, opts, e);
                throw;
            }
        }

        private Task<Ticket> DoHandshake(string commitId, RefreshOptions opts)
        {
            var channel = opts.MustGetChannel();
            logger.Debug("calling handshake with channel={} commitId={}", channel.Name, commitId);
            // Unlike the upgrade handshake, this one always overwrites the intent header with the
            // options' intent, which Verify set to VERIFY.
            var handshake = _handshakeService.Handshake(
                new HandshakeOptions
                {
                    Channel = channel,
                    CommitId = commitId,
                    Timeout = opts.Timeout,
                    Headers = opts.Headers.SetItem("intent", opts.Intent.ToEnumMemberAttrValue()),
                    TrackingId = opts.TrackingId ?? "",
                    Subject = HandshakeOptions.SubjectType.Refresh
                }
            );
            logger.Debug("handshake.status={}", handshake.Status);
            logger.Debug("handshake={}", handshake);
            return handshake;
        }
    }


    /// <summary>
    /// Gives the verification handler the envelope store through IItemEnvelopesToVerify only, so it
    /// can query items but has no reference to the store type itself. Each member forwards its
    /// arguments unchanged.
    /// </summary>
    internal class ItemsWrapper : IItemEnvelopesToVerify
    {
        private readonly ItemEnvelopeStore _itemEnvelopes;

        public ItemsWrapper(ItemEnvelopeStore itemEnvelopes)
        {
            _itemEnvelopes = Preconditions.CheckNotNull(itemEnvelopes, "Argument can't be null");
        }

        public IEnumerator<ItemEnvelope> GetEnumerator()
        {
            return _itemEnvelopes.GetEnumerator();
        }

        /// <summary>
        /// The non-generic enumerator forwards to the generic one, so both walk the store the same
        /// way.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerable<ItemEnvelope> ByType(Type type)
        {
            return _itemEnvelopes.ByType(type);
        }

        public IEnumerable<ItemEnvelope> ByType(string type)
        {
            return _itemEnvelopes.ByType(type);
        }

        public ItemEnvelope? ByCorrelationId(string correlationId)
        {
            return _itemEnvelopes.ByCorrelationId(correlationId);
        }

        public IList<ItemEnvelope> ByShapeId(string shapeId)
        {
            return _itemEnvelopes.ByShapeId(shapeId);
        }

        public IList<ItemEnvelope> ByShapeType(string shapeType)
        {
            return _itemEnvelopes.ByShapeType(shapeType);
        }

        public IList<ItemEnvelope> GetElementsWithRelationToCorrelationId(string correlationId)
        {
            return _itemEnvelopes.GetElementsWithRelationToCorrelationId(correlationId);
        }

        public IList<ItemEnvelope> GetElementsWithRelationToCorrelationId(string correlationId, string relationName)
        {
            return _itemEnvelopes.GetElementsWithRelationToCorrelationId(correlationId, relationName);
        }

        public long Size()
        {
            return _itemEnvelopes.Size();
        }

        public bool IsEmpty()
        {
            return _itemEnvelopes.IsEmpty();
        }
    }

}
