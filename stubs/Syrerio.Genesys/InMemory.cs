// Stand-in for the host application's API (the desktop modelling host is not available): an in-memory
// model project behind the client interfaces, so the add-in's code can run without the host. Tests build
// a project with InMemorySchema.CreateDefault() / AddEntityDefinition / AddRelationDefinition,
// new InMemoryProject(...), CreateEntity, CreateRelationship and AddViewpoint(...).Include(...).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using Syrerio.Genesys.Client.Schema;
using Syrerio.Genesys.Common;
using Syrerio.Genesys.Common.FaultContracts;
using Syrerio.Genesys.Common.Messaging;
using Syrerio.Genesys.Common.State;

namespace Syrerio.Genesys.Client.InMemory
{
    public class InMemorySchema : ISchema
    {
        private readonly List<EntityDefinition> _entityDefinitions = new List<EntityDefinition>();
        private readonly List<RelationDefinition> _relationDefinitions = new List<RelationDefinition>();

        /// <summary>The host's base schema: Element (with its name attribute), Requirement, Organization and
        /// DigitalThreadPackage (with its subscription id), and the packages and includes relations.</summary>
        public static InMemorySchema CreateDefault()
        {
            var schema = new InMemorySchema();
            var element = schema.AddEntityDefinition(EntityDefinitionConstants.Element, "Element");
            element.AddAttribute(EntityAttributeDefinitionConstants.Element_name, "name", DataType.String);
            schema.AddEntityDefinition(EntityDefinitionConstants.Requirement, "Requirement", element);
            schema.AddEntityDefinition(EntityDefinitionConstants.Organization, "Organization", element);
            var package = schema.AddEntityDefinition(EntityDefinitionConstants.DigitalThreadPackage, "DigitalThreadPackage", element);
            package.AddAttribute(EntityAttributeDefinitionConstants.DigitalThreadPackage_subscriptionID, "subscriptionID", DataType.String);
            schema.AddRelationDefinition(RelationDefinitionConstants.packages, "packages", package, element, "packaged by");
            schema.AddRelationDefinition(RelationDefinitionConstants.includes, "includes", package, package, "included in");
            return schema;
        }

        public EntityDefinition AddEntityDefinition(Guid id, string name, EntityDefinition baseDefinition = null)
        {
            var definition = new EntityDefinition(id, name, baseDefinition);
            _entityDefinitions.Add(definition);
            return definition;
        }

        /// <summary>Adds a relation from source to target and its complement from target to source.</summary>
        public RelationDefinition AddRelationDefinition(Guid id, string name, EntityDefinition source, EntityDefinition target, string complementName)
        {
            var relation = new RelationDefinition(id, name);
            var complement = new RelationDefinition(Guid.NewGuid(), complementName);
            relation.Complement = complement;
            complement.Complement = relation;
            source.Relations.Add(relation);
            target.Relations.Add(complement);
            _relationDefinitions.Add(relation);
            _relationDefinitions.Add(complement);
            return relation;
        }

        public IEnumerable<IEntityDefinition> GetEntityDefinitions() => _entityDefinitions.ToList();

        public IEntityDefinition GetEntityDefinition(Guid id) => _entityDefinitions.FirstOrDefault(d => d.Id == id);

        public IRelationDefinition GetRelationDefinition(Guid id) => _relationDefinitions.FirstOrDefault(r => r.Id == id);

        public IRelationDefinition GetRelationDefinition(string name) => _relationDefinitions.FirstOrDefault(r => r.Name == name);

        internal IEntityDefinition GetEntityDefinition(string name) => _entityDefinitions.FirstOrDefault(d => d.Name == name);
    }

    public class EntityDefinition : IEntityDefinition
    {
        private readonly List<AttributeDefinition> _attributes = new List<AttributeDefinition>();
        private readonly List<EntityParameterDefinition> _parameters = new List<EntityParameterDefinition>();

        internal EntityDefinition(Guid id, string name, EntityDefinition baseDefinition)
        {
            Id = id;
            Name = name;
            BaseDefinition = baseDefinition;
        }

