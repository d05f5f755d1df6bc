/*
 * Hands the current Project to other services through a delegate that returns null until
 * SetProject is called. Every other method forwards to that project, so each one throws a
 * NullReferenceException if it is called before SetProject.
 */
using System;
using System.Collections.Generic;
using BELBEDOR.Core;
using Syrerio.Addin.BELBEDOR.Plugin.Subscriptions;

namespace Syrerio.Genesys.Connector.PrireVex.Api
{
   public class ProjectProvider
   {
      private Func<Project> _projectFunc;

      public ProjectProvider()
      {
         _projectFunc = () => null;
      }

      public Project Get()
      {
         return _projectFunc();
      }

      public void SetProject(Project project)
      {
         _projectFunc = () => project;
      }

      public void SetLatestCommitId(string id)
      {
         _projectFunc().ExportCommitId = id;
      }

      public void SetSubscriptionsForChannel(BELBEDOR.Core.Channel channel, List<BELBEDORSubscription> subscriptions)
      {
         _projectFunc().SetSubscriptionsForChannel(channel, subscriptions);
      }

      public void SetProjectChannels(IList<BELBEDOR.Core.Channel> channels)
      {
         // The cast only accepts an actual List<Channel>, and any other IList throws
         // InvalidCastException. The list object itself is stored.
         _projectFunc().ProjectChannels = (List<BELBEDOR.Core.Channel>)channels;
      }

      public List<BELBEDOR.Core.Channel> GetProjectChannels()
      {
         return _projectFunc().ProjectChannels;
      }

      public void SetDatasource(string dataSource)
      {
         _projectFunc().SetCurrentDatasource(dataSource);
      }
   }
}
