/*
 * Describes how an owner type maps onto named values and links. Shape<TOwner> is built once
 * through its nested Builder and holds fixed fields and relations, plus two resolvers that add
 * dynamic ones. CreateAttributes reads the fields and then the resolver values into a sorted map.
 * ApplyAttributes writes matching attributes back case-insensitively and hands the rest to the
 * property resolver. Relation<S, T> adapts a typed ILinkManager to object-typed calls by
 * type-checking the source and target before forwarding.
 */
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Shape.Dynamic;
using BELBEDOR.Core.Shape.Dto;
using System.Collections.Immutable;
using System.Linq;
using System;
using System.Collections.Generic;

namespace BELBEDOR.Core.Shape {
    /// <summary>
    /// Lets untyped callers use an ILinkManager&lt;S, T&gt;. TargetType records T, so callers can
    /// learn the target type without using generics.
    /// </summary>
    public class Relation<S, T> : IRelation<S>, IRelation {
        public string Name { get; }
        public Type TargetType { get; }
        public ILinkManager<S, T> LinkManager { get; }

        public Relation(string name, ILinkManager<S, T> linkManager) {
            Name = Preconditions.CheckNotNull<string>(name, "Argument can't be null");
            TargetType = typeof(T);
            LinkManager = Preconditions.CheckNotNull(linkManager, "Argument can't be null");
        }

        /// <summary>
        /// Each typed link from the manager is rewrapped as a Link&lt;object&gt; with the same
        /// target and locator.
        /// </summary>
        public IEnumerable<Link<object>> GetLinks(object source) {
            return LinkManager.GetLinks(SourceTypeCheck(source), Name).Select(x => Link<object>.To(x.Target, x.LinkLocator));
        }

        public void RemoveLink(object source, LinkLocator linkLocator, object target) {
            LinkManager.RemoveLink(SourceTypeCheck(source), linkLocator, TargetTypeCheck(target));
        }

        public void CreateLink(object source, LinkLocator linkLocator, object target) {
            LinkManager.CreateLink(SourceTypeCheck(source), linkLocator, TargetTypeCheck(target));
        }

        private static S SourceTypeCheck(object obj) {
            return Preconditions.TypeCheck<S>(obj, "", "Source");
        }

        private static T TargetTypeCheck(object obj) {
            return Preconditions.TypeCheck<T>(obj, "", "Target");
        }
    }

    public class Shape<TOwner>: IShape {
        public ShapeId ShapeId { get; }
        public ImmutableDictionary<String, IProperty<TOwner>> Fields { get; }
        public ImmutableList<IRelation> Relations { get; }
        private readonly PropertyResolver<TOwner> _propertyResolver;
        private readonly RelationResolver<TOwner> _relationResolver;

        /// <summary>
        /// ShapeId and ShapeType default to empty strings in the Builder. The field map and
        /// relation list are copied into immutable collections, so later edits to the Builder do
        /// not change a built Shape.
        /// </summary>
        public Shape(Builder builder) {
            ShapeId = new ShapeId(builder.ShapeId, builder.ShapeType);
            Fields = ImmutableDictionary.CreateRange(
                Preconditions.CheckNotNull(builder.Fields, "Argument can't be null"));
            Relations = ImmutableList.CreateRange(Preconditions.CheckNotNull(builder.Relations, "Argument can't be null"));
            _propertyResolver = Preconditions.CheckNotNull(builder.PropertyResolver, "Argument can't be null");
            _relationResolver = Preconditions.CheckNotNull(builder.RelationResolver, "Argument can't be null");
        }

        public static Builder NewBuilder() {
            return new Builder();
        }

        public IDictionary<string, Value> CreateAttributes(object obj) {
            return CreateAttributes(Preconditions.TypeCheck<TOwner>(obj, "Shape Owner"));
        }

