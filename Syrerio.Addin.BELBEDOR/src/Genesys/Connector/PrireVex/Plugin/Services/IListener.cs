/*
 * Declares a listener contract for receiving errors and an asynchronous attach notification.
 */
using System;
using System.Threading.Tasks;
using Syrerio.Genesys.Connector.PrireVex.Api;
using BELBEDOR.Core;
using BELBEDOR.Core.Rest;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Services
{
    public interface IListener
    {
        void OnError(Exception error);

        /// <summary>
        /// Returns a Task, so callers can await the implementer's attach work.
        /// </summary>
        Task OnAttach(Channel channel, Project project, RestServicesFactory restService);
    }
}
