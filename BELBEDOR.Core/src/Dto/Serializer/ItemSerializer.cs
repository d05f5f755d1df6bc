using System.Collections.Generic;
using System.IO;
using MsgPack;
using BELBEDOR.Core.Dto.Hashing;
using BELBEDOR.Core.Internal;

namespace BELBEDOR.Core.Dto.Serializer
{
    /// <summary>
    /// Stores lists of items, in list order, in the same layout as Serializer, and locators in the
    /// layout of LocatorSerializer.
    /// </summary>
    public class ItemSerializer
    {
        private readonly PackerPool _packerPool = new PackerPool();

        public byte[] SerializeList(IList<Item> items)
        {
            return _packerPool.Use(packer =>
            {
                packer.PackArrayHeader(items.Count);
                foreach (var item in items)
                {
                    Serializer.Pack(packer, item);
                }
            });
        }

        public byte[] SerializeLocator(IDictionary<string, string> locator)
        {
            return HasherProvider.SerializeLocator(locator);
        }

        public static IList<Item> DeserializeList(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                var count = Unpacking.UnpackArrayLength(stream);
                var items = new List<Item>();
                for (long i = 0; i < count; i++)
                {
                    items.Add(Serializer.Unpack(stream));
                }

                return items;
            }
        }
    }
}
