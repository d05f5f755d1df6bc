/*
 * Helpers for refresh updaters: map an envelope to a native object for CREATE or UPDATE, build
 * locators in three ways, delete by type name, and copy an envelope's properties onto an instance.
 */
using System;
using System.Collections.Generic;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Mapper;

namespace BELBEDOR.Core.Transport
{

	public interface IItemRefreshSupport
	{
		object MapToNativeItem(ItemEnvelope envelope, MappingOperation operation);

		ItemLocator CreateItemLocator(object instance);

		ItemLocator CreateItemLocator(Type type, IDictionary<string, string> map);

		ItemLocator CreateItemLocator(Type type, ItemLocator locator);

		void Delete(string itemType, ItemLocator locator);

		T MapProperties<T>(T instance, ItemEnvelope envelope);
	}
}