        public Guid Id { get; }
        public string Name { get; }
        public EntityDefinition BaseDefinition { get; }
        internal List<RelationDefinition> Relations { get; } = new List<RelationDefinition>();

        /// <summary>Attributes of the base definitions first, then this definition's own.</summary>
        internal IEnumerable<AttributeDefinition> AllAttributes =>
            (BaseDefinition?.AllAttributes ?? Enumerable.Empty<AttributeDefinition>()).Concat(_attributes);

        public AttributeDefinition AddAttribute(Guid id, string name, DataType dataType)
        {
            var attribute = new AttributeDefinition(id, name, dataType);
            _attributes.Add(attribute);
            return attribute;
        }

        public EntityParameterDefinition AddParameter(Guid id, string name, DataType dataType)
        {
            var parameter = new EntityParameterDefinition(id, name, dataType);
            _parameters.Add(parameter);
            return parameter;
        }

        public bool IsDerivedFrom(Guid entityDefinitionId)
        {
            for (var definition = this; definition != null; definition = definition.BaseDefinition)
            {
                if (definition.Id == entityDefinitionId)
                {
                    return true;
                }
            }
            return false;
        }

        public IAttributeDefinition GetAttributeDefinition(Guid id) => AllAttributes.FirstOrDefault(a => a.Id == id);

        public IEnumerable<IParameterDefinition> GetParameterDefinitions() =>
            (BaseDefinition?.GetParameterDefinitions() ?? Enumerable.Empty<IParameterDefinition>()).Concat(_parameters).ToList();

        public IEnumerable<IRelationDefinition> GetRelationDefinitions() =>
            (BaseDefinition?.GetRelationDefinitions() ?? Enumerable.Empty<IRelationDefinition>()).Concat(Relations).ToList();
    }

    public class AttributeDefinition : IAttributeDefinition
    {
        internal AttributeDefinition(Guid id, string name, DataType dataType)
        {
            Id = id;
            Name = name;
            DataType = new DataTypeSpec(dataType);
        }

        public Guid Id { get; }
        public string Name { get; }
        public IDataTypeSpec DataType { get; }
    }

    public class EntityParameterDefinition : AttributeDefinition, IEntityParameterDefinition
    {
        internal EntityParameterDefinition(Guid id, string name, DataType dataType) : base(id, name, dataType)
        {
        }
    }

    /// <summary>A viewpoint here shows schema names unchanged, so a relation definition is its own
    /// viewpoint relation definition.</summary>
    public class RelationDefinition : IViewpointRelationDefinition
    {
        internal RelationDefinition(Guid id, string name)
        {
            Id = id;
            Name = name;
        }

        public Guid Id { get; }
        public string Name { get; }
        public string UnmappedName => Name;
        public RelationDefinition Complement { get; internal set; }
    }

    public class DataTypeSpec : IDataTypeSpec
    {
        public DataTypeSpec(DataType dataType)
        {
            DataType = dataType;
        }

        public DataType DataType { get; }

        public bool TryConvertValue(object value, ref object result)
        {
            if (value == null)
            {
                result = null;
                return true;
            }

            var culture = CultureInfo.InvariantCulture;
            try
            {
                switch (DataType)
                {
                    case DataType.String:
                    case DataType.Text:
                    case DataType.RunText:
                    case DataType.Graphic:
                    case DataType.Icon:
                    case DataType.Enum:
                        result = Convert.ToString(value, culture);
                        return true;
                    case DataType.Integer:
                        result = Convert.ToInt32(value, culture);
                        return true;
                    case DataType.Float:
                        result = Convert.ToDouble(value, culture);
                        return true;
                    case DataType.Boolean:
                        result = Convert.ToBoolean(value, culture);
                        return true;
                    case DataType.DateTime:
                        result = value is string text ? DateTime.Parse(text, culture, DateTimeStyles.RoundtripKind) : Convert.ToDateTime(value, culture);
                        return true;
                    case DataType.Date:
                        if (value is Date || value is DateTime)
                        {
                            result = value is DateTime dateTime ? new Date(dateTime) : value;
                            return true;
                        }
                        var date = new Date();
                        if (Date.TryParse(Convert.ToString(value, culture), ref date))
                        {
                            result = date;
                            return true;
                        }
                        return false;
                    case DataType.Enumerated:
                        result = value is object[] items ? (object[])items.Clone() : new[] { value };
                        return true;
                    case DataType.Entity:
                        result = value as ReferenceSpec ?? new ReferenceSpec(Convert.ToString(value, culture));
                        return true;
                    case DataType.Number:
                        result = value as INumberSpec ?? new NumberSpec(NumberSpecType.String, Convert.ToString(value, culture));
                        return true;
                    default:
                        return false;
                }
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                return false;
            }
        }
    }

