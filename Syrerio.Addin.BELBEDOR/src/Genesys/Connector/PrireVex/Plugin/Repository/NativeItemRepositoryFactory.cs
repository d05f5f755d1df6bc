/*
 * Creates NativeItemRepositoryImpl instances for BELBEDORBaseClass items from an API factory.
 */
using System;
using Syrerio.Genesys.Connector.PrireVex.Api.Domain;
using Syrerio.Genesys.Connector.PrireVex.Api.Repository;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Subscription;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Repository
{
    public class NativeItemRepositoryFactory
    {
        private readonly IApiFactory _repositoryFactory;
        private readonly IApi<SubscriptionMapping> _subscriptionRepository;
        /// <summary>
        /// Repositories use this to make an empty item from an identity; only Identity is set.
        /// </summary>
        private readonly Func<Identity, BELBEDORBaseClass> _baseFromIdentity = identity =>
            new BELBEDORBaseClass
            {
                Identity = identity
            };

        public NativeItemRepositoryFactory(IApiFactory repositoryFactory)
        {
            _repositoryFactory = repositoryFactory;
            // One subscription API is made here and handed to every repository this factory
            // provides. provideNativeItemAssetRepository, by contrast, asks the API factory for a
            // new item API on each call.
            _subscriptionRepository = repositoryFactory.createAPI<SubscriptionMapping>();
        }

        public NativeItemRepositoryImpl<BELBEDORBaseClass> provideNativeItemAssetRepository()
        {
            var api = _repositoryFactory.createAPI<BELBEDORBaseClass>();
            return new NativeItemRepositoryImpl<BELBEDORBaseClass>(_baseFromIdentity, api, _subscriptionRepository);
        }
    }
}
