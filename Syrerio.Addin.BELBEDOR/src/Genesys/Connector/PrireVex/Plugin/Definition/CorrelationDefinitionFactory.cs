/*
 * Builds correlation definitions that tell items apart by their Identity. The display name is
 * Identity.Name, and the item locator carries Identity.Key under "genesysId", the entry that
 * NativeItemRepositoryImpl reads back in Find and Delete.
 */
using System;
using Syrerio.Genesys.Connector.PrireVex.Api;
using Syrerio.Genesys.Connector.PrireVex.Api.Domain;
using BELBEDOR.Core;
using BELBEDOR.Core.Locator;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Definition
{
    public class CorrelationDefinitionFactory<T> where T : IWithIdentity
    {
        private readonly Func<T, string> _subscriptionResolver;
        
        public CorrelationDefinitionFactory(Func<T, string> subscriptionResolver)
        {
            // The subscription resolver is checked once here and shared by every definition this
            // factory builds.
            _subscriptionResolver =  Api.Preconditions.CheckNotNull(subscriptionResolver, "Argument can't be null");
        }
        
        public CorrelationDefinition<T> CreateCorrelationDefinition()
        {
            return new CorrelationDefinition<T>.Builder
            {
                DisplayNameProvider = (i) => i.Identity.Name,
                ItemLocatorFactory = s => ItemLocator.Builder().Add("genesysId", s.Identity.Key).Build(),
                SubscriptionResolver = _subscriptionResolver

            }.Build();
        }
    }
}
