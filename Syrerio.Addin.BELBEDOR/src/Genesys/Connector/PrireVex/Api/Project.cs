/*
 * Wraps a client project for export, where a viewpoint and a package decide which entities are
 * exported. ViewpointResults runs the viewpoint lazily. ContainedEntities keeps those entities
 * under the current package that the result accepts. ContextEntities adds, when
 * IncludeContextEntities is on, every entity one relationship away. AllEntities is their union and
 * decides which relationships GetExportedRelationships keeps. SetViewpoint clears every cache and
 * rebuilds ChannelProperties, while SetCurrentPackage clears only the entity sets, so a viewpoint
 * and a package must be set before any entity set is read. The class also stores channel,
 * subscription and datasource state that callers set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrerio.Addin.BELBEDOR.Plugin.Subscriptions;
using Syrerio.Genesys.Client;
using Syrerio.Genesys.Client.Schema;
using Syrerio.Genesys.Common;
using PropertyTupple = System.Tuple<object, Syrerio.Genesys.Common.DataType>;

namespace Syrerio.Genesys.Connector.PrireVex.Api
{
   public class Project
   {
      public IProject GSProject { get; private set; }
      public string DataSourceName => CurrentDatasource;
      public string ExportCommitId { get; set; }
      public Dictionary<string, string> ChannelProperties { get; set; }
      public List<BELBEDOR.Core.Channel> ProjectChannels { get; set; }
      public string CurrentDatasource { get; private set; }
      public Dictionary<BELBEDOR.Core.Channel, List<BELBEDORSubscription>> Subscriptions { get; private set; }

      public IViewpoint CurrentViewpoint { get; private set; }
      public bool IncludeContextEntities { get; set; }
      public IEntity CurrentPackage { get; private set; }

      /// <summary>
      /// Cache for ViewpointResults; only SetViewpoint clears it.
      /// </summary>
      private IViewpointResult m_viewpointResult;

      /// <summary>
      /// These three sets are always cleared together, so AllEntities is never built from sets that
      /// belong to different viewpoints or packages.
      /// </summary>
      private HashSet<IEntity> m_containedEntities;
      private HashSet<IEntity> m_contextEntities;
      private HashSet<IEntity> m_allEntities;

      /// <summary>
      /// CurrentDatasource stays null until SetCurrentDatasource is called, and ChannelProperties
      /// stays null until SetViewpoint is called.
      /// </summary>
      public Project(string userName, string datasource, IProject project)
      {
         GSProject = project ?? throw new ArgumentNullException("project");

         ProjectChannels = new List<BELBEDOR.Core.Channel>{  };
         Subscriptions = new Dictionary<BELBEDOR.Core.Channel, List<BELBEDORSubscription>>();
      }

      public void SetViewpoint(IViewpoint viewpoint)
      {
         CurrentViewpoint = viewpoint;
         m_viewpointResult = null;
         // The entity sets depend on the viewpoint result, so they have to be dropped together
         // with it.
         m_containedEntities = m_contextEntities = m_allEntities = null;

         // The whole dictionary is replaced, so earlier entries are lost. viewpoint must be
         // non-null because its Id is read here.
         ChannelProperties = new Dictionary<string, string>
         {
            { "viewpoint", viewpoint.Id.ToString() },
            { "project", GSProject.Id.ToString() },
            { "moduleNames", "" }
         };
      }

      public string GetPropertyValue(string key)
      {
         // Returns null for an unknown key, but throws if SetViewpoint has not yet created the
         // dictionary.
         return ChannelProperties.ContainsKey(key) ? ChannelProperties[key] : null;
      }

      public void SetCurrentDatasource(string chanDS)
      {
         CurrentDatasource = chanDS;
      }

      public void SetCurrentPackage(IEntity package)
      {
         CurrentPackage = package;
         // The viewpoint result is kept because it does not depend on the package.
         m_containedEntities = m_contextEntities = m_allEntities = null;
      }

      public void SetSubscriptionsForChannel(BELBEDOR.Core.Channel channel, List<BELBEDORSubscription> subscriptions)
      {
         // Dictionary.Add throws ArgumentException if this channel already has subscriptions
         // registered.
         Subscriptions.Add(channel, subscriptions);
      }

      public IEntityParameterList GetExportedParameters(IEntity entity)
      {
         return entity.Parameters;
      }

      public HashSet<IRelationship> GetExportedRelationships(IEntity entity)
      {
         var relationships = new HashSet<IRelationship>();

         foreach (var relationship in entity.GetRelationships())
         {
            var source = relationship.GetSource();
            var target = relationship.GetTarget();
            // A relationship is kept only when both of its ends are exported. For example, if A is
            // contained, B lies outside and context entities are off, the A–B relationship is
            // dropped.
            if (source != null && target != null && AllEntities.Contains(source) && AllEntities.Contains(target))
            {
               relationships.Add(relationship);
            }
         }

         return relationships;
      }

      public IEntityAttributeList GetExportedEntityAttributes(IEntity entity)
      {
         return entity.Attributes;
      }

      public IEnumerable<ViewpointEntityProperty> GetExportedEntityProperties(IEntityDefinition entityDef)
      {
         var properties = new List<ViewpointEntityProperty>();
         // None and Package are never returned; every other value is kept only if the viewpoint
         // result includes it for entityDef, so a viewpoint must already be set.
         foreach (ViewpointEntityProperty property in Enum.GetValues(typeof(ViewpointEntityProperty)))
         {
            if (property != ViewpointEntityProperty.None && property != ViewpointEntityProperty.Package && ViewpointResults.IsEntityPropertyIncluded(entityDef, property))
            {
               properties.Add(property);
            }
         }

         return properties;
      }

      /// <summary>
      /// Cached on first use; setting the viewpoint or package drops the cache, changing
      /// IncludeContextEntities afterwards does not.
      /// </summary>
      public HashSet<IEntity> AllEntities
      {
         get
         {
            if (m_allEntities == null)
            {
               // Duplicates between the two sets collapse in the HashSet. This needs a viewpoint
               // result, because ContainedEntities is null without one.
               m_allEntities = new HashSet<IEntity>(ContainedEntities.Concat(ContextEntities));
            }
            return m_allEntities;
         }
      }

      protected HashSet<IEntity> ContextEntities
      {
         get
         {
            if (m_contextEntities == null)
            {
               m_contextEntities = new HashSet<IEntity>();
               // The flag is read only when the set is first built, so later changes to it have no
               // effect until a setter clears the cache.
               if (IncludeContextEntities)
               {
                  foreach (var entity in ContainedEntities)
                  {
                     foreach (var relationship in entity.GetRelationships())
                     {
                        // Only the far end of each relationship is taken, so context reaches
                        // exactly one hop; entities related to context entities are not added.
                        var otherEntity = relationship.Traverse(entity);
                        if (!ContainedEntities.Contains(otherEntity))
                        {
                           m_contextEntities.Add(otherEntity);
                        }
                     }
                  }
               }
            }

            return m_contextEntities;
         }
      }

      protected HashSet<IEntity> ContainedEntities
      {
         get
         {
            // Stays null, and is retried on the next read, while there is no viewpoint result.
            if (m_containedEntities == null && ViewpointResults != null)
            {
               // Every entity found under the package is filtered through the viewpoint result.
               // CurrentPackage must be set, because the walk starts from it.
               m_containedEntities = new HashSet<IEntity>(ViewpointResults.GetEntities(GetPackagedEntities(CurrentPackage)));
            }

            return m_containedEntities;
         }
      }

      /// <summary>
      /// Recursive walk over the package tree. The set is created on the top call and shared down
      /// the recursion, so a package reached a second time returns an empty set and cycles end.
      /// </summary>
      private HashSet<IEntity> GetPackagedEntities(IEntity package, HashSet<IEntity> checkedPackages = null)
      {
         if (checkedPackages == null)
            checkedPackages = new HashSet<IEntity>();
         else if (checkedPackages.Contains(package))
            return new HashSet<IEntity>();

         checkedPackages.Add(package);

         var results = new HashSet<IEntity>();
         // Targets of the packages relation are added but not walked into; only children are
         // recursed.
         foreach (var entity in package.GetRelationshipTargets(RelationDefinitionConstants.packages))
         {
            results.Add(entity);
         }

         foreach (var child in package.GetChildren())
         {
            results.Add(child);
            // For example, if package P has child C and C has child D, the result holds C and D
            // plus every packages-relation target of P, C and D.
            foreach (var nested in GetPackagedEntities(child, checkedPackages))
            {
               results.Add(nested);
            }
         }

         return results;
      }

      protected bool ParameterHasExportableValueField(IEntityParameterValue value, ParameterName name)
      {
         return value != null && value.GetParameterFieldValue(name) != null;
      }

      public bool ParameterHasExportableValue(IEntityParameterValue value)
      {
         var exportable = false;
         // Stops at the first ParameterName whose field has a non-null value; a null value gives
         // false for every name.
         foreach (ParameterName name in Enum.GetValues(typeof(ParameterName)))
         {
            if (ParameterHasExportableValueField(value, name))
            {
               exportable = true;
               break;
            }
         }

         return exportable;
      }

      public bool PropertyHasExportableValue(PropertyTupple property)
      {
         // Any non-null tuple counts as exportable, even if the value inside it is null.
         return property != null;
      }

      public bool AttributeHasValue(IAttributeValue attribute)
      {
         if (attribute == null)
         {
            return false;
         }
         else if (!attribute.HasValue)
         {
            return false;
         }
         else if (attribute.AttributeDefinition.DataType.DataType == DataType.Enum &&
                  !EnumHasExportableValue(attribute.GetValue()))
         {
            return false;
         }

         return true;
      }

      /// <summary>
      /// The base check requires only a non-null value; subclasses can override it to be stricter.
      /// </summary>
      protected virtual bool EnumHasExportableValue(object enumVal)
      {
         return enumVal != null;
      }

      /// <summary>
      /// Runs the viewpoint once per SetViewpoint and caches the result; null while no viewpoint is set.
      /// </summary>
      public IViewpointResult ViewpointResults
      {
         get
         {
            // The cache test is for null, so when ExecuteViewpoint returns null the viewpoint runs
            // again on the next read.
            if (CurrentViewpoint != null && m_viewpointResult == null)
            {
               m_viewpointResult = GSProject.ExecuteViewpoint(CurrentViewpoint);
            }
            

            return m_viewpointResult;
         }
      }
   }
}
