using BELBEDOR.Core.Dto.Builders;

namespace BELBEDOR.Core.Dto.Mapper
{
	/// <summary>
	/// Item mapper for one wire version P of the item message.
	/// </summary>
	public interface IVersionedItemProtoMapper<P> : ProtoMapperWithBuilder<Item, ItemBuilder, P>
	{
	}
}
