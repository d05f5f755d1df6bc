/*
 * Holds one model element: its identity, shape id, property values and named relations to other
 * elements, kept as a list of links per relation name. AddRelation merges links into those lists
 * and skips any link whose target key is already listed under the same relation. The two parameter
 * helpers read only the "parameterrelation" entry: one yields this element's own key when that
 * relation exists, the other yields the keys of the linked targets.
 */
using System.Collections.Generic;
using System.Linq;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Shape;
using Syrerio.Genesys.Logging;

namespace Syrerio.Genesys.Connector.PrireVex.Api.Domain
{
   public class BELBEDORBaseClass : IWithIdentity
   {
      public Identity Identity { get; set; }
      public string ShapeId { get; set; }
      public IDictionary<string, Value> Properties { get; set; } = new Dictionary<string, Value>();
      /// <summary>
      /// Keyed by relation name; because of the check in AddRelation, each list holds at most one
      /// link per target key.
      /// </summary>
      private Dictionary<string, List<Link<BELBEDORBaseClass>>> _relatedTo = new Dictionary<string, List<Link<BELBEDORBaseClass>>>();

      public BELBEDORBaseClass()
      {
      }

      public BELBEDORBaseClass(string shapeId)
      {
         ShapeId = shapeId;
      }

      /// <summary>
      /// Returns whether this is a parameter shape. There are three parameter shapes that we care about: 
      /// Design Parameter, Requirement Paramter, and Constraint Param.
      /// </summary>
      public bool IsParameterShape
      {
         get
         {
            // The comparison is exact and case-sensitive, and ShapeId must be set, so the
            // parameterless constructor leaves this throwing until ShapeId is assigned.
            return ShapeId.Equals("genesysconstraintparameter")
                   || ShapeId.Equals("genesysdesignparameter")
                   || ShapeId.Equals("genesysrequirementparameter");
         }
      }

      public void AddRelation(string relation, Link<BELBEDORBaseClass> link)
      {
         if (_relatedTo.ContainsKey(relation))
         {
            // Duplicates are judged by target key alone, so a second link to the same target under
            // this relation is dropped silently, with nothing logged.
            if (!_relatedTo[relation].Any(r => r.Target.Identity.Key.Equals(link.Target.Identity.Key)))
            {
               Logger.LogMessage($"Found relation: {relation}, on {Identity.Name} (with ShapeId: {ShapeId} Key: {Identity.Key}) to {link.Target.Identity.Name} (with ShapeId: {link.Target.ShapeId} Key: {link.Target.Identity.Key})", "BELBEDORBaseClass :: AddRelation", Logging.LogLevel.Debug, Logging.LogCategory.Connector);
               _relatedTo[relation].Add(link);
            }
         }
         else
         {
            Logger.LogMessage($"Adding relation: {relation}, on {Identity.Name} (with ShapeId: {ShapeId} Key: {Identity.Key}) to {link.Target.Identity.Name} (with ShapeId: {link.Target.ShapeId} Key: {link.Target.Identity.Key})", "BELBEDORBaseClass :: AddRelation", Logging.LogLevel.Debug, Logging.LogCategory.Connector);
            // The first link of a new relation is stored without any duplicate check, since its
            // list starts empty.
            _relatedTo.Add(relation, new List<Link<BELBEDORBaseClass>> { link });
         }
      }

      /// <summary>
      /// Returns the internal dictionary itself, so changes a caller makes to it change this
      /// element's relations.
      /// </summary>
      public Dictionary<string, List<Link<BELBEDORBaseClass>>> GetRelationships()
      {
         return _relatedTo;
      }

      public List<string> GetParameterIds()
      {
         List<string> targetElements = new List<string>();
         // The result has zero or one entries, and the entry is this element's own key rather than
         // a target key.
         if (_relatedTo.ContainsKey("parameterrelation"))
         {
            targetElements.Add(Identity.Key);
         }

         return targetElements;
      }

      public List<string> GetParameterLinkIds()
      {
         List<string> targetElements = new List<string>();
         if (_relatedTo.ContainsKey("parameterrelation"))
         {
            // One key per stored link, in the order the links were added.
            targetElements.AddRange(_relatedTo["parameterrelation"].Select(e => e.Target.Identity.Key));
         }

         return targetElements;
      }
   }
}