    public class InMemoryProject : IProject
    {
        private readonly Dictionary<Guid, Folder> _folders = new Dictionary<Guid, Folder>();
        private readonly List<Viewpoint> _viewpoints = new List<Viewpoint>();

        public InMemoryProject(Guid id, InMemorySchema schema)
        {
            Id = id;
            Schema = schema;
        }

        public Guid Id { get; }
        public ISchema Schema { get; }
        internal List<Entity> Entities { get; } = new List<Entity>();
        internal List<Relationship> Relationships { get; } = new List<Relationship>();

        public ISchema GetSchema() => Schema;

        public Viewpoint AddViewpoint(string name)
        {
            var viewpoint = new Viewpoint(this, name);
            _viewpoints.Add(viewpoint);
            return viewpoint;
        }

        public IFolder GetFolder(Guid entityDefinitionId) => GetFolder(Schema.GetEntityDefinition(entityDefinitionId));

        public IFolder GetFolder(IEntityDefinition entityDefinition)
        {
            if (entityDefinition == null)
            {
                return null;
            }
            if (!_folders.TryGetValue(entityDefinition.Id, out var folder))
            {
                folder = new Folder(this, (EntityDefinition)entityDefinition);
                _folders[entityDefinition.Id] = folder;
            }
            return folder;
        }

        public IFolder GetFolder(string name) => GetFolder(((InMemorySchema)Schema).GetEntityDefinition(name));

        public IEntity GetEntity(Guid id)
        {
            return Entities.FirstOrDefault(e => e.Id == id)
                ?? throw new FaultException<EntityRetrievalFault>(new EntityRetrievalFault(), $"Entity {id} was not found.");
        }

        public IEnumerable<IEntity> GetEntities(IEnumerable<Guid> ids)
        {
            return ids.Select(id => Entities.FirstOrDefault(e => e.Id == id)).Where(e => e != null).ToList();
        }

        public IEntity CreateEntity(IFolder folder, string name)
        {
            if (folder == null)
            {
                throw new FaultException<EntityCreationFault>(new EntityCreationFault(), "No folder was given for the new entity.");
            }
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new InvalidOperationException("The entity name cannot be empty.");
            }
            if (folder.GetEntity(name) != null)
            {
                throw new FaultException<DuplicateEntityNameFault>(new DuplicateEntityNameFault(), $"An entity named '{name}' already exists in {folder.Name}.");
            }

            var entity = new Entity(this, (EntityDefinition)folder.GetEntityDefinition(), name);
            Entities.Add(entity);
            return entity;
        }

        public IRelationship CreateRelationship(IRelationDefinition relationDefinition, IEntity source, IEntity target)
        {
            if (source == null || target == null)
            {
                throw new FaultException<EntityRetrievalFault>(new EntityRetrievalFault(), "A relationship needs a source and a target entity.");
            }
            if (Exists(relationDefinition, source, target))
            {
                throw new FaultException<RelationshipDuplicationFault>(new RelationshipDuplicationFault(), DuplicationMessage(relationDefinition, source, target));
            }

            var relationship = new Relationship(this, (RelationDefinition)relationDefinition, (Entity)source, (Entity)target);
            Relationships.Add(relationship);
            return relationship;
        }

