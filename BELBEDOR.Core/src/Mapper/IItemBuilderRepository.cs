/*
 * Returns the DtoItemBuilder for a given runtime Type.
 */
using System;

namespace BELBEDOR.Core.Mapper
{
	public interface IItemBuilderRepository
	{
		DtoItemBuilder FindItemBuilder(Type forType);
	}
}
