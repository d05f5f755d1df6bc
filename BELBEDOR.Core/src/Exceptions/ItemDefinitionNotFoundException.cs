/*
 * Raised for a type without a registered item definition, always with SDK code 104, so Code is
 * "72104". A Type can be passed where MemberInfo is expected.
 */
using System.Reflection;

namespace BELBEDOR.Core.Exceptions
{
    public class ItemDefinitionNotFoundException : SdkException
    {
        public ItemDefinitionNotFoundException(MemberInfo type) :
            base(104, "Item Definition for Type " + type.Name + " was not registered")
        {
        }

        public ItemDefinitionNotFoundException(string typeName) :
            base(104,"Item Definition for Type " + typeName + " was not registered")
        {
        }
    }
}
