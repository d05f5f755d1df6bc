/*
 * Builds the item definition registered for BELBEDORBaseClass items. A given native item
 * repository is paired with the correlation rules from the injected CorrelationDefinitionFactory
 * and with a dynamic shape resolver, and the result is built in one chain.
 */
using Syrerio.Genesys.Connector.PrireVex.Api.Domain;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Resolver;
using BELBEDOR.Core;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Definition
{
    internal class BELBEDORClassDefinitionFactory
    {
        private readonly CorrelationDefinitionFactory<BELBEDORBaseClass> _correlationDefinitionFactory;

        public BELBEDORClassDefinitionFactory(CorrelationDefinitionFactory<BELBEDORBaseClass> correlationDefinitionFactory)
        {
            _correlationDefinitionFactory = Preconditions.CheckNotNull(correlationDefinitionFactory, "Argument can't be null");
        }

        public ItemDefinition<BELBEDORBaseClass> Create(INativeItemRepository<BELBEDORBaseClass> repository)
        {
            // Each call makes a new correlation definition and a new shape resolver.
            return ItemDefinition<BELBEDORBaseClass>.Of(repository)
                .WithCorrelationDefinition(_correlationDefinitionFactory.CreateCorrelationDefinition())
                .WithShapeResolver(new BELBEDORDynamicShapeResolver<BELBEDORBaseClass>()).Build();
        }
    }
}
