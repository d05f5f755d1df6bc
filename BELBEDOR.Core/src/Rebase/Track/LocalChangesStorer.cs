/*
 * Persists LocalChange records for the tracker. Each record is keyed by a hash of its merged item,
 * stored as a two-item list, and indexed by the local item's locator, so all records for a locator
 * can be found or deleted.
 */
using System.Collections.Generic;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Hashing;
using BELBEDOR.Core.Dto.Serializer;
using BELBEDOR.Persistence.Item;

namespace BELBEDOR.Core.Rebase.Track
{
    internal class LocalChangesStorer : Storer<LocalChange>
    {
        public const string IndexLocator = "locator";

        private readonly Hasher _hasher = new Hasher();

        private readonly ItemSerializer _serializer = new ItemSerializer();

        public byte[] Hash(Item item)
        {
            return _hasher.SerializeClean(item);
        }

        /// <summary>
        /// Alternative key form; LocalChangesTrackerImpl.Find falls back to it when the
        /// SerializeClean key finds nothing.
        /// </summary>
        public byte[] HashOld(Item item)
        {
            return _hasher.Serialize(item);
        }

        /* ************************ */
        /* Persistency  */
        /* ************************ */

        public override byte[] Key(LocalChange item)
        {
            return Hash(item.Merged);
        }

        public override byte[] Encode(LocalChange item)
        {
            // Decode relies on this order, with merged first and local second.
            return _serializer.SerializeList(new List<Item>()
            {
                item.Merged, item.Local
            });
        }

        public override LocalChange Decode(byte[] key, byte[] bytes)
        {
            IList<Item> items = ItemSerializer.DeserializeList(bytes);

            return new LocalChange(items[0], items[1]);
        }

        public override IDictionary<string, Index<LocalChange>> Indexes()
        {
            return new Dictionary<string, Index<LocalChange>>
            {
                {
                    IndexLocator, new Index<LocalChange>((_, ch) => SerializeLocatorToBytes(ch.Local.Locator))
                }
            };
        }

        public byte[] SerializeLocatorToBytes(Locator.ItemLocator locator)
        {
            // Index values come from the locator's CleanDictionary, so two locators share an index
            // entry when those dictionaries serialize alike.
            return _serializer.SerializeLocator(locator.CleanDictionary);
        }
    }
}