        public Tuple<IList<IRelationship>, IList<FaultMessage>> CreateRelationships(IRelationDefinition relationDefinition, IEntity source, IEnumerable<IEntity> targets, MultipleAllocationReplacementOption option)
        {
            if (source == null)
            {
                throw new FaultException<EntityRetrievalFault>(new EntityRetrievalFault(), "A relationship needs a source entity.");
            }

            var targetList = targets.ToList();
            if (option == MultipleAllocationReplacementOption.Replace)
            {
                foreach (var old in source.GetRelationships(relationDefinition).Where(r => !targetList.Contains(r.Traverse(source))).ToList())
                {
                    old.Delete();
                }
            }

            IList<IRelationship> created = new List<IRelationship>();
            IList<FaultMessage> faults = new List<FaultMessage>();
            foreach (var target in targetList)
            {
                if (Exists(relationDefinition, source, target))
                {
                    faults.Add(new FaultMessage(nameof(RelationshipDuplicationFault), DuplicationMessage(relationDefinition, source, target)));
                    continue;
                }
                created.Add(CreateRelationship(relationDefinition, source, target));
            }
            return Tuple.Create(created, faults);
        }

        public IViewpoint GetViewpoint(Guid id)
        {
            return _viewpoints.FirstOrDefault(v => v.Id == id)
                ?? throw new FaultException<ViewpointRetrievalFault>(new ViewpointRetrievalFault(), $"Viewpoint {id} was not found.");
        }

        public IEnumerable<IViewpoint> GetViewpoints() => _viewpoints.ToList();

        public IViewpointResult ExecuteViewpoint(IViewpoint viewpoint) => new ViewpointResult((Viewpoint)viewpoint);

        /// <summary>A relationship exists once in either direction: A-rel-B is also B-complement-A.</summary>
        private bool Exists(IRelationDefinition relationDefinition, IEntity source, IEntity target)
        {
            return source.GetRelationships(relationDefinition).Any(r => r.Traverse(source).Id == target.Id);
        }

