/*
 * Keeps the registry of item definitions, keyed both by CLR type and by type name, and maps
 * between native objects and external Dto.Item records. Registering fills four dictionaries and
 * appends the definition's default resolver. Lookups use the type name carried in a typed locator
 * when one is present and registered. Otherwise each resolver is asked in insertion order, with
 * the item's shape ids sorted by Order. For mapping into native objects, the chosen definition
 * goes to a Create, Update or JustMap mapper. Deletes, finds and enumeration go through the
 * definitions and their repositories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Exceptions;
using BELBEDOR.Core.Extensions;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Shape;

namespace BELBEDOR.Core
{
    using Action = System.Action;
    public class ItemMapper : Mapper.IItemBuilderRepository, IItemRegistrar, Mapper.IItemDefinitionRepository, Mapper.IItemRepository
    {
        /// <summary>
        /// Each CLR type and each type name maps to exactly one definition, because Register
        /// rejects a duplicate of either.
        /// </summary>
        private readonly Dictionary<Type, IItemDefinition> _definitionsByType = new Dictionary<Type, IItemDefinition>();
        private readonly Dictionary<string, IItemDefinition> _definitionsByTypeName = new Dictionary<string, IItemDefinition>();
        /// <summary>
        /// Holds one DtoItemBuilder per registered type, which produces external items and item
        /// locators for instances of that type.
        /// </summary>
        private readonly Dictionary<Type, Mapper.DtoItemBuilder> _protoItemBuilders = new Dictionary<Type, Mapper.DtoItemBuilder>();
        private readonly Dictionary<Type, string> _clazzToType = new Dictionary<Type, string>();
        /// <summary>
        /// The first resolver that returns a type wins, so insertion order sets priority.
        /// </summary>
        private readonly List<Resolver> _resolvers = new List<Resolver>();

        /// <summary>
        /// Uses the type's simple Name, so two registered types with the same Name in different
        /// namespaces collide on the name check.
        /// </summary>
        public IItemRegistrar Register(IItemDefinition itemDefinition)
        {
            Preconditions.CheckNotNull(itemDefinition);
            return Register(itemDefinition.Clazz.Name, itemDefinition);
        }

        /// <summary>
        /// Fills a new mapper's own collections from the source without going through Register, so
        /// no default resolvers are added a second time. Later registrations on either mapper do
        /// not change the other's lookups.
        /// </summary>
        internal static ItemMapper CopyItemMapper(ItemMapper source)
        {
            var itemMapper = new ItemMapper();

            itemMapper._definitionsByType.AddRange(source._definitionsByType);
            itemMapper._definitionsByTypeName.AddRange(source._definitionsByTypeName);
            itemMapper._protoItemBuilders.AddRange(source._protoItemBuilders);
            itemMapper._clazzToType.AddRange(source._clazzToType);
            itemMapper._resolvers.AddRange(source._resolvers);

            return itemMapper;
        }

        public IItemRegistrar Register(string typeName, IItemDefinition itemDefinition)
        {
            Preconditions.CheckNotNull(typeName);
            Preconditions.CheckNotNull(itemDefinition);

            var clazz = itemDefinition.Clazz;

            // Both checks run before anything is inserted, so a rejected registration leaves every
            // collection as it was.
            Preconditions.CheckState(!_definitionsByType.ContainsKey(clazz), () => new ItemDefinitionAlreadyRegisteredException(clazz));
            Preconditions.CheckState(!_definitionsByTypeName.ContainsKey(typeName), () => new ItemDefinitionAlreadyRegisteredException(typeName));

            _definitionsByType.Add(clazz, itemDefinition);
            _definitionsByTypeName.Add(typeName, itemDefinition);
            _protoItemBuilders.Add(clazz, new Mapper.DtoItemBuilder(typeName, itemDefinition, this));
            // Uses the indexer rather than Add; the type check above already ensures the key is
            // new.
            _clazzToType[clazz] = typeName; // Backward compatibility //

            // This default resolver is what FindDefinitionUsingResolvers uses for items whose
            // locator carries no registered type name.
            AddResolver(itemDefinition.CreateDefaultResolver());

            return this;
        }

        public IItemRegistrar AddResolver(Resolver resolver)
        {
            _resolvers.Add(Preconditions.CheckNotNull(resolver));
            return this;
        }

        public Mapper.DtoItemBuilder FindItemBuilder(Type forType)
        {
            Preconditions.CheckState(_protoItemBuilders.ContainsKey(forType), () => new ItemDefinitionNotFoundException(forType));
            return _protoItemBuilders[forType];
        }

        public IItemDefinition GetItemDefinitionByTypeName(string typeName)
        {
            Preconditions.CheckState(_definitionsByTypeName.ContainsKey(typeName), () => new ItemDefinitionNotFoundException(typeName));
            return _definitionsByTypeName[typeName];
        }

        public IItemDefinition GetItemDefinitionByType(Type itemType)
        {
            Preconditions.CheckState(_definitionsByType.ContainsKey(itemType), () => new ItemDefinitionNotFoundException(itemType));
            return _definitionsByType[itemType];
        }

        public Dto.Item MapToExternalItem(object nativeItem)
        {
            // External items pass through unchanged. A null argument is not a Dto.Item, so it
            // falls through to the null check.
            if (nativeItem is Dto.Item)
            {
                return (Dto.Item)nativeItem;
            }

            Preconditions.CheckNotNull(nativeItem);
            return FindItemBuilder(nativeItem.GetType()).Build(nativeItem);
        }

        public ItemLocator CreateItemLocator(object instance)
        {
            return FindItemBuilder(instance.GetType()).CreateItemLocator(instance);
        }

        public void Delete(Channel channel, string itemType, ItemLocator locator)
        {
            GetItemDefinitionByTypeName(itemType)?.DeleteItem(locator);
        }

        /// <summary>
        /// The definition is chosen from the envelope's item. Only CREATE and UPDATE are accepted;
        /// any other operation throws NotSupportedException.
        /// </summary>
        public object MapToNativeItem(Mapper.ItemEnvelope envelope, Mapper.MappingOperation operation)
        {
            var itemDefinition = GetItemDefinition(envelope.Item);
            switch (operation)
            {
                case Mapper.MappingOperation.CREATE:
                    return new Mapper.Create(itemDefinition, this).MapToNativeItem(envelope);
                case Mapper.MappingOperation.UPDATE:
                    return new Mapper.Update(itemDefinition, this).MapToNativeItem(envelope);
                default:
                    throw new NotSupportedException($"Operation: {operation} not supported");
            }
        }

        /// <summary>
        /// Any failure while choosing a definition, including no resolver matching, is turned into
        /// a null result.
        /// </summary>
        public Type GetItemType(Dto.Item dto)
        {
            try
            {
                return GetItemDefinition(dto).Clazz;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null for an unknown name, unlike GetItemDefinitionByTypeName.
        /// </summary>
        public Type GetClazzByType(string type)
        {
            return _definitionsByTypeName.ContainsKey(type) ? _definitionsByTypeName[type].Clazz : null;
        }

        /// <summary>
        /// An empty list returns before any deleter is created. Otherwise ItemDeleter does the work
        /// and calls incrementDeletedItems as its counter callback.
        /// </summary>
        public void RemoveItemsBy(IList<TypedItemLocator> itemLocators, Action incrementDeletedItems)
        {
            if (itemLocators.Count == 0)
            {
                return;
            }

            new Mapper.ItemDeleter(this).DeleteAll(itemLocators, incrementDeletedItems);
        }

        public void RemoveLinksBy(IList<TypedLinkLocator> linkLocators)
        {
            if (linkLocators.Count == 0)
            {
                return;
            }

            new Mapper.LinkDeleter(this).DeleteAll(linkLocators);
        }

        /// <summary>
        /// Lazily yields items one definition at a time, in the dictionary's enumeration order.
        /// Each repository is queried only when the caller advances into it.
        /// </summary>
        public IEnumerator<object> FindAllItems(Channel channel)
        {
            var enumerators = _definitionsByType.Values.Select(def => def.FindAllItems(channel));
            foreach (var enumerator in enumerators)
            {
                while (enumerator.MoveNext())
                {
                    yield return enumerator.Current;
                }
            }
        }

        public Mapper.LinkDeleter CreateLinkDeleter(Channel channel)
        {
            return new Mapper.LinkDeleter(this);
        }

        public object FindItem(Type itemType, ItemLocator itemLocator)
        {
            return GetItemDefinitionByType(itemType).Find(itemLocator);
        }

        public string GetTypeByClazz(Type type)
        {
            // TryGetValue leaves typeName null when the type was never registered.
            _clazzToType.TryGetValue(type, out string typeName);
            return typeName;
        }

        /// <summary>
        /// Fills the caller's own instance through JustMap and returns that same instance.
        /// </summary>
        public T MapProperties<T>(T instance, Mapper.ItemEnvelope envelope)
        {
            new Mapper.JustMap<T>(GetItemDefinition(envelope.Item), this, instance).MapToNativeItem(envelope);
            return instance;
        }

        private IItemDefinition GetItemDefinition(Dto.Item dto)
        {
            // A locator dictionary that does not form a typed locator gives null here and sends
            // the lookup to the resolvers. A typed locator whose type name is unregistered falls
            // back the same way at the return.
            var locator = TypedItemLocator.TryOf(dto.Locator.Dictionary).OrElse(null);
            if (locator == null)
            {
                return FindDefinitionUsingResolvers(dto);
            }

            _definitionsByTypeName.TryGetValue(locator.GetType(), out var itemDefinition);
            return itemDefinition ?? FindDefinitionUsingResolvers(dto);
        }

        private IItemDefinition FindDefinitionUsingResolvers(Dto.Item item)
        {
            var shapeIds = GetOrderedShapeIds(item);
            var type = Preconditions.CheckNotNull(FindNativeItemClass(shapeIds),
                "None of the resolvers were able to resolve an item by shape ids: $" + string.Join(",", shapeIds));

            // Resolvers added directly through AddResolver must return a registered type, or this
            // indexer throws KeyNotFoundException.
            return _definitionsByType[type];
        }

        private Type FindNativeItemClass(IList<string> shapeIds)
        {
            return _resolvers
                .Select(resolver => resolver(shapeIds))
                .Where(type => type.IsPresent)
                .Select(type => type.Get())
                .FirstOrDefault();
        }

        /// <summary>
        /// Sorts by each shape's Order before taking ids. For example, shapes (b, order 2) and (a,
        /// order 1) give [a, b]. OrderBy is stable, so shapes with equal Order keep their original
        /// sequence.
        /// </summary>
        private static IList<string> GetOrderedShapeIds(Dto.Item item)
        {
            return new List<Dto.Shape>(item.Shapes)
                .OrderBy(s => s.Order)
                .Select(x => x.Id)
                .ToList();
        }
    }
}
