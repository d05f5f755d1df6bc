/*
 * Listener used while an action waits for an attach. On a non-empty channel it runs the stored
 * resume action; on an empty one it reports a connection error. OnAttach always returns a task
 * that is already complete.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BELBEDOR.Core;
using BELBEDOR.Core.Rest;
using Syrerio.Genesys.Connector.PrireVex.Api;
using Preconditions = Syrerio.Genesys.Connector.PrireVex.Api.Preconditions;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Services;
using Syrerio.Addin.BELBEDOR.Resources;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Attach
{
   public class UiAttachBeforePublishActionListener : IListener
   {
      private readonly string _viewpointId;
      /// <summary>
      /// Used only as a parameterless delegate; no thread is started with it.
      /// </summary>
      private readonly ThreadStart _onAttach;
      private readonly Action<string> _setErrorMessage;

      public UiAttachBeforePublishActionListener(string viewpointId, ThreadStart onAttach,
         Action<string> setErrorMessage)
      {
         // The viewpoint id and resume action are required; the error setter may be null.
         _viewpointId = Preconditions.CheckNotNull(viewpointId, "Argument can't be null");
         _onAttach = Preconditions.CheckNotNull(onAttach, "Argument can't be null");
         _setErrorMessage = setErrorMessage;
      }

      public Task OnAttach(Channel channel, Project project, RestServicesFactory restService)
      {
         if (channel.IsEmpty())
         {
            OnError(new Exception(ConnectorPrireVexStrings.BELBEDORConnector_Exception_ChannelConnection));
         }
         else
         {
            // Runs on the calling thread before the completed task is returned.
            _onAttach();
         }

         return Task.CompletedTask;
      }

      public void OnError(Exception error)
      {
         _setErrorMessage(error.Message);
      }
   }
}
