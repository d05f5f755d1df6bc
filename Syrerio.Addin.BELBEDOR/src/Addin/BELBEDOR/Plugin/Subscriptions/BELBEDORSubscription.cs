using System.Linq;
using BELBEDOR.Core.Domain.Subscription;
using BELBEDOR.Core.Domain.EntitySet;
using Syrerio.Addin.BELBEDOR.Resources;

namespace Syrerio.Addin.BELBEDOR.Plugin.Subscriptions
{
    /// <summary>
    /// An interfacing class for binding to the TNode tree view.  Allows for displaying only the health aspects
    /// of the subscription.
    /// </summary>
    public class BELBEDORSubscription
    {
        /// <summary>
        /// Null only for the authoritative header node; every member below checks IsAuthoritative
        /// before touching it.
        /// </summary>
        private Subscription Subscription { get; set; }

        /// <summary>
        /// Entities imported to the authority partition cannot have an authoritative aspect (since it is the authority),
        /// which would normally be reported as having no health information to report.  Indicates that this node
        /// is displaying the relevant header information about the authority partition.
        /// </summary>
        public bool IsAuthoritative { get; private set; }

        /// <summary>
        /// Returns the name from the subscription, noting "Authoritative" if this wraps an authoritative import.
        /// </summary>
        public string Name
        {
            get
            {
                if (IsAuthoritative)
                {
                    return ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_Authoritative;
                }
                return Subscription.Name;
            }
        }

        /// <summary>
        /// Returns true if the subscription is marked as archived. If this is the NodeView for the authoritative entities
        /// this function returns false.
        /// </summary>
        public bool IsArchived
        {
            get { return IsAuthoritative == false && Subscription.Archived; }
        }

        /// <summary>
        /// Returns the partition id from the subscriber.  If the node is the NodeView for the authoritative entities
        /// this returns an empty string.
        /// </summary>
        public string PartitionId
        {
            // The subscriber and origin are cast to EntitySetLike, so a subscription whose ends
            // are not EntitySetLike throws InvalidCastException here.
            get { return IsAuthoritative == false ? ((EntitySetLike)Subscription.Subscriber).GetPartitionId() : ""; }
        }

        /// <summary>
        /// Returns the name of the originating partition from the subscription.
        /// </summary>
        public string OriginPartitionName
        {
            // Like PartitionId, the header node yields an empty string rather than reading the
            // absent subscription.
            get { return IsAuthoritative == false ? ((EntitySetLike)Subscription.Origin).GetPartitionName() : ""; }
        }

        /// <summary>
        /// Returns the name of the originating entity set in the origin partition from the subscription.
        /// </summary>
        public string OriginEntitySetName
        {
            get { return IsAuthoritative == false ? Subscription.Origin.EntitySet.Name : ""; }
        }

        /// <summary>
        /// Marks this node as being a wrapper for authoritative data
        /// </summary>
        public BELBEDORSubscription() { IsAuthoritative = true; }
        /// <summary>
        /// Creates a NodeView instance wrapping the given subscription
        /// </summary>
        /// <param name="sub">the subscription to wrap</param>
        public BELBEDORSubscription(Subscription sub) { Subscription = sub; }
    }
}
