/*
 * Builds the query for a permission search: chained Add calls collect field/value pairs, and
 * Fields names the known keys.
 */
using BELBEDOR.Core.Rest.Internal;

namespace BELBEDOR.Core.Rest.Permission
{
    public class Criteria
    {
        public static class Fields
        {
            public const string PermissionId = "permissionId";

            public const string ActorType = "actorType";

            public const string Actor = "actor";

            public const string Scope = "scope";
            public const string Resource = "resource";

            public const string ResourceLocatorName = "resourceLocatorName";

            public const string ResourceLocatorValue = "resourceLocatorValue";
            public const string Status = "status";

            public const string Grantor = "grantor";

            public const string Revoker = "revoker";
        }

        private readonly HttpQuery _params = new HttpQuery();

        public Criteria()
        {
            // Every instance carries _queryType=advanced before any field the caller adds.
            Add("_queryType", "advanced");
        }

        /// <summary>
        /// Returns this so calls can be chained, e.g. new Criteria().Add(Fields.Status, value).
        /// </summary>
        public Criteria Add(string field, string value)
        {
            _params.Add(field, value);
            return this;
        }

        /// <summary>
        /// Hands out the live query rather than a snapshot, so later Add calls still show up in it.
        /// </summary>
        internal HttpQuery AsHttpQuery()
        {
            return _params;
        }
    }
}
