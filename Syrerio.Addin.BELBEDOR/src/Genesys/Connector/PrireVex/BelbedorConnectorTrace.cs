/*
 * Reads an on/off trace switch once from the executing assembly's config file and caches it. Trace
 * checks that switch before it formats a message. The two exception types build their Message text
 * from resource format strings plus the values passed to their constructors.
 */
using System;
using System.Configuration;
using System.Windows;

namespace Syrerio.Genesys.Connector.PrireVex
{
    public class BelbedorConnectorTrace
    {
        private const int TAB_SZ = 3;
        private const char TAB_CHAR = ' ';

        /// <summary>
        /// Null means the setting has not been read yet. After the first read it holds the cached
        /// result.
        /// </summary>
        private bool? m_traceOn;

        private System.Text.StringBuilder m_extEntityDump;

        public BelbedorConnectorTrace()
        {
            m_traceOn = null;
            m_extEntityDump = new System.Text.StringBuilder();

        }

        private bool ConnectorTraceOn
        {
            get
            {
                if (m_traceOn == null)
                {
                    try
                    {
                        // Set to false before the read so that any failure is cached as off and
                        // never retried. Failures include the config not opening or the key being
                        // absent, where .Value throws on null.
                        m_traceOn = false;
                        string s = ConfigurationManager.OpenExeConfiguration(System.Reflection.Assembly.GetExecutingAssembly().Location).AppSettings.Settings["InjectConnectorTraceIntoLog"].Value;
                        // The comparison ignores case, so "True" or "TRUE" turns tracing on. Any
                        // other value turns it off.
                        m_traceOn = (s.ToLower() == "true");
                    }
                    catch (System.Exception)
                    {
                    }
                }

                return m_traceOn.Value;
            }
        }

        public void Trace(string msg, bool reportToBusy = true)
        {
            if (ConnectorTraceOn)
            {
                // For example, msg "x" becomes "[BELBEDOR CONNECTOR]==>x".
                var formatted = string.Format("[{0}]==>{1}", "BELBEDOR CONNECTOR", msg);
            }
        }

    }

    class UnhandledSchemaTranslationException : Exception
    {
        /// <summary>
        /// The element name becomes base.Message, which the override inserts into the resource
        /// format.
        /// </summary>
        public UnhandledSchemaTranslationException(string elementName) : base(elementName) { }

        public override string Message
        {
            get
            {
                return string.Format(Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BELBEDORConnector_Exception_MissingTranslator,
                    base.Message);
            }
        }
    }

    class UnknownGenesysSubtype : Exception
    {
        private string m_systemType;

        /// <summary>
        /// GenesysType travels as base.Message. SystemType is kept separately as the second format
        /// argument.
        /// </summary>
        public UnknownGenesysSubtype(string GenesysType, string SystemType) : base(GenesysType)
        {
            m_systemType = SystemType;
        }

        public override string Message
        {
            get
            {
                return string.Format(Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BELBEDORConnector_Exception_UnknownGenesysType,
                    base.Message, m_systemType);
            }
        }
    }
}
