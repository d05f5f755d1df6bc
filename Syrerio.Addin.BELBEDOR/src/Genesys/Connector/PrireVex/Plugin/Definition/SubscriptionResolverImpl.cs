/*
 * Finds the subscription id stored for an item's identity and falls back to "authoritative".
 */
using System;
using Syrerio.Genesys.Connector.PrireVex.Api.Domain;
using Syrerio.Genesys.Connector.PrireVex.Api.Repository;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Subscription;
using Syrerio.Genesys.Logging;
using Syrerio.Genesys.Logging.Impl;
using BELBEDOR.Core;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Definition
{
    
    internal class SubscriptionResolverImpl<E> where E : IWithIdentity
    {
        private readonly IApi<SubscriptionMapping> _api;

        public SubscriptionResolverImpl(IApi<SubscriptionMapping> api)
        {
            _api = Preconditions.CheckNotNull(api, "Argument can't be null");
        }

        public string Apply(E e)
        {
            try
            {
                // The fallback is used when the mapping has no subscription id and, through the
                // catch below, when the lookup throws; the exception is only logged, so callers
                // get a string instead of a failure.
                return _api.Find(e.Identity).SubscriptionId ?? "authoritative";
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, LogCategory.Import);
            }

            return "authoritative";
        }
    }
}
