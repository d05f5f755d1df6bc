using System.Threading;
using System.Threading.Tasks;
using Syrerio.Genesys.Connector.PrireVex.Api;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Services;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Attach
{
   public class DoAttachAction
   {
      private readonly AttachProjectService _attachProjectService;

      public DoAttachAction(AttachProjectService attachProjectService)
      {
         _attachProjectService = attachProjectService;
      }

      /// <summary>
      /// Being async void, this returns to the caller before the attach finishes, and results
      /// arrive only through the listener.
      /// </summary>
      public async void execute(Project project, IListener uiAttachActionListener, CancellationToken token)
      {
         await Task.Factory.StartNew(() => { _attachProjectService.Attach(project, uiAttachActionListener); }, token);
      }
   }
}