        private static string DuplicationMessage(IRelationDefinition relationDefinition, IEntity source, IEntity target)
        {
            return $"'{source.Name}' {relationDefinition.Name} '{target.Name}' already exists.";
        }
    }

    public class Folder : IFolder
    {
        private readonly InMemoryProject _project;
        private readonly EntityDefinition _definition;

        internal Folder(InMemoryProject project, EntityDefinition definition)
        {
            _project = project;
            _definition = definition;
        }

        /// <summary>A folder holds the entities of one definition and shares its id and name.</summary>
        public Guid Id => _definition.Id;
        public string Name => _definition.Name;
        public IProject Project => _project;

        public IEntityDefinition GetEntityDefinition() => _definition;

        public IEnumerable<IEntity> GetAllEntities() => _project.Entities.Where(e => e.Definition == _definition).ToList();

        public IEntity GetEntity(string name) => GetAllEntities().FirstOrDefault(e => e.Name == name);
    }

    public class Entity : IEntity
    {
        private readonly InMemoryProject _project;
        private readonly Dictionary<Guid, AttributeValue> _attributes = new Dictionary<Guid, AttributeValue>();
        private readonly List<EntityParameterValue> _parameters = new List<EntityParameterValue>();
        private readonly string _name;

        internal Entity(InMemoryProject project, EntityDefinition definition, string name)
        {
            _project = project;
            Definition = definition;
            Id = Guid.NewGuid();
            CreationStamp = DateTime.UtcNow;
            _name = name;
            GetAttribute(EntityAttributeDefinitionConstants.Element_name)?.SetValue(name);
        }

        internal EntityDefinition Definition { get; }

        public Guid Id { get; }

        /// <summary>The value of the Element name attribute where the definition has it.</summary>
        public string Name
        {
            get
            {
                var attribute = GetAttribute(EntityAttributeDefinitionConstants.Element_name);
                return attribute != null ? attribute.GetValueString() : _name;
            }
        }

        public string DisplayName => string.IsNullOrEmpty(Number) ? Name : Number + " " + Name;

        // Entity properties a viewpoint can show (ViewpointEntityProperty).
        public string Number { get; set; }
        public string Description { get; set; }

        public Guid EntityDefinitionId => Definition.Id;
        public DateTime CreationStamp { get; }
        public DateTime? ModificationStamp { get; private set; }
        public bool IsCrossProject { get; set; }
        public IProject Project => _project;
        public EditState State { get; private set; }

        /// <summary>The entity this one is nested under.</summary>
        public Entity Parent { get; set; }

        /// <summary>The entity this one inherits attribute values from.</summary>
        public Entity Prototype { get; set; }

        public IEntityAttributeList Attributes => new EntityAttributeList(Definition.AllAttributes.Select(a => GetAttribute(a.Id)));

        public IEntityParameterList Parameters => new EntityParameterList(_parameters);

        public IEntityDefinition GetEntityDefinition() => Definition;

        public IAttributeValue GetAttribute(Guid attributeDefinitionId)
        {
            if (!_attributes.TryGetValue(attributeDefinitionId, out var value))
            {
                var definition = (AttributeDefinition)Definition.GetAttributeDefinition(attributeDefinitionId);
                if (definition == null)
                {
                    return null;
                }
                value = new AttributeValue(this, definition);
                _attributes[attributeDefinitionId] = value;
            }
            return value;
        }

        public object GetAttributeValue(Guid attributeDefinitionId) => GetAttribute(attributeDefinitionId)?.GetValue();

        public string GetAttributeValueString(Guid attributeDefinitionId) => GetAttribute(attributeDefinitionId)?.GetValueString();

        public IEnumerable<IEntity> GetChildren() => _project.Entities.Where(e => e.Parent == this).ToList();

        public IEnumerable<IRelationship> GetRelationships() =>
            _project.Relationships.Where(r => r.Source == this || r.Target == this).ToList();

        /// <summary>Relationships of the definition from this entity, and those of its complement to it.</summary>
        public IEnumerable<IRelationship> GetRelationships(Guid relationDefinitionId) =>
            _project.Relationships.Where(r => (r.Source == this && r.Definition.Id == relationDefinitionId)
                                              || (r.Target == this && r.Definition.Complement.Id == relationDefinitionId)).ToList();

        public IEnumerable<IRelationship> GetRelationships(IRelationDefinition relationDefinition) =>
            relationDefinition == null ? new List<IRelationship>() : GetRelationships(relationDefinition.Id);

        public IEnumerable<IEntity> GetRelationshipTargets(Guid relationDefinitionId) =>
            GetRelationships(relationDefinitionId).Select(r => r.Traverse(this)).ToList();

        public IEntityParameterValue GetParameter(Guid parameterDefinitionId) =>
            _parameters.FirstOrDefault(p => p.AttributeDefinition.Id == parameterDefinitionId);

        public IEntityParameterValue AddParameter(Guid parameterDefinitionId)
        {
            var existing = GetParameter(parameterDefinitionId);
            if (existing != null)
            {
                return existing;
            }
            var definition = Definition.GetParameterDefinitions().OfType<EntityParameterDefinition>().FirstOrDefault(p => p.Id == parameterDefinitionId)
                ?? throw new ArgumentException($"{Definition.Name} has no parameter {parameterDefinitionId}.");
            var parameter = new EntityParameterValue(definition);
            _parameters.Add(parameter);
            return parameter;
        }

        public bool IsInheriting() => Prototype != null;

        public void BeginEdit()
        {
            State = EditState.Editing;
        }

        public void EndEdit()
        {
            State = EditState.None;
            Update();
        }

        public void Update()
        {
            ModificationStamp = DateTime.UtcNow;
        }
    }

    public class EntityAttributeList : List<IAttributeValue>, IEntityAttributeList
    {
        public EntityAttributeList(IEnumerable<IAttributeValue> values) : base(values)
        {
        }
    }

    public class EntityParameterList : List<IEntityParameterValue>, IEntityParameterList
    {
        public EntityParameterList(IEnumerable<IEntityParameterValue> values) : base(values)
        {
        }
    }

    public class AttributeValue : IAttributeValue
    {
        private readonly Entity _owner;
        private readonly AttributeDefinition _definition;
        private object _value;
        private bool _isSet;

        internal AttributeValue(Entity owner, AttributeDefinition definition)
        {
            _owner = owner;
            _definition = definition;
        }

        public IAttributeDefinition AttributeDefinition => _definition;
        public string DisplayName => _definition.Name;
        public bool HasValue => GetValue() != null;

        /// <summary>The value set on this entity, else the value inherited from its prototype.</summary>
        public object GetValue() => _isSet ? _value : _owner.Prototype?.GetAttribute(_definition.Id)?.GetValue();

        public string GetValueString()
        {
            var value = GetValue();
            return value is object[] items ? string.Join(", ", items) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>Stores the value converted to the attribute's data type; throws when it does not convert.</summary>
        public void SetValue(object value)
        {
            object converted = null;
            if (!_definition.DataType.TryConvertValue(value, ref converted))
            {
                throw new ArgumentException($"'{value}' is not a valid {_definition.DataType.DataType} value for {_definition.Name}.");
            }
            _value = converted;
            _isSet = true;
        }

        public bool IsInheritedValueOverridden() => _isSet;
    }

    public enum BindingSource
    {
        Design,
        Requirement,
        Verification
    }

    public class EntityParameterValue : IEntityParameterValue
    {
        private const string FieldPrefix = "ParameterName_";
        private readonly Dictionary<BindingSource, ParameterBinding> _bindings = new Dictionary<BindingSource, ParameterBinding>();

        internal EntityParameterValue(EntityParameterDefinition definition)
        {
            AttributeDefinition = definition;
        }

        public IEntityParameterDefinition AttributeDefinition { get; }

        // The parameter fields (ParameterName without its prefix).
        public object Value { get; set; }
        public object MinimumValue { get; set; }
        public object MaximumValue { get; set; }
        public object AcceptableValue { get; set; }
        public string OutputType { get; set; }
        public string DesignConstraintType { get; set; }
        public string VerificationPriority { get; set; }

        public bool HasValue => Enum.GetValues(typeof(ParameterName)).Cast<ParameterName>().Any(n => GetParameterFieldValue(n) != null);

        public object GetParameterFieldValue(ParameterName name) => GetType().GetProperty(FieldName(name)).GetValue(this);

        public bool HasSourceDesignBinding => _bindings.ContainsKey(BindingSource.Design);
        public bool HasSourceRequirementBinding => _bindings.ContainsKey(BindingSource.Requirement);
        public bool HasSourceVerificationBinding => _bindings.ContainsKey(BindingSource.Verification);
        public IBinding SourceDesignBinding => Binding(BindingSource.Design);
        public IBinding SourceRequirementBinding => Binding(BindingSource.Requirement);
        public IBinding SourceVerificationBinding => Binding(BindingSource.Verification);

        internal static string FieldName(ParameterName name) => name.ToString().Substring(FieldPrefix.Length);

        internal static bool TryParseField(string fieldName, out ParameterName name) =>
            Enum.TryParse(FieldPrefix + fieldName, out name) && Enum.IsDefined(typeof(ParameterName), name);

        internal void RemoveBinding(ParameterBinding binding)
        {
            _bindings.Remove(binding.Source);
        }

        private IBinding Binding(BindingSource source) => _bindings.TryGetValue(source, out var binding) ? binding : null;
    }

    public class ParameterBinding : IBinding
    {
        private readonly EntityParameterValue _owner;

        internal ParameterBinding(EntityParameterValue owner, BindingSource source)
        {
            _owner = owner;
            Source = source;
        }

        public BindingSource Source { get; }

        public void Delete()
        {
            _owner.RemoveBinding(this);
        }
    }

    public class Relationship : IRelationship
    {
        private readonly InMemoryProject _project;

        internal Relationship(InMemoryProject project, RelationDefinition definition, Entity source, Entity target)
        {
            _project = project;
            Definition = definition;
            Source = source;
            Target = target;
        }

        internal RelationDefinition Definition { get; }
        internal Entity Source { get; }
        internal Entity Target { get; }

        public Guid SourceId => Source.Id;
        public Guid TargetId => Target.Id;
        public Guid TargetEntityId => Target.Id;

        public IEntity GetSource() => Source;
        public IEntity GetTarget() => Target;
        public IRelationDefinition GetRelationDefinition() => Definition;
        public IRelationDefinition GetComplementRelationDefinition() => Definition.Complement;
        public IEntity Traverse(IEntity from) => from.Id == Source.Id ? Target : Source;

        public void Delete()
        {
            _project.Relationships.Remove(this);
        }
    }

    /// <summary>A viewpoint: the entity definitions it shows, with their shown properties, and the
    /// parameter fields it shows (all of them unless removed).</summary>
    public class Viewpoint : IViewpoint
    {
        private readonly Dictionary<Guid, HashSet<ViewpointEntityProperty>> _definitions = new Dictionary<Guid, HashSet<ViewpointEntityProperty>>();

        internal Viewpoint(InMemoryProject project, string name)
        {
            Project = project;
            Id = Guid.NewGuid();
            Name = name;
        }

        public Guid Id { get; }
        public string Name { get; }
        public IProject Project { get; }
        public HashSet<ParameterName> ParameterFields { get; } = new HashSet<ParameterName>(Enum.GetValues(typeof(ParameterName)).Cast<ParameterName>());

        public Viewpoint Include(IEntityDefinition entityDefinition, params ViewpointEntityProperty[] properties)
        {
            _definitions[entityDefinition.Id] = new HashSet<ViewpointEntityProperty>(properties);
            return this;
        }

        internal IEnumerable<Guid> EntityDefinitionIds => _definitions.Keys;

        internal bool Includes(Guid entityDefinitionId) => _definitions.ContainsKey(entityDefinitionId);

        internal bool Includes(Guid entityDefinitionId, ViewpointEntityProperty property) =>
            _definitions.TryGetValue(entityDefinitionId, out var properties) && properties.Contains(property);
    }

    public class ViewpointResult : IViewpointResult
    {
        private readonly Viewpoint _viewpoint;
        private readonly IProject _project;

        internal ViewpointResult(Viewpoint viewpoint)
        {
            _viewpoint = viewpoint;
            _project = viewpoint.Project;
        }

        public IEnumerable<IEntityDefinition> EntityDefinitions =>
            _viewpoint.EntityDefinitionIds.Select(id => _project.Schema.GetEntityDefinition(id)).ToList();

        public IEnumerable<IEntity> GetEntities(IEnumerable<IEntity> entities) =>
            entities.Where(e => _viewpoint.Includes(e.EntityDefinitionId)).ToList();

        public bool IsEntityPropertyIncluded(IEntityDefinition entityDefinition, ViewpointEntityProperty property) =>
            _viewpoint.Includes(entityDefinition.Id, property);

        public string GetEntityPropertyName(IEntityDefinition entityDefinition, string name) =>
            Enum.TryParse(name, out ViewpointEntityProperty property) && Enum.IsDefined(typeof(ViewpointEntityProperty), property)
            && IsEntityPropertyIncluded(entityDefinition, property) ? property.ToString() : null;

        public IAttributeDefinition GetEntityAttributeDefinition(IEntityDefinition entityDefinition, string name) =>
            _viewpoint.Includes(entityDefinition.Id) ? ((EntityDefinition)entityDefinition).AllAttributes.FirstOrDefault(a => a.Name == name) : null;

        public bool IsEntityParameterFieldIncluded(ParameterName field) => _viewpoint.ParameterFields.Contains(field);

        public bool IsEntityParameterFieldIncluded(string fieldName) =>
            EntityParameterValue.TryParseField(fieldName, out var field) && IsEntityParameterFieldIncluded(field);

        public string GetEntityParameterFieldName(ParameterName field) => EntityParameterValue.FieldName(field);

        public string GetEntityParameterFieldName(string fieldName) =>
            EntityParameterValue.TryParseField(fieldName, out var field) ? EntityParameterValue.FieldName(field) : null;

        /// <summary>The project folder when the viewpoint shows its entity definition, else null.</summary>
        public IFolder GetFolder(Guid folderId) => _viewpoint.Includes(folderId) ? _project.GetFolder(folderId) : null;

        public IFolder GetReverseMappedFolder(string mappedName) => _project.GetFolder(mappedName);

        public string GetReverseMappedFolderName(string mappedName) => GetReverseMappedFolder(mappedName)?.Name;
    }
}
