/*
 * Runs a synchronize after the project is attached, sending the project's export commit to the
 * synchronize service. It then polls the audit service every five seconds until the returned
 * ticket settles, and reports the resulting commit id or an error to an IRefreshActionListener.
 * execute stores the token in a field before handing DoActionAfterAttached a callback that starts
 * DoSynchronize on a task. checkCommit returns the commit instead of keeping it in a field. When
 * polling stops on cancellation, it falls back to the commit passed in.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BELBEDOR.Core;

using BELBEDOR.Core.Rest;
using BELBEDOR.Core.Transport;

using Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Link;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Constants;
using Syrerio.Genesys.Connector.PrireVex.Api.Domain;

using Syrerio.Genesys.Common;
using Syrerio.Genesys.Logging;

using Syrerio.Genesys.Connector.PrireVex.Api;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Attach;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Helpers;
using Syrerio.Addin.BELBEDOR.Resources;
using Grpc.Core;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Refresh
{
    public class DoSynchronizeAction
    {
        private readonly ISynchronizeService _synchronizeService;
        private readonly DoActionAfterAttached _doActionAfterAttached;
        private readonly AuditService _auditService;
        /// <summary>
        /// Set from the token passed to execute.
        /// </summary>
        private CancellationToken _token;

        public DoSynchronizeAction(ISynchronizeService synchronizeService, AuditService auditService, DoActionAfterAttached doActionAfterAttached)
        {
            _synchronizeService = BELBEDOR.Core.Preconditions.CheckNotNull(synchronizeService, "Argument can't be null");
            _doActionAfterAttached = BELBEDOR.Core.Preconditions.CheckNotNull(doActionAfterAttached, "Argument can't be null");
            _auditService = BELBEDOR.Core.Preconditions.CheckNotNull(auditService, "Argument can't be null");
        }

        public void execute(Project project, IRefreshActionListener listener, CancellationToken token)
        {
            // Must be stored before the callback runs, because checkCommit reads this field rather
            // than a parameter.
            _token = token;
            _doActionAfterAttached.execute(project, (p) => {
                Task.Factory.StartNew(() => DoSynchronize(listener, p.ExportCommitId), token);
            }, token);

        }

        private async void DoSynchronize(IRefreshActionListener listener, string latestCommit)
        {
            try
            {
                PublishOptions publishOptions = new PublishOptions();
                RefreshOptions refreshOptions = new RefreshOptions();

                Ticket ticket = await _synchronizeService.Synchronize(latestCommit, refreshOptions, publishOptions);
                listener.SetState(BELBEDORInjectorState.AwaitingPublishConfirmation);
                latestCommit = await checkCommit(ticket, latestCommit);
                listener.OnDone(latestCommit);
            }
            catch (Exception e)
            {
                // Rejected tickets, failed or unknown statuses and service errors all end here as
                // OnError.
                listener.OnError(e);

            }
        }

        /// <summary>
        /// Returns the ticket's commit when it ends as Committed or Empty; otherwise the commit
        /// passed in.
        /// </summary>
        private async Task<string> checkCommit(Ticket ticket, string latestCommit)
        {
            BELBEDOR.Core.Operation.Status ticketStatus = ticket.Status;

            do
            {
				
                if (ticketStatus == BELBEDOR.Core.Operation.Status.Rejected)
                {
                    // Only the remarks form this message, with no status code prefix.
                    throw new InvalidOperationException(ticket.Remarks);
                }

                // Each pass fetches both the status and the audit record, and the remarks fill the
                // failure message.
                ticketStatus = await _auditService.GetStatusByTrackingId(ticket.TrackingId);
                BELBEDOR.Core.Domain.Audit.Audit audit = await _auditService.GetByTrackingId(ticket.TrackingId);

                // Unknown counts as a failure, not as still running.
                if (ticketStatus.IsFailed() || BELBEDOR.Core.Operation.Status.Unknown == ticketStatus)
                {
                    throw new Exception(String.Format(ConnectorPrireVexStrings.BELBEDORConnector_Exception_BadPublishResponse, ticket.TrackingId, audit.Remarks));
                }
                else if (BELBEDOR.Core.Operation.Status.Committed == ticketStatus || BELBEDOR.Core.Operation.Status.Empty == ticketStatus)
                {
                    latestCommit = ticket.CommitId;
                    break;
                }
                else if (_token.IsCancellationRequested)
                {
                    break;
                }
                else
                {
              
                    // The delay takes no token, so cancellation is seen only after the wait ends,
                    // up to five seconds late. Example: Running, then Committed gives one wait,
                    // then the ticket's commit is returned.
                    await Task.Delay(5000);
                }

            } while (!_token.IsCancellationRequested);

            return latestCommit;
        }
    }
}
