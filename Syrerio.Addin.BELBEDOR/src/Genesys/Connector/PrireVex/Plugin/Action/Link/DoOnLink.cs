/*
 * Gets the channel links for a project, attaching it first if needed: it runs
 * DoActionAfterAttached on a background task and, once the channel matches, passes that channel's
 * links to the consumer.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BELBEDOR.Core;
using Syrerio.Genesys.Connector.PrireVex.Api;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Attach;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Link
{
   public class DoOnLink
   {
      private readonly DoActionAfterAttached _doActionAfterAttached;
      private readonly Func<Channel> _channelRepository;

      public DoOnLink(DoActionAfterAttached doActionAfterAttached, Func<Channel> channelRepository)
      {
         _doActionAfterAttached = doActionAfterAttached;
         _channelRepository = channelRepository;
      }

      public void Execute(Project project, Action<ChannelLinks> linksConsumer, CancellationToken token)
      {
         Task.Factory.StartNew(() =>
         {
            _doActionAfterAttached.execute(project, p =>
            {
               // The channel is read again here rather than captured earlier, so the links come
               // from the channel as it is after any attach.
               var c = _channelRepository();
               linksConsumer(c.Links);
            }, token);
         }, token);
      }
   }
}
