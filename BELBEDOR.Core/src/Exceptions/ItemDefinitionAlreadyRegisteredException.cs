/*
 * Raised when an item definition's type is registered twice. The Type overload names it by
 * Type.Name, which omits the namespace.
 */
using System;

namespace BELBEDOR.Core.Exceptions
{
    public class ItemDefinitionAlreadyRegisteredException : Exception
    {
        public ItemDefinitionAlreadyRegisteredException(Type type) :
            base("Item Definition for Type " + type.Name + " was already registered")
        {
        }

        public ItemDefinitionAlreadyRegisteredException(string typeName) :
            base("Item Definition for Type " + typeName + " was already registered")
        {
        }
    }
}
