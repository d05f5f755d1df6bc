using System;
using BELBEDOR.Core.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BELBEDOR.Core.Rest.Permission
{
    /// <summary>
    /// Writes a permission request as one flat object under the field names of Criteria.Fields;
    /// enums go as their lower-case names, the resource as its EnumMember value.
    /// </summary>
    public class PermissionRequestConverter : JsonConverter<PermissionRequest>
    {
        public override void WriteJson(JsonWriter writer, PermissionRequest value, JsonSerializer serializer)
        {
            new JObject
            {
                [Criteria.Fields.ActorType] = value.Actor.Type.ToString().ToLower(),
                [Criteria.Fields.Actor] = value.Actor.Name,
                [Criteria.Fields.Scope] = value.Resource.Scope.ToString().ToLower(),
                [Criteria.Fields.Resource] = value.Resource.Resource.ToEnumMemberAttrValue(),
                [Criteria.Fields.ResourceLocatorName] = value.Resource.LocatorName,
                [Criteria.Fields.ResourceLocatorValue] = value.Resource.LocatorValue
            }.WriteTo(writer);
        }

        public override bool CanRead => false;

        public override PermissionRequest ReadJson(JsonReader reader, Type objectType, PermissionRequest existingValue,
            bool hasExistingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
