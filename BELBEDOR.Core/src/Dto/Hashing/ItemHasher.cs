/*
 * Writes an item in a fixed order: lowercased type, locator, name, subscription, and then shapes.
 * The shapes go through a ShapeHasher that shares this packer and locator serializer. Pack and
 * PackClean differ only in the locator step, where PackClean writes the locator's CleanDictionary.
 */
using MsgPack;
using BELBEDOR.Core.Dto.Serializer;
using BELBEDOR.Core.Internal;

namespace BELBEDOR.Core.Dto.Hashing
{
    public class ItemHasher
    {
        private readonly Packer _packer;
        private readonly LocatorSerializer _locatorSerializer;
        private readonly ShapeHasher _shapesHasher;

        public ItemHasher(Packer packer, LocatorSerializer locatorSerializer)
        {
            _packer = Preconditions.CheckNotNull(packer, "Argument can't be null");
            _locatorSerializer = Preconditions.CheckNotNull(locatorSerializer, "Argument can't be null");
            _shapesHasher = new ShapeHasher(_packer, _locatorSerializer);
        }

        public void Pack(Item item)
        {
            PackType(item);
            _locatorSerializer.Serialize(item.Locator);
            PackBody(item);
        }

        public void PackClean(Item item)
        {
            PackType(item);
            _locatorSerializer.Serialize(item.Locator.CleanDictionary);
            PackBody(item);
        }

        private void PackType(Item item)
        {
            // An enum member named Foo is written as "foo".
            _packer.PackString(item.Type.ToString().ToLower());
        }

        /// <summary>
        /// Any id that Authoritative.Is accepts collapses to the literal "authoritative", so such
        /// items hash alike. The V5 and V6 mappers also fill SubscriptionName through this method.
        /// </summary>
        public static string GetSubscription(Item item)
        {
            var subscription = item.Subscription.Id;
            return Authoritative.Is(subscription) ? "authoritative" : subscription;
        }

        private void PackBody(Item item)
        {
            _packer.PackString(item.Name);
            _packer.PackString(GetSubscription(item));
            _shapesHasher.PackShapes(item.Shapes);
        }
    }
}
