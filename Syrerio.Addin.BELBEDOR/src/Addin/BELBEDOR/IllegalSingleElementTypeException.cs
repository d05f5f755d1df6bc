/*
 * Exception that stores an element type name as its base message and reports a resource format
 * string filled with that name.
 */
using System;

namespace Syrerio.Addin.BELBEDOR
{
    internal class IllegalSingleElementTypeException : Exception
    {
        public IllegalSingleElementTypeException(string elementType) : base(elementType)
        {
        }

        public IllegalSingleElementTypeException(string elementType, Exception e) : base(elementType, e)
        {
        }

        public override string Message
        {
            get
            {
                // base.Message is the elementType given to either constructor, so that name fills
                // the resource string's placeholder.
                return string.Format(Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BELBEDORConnector_Exception_UsingCompositeTypeAsSingle, base.Message);
            }
        }

    }
}
