/*
 * Identifies one item: its name, type, locator, subscription reference, channel and a correlation
 * id. It is built either from an ItemEnvelope or from an Address plus a channel. Each init
 * accessor writes a private backing field, most of them after a Preconditions.CheckNotNull call,
 * while CorrelationId goes through MoreObjects.FirstNonNull with an empty default. The fields
 * start with blank or built defaults, so an instance made without initializers still has a value
 * in each reference field. Prop and the string indexer look values up through the item locator.
 */
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Mapper;

namespace BELBEDOR.Core {
    public record Correlation {
        private readonly string _name = "";
        private readonly string _correlationId = "";
        private readonly Reference _subscription = new Reference("", "");
        /// <summary>
        /// No initializer, so an instance built without ItemType holds that type's default value.
        /// </summary>
        private readonly BelbedorItemType _itemType;
        private readonly ItemLocator _itemLocator = ItemLocator.Builder().Build();
        private readonly Channel _channel = new Channel();

        public string Name {
            get => _name;
            init => _name = Preconditions.CheckNotNull(value, "Argument can't be null");
        }

        public string CorrelationId {
            get => _correlationId; 
            init => _correlationId = MoreObjects.FirstNonNull(value, "");
        }

        /// <summary>
        /// Exposes only the Id of the stored reference.
        /// </summary>
        public string Subscription => _subscription.Id;

        public Reference SubscriptionRef {
            get => _subscription;
            init => _subscription = Preconditions.CheckNotNull(value, "Argument can't be null");
        }

        public BelbedorItemType ItemType {
            get => _itemType;
            init => _itemType = value;
        }

        public ItemLocator ItemLocator {
            get => _itemLocator;
            init => _itemLocator = Preconditions.CheckNotNull(value, "Argument can't be null");
        }

        public Channel Channel {
            get => _channel;
            init => _channel = Preconditions.CheckNotNull(value, "Argument can't be null");
        }

        public string Prop(string key) {
            return ItemLocator.Get(key);
        }

        public string this[string key] => Prop(key);

        public static Correlation From(ItemEnvelope envelope) => new () {
            Name = envelope.Item.Name,
            ItemType = envelope.Item.Type,
            ItemLocator = envelope.Item.Locator,
            SubscriptionRef = envelope.Item.Subscription,
            Channel =  envelope.Channel,
            CorrelationId =  envelope.CorrelationId
        };

        /// <summary>
        /// Only name, type, locator and channel come from the inputs; both parts of the
        /// subscription reference are set to UNKNOWN and the correlation id to empty.
        /// </summary>
        public static Correlation From(Address dto, Channel channel) => new () {
            Name = dto.Name,
            ItemType = dto.Type,
            ItemLocator = dto.Locator,
            SubscriptionRef = new Reference("UNKNOWN", "UNKNOWN"),
            Channel = channel,
            CorrelationId = ""
        };
    }
}
