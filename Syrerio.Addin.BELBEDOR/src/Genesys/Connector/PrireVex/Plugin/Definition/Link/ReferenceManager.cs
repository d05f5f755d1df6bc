/*
 * Link manager that records links as named relations on the source object. CreateLink always uses
 * the relation name given to the constructor, while GetLinks reads whichever name is passed in.
 */
using System.Collections.Generic;

using BELBEDOR.Core.Shape;
using BELBEDOR.Core.Locator;
using Syrerio.Genesys.Connector.PrireVex.Api;
using Syrerio.Genesys.Connector.PrireVex.Api.Domain;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Link
{
    public class ReferenceManager<S, T> : ILinkManager<S, T> where S : BELBEDORBaseClass where T : IWithIdentity
    {
        private readonly string _relationName;

        public ReferenceManager(string relationName)
        {
            this._relationName = Preconditions.CheckNotNull(relationName, "Argument can't be null");
        }

        public void CreateLink(S source, LinkLocator locator, T target)
        {
            // A null source or target leaves the source unchanged.
            if (source == null || target == null)
                return;
            source.AddRelation(_relationName, Link<BELBEDORBaseClass>.To(target as BELBEDORBaseClass));
        }


        public IEnumerable<Link<T>> GetLinks(S source, string relationName)
        {
            // The as cast yields null when the stored links are not an IEnumerable<Link<T>>.
            return source.GetRelationships()[relationName] as IEnumerable<Link<T>>;
        }



        public void RemoveLink(S source, LinkLocator locator, T target)
        {
            //nothing to do
        }
    }
}
