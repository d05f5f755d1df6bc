/*
 * Registers an item definition under "ItemDto": Create builds it over the given repository with
 * the correlation rules from CreateCorrelationDefinition and an ItemDtoShapeResolver, then
 * Register hands it to the registrar.
 */
namespace BELBEDOR.Core.Dto
{
    public class ItemDtoDefinition
    {
        public static void Register(INativeItemRepository<Item> repository, IItemRegistrar itemRegistrar)
        {
            itemRegistrar.Register("ItemDto", Create(repository));
        }

        private static ItemDefinition<Item> Create(INativeItemRepository<Item> repo)
        {
            return ItemDefinition<Item>.Of(repo)
                .WithCorrelationDefinition(CreateCorrelationDefinition())
                .WithShapeResolver(new ItemDtoShapeResolver())
                .Build();
        }

        private static CorrelationDefinition<Item> CreateCorrelationDefinition()
        {
            // Correlation takes each item's Name as its display name, its Subscription.Id as the
            // subscription key and its Locator as its locator.
            return new CorrelationDefinition<Item>.Builder
            {
                DisplayNameProvider = x => x.Name,
                SubscriptionResolver = x => x.Subscription.Id,
                ItemLocatorFactory = x => x.Locator
            }.Build();
        }
    }
}
