/*
 * Models the connector's progress states as a closed set of named instances whose Value is display
 * text from the ConnectorPrireVexStrings resources. Listeners pass these to the UI through
 * SetState. The private constructor means only the static properties below can create instances.
 */
using System;

using Syrerio.Addin.BELBEDOR.Resources;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Helpers
{
    public class BELBEDORInjectorState
    {

        /// <summary>
        /// Private so that the set of states cannot grow outside this class.
        /// </summary>
        private BELBEDORInjectorState(String value)
        {

            Value = value;

        }
        public string Value { get; private set; }

        public static BELBEDORInjectorState GeneratingEntities
        {
            // Each read builds a new object, so two reads of the same state are different
            // references. With no equality override, == between them is false, so compare Value
            // instead.
            get => new BELBEDORInjectorState(ConnectorPrireVexStrings.BELBEDORConnector_State_Generate);
        }
        public static BELBEDORInjectorState ConnectingToBELBEDOR
        {
            get => new BELBEDORInjectorState(ConnectorPrireVexStrings.BELBEDORConnector_State_Connecting);
        }
        public static BELBEDORInjectorState AwaitingDigitalThreadAttach
        {
            get => new BELBEDORInjectorState(ConnectorPrireVexStrings.BELBEDORConnector_State_Attaching);
        }
        public static BELBEDORInjectorState AwaitingPublish
        {
            get => new BELBEDORInjectorState(ConnectorPrireVexStrings.BELBEDORConnector_State_Publishing);
        }
        public static BELBEDORInjectorState AwaitingPublishConfirmation
        {
            get => new BELBEDORInjectorState(ConnectorPrireVexStrings.BELBEDORConnector_State_ConfirmingPublish);
        }
        public static BELBEDORInjectorState AwaitingRefresh
        {
            get => new BELBEDORInjectorState(ConnectorPrireVexStrings.BELBEDORConnector_State_Refreshing);
        }
        public static BELBEDORInjectorState AwaitingSynchronize
        {
            get => new BELBEDORInjectorState(ConnectorPrireVexStrings.BELBEDORConnector_State_Synchronizing);
        }
        public static BELBEDORInjectorState PublishCompleted
        {
            get => new BELBEDORInjectorState(ConnectorPrireVexStrings.BELBEDORConnector_State_Completed);
        }

        /// <summary>
        /// The resource string is read at each access, so Value reflects the resources at that
        /// moment.
        /// </summary>
        public static BELBEDORInjectorState ImportProcessEntities
        {
            get => new BELBEDORInjectorState(ConnectorPrireVexStrings.BELBEDORConnector_State_ImportProgress);
        }

        public static BELBEDORInjectorState ImportProcessRelations
        {
            get => new BELBEDORInjectorState(ConnectorPrireVexStrings.BELBEDORConnector_State_ImportProgress_Relations);
        }

    }
}
