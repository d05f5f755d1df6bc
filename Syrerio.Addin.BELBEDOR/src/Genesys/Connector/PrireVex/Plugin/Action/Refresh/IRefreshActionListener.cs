/*
 * Callbacks a refresh reports through: state changes without format arguments, an error, or the
 * commit id when finished.
 */
using System;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Helpers;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Refresh
{
   public interface IRefreshActionListener
   {
      void OnError(Exception exception);
      void OnDone(string commitId);
      void SetState(BELBEDORInjectorState state);
   }
}
