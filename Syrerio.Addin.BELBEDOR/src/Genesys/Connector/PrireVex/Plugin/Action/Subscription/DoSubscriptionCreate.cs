/*
 * Starts the link work for a project through DoOnLink with an empty callback. The links it
 * produces are discarded, so any effect comes from DoOnLink itself.
 */
using System;
using System.Threading;


using Syrerio.Genesys.Connector.PrireVex.Api;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Link;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Helpers;
using BELBEDOR.Core;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Subscription
{
    public class DoSubscriptionCreate
    {

        private DoOnLink _doOnUiLink;

        public DoSubscriptionCreate(DoOnLink doOnUiLink)
        {
            _doOnUiLink = doOnUiLink;
        }
        public void Execute(Project project, CancellationToken token)
        {

            _doOnUiLink.Execute( project, (links) => { }, token); ;

        }

    }
}
