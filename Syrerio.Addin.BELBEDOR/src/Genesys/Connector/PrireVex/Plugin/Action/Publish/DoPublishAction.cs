/*
 * Runs a publish in the background once the project is attached. It then polls the audit service
 * every five seconds until the publish ticket settles, and reports progress, the final commit id
 * or any exception to an IPublishActionListener. execute stores the token in a field and hands a
 * callback to DoActionAfterAttached. That callback starts doPublish on a task, and doPublish calls
 * checkCommit. The token and the commit id live in fields, so execute must run before doPublish,
 * and calls that overlap on one instance share both.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using BELBEDOR.Core.Rest;
using BELBEDOR.Core.Transport;
using Grpc.Core;

using Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Attach;
using Syrerio.Genesys.Connector.PrireVex.Api;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Helpers;
using Syrerio.Addin.BELBEDOR.Resources;
using BELBEDOR.Core;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Publish
{
    public class DoPublishAction
    {
        private readonly IPublishService _publishService;
        private readonly DoActionAfterAttached _doActionAfterAttached;
        private readonly AuditService _auditService;
        /// <summary>
        /// Read by checkCommit's loop. Cancelling stops polling but does not cut a running
        /// Task.Delay short, so the stop can lag by up to five seconds.
        /// </summary>
        private CancellationToken _token;
        /// <summary>
        /// Reset at the start of each doPublish and set only when polling sees Committed or Empty.
        /// </summary>
        private string _commitId;

        public DoPublishAction(IPublishService publishService, AuditService auditService, DoActionAfterAttached doActionAfterAttached)
        {
            _publishService = BELBEDOR.Core.Preconditions.CheckNotNull(publishService, "Argument can't be null");
            _doActionAfterAttached = BELBEDOR.Core.Preconditions.CheckNotNull(doActionAfterAttached, "Argument can't be null");
            _auditService = auditService;
        }

        public void execute(Project project, IPublishActionListener listener, CancellationToken token)
        {
         
            listener.SetState(BELBEDORInjectorState.AwaitingPublish);
            _token = token;
            _doActionAfterAttached.execute(project, (p) => {
                Task.Factory.StartNew(() => doPublish(listener, p.ExportCommitId), token);
            }, token);

        }

        private async void doPublish(IPublishActionListener listener, string commitId)
        {
            
            try
            {

                PublishOptions options = new PublishOptions();
                // Cleared so that an id from an earlier run is not reported if this run stops on
                // cancellation.
                _commitId = null;

                Ticket ticket = await _publishService.Publish();
                listener.SetState(BELBEDORInjectorState.AwaitingPublishConfirmation);
                await checkCommit(ticket);
                // Commit id set by polling; it stays null when polling stops on cancellation.
                listener.OnDone(_commitId);
            }
            catch (Exception e)
            {
                // Any failure ends here, including a rejected ticket, a failed or unknown status
                // or a service error; nothing is rethrown.
                listener.OnError(e);

            }
        }

        /// <summary>
        /// Stores the commit id on Committed or Empty and throws on rejected or failed tickets.
        /// </summary>
        private async Task checkCommit(Ticket ticket)
        {
            // The first pass tests the status returned with the ticket; later passes test the
            // polled status.
            BELBEDOR.Core.Operation.Status ticketStatus = ticket.Status;

            do
            {

                if (ticketStatus == BELBEDOR.Core.Operation.Status.Rejected)
                {
                    throw new InvalidOperationException("(" + ticket.StatusCode.Code + ") " + ticket.Remarks);
                }

                // Both the status and the audit record are fetched on every pass, and the audit
                // remarks fill the failure message.
                ticketStatus = await _auditService.GetStatusByTrackingId(ticket.TrackingId);
                BELBEDOR.Core.Domain.Audit.Audit audit = await _auditService.GetByTrackingId(ticket.TrackingId);

                // Unknown counts as a failure, not as still running.
                if (ticketStatus.IsFailed() || BELBEDOR.Core.Operation.Status.Unknown == ticketStatus)
                {
                    throw new Exception(String.Format(ConnectorPrireVexStrings.BELBEDORConnector_Exception_BadPublishResponse, ticket.TrackingId, audit.Remarks));
                }
                else if (BELBEDOR.Core.Operation.Status.Committed == ticketStatus || BELBEDOR.Core.Operation.Status.Empty == ticketStatus)
                {
                    // The id comes from the ticket returned by Publish, not from the audit record.
                    // Example: polled Running, Running, then Committed gives two five-second waits
                    // before this line runs.
                    _commitId = ticket.CommitId;
                    break;
                }
                else if (_token.IsCancellationRequested)
                {
                    break;
                }
                else
                {
                    
                    await Task.Delay(5000);
                }

            } while (!_token.IsCancellationRequested);
        }
    }
}
