/*
 * Describes how one native item class is handled: its Type, its shapes, and the operations to
 * locate, find, list per channel, create, save and delete its instances. CreateExternalItem and
 * CreateAddress each take the native object together with a TypedItemLocator of the kind
 * CreateLocator returns. CreateEmptyInstance, Create and Save all work within a Correlation and a
 * ShapesByName.
 */
using System;
using System.Collections.Immutable;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Shape;
using BELBEDOR.Core.Shape.Dto;

namespace BELBEDOR.Core
{
	public interface IItemDefinition
	{
		Type Clazz { get; }

		ImmutableList<IShape> Shapes { get; }

		TypedItemLocator CreateLocator(object nativeItem, string type);

		Item CreateExternalItem(object nativeItem, TypedItemLocator locator);

		Address CreateAddress(object nativeItem, TypedItemLocator locator);

		object Find(ItemLocator itemLocator);

		System.Collections.Generic.IEnumerator<object> FindAllItems(Channel channel);

		object CreateEmptyInstance(Correlation correlation, ShapesByName shapesByName);

		object Create(Correlation correlation, ShapesByName shapesByName, object instance);

		object Save(Correlation correlation, ShapesByName shapesByName, object instance);

		void DeleteItem(ItemLocator itemLocator);

		System.Collections.Generic.IList<IShape> ResolveShapes(System.Collections.Generic.IDictionary<string, ShapeDefinition> shapes);

		ImmutableList<IShape> GetShapes(object instance);

		Resolver CreateDefaultResolver();
	}
}
