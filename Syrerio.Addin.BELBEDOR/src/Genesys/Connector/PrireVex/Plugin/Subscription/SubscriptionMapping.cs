/*
 * Links an item's key to the subscription it came from.
 */
using Syrerio.Genesys.Connector.PrireVex.Api.Domain;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Subscription
{
    public class SubscriptionMapping : IWithIdentity
    {
        public Identity Identity { get; set; }
        public string SubscriptionId { get; set; }

        /// <summary>
        /// Only the key of the given identity is kept. The mapping's Identity.Name becomes the
        /// subscription name, which is what NativeItemRepositoryImpl matches subscriptions on.
        /// </summary>
        public static SubscriptionMapping Create(Identity id, string subscriptionName, string subcscriptionId)
        {
            return new SubscriptionMapping
            {
                Identity = new Identity()
                {
                    Name = subscriptionName,
                    Key = id.Key
                },
                SubscriptionId = subcscriptionId
            };
        }
    }
}
