/*
 * Wires up the item mapping for BELBEDORBaseClass from one API factory. It builds a correlation
 * definition factory, whose subscription resolver looks up SubscriptionMapping records, and a
 * repository factory. register then creates an asset repository, registers its item definition
 * with the registrar, and hands the same repository back so the caller can keep using it.
 */
using Syrerio.Genesys.Connector.PrireVex.Api.Domain;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Repository;
using Syrerio.Genesys.Connector.PrireVex.Api.Repository;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Subscription;
using BELBEDOR.Core;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Definition
{
    internal class ItemMapperFactory
    {
        private readonly NativeItemRepositoryFactory _nativeItemRepositoryFactory;
        private readonly BELBEDORClassDefinitionFactory _classDefinitionFactory;

        public ItemMapperFactory(IApiFactory apiFactory)
        {
            // Apply is passed as a method group, so every subscription lookup made by these
            // correlation definitions goes through this one resolver instance.
            var correlationDefinitionFactory = new CorrelationDefinitionFactory<BELBEDORBaseClass>(
                new SubscriptionResolverImpl<IWithIdentity>(apiFactory.createAPI<SubscriptionMapping>()).Apply);
            _nativeItemRepositoryFactory =
                new NativeItemRepositoryFactory(apiFactory);

            _classDefinitionFactory =
                new BELBEDORClassDefinitionFactory(correlationDefinitionFactory);
        }

        public NativeItemRepositoryImpl<BELBEDORBaseClass> register(IItemRegistrar registrar)
        {
            var assetRepository = _nativeItemRepositoryFactory.provideNativeItemAssetRepository();
           
            registrar.Register(_classDefinitionFactory.Create(assetRepository));
            return assetRepository;
        }
     
    }
}
