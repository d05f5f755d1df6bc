/*
 * Connector exception types that wrap their message in a localized resource template. Each one
 * that overrides Message formats base.Message, the string given to the constructor, into its
 * template, so callers see the templated text while the raw string stays in the base class.
 */
using Syrerio.Addin.BELBEDOR.Resources;
using System;

namespace Syrerio.Genesys.Connector.PrireVex
{
    internal class BelbedorAttachException : Exception
    {
        public BelbedorAttachException(string attachError) : base(attachError) { }
        public BelbedorAttachException(string attachError, Exception e) : base(attachError, e) { }
        /// <summary>
        /// The attach error text fills the generic attach template's placeholder.
        /// </summary>
        public override string Message => string.Format(ConnectorPrireVexStrings.BELBEDORConnector_Exception_GRPCAttachGeneric, base.Message);
    }
    
    internal class MissingBelbedorSchemaElement : Exception
    {
        public MissingBelbedorSchemaElement(string elementName) : base(elementName) { }
        public MissingBelbedorSchemaElement(string elementName, Exception e): base(elementName, e) { }
        /// <summary>
        /// The element name given to the constructor fills the missing-element template.
        /// </summary>
        public override string Message => string.Format(ConnectorPrireVexStrings.BELBEDORConnector_Exception_MissingElement, base.Message);
    }

    internal class MissingParameterElementType : Exception
    {
        public MissingParameterElementType(string elementName) : base(elementName) { }
        public MissingParameterElementType(string elementName, Exception e) : base(elementName, e) { }
        /// <summary>
        /// Same pattern as above, using the missing parameter field type template.
        /// </summary>
        public override string Message => string.Format(ConnectorPrireVexStrings.BELBEDORConnector_Exception_MissingParameterFieldType, base.Message);
    }

    internal class BelbedorInternalException : Exception
    {
        public BelbedorInternalException(string syncError) : base(syncError) { }
        public BelbedorInternalException(string syncError, Exception e) : base(syncError, e) { }
        /// <summary>
        /// Uses the same generic attach format string as BelbedorAttachException.
        /// </summary>
        public override string Message => string.Format(ConnectorPrireVexStrings.BELBEDORConnector_Exception_GRPCAttachGeneric, base.Message);
    }
}
