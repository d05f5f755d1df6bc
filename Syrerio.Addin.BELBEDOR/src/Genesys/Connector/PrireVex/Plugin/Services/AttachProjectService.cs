/*
 * Connects to a project's channel, hands the result to a listener, and turns any failure into a
 * listener error.
 */
using System;
using System.Linq;
using Grpc.Core;
using Syrerio.Addin.BELBEDOR.Resources;
using Syrerio.Genesys.Connector.PrireVex.Api;
using Syrerio.Genesys.Logging;
using Syrerio.Genesys.Logging.Impl;
using BELBEDOR.Core;
using BELBEDOR.Core.Rest;
using BELBEDOR.Core.Transport;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Services
{
    public class AttachProjectService
    {
        private ConnectService ConnectService { get; }
        private RestServicesFactory RestService { get; }

        public AttachProjectService(ConnectService connectService, RestServicesFactory restSvc)
        {
            ConnectService = connectService;
            RestService = restSvc;
        }

        /// <summary>
        /// Because the method is async void, the caller cannot await it or catch its exceptions, so
        /// outcomes reach the caller only through the listener.
        /// </summary>
        public async void Attach(Project project, IListener listener)
        {
            try
            {
                var channelProps = PropsFactory.CreateChannelProps(project);
                var channel = await ConnectService.Connect(channelProps);
                // Only the first channel returned is passed on, or the default value when none is
                // returned.
                await listener.OnAttach(channel.FirstOrDefault(), project, RestService);
            }
            catch (RpcException exc)
            {
                Logger.LogException(exc, LogCategory.Import);
                // The base message is a format string filled with a text chosen by status code.
                // Permission and authentication failures share one text, and any other code is
                // written into the unknown-status text.
                string message = ConnectorPrireVexStrings.BELBEDORConnector_Exception_GRPCAttachBase;
                switch (exc.StatusCode)
                {
                    case StatusCode.OK:
                        message = string.Format(message, ConnectorPrireVexStrings.BELBEDORConnector_Exception_GRPCAttachOk);
                        break;
                    case StatusCode.PermissionDenied:
                    case StatusCode.Unauthenticated:
                        message = string.Format(message,
                            ConnectorPrireVexStrings.BELBEDORConnector_Exception_GRPCAttachAuth);
                        break;
                    default:
                        message = string.Format(message, string.Format(ConnectorPrireVexStrings.BELBEDORConnector_Exception_GRPCAttachUnknown,exc.StatusCode));
                        break;
                }

                // The new exception carries only the message, and the RpcException itself is kept
                // only in the log.
                listener.OnError(new Exception(message, null));
            }
            catch (Exception e)
            {
                Logger.LogException(e, LogCategory.Import);
                listener.OnError(e);
            }
        }
    }
}
