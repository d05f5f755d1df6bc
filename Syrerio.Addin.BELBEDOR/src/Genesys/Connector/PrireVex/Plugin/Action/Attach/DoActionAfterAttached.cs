/*
 * Runs an action on a project only after the current channel is attached to the project's
 * viewpoint. When there is no channel, or it points at another viewpoint, the method starts an
 * attach whose listener calls execute again after a successful attach. Otherwise it runs the
 * consumer on a background task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BELBEDOR.Core;
using Syrerio.Genesys.Connector.PrireVex.Api;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Services;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Attach
{
   public class DoActionAfterAttached
   {
      private readonly Func<Channel> _channelRepository;
      private readonly AttachProjectService _attachProjectService;
      private readonly Action<string> _setErrorMessage;

      public DoActionAfterAttached(Func<Channel> channelRepository, AttachProjectService attachProjectService,
         Action<string> setErrorMessage)
      {
         _channelRepository = channelRepository;
         _attachProjectService = attachProjectService;
         _setErrorMessage = setErrorMessage;
      }

      public void execute(Project project, Action<Project> consumer, CancellationToken token)
      {
         // Read from ChannelProperties, so SetViewpoint must have been called first; a null id
         // makes the listener constructor throw ArgumentNullException.
         var viewpointId = project.GetPropertyValue("viewpoint");

         var channel = _channelRepository();
         if (channel == null || channel.Properties["viewpoint"] != viewpointId)
         {
            var listener = new UiAttachBeforePublishActionListener(viewpointId,
               () => { execute(project, consumer, token); }, _setErrorMessage);
            Task.Factory.StartNew(() => { _attachProjectService.Attach(project, listener); }, token);
         }
         else
         {
            Task.Factory.StartNew(() => { consumer(project); }, token);
         }
      }
   }
}
