/*
 * Hands the project and token to DoOnLink with an empty callback. Nothing is done with the links
 * it returns; only DoOnLink's own work takes effect.
 */
using System;

using Syrerio.Genesys.Connector.PrireVex.Api;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Link;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Helpers;
using System.Threading;
using BELBEDOR.Core;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Subscription
{
    public class DoSubscriptionEdit
    {
        private DoOnLink _doOnLink;

        public DoSubscriptionEdit(DoOnLink doOnLink)
        {
            _doOnLink = doOnLink;
        }

        public void Execute(Project project, CancellationToken token)
        {
            _doOnLink.Execute(project, (links) => { }, token);
           
        }

    }
}
