/*
 * Runs a refresh once the project is attached, starting from the project's export commit. It
 * reports the commit id of the returned ticket, or an error, to an IRefreshActionListener. execute
 * hands DoActionAfterAttached a callback that starts DoRefresh on a task. There is no polling, so
 * one awaited call gives the result. gRPC failures become a message chosen by status code, and any
 * other exception reaches the listener unchanged.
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
    public class DoRefreshAction
    {
        private IRefreshService _refreshService;
        private DoActionAfterAttached _doActionAfterAttached;

        public DoRefreshAction(IRefreshService refreshService, DoActionAfterAttached doActionAfterAttached)
        {
            _refreshService = Syrerio.Genesys.Connector.PrireVex.Api.Preconditions.CheckNotNull(refreshService, "Argument can't be null");
            _doActionAfterAttached = Syrerio.Genesys.Connector.PrireVex.Api.Preconditions.CheckNotNull(doActionAfterAttached, "Argument can't be null");
        }

        public void execute(Project project, IRefreshActionListener listener, CancellationToken token)
        {
            _doActionAfterAttached.execute(project, (p) => {
                // The token only keeps the task from starting; DoRefresh itself never checks it.
                Task.Factory.StartNew(() => DoRefresh(listener, p.ExportCommitId), token);
            }, token);
           
			   
        }

        private async void DoRefresh(IRefreshActionListener listener, string commitId )
        {
            try
            {
                
                RefreshOptions refreshOptions = new RefreshOptions();
                RefreshResponse refreshTicket = await _refreshService.Refresh(commitId, refreshOptions);
                if (refreshTicket != null)
                {
                    Logger.LogMessage($"ticket:{refreshTicket.Ticket}", "Connector", LogLevel.Information, LogCategory.Transaction);
                }
                listener.OnDone(refreshTicket.Ticket.CommitId);

            }
            catch (RpcException re)
            {
                Logger.LogException(re, LogCategory.Transaction);

                // Used as the format for the reason text picked below by status code.
                String errString = ConnectorPrireVexStrings.BELBEDORConnector_Exception_GRPCAttachBase;

                // PermissionDenied and Unauthenticated share the auth text. Any other code, for
                // example Unavailable, gets the unknown text with the code's name inserted.
                switch (re.StatusCode)
                {
                    case Grpc.Core.StatusCode.PermissionDenied:
                    case Grpc.Core.StatusCode.Unauthenticated:
                        errString = String.Format(errString, ConnectorPrireVexStrings.BELBEDORConnector_Exception_GRPCAttachAuth);
                        break;
                    case Grpc.Core.StatusCode.OK:
                        errString = String.Format(errString, ConnectorPrireVexStrings.BELBEDORConnector_Exception_GRPCAttachOk);
                        break;
                    default:
                        errString = String.Format(errString, String.Format(ConnectorPrireVexStrings.BELBEDORConnector_Exception_GRPCAttachUnknown, re.StatusCode));
                        break;

                }

                // Only the built message reaches the listener; the RpcException itself is just
                // logged.
                listener.OnError(new Exception(errString));
            }
            catch (Exception e)
            {
                // Reached for everything except RpcException, which the earlier catch takes first.
                Logger.LogException(e, LogCategory.Transaction);

                listener.OnError(e);
            }
        }

    }

}
