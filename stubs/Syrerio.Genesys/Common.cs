// Stand-in for the host application's API (the desktop modelling host is not available): the common
// types of the host (data types and values, schema constants, parameter and viewpoint names, tools),
// its fault contracts and fault messages, with the members the add-in uses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Syrerio.Genesys.Client;
using Syrerio.Genesys.Client.Schema;

namespace Syrerio.Genesys.Common
{
    public enum DataType
    {
        String,
        Text,
        RunText,
        Integer,
        Float,
        Number,
        Boolean,
        Date,
        DateTime,
        Enum,
        Enumerated,
        Entity,
        Graphic,
        Icon,
        Table
    }

    /// <summary>A calendar date without time of day.</summary>
    public struct Date
    {
        private readonly DateTime _value;

        public Date(DateTime value)
        {
            _value = value.Date;
        }

        public DateTime DateTime => _value;

        public static bool TryParse(string text, ref Date date)
        {
            if (System.DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsed))
            {
                date = new Date(parsed);
                return true;
            }
            return false;
        }

        public override string ToString() => _value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    /// <summary>The value of an entity-reference attribute.</summary>
    public class ReferenceSpec
    {
        public ReferenceSpec(string reference)
        {
            Reference = reference;
        }

        public string Reference { get; }

        public override string ToString() => Reference;
    }

    public enum NumberSpecType
    {
        Integer,
        String
    }

    public interface INumberSpec
    {
        NumberSpecType Type { get; }
    }

    /// <summary>The value of a number attribute: a numbering scheme and its text.</summary>
    public class NumberSpec : INumberSpec
    {
        public NumberSpec(NumberSpecType type, string value)
        {
            Type = type;
            Value = value;
        }

        public NumberSpecType Type { get; }
        public string Value { get; }

        public override string ToString() => Value;
    }

    /// <summary>The fields of a parameter value. The name after the prefix is the field's property name.</summary>
    public enum ParameterName
    {
        ParameterName_Value,
        ParameterName_MinimumValue,
        ParameterName_MaximumValue,
        ParameterName_AcceptableValue,
        ParameterName_OutputType,
        ParameterName_DesignConstraintType,
        ParameterName_VerificationPriority
    }

    /// <summary>Entity properties a viewpoint can show; each names a property of the entity.</summary>
    public enum ViewpointEntityProperty
    {
        None,
        Number,
        Description,
        Package
    }

    public enum MultipleAllocationReplacementOption
    {
        /// <summary>New relationships are added beside the existing ones.</summary>
        Merge,
        /// <summary>Existing relationships of the definition that are not among the targets are deleted.</summary>
        Replace
    }

    public static class EntityDefinitionConstants
    {
        public static readonly Guid Element = new Guid("0e1a0000-0000-4000-8000-000000000001");
        public static readonly Guid Requirement = new Guid("0e1a0000-0000-4000-8000-000000000002");
        public static readonly Guid Organization = new Guid("0e1a0000-0000-4000-8000-000000000003");
        public static readonly Guid DigitalThreadPackage = new Guid("0e1a0000-0000-4000-8000-000000000004");
    }

    public static class EntityAttributeDefinitionConstants
    {
        public static readonly Guid Element_name = new Guid("0e1a0000-0000-4000-8000-000000000101");
        public static readonly Guid DigitalThreadPackage_subscriptionID = new Guid("0e1a0000-0000-4000-8000-000000000102");
    }

    public static class RelationDefinitionConstants
    {
        public static readonly Guid packages = new Guid("0e1a0000-0000-4000-8000-000000000201");
        public static readonly Guid includes = new Guid("0e1a0000-0000-4000-8000-000000000202");
    }

    public static class ToolModelTranslatorTools
    {
        /// <summary>The value of the entity property the viewpoint property names, with its data type;
        /// null when the entity has no such property or it holds no value.</summary>
        public static Tuple<object, DataType> PropertyValue(IEntity entity, ViewpointEntityProperty property)
        {
            var value = entity.GetType().GetProperty(property.ToString())?.GetValue(entity);
            if (value == null)
            {
                return null;
            }

            DataType type;
            switch (value)
            {
                case int _: type = DataType.Integer; break;
                case float _:
                case double _: type = DataType.Float; break;
                case bool _: type = DataType.Boolean; break;
                case DateTime _: type = DataType.DateTime; break;
                case Date _: type = DataType.Date; break;
                default: type = DataType.String; break;
            }
            return Tuple.Create(value, type);
        }
    }

    public static class PackageTools
    {
        /// <summary>The entity definitions that can package entities: those with the packages relation.</summary>
        public static IEnumerable<IEntityDefinition> GetPackageDefinitions(IProject project)
        {
            return project.Schema.GetEntityDefinitions()
                .Where(d => d.GetRelationDefinitions().Any(r => r.Id == RelationDefinitionConstants.packages))
                .ToList();
        }
    }

    public static class ProgramDataInfo
    {
        /// <summary>The host's per-user data folder.</summary>
        public static string DataFolderPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Genesys", "Data", "User");

        public static string GetDataFolderPath() => DataFolderPath;
    }

    public static class CollectionExtensions
    {
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }
    }
}

namespace Syrerio.Genesys.Common.Messaging
{
    /// <summary>A fault reported for one item of a bulk operation.</summary>
    public class FaultMessage
    {
        public FaultMessage(string faultTypeName, string message)
        {
            FaultTypeName = faultTypeName;
            Message = message;
        }

        public string FaultTypeName { get; }
        public string Message { get; }
    }
}

namespace Syrerio.Genesys.Common.State
{
    /// <summary>Whether an entity is between BeginEdit and EndEdit.</summary>
    public enum EditState
    {
        None,
        Editing
    }
}

namespace Syrerio.Genesys.Common.FaultContracts
{
    // Details of the host's FaultException<T> faults.
    public class EntityRetrievalFault { }
    public class EntityCreationFault { }
    public class EntityUpdateFault { }
    public class DuplicateEntityNameFault { }
    public class InsufficientPrivilegesFault { }
    public class RelationshipDuplicationFault { }
    public class ViewpointRetrievalFault { }
}
