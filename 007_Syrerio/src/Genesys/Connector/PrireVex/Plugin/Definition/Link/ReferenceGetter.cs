using System.Collections.Generic;
using Syrerio.Genesys.Connector.PrireVex.Api.Domain;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Link
{
    /// <summary>
    /// Returns the references held by a linked item of type S; contravariant, so a getter for a
    /// base type can serve derived types.
    /// </summary>
    public delegate ICollection<Reference> ReferenceGetter<in S>(S s);
}
