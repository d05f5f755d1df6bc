/*
 * Binds native type T to its repository, correlation rules and shapes, and exposes them through
 * the untyped IItemDefinition methods. Callers pass object instances, and each one is checked to
 * be exactly T before it reaches the repository or the correlation definition. The shapes are the
 * static ones added by id on the Builder plus any the shape resolver reports per instance.
 * CreateDefaultResolver uses both sources to decide whether a set of shape ids belongs to T.
 * Construction needs at least one static shape, a resolver other than the noop one, or both.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Enumerator;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Shape;
using BELBEDOR.Core.Shape.Dto;
using BELBEDOR.Core.Shape.Dynamic;

namespace BELBEDOR.Core
{
	public class ItemDefinition<T> : IItemDefinition
	{
		public Type Clazz { get; }

		public CorrelationDefinition<T> CorrelationDefinition { get; }

		public ImmutableList<IShape> Shapes { get; }

		public INativeItemRepository<T> Repository { get; }

		private readonly ShapeResolver<T> _shapeResolver;

		private ItemDefinition(Builder builder)
		{
			Clazz = typeof(T);
			CorrelationDefinition = Preconditions.CheckNotNull(builder.CorrelationDefinition);
			Repository = Preconditions.CheckNotNull(builder.Repository);
			Shapes = ValidateShapes(builder.Shapes, builder.ShapeResolver);
			_shapeResolver = Preconditions.CheckNotNull(builder.ShapeResolver);
		}

		public object Find(ItemLocator itemLocator)
		{
			return Repository.Find(itemLocator);
		}

		/// <summary>
		/// Repositories that are not searchable contribute no items, so ItemMapper.FindAllItems
		/// passes over this definition silently.
		/// </summary>
		public IEnumerator<object> FindAllItems(Channel channel)
		{
			if (!(Repository is ISearchableNativeItemRepository<T>))
			{
				yield break;
			}

			var enumerator = ((ISearchableNativeItemRepository<T>) Repository).FindAllBy(channel);
			while (enumerator.MoveNext())
			{
				yield return enumerator.Current;
			}
		}

		public void DeleteItem(ItemLocator itemLocator)
		{
			Repository.Delete(itemLocator);
		}

		public IList<IShape> ResolveShapes(IDictionary<string, ShapeDefinition> shapes)
		{
			return _shapeResolver
				.Resolve(shapes)
				.Select(x => (IShape) x)
				.ToList();
		}

		/// <summary>
		/// Static shapes come first, followed by the ones the resolver reports for this instance.
		/// AddRange returns a new immutable list, so the stored Shapes are unchanged.
		/// </summary>
		public ImmutableList<IShape> GetShapes(object instance)
		{
			return Shapes.AddRange(_shapeResolver.GetShapes(TypeCheck<T>(instance)));
		}

		public Resolver CreateDefaultResolver()
		{
			// The static ids are captured once, when the resolver is created.
			var shapeIds = Shapes.Select(x => x.ShapeId.Id).ToList();
			return new Resolver(actualShapes =>
			{
				// With no static shapes, the shape resolver alone decides.
				if (shapeIds.Count == 0)
				{
					return _shapeResolver.Matches(actualShapes)
						? Optional<Type>.Of(Clazz)
						: Optional<Type>.Empty();
				}

				var actual = actualShapes.ToImmutableHashSet();
				// Matches when every static id is present in the actual set (extra ids are
				// allowed) or when the shape resolver accepts the set. For example, with static
				// {a,b}, the actual ids [a,b,c] resolve to T, while [a] depends on the shape
				// resolver.
				return shapeIds.Aggregate(true, (current, shapeId) => current && actual.Contains(shapeId))
				       || _shapeResolver.Matches(actualShapes)
					? Optional<Type>.Of(Clazz)
					: Optional<Type>.Empty();
			});
		}



		public object CreateEmptyInstance(Correlation correlation, ShapesByName shapesByName)
		{
			return Repository.CreateEmptyInstance(correlation, shapesByName);
		}

		public object Create(Correlation correlation, ShapesByName shapesByName, object instance)
		{
			return Repository.Create(correlation, shapesByName, TypeCheck<T>(instance));
		}

		public object Save(Correlation correlation, ShapesByName shapesByName, object instance)
		{
			return Repository.Save(correlation, shapesByName, TypeCheck<T>(instance));
		}

	    public TypedItemLocator CreateLocator(object nativeItem, string type)
	    {
	        return CorrelationDefinition.CreateLocator(TypeCheck<T>(nativeItem), type);
	    }

	    public Dto.Item CreateExternalItem(object nativeItem, TypedItemLocator locator)
	    {
	        return CorrelationDefinition.CreateExternalItem(TypeCheck<T>(nativeItem), locator);
	    }

	    public Address CreateAddress(object nativeItem, TypedItemLocator locator)
	    {
	        return CorrelationDefinition.CreateAddress(TypeCheck<T>(nativeItem), locator);
	    }

	    /// <summary>
	    /// Requires the exact runtime type, so an instance of a subclass of T is rejected. A null
	    /// obj throws from GetType before the check runs.
	    /// </summary>
	    private static E TypeCheck<E>(object obj)
		{
			Preconditions.CheckArgument(typeof(E) == obj.GetType(),
				$"Type of nativeItem {obj.GetType()} must match ItemDefinition Type {typeof(E)}");

			return (E) obj;
		}

		private static ImmutableList<IShape> ValidateShapes(Dictionary<string, IShape> shapes, ShapeResolver<T> shapeResolver)
		{
			// Only the dictionary values are kept, so afterwards each id lives only inside its
			// shape.
			Preconditions.CheckArgument(shapes.Count > 0 || !(shapeResolver is NoopShapeResolver<T>),
				"Static shapes need to be provided, or ShapeResolver needs to be provided, or both");
			return shapes.Values.ToImmutableList();
		}

		public static Builder Of(INativeItemRepository<T> repository)
		{
			return new Builder(repository);
		}

		public class Builder
		{
			/// <summary>
			/// Has no default, so it must be set through WithCorrelationDefinition before Build,
			/// which checks it for null.
			/// </summary>
			public CorrelationDefinition<T> CorrelationDefinition { get; private set; }

			public Dictionary<string, IShape> Shapes { get; }

			public INativeItemRepository<T> Repository { get; }

			/// <summary>
			/// Because this defaults to the noop resolver, leaving out WithShapeResolver means at
			/// least one WithShape call is required.
			/// </summary>
			public ShapeResolver<T> ShapeResolver { get; private set; } = new NoopShapeResolver<T>();

			internal Builder(INativeItemRepository<T> repository)
			{
				Shapes = new Dictionary<string, IShape>();
				Repository = Preconditions.CheckNotNull(repository);
			}

			public Builder WithCorrelationDefinition(CorrelationDefinition<T> correlationDefinition)
			{
				CorrelationDefinition = Preconditions.CheckNotNull(correlationDefinition);
				return this;
			}

			public Builder WithShape(Shape<T> shape)
			{
				Preconditions.CheckNotNull(shape);
				var id = Preconditions.CheckNotNull(shape.ShapeId.Id);
				// Shape ids must be unique within a definition; a repeated id fails here instead
				// of replacing the earlier shape.
				Preconditions.CheckArgument(!Shapes.ContainsKey(id), id + " Shape already exists");
				Shapes.Add(id, shape);
				return this;
			}

			public Builder WithShapeResolver(ShapeResolver<T> shapeResolver)
			{
				ShapeResolver = Preconditions.CheckNotNull(shapeResolver);
				return this;
			}

			public ItemDefinition<T> Build()
			{
				return new ItemDefinition<T>(this);
			}
		}
	}
}