        /// <summary>
        /// Fixed fields are written first, then resolver values. A resolver entry with the same key
        /// replaces the field value, while a null resolver value is skipped and leaves the field
        /// value in place. Because the map is a SortedDictionary, keys come out sorted.
        /// </summary>
        public IDictionary<string, Value> CreateAttributes(TOwner obj) {
            var map = new SortedDictionary<String, Value>();
            foreach (var entry in Fields) {
                map[entry.Key] = entry.Value.CreateValue(obj);
            }
            foreach(var entry in _propertyResolver.CreateValuesByName(ShapeId, obj)) {
                // ignore null value
                if (entry.Value != null) {
                    map[entry.Key] = entry.Value;
                }
            }
            return map;
        }

        public void ApplyAttributes(object obj, IDictionary<string, Value> attributes) {
            ApplyAttributes(Preconditions.TypeCheck<TOwner>(obj), attributes);
        }

        /// <summary>
        /// Example: with field "Width" and attributes {"width": a, "Color": b}, Get("Width") finds
        /// a because keys compare lowercased, so a is set and "width" leaves remainKeys. "Color"
        /// remains and reaches the resolver under its original spelling. A field whose attribute is
        /// missing or null is left untouched.
        /// </summary>
        public void ApplyAttributes(TOwner obj, IDictionary<string, Value> attributes) {
            var attributesMap = new CaseInsensitiveStringDictionary<Value>(attributes);
            var remainKeys = new HashSet<Key>(attributesMap.Keys);
            foreach (var entry in Fields) {
                var attrValue = attributesMap.Get(entry.Key);
                if (attrValue != null) {
                    entry.Value.SetFromValue(obj, attrValue);
                }
                // The key is removed even when the value was null, so an attribute matched by a
                // field never reaches the resolver.
                remainKeys.Remove(new Key(entry.Key));
            }
            if (remainKeys.Count > 0) {
                var remainAttributes = remainKeys.Aggregate(ImmutableDictionary<string, Value>.Empty, (c, a) => c.Add(a.Original, attributesMap.Get(a)));
                _propertyResolver.Apply(obj, ShapeId, remainAttributes);
            }
        }

        public ImmutableList<IRelation> GetRelations(object item) {
            // AddRange returns a new list. The resolver's relations for this item are appended on
            // each call, and the stored Relations stay as built.
            return Relations.AddRange(_relationResolver.GetRelations(ShapeId, Preconditions.TypeCheck<TOwner>(item)));
        }

        public ImmutableList<IRelation> ResolveRelations(IEnumerable<RelationDefinition> relationDefinitions, TargetResolver targetResolver) {
            // ToImmutableDictionary throws if two definitions share the same Name.
            return ImmutableList.CreateRange<IRelation>(_relationResolver.Resolve(ShapeId, relationDefinitions.ToImmutableDictionary(x => x.Name, x => x), targetResolver));
        }

        /// <summary>
        /// Starts with no-op resolvers, so a Shape built without WithPropertyResolver or
        /// WithRelationResolver has only its fixed fields and relations.
        /// </summary>
        public class Builder {
            public String ShapeId { get; set; } = "";
            public String ShapeType { get; set; } = "";
            public Dictionary<String, IProperty<TOwner>> Fields { get; } = new Dictionary<string, IProperty<TOwner>>();
            public List<IRelation> Relations { get; } = new List<IRelation>();
            public PropertyResolver<TOwner> PropertyResolver { get; private set; } = new NoopPropertyResolver<TOwner>();
            public RelationResolver<TOwner> RelationResolver { get; private set; } = new NoopRelationResolver<TOwner>();

            public Builder AddRelationTo<T>(string name, ILinkManager<TOwner, T> linkManager) {
                Relations.Add(new Relation<TOwner, T>(name, linkManager));
                return this;
            }

            public Builder WithPropertyResolver(PropertyResolver<TOwner> resolver) {
                PropertyResolver = Preconditions.CheckNotNull(resolver, "Argument can't be null");
                return this;
            }

            public Builder WithRelationResolver(RelationResolver<TOwner> resolver) {
                RelationResolver = Preconditions.CheckNotNull(resolver, "Argument can't be null");
                return this;
            }            

            public Shape<TOwner> Build() {
                return new Shape<TOwner>(this);
            }
        }
    }
}
