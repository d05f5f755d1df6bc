/*
 * Builds the tree of entities shown for confirmation before a subscription is imported. SetTree
 * makes one top node carrying the subscription name, package and viewpoint, gives it new, updated
 * and deleted group nodes, and fills groups from the entities the Injector reports for that
 * subscription. Inside each group, entities are bucketed by shape id into sorted shape nodes, and
 * Initialize links each of those nodes to its parent. The parameter ids collected along the way
 * are returned with the tree.
 */
using Syrerio.Addin.BELBEDOR.Resources;
using Syrerio.Genesys.Client;
using Syrerio.Genesys.Connector.PrireVex.Api.Domain;
using Syrerio.Genesys.Connector.PrireVex.Plugin;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Syrerio.Addin.BELBEDOR.Dialogs.BelbedorExporter
{
    public class BelbedorImportConfirmationModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Set only by the parent's Initialize; the top node and the three group nodes get no
        /// parent here.
        /// </summary>
        private BelbedorImportConfirmationModel _parent;
        public BELBEDORBaseClass Entity { get; private set; }

        public string Name { get; private set; }

        public List<BelbedorImportConfirmationModel> Children { get; private set; }

        public bool IsInitiallySelected { get; private set; }

        public string SubscriptionName { get; private set; }

        public IEntity Package { get; private set; }

        public IViewpoint Viewpoint { get; private set; }

        private BelbedorImportConfirmationModel(string name)
        {
            Name = name;
            Children = new List<BelbedorImportConfirmationModel>();
        }

        private BelbedorImportConfirmationModel(BELBEDORBaseClass entity) : this(entity.Identity.Name)
        {
            Entity = entity;
        }

        private void Initialize()
        {
            foreach (var child in Children)
            {
                child._parent = this;
                child.Initialize();
            }
        }

        public static (List<BelbedorImportConfirmationModel> tree, List<string> parameterIds) SetTree(string topLevelName, string subscriptionName, IEntity package, IViewpoint viewpoint)
        {
            var top = new List<BelbedorImportConfirmationModel>();

            var tv = new BelbedorImportConfirmationModel(topLevelName);
            tv.SubscriptionName = subscriptionName;
            tv.Package = package;
            tv.Viewpoint = viewpoint;
            
            top.Add(tv);

            var newTv = new BelbedorImportConfirmationModel(ConnectorPrireVexStrings.PrireVexImport_BelbedorImportConfirmationUC_NewEntities);
            tv.Children.Add(newTv);

            var updatedTv = new BelbedorImportConfirmationModel(ConnectorPrireVexStrings.PrireVexImport_BelbedorImportConfirmationUC_UpdatedEntities);
            tv.Children.Add(updatedTv);

            var deletedTv = new BelbedorImportConfirmationModel(ConnectorPrireVexStrings.PrireVexImport_BelbedorImportConfirmationUC_DeletedEntities);
            tv.Children.Add(deletedTv);

            // The deleted entities are received but not added, so the deleted group node has no
            // children in this tree.
            var (newEntities, updatedEntities, deletedEntities) = Injector.Instance.GetSubscribedEntities(subscriptionName);

            var parameterIds = AddEntitiesToTree(newEntities, newTv);
            // Parameter ids from the new and updated groups are merged into one list, duplicates
            // kept.
            parameterIds.AddRange(AddEntitiesToTree(updatedEntities, updatedTv));

            return (top, parameterIds);
        }

        /// <summary>
        /// Two passes: first bucket entities by ShapeId while collecting every parameter id, then
        /// build one node per shape in sorted order. Entities whose Identity.Key matches a
        /// parameter id of any entity in this same list are left out, and shapes left empty are
        /// dropped. Example: A in shape S2 with parameter id p1, B in S1 with key p1 and C in S1
        /// give S1 holding only C, then S2 holding A.
        /// </summary>
        private static List<string> AddEntitiesToTree(List<BELBEDORBaseClass> entities, BelbedorImportConfirmationModel tv)
        {
            var shapesDic = new Dictionary<string, List<BELBEDORBaseClass>>();
            var parameterIds = new List<string>();

            foreach (var entity in entities)
            {
                var shapeId = entity.ShapeId;

                parameterIds.AddRange(entity.GetParameterIds());

                if (shapesDic.ContainsKey(shapeId))
                {
                    shapesDic[shapeId].Add(entity);
                }
                else
                {
                    shapesDic.Add(shapeId, new List<BELBEDORBaseClass>() { entity });
                }
            }

            var sortedShapeIds = new List<string>(shapesDic.Keys);
            sortedShapeIds.Sort();

            foreach (var key in sortedShapeIds)
            {
                var shape = new BelbedorImportConfirmationModel(key);
                foreach (var entity in shapesDic[key])
                {
                    if(!parameterIds.Contains(entity.Identity.Key))
                    {
                        shape.Children.Add(new BelbedorImportConfirmationModel(entity));
                    }
                }

                if (shape.Children.Count != 0)
                {
                    tv.Children.Add(shape);
                }
            }

            // Links the new shape nodes and their entity nodes to their parents.
            tv.Initialize();
            return parameterIds; ;
        }

        public static List<BELBEDORBaseClass> GetTree()
        {

            return new List<BELBEDORBaseClass>();
        }


        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
