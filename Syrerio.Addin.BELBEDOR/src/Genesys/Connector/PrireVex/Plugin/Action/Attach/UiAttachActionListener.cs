/*
 * Listener for an attach the user starts: it reports the connecting state, reports an error with
 * the channel-creation link when the channel is empty, and otherwise calls the callback.
 */
using System;
using System.Threading.Tasks;
using BELBEDOR.Core;
using BELBEDOR.Core.Rest;
using Syrerio.Genesys.Connector.PrireVex.Api;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Helpers;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Services;
using Syrerio.Addin.BELBEDOR.Resources;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Attach
{
   public class UiAttachActionListener : IListener
   {
      private Action<bool> attachCallback;
      private Action<string> setErrorMessage;
      private Action<BELBEDORInjectorState> setState;

      public UiAttachActionListener(Action<bool> attachCallback, Action<string> setErrorMessage,
         Action<BELBEDORInjectorState> setState)
      {
         this.attachCallback = attachCallback;
         this.setErrorMessage = setErrorMessage;
         this.setState = setState;
      }

      public async Task OnAttach(Channel channel, Project project, RestServicesFactory rest)
      {
         try
         {
            setState(BELBEDORInjectorState.ConnectingToBELBEDOR);
            if (channel.IsEmpty())
            {
               var attachUiLink = channel.Links.AttachUiLink;
               // Thrown so that the catch below passes the message to setErrorMessage, the same
               // route used for errors from setState or the callback.
               throw new Exception(String.Format(ConnectorPrireVexStrings.BELBEDORConnector_User_MustCreateChannel, attachUiLink));
            }

            // Reached only for a non-empty channel; the callback receives false.
            attachCallback(false);
         }
         catch (Exception e)
         {
            setErrorMessage(e.Message);
         }
      }

      public void OnError(Exception error)
      {
         setErrorMessage(error.Message);
      }
   }
}
