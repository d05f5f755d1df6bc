/*
 * Runs DoOnLink for a project with a callback that does nothing. The resulting links are ignored,
 * and all the work happens inside DoOnLink.
 */
using System;


using Syrerio.Genesys.Connector.PrireVex.Api;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Link;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Helpers;
using System.Threading;
using BELBEDOR.Core;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Subscription
{
    public class DoSubscriptionDiff
    {
        private DoOnLink _doOnLink;

        public DoSubscriptionDiff(DoOnLink doOnLink)
        {
            _doOnLink = doOnLink;
        }

        public void Execute(Project project, CancellationToken token)
        {

            _doOnLink.Execute(project, (links) => { }, token); ;
              
            

        }

    }
}
