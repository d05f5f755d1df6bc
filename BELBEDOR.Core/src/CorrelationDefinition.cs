/*
 * Converts a native item of type T into the external item and address records, using delegates
 * collected by the nested Builder. CreateLocator asks the locator delegate for a locator and
 * attaches a type. CreateExternalItem then fills in the name, locator, item type and subscription,
 * and CreateAddress keeps three of those fields. When no item-type delegate is given, the type
 * comes from the subscription: REAL when Authoritative.Is accepts it, SUBSCRIBED otherwise.
 */
using System;
using BELBEDOR.Core;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Core.Locator;

namespace BELBEDOR.Core
{
	public class CorrelationDefinition<T>
	{
		public Func<T, ItemLocator> ItemLocatorFactory { get; }

		public Func<T, string> DisplayNameProvider { get; }

		private readonly Func<T, string> _subscriptionResolver;

		private readonly Func<T, string, BelbedorItemType> _itemTypeResolver;


		private CorrelationDefinition(Builder builder)
		{
			// The locator, display-name and subscription delegates must be set on the builder;
			// only the item-type resolver may be left null.
			ItemLocatorFactory = Preconditions.CheckNotNull(builder.ItemLocatorFactory);
			DisplayNameProvider = Preconditions.CheckNotNull(builder.DisplayNameProvider);
			_subscriptionResolver = Preconditions.CheckNotNull(builder.SubscriptionResolver);
			// Both variants take the subscription so CreateExternalItem can call them the same
			// way; a builder-supplied resolver simply ignores it.
			_itemTypeResolver = builder.ItemTypeResolver != null 
				? ((T item, string _) => builder.ItemTypeResolver(item))
				: ((T _, string subscription) => GetItemType(subscription));
		}

		public TypedItemLocator CreateLocator(T item, string type)
		{
			return ItemLocatorFactory(item).WithType(type);
		}

		public Dto.Item CreateExternalItem(T item, TypedItemLocator locator)
		{
			// A null subscription from the resolver falls back to the literal "authoritative", and
			// that value feeds both the item type and the subscription reference.
			var subscription = MoreObjects.FirstNonNull(_subscriptionResolver(item), "authoritative");
			return new ItemBuilder
			{
				Name = DisplayNameProvider(item),
				Locator = ItemLocator.Builder(locator.AsDictionary()).Build(),
				Type = _itemTypeResolver(item, subscription),
				Subscription = new Reference(subscription, subscription),
			}.Build();
		}

		public Dto.Address CreateAddress(T item, TypedItemLocator locator)
		{
			// Builds the whole external item, then keeps its name, locator and type and drops the
			// subscription.
			var internalItem = CreateExternalItem(item, locator);
			return new Dto.Address
			{
				Name = internalItem.Name,
				Locator = internalItem.Locator,
				Type = internalItem.Type,
			};
		}

	    private static BelbedorItemType GetItemType(string subscription) => Authoritative.Is(subscription) ? BelbedorItemType.REAL : BelbedorItemType.SUBSCRIBED;

	    public class Builder
		{
			public Func<T, ItemLocator> ItemLocatorFactory { get; set; }

			public Func<T, string> DisplayNameProvider { get; set; }

			public Func<T, string> SubscriptionResolver { get; set; }

			public Func<T, BelbedorItemType> ItemTypeResolver { get; set; }

			public CorrelationDefinition<T> Build()
			{
				return new CorrelationDefinition<T>(this);
			}
		}
	}
}
