/*
 * Defines a delegate mapping an S to a collection of Reference objects; "in S" lets getters for
 * base types serve derived types.
 */
using System.Collections.Generic;
using BELBEDOR.Core;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Link
{
    public delegate ICollection<Reference> ReferenceGetter<in S>(S s);
}
