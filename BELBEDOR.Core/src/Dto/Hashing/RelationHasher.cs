/*
 * Writes a relation list as an array header followed by each relation's name, its target address
 * and its link locator. The target address goes through AddressHasher, and every part is written
 * into the one shared packer.
 */
using System.Collections.Generic;
using System.Linq;
using MsgPack;
using BELBEDOR.Core.Dto.Serializer;

namespace BELBEDOR.Core.Dto.Hashing
{
    public class RelationHasher
    {
        private readonly Packer _packer;
        private readonly LocatorSerializer _locatorSerializer;
        private readonly AddressHasher _addressHasher;

        public RelationHasher(Packer packer, LocatorSerializer locatorSerializer)
        {
            _packer = Preconditions.CheckNotNull(packer, "Argument can't be null");
            _locatorSerializer = Preconditions.CheckNotNull(locatorSerializer, "Argument can't be null");
            _addressHasher = new AddressHasher(packer, locatorSerializer);
        }

        public void Pack(IList<Relation> relations)
        {
            _packer.PackArrayHeader(relations);
            // Relations are written sorted by name, so the order of the list does not change the
            // bytes. OrderBy is stable, so two relations both named "x" keep their original list
            // order.
            foreach (var relation in relations.OrderBy(r => r.Name))
            {
                PackRelation(relation);
            }
        }

        private void PackRelation(Relation relation)
        {
            _packer.PackString(relation.Name);
            _addressHasher.Pack(relation.TargetAddress);
            _locatorSerializer.Serialize(relation.LinkLocator);
        }
    }
}
