// Stand-in for the host application's API (the desktop modelling host is not available): the client
// interfaces of a model project, its schema, folders, entities, attributes, parameters, relationships
// and viewpoints, with the members the add-in calls. Syrerio.Genesys.Client.InMemory implements them.
using System;
using System.Collections.Generic;
using Syrerio.Genesys.Client.Schema;
using Syrerio.Genesys.Common;
using Syrerio.Genesys.Common.Messaging;

namespace Syrerio.Genesys.Client
{
    public interface IProject
    {
        Guid Id { get; }
        ISchema Schema { get; }
        ISchema GetSchema();

        /// <summary>The folder of an entity definition; null when the schema has no such definition.</summary>
        IFolder GetFolder(Guid entityDefinitionId);
        IFolder GetFolder(IEntityDefinition entityDefinition);
        IFolder GetFolder(string name);

        /// <summary>Throws FaultException&lt;EntityRetrievalFault&gt; for an unknown id.</summary>
        IEntity GetEntity(Guid id);
        /// <summary>The entities found for the ids; unknown ids are passed over.</summary>
        IEnumerable<IEntity> GetEntities(IEnumerable<Guid> ids);
        IEntity CreateEntity(IFolder folder, string name);

        IRelationship CreateRelationship(IRelationDefinition relationDefinition, IEntity source, IEntity target);
        /// <summary>Item1 holds the relationships created, Item2 a fault message for each one refused.</summary>
        Tuple<IList<IRelationship>, IList<FaultMessage>> CreateRelationships(IRelationDefinition relationDefinition, IEntity source, IEnumerable<IEntity> targets, MultipleAllocationReplacementOption option);

        /// <summary>Throws FaultException&lt;ViewpointRetrievalFault&gt; for an unknown id.</summary>
        IViewpoint GetViewpoint(Guid id);
        IEnumerable<IViewpoint> GetViewpoints();
        IViewpointResult ExecuteViewpoint(IViewpoint viewpoint);
    }

    public interface IFolder
    {
        Guid Id { get; }
        string Name { get; }
        IProject Project { get; }
        IEntityDefinition GetEntityDefinition();
        IEnumerable<IEntity> GetAllEntities();
        /// <summary>The entity of that name in this folder, or null.</summary>
        IEntity GetEntity(string name);
    }

    public interface IEntity
    {
        Guid Id { get; }
        string Name { get; }
        string DisplayName { get; }
        Guid EntityDefinitionId { get; }
        DateTime CreationStamp { get; }
        DateTime? ModificationStamp { get; }
        bool IsCrossProject { get; }
        IProject Project { get; }
        IEntityAttributeList Attributes { get; }
        IEntityParameterList Parameters { get; }

        IEntityDefinition GetEntityDefinition();
        /// <summary>Null when the entity's definition has no such attribute.</summary>
        IAttributeValue GetAttribute(Guid attributeDefinitionId);
        object GetAttributeValue(Guid attributeDefinitionId);
        string GetAttributeValueString(Guid attributeDefinitionId);

        IEnumerable<IEntity> GetChildren();
        IEnumerable<IRelationship> GetRelationships();
        IEnumerable<IRelationship> GetRelationships(Guid relationDefinitionId);
        IEnumerable<IRelationship> GetRelationships(IRelationDefinition relationDefinition);
        IEnumerable<IEntity> GetRelationshipTargets(Guid relationDefinitionId);

        /// <summary>Null when the entity has no value for that parameter.</summary>
        IEntityParameterValue GetParameter(Guid parameterDefinitionId);
        IEntityParameterValue AddParameter(Guid parameterDefinitionId);

        bool IsInheriting();
        void BeginEdit();
        void EndEdit();
        void Update();
    }

    public interface IAttributeValue
    {
        IAttributeDefinition AttributeDefinition { get; }
        string DisplayName { get; }
        bool HasValue { get; }
        object GetValue();
        string GetValueString();
        void SetValue(object value);
        bool IsInheritedValueOverridden();
    }

