/*
 * Callbacks a publish reports through: progress states with optional format arguments, an error,
 * or the resulting commit id.
 */
using System;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Helpers;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Publish
{
   public interface IPublishActionListener
   {
      void OnError(Exception error);
      void OnDone(string commitId);
      void SetState(BELBEDORInjectorState state, params object[] fmtData);
   }
}