    public interface IEntityAttributeList : IEnumerable<IAttributeValue>
    {
    }

    public interface IEntityParameterList : IEnumerable<IEntityParameterValue>
    {
    }

    public interface IEntityParameterValue
    {
        IEntityParameterDefinition AttributeDefinition { get; }
        bool HasValue { get; }
        object GetParameterFieldValue(ParameterName name);
        bool HasSourceDesignBinding { get; }
        bool HasSourceRequirementBinding { get; }
        bool HasSourceVerificationBinding { get; }
        IBinding SourceDesignBinding { get; }
        IBinding SourceRequirementBinding { get; }
        IBinding SourceVerificationBinding { get; }
    }

    public interface IBinding
    {
        void Delete();
    }

    public interface IRelationship
    {
        Guid SourceId { get; }
        Guid TargetId { get; }
        Guid TargetEntityId { get; }
        IEntity GetSource();
        IEntity GetTarget();
        IRelationDefinition GetRelationDefinition();
        IRelationDefinition GetComplementRelationDefinition();
        /// <summary>The entity at the other end from the one given.</summary>
        IEntity Traverse(IEntity from);
        void Delete();
    }

    public interface IViewpoint
    {
        Guid Id { get; }
        string Name { get; }
        IProject Project { get; }
    }

    /// <summary>What a viewpoint shows of a project: the entity definitions, properties, attributes and
    /// parameter fields it includes, and the folders they live in.</summary>
    public interface IViewpointResult
    {
        IEnumerable<IEntityDefinition> EntityDefinitions { get; }
        IEnumerable<IEntity> GetEntities(IEnumerable<IEntity> entities);
        bool IsEntityPropertyIncluded(IEntityDefinition entityDefinition, ViewpointEntityProperty property);
        string GetEntityPropertyName(IEntityDefinition entityDefinition, string name);
        IAttributeDefinition GetEntityAttributeDefinition(IEntityDefinition entityDefinition, string name);
        bool IsEntityParameterFieldIncluded(ParameterName field);
        bool IsEntityParameterFieldIncluded(string fieldName);
        string GetEntityParameterFieldName(ParameterName field);
        string GetEntityParameterFieldName(string fieldName);
        IFolder GetFolder(Guid folderId);
        string GetReverseMappedFolderName(string mappedName);
        IFolder GetReverseMappedFolder(string mappedName);
    }
}

namespace Syrerio.Genesys.Client.Schema
{
    public interface ISchema
    {
        IEnumerable<IEntityDefinition> GetEntityDefinitions();
        IEntityDefinition GetEntityDefinition(Guid id);
        IRelationDefinition GetRelationDefinition(Guid id);
        IRelationDefinition GetRelationDefinition(string name);
    }

    public interface IEntityDefinition
    {
        Guid Id { get; }
        string Name { get; }
        /// <summary>True for this definition and every definition derived from it.</summary>
        bool IsDerivedFrom(Guid entityDefinitionId);
        IAttributeDefinition GetAttributeDefinition(Guid id);
        IEnumerable<IParameterDefinition> GetParameterDefinitions();
        IEnumerable<IRelationDefinition> GetRelationDefinitions();
    }

    public interface IAttributeDefinition
    {
        Guid Id { get; }
        string Name { get; }
        IDataTypeSpec DataType { get; }
    }

    public interface IDataTypeSpec
    {
        DataType DataType { get; }
        /// <summary>Converts a value to this data type; false when it cannot be converted.</summary>
        bool TryConvertValue(object value, ref object result);
    }

    public interface IParameterDefinition : IAttributeDefinition
    {
    }

    public interface IEntityParameterDefinition : IParameterDefinition
    {
    }

    public interface IRelationDefinition
    {
        Guid Id { get; }
        string Name { get; }
    }

    /// <summary>A relation definition as a viewpoint shows it, with the schema name behind it.</summary>
    public interface IViewpointRelationDefinition : IRelationDefinition
    {
        string UnmappedName { get; }
    }
}
