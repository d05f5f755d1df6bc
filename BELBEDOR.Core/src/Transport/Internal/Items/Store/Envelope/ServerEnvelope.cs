/*
 * Reads deletion markers from an envelope's correlation tree: FindDeletedLinks collects the
 * locators of archived link nodes anywhere in the tree, and IsModelDelete checks whether the root
 * itself is an archived model.
 */
using System.Collections.Generic;
using BELBEDOR.Core.Locator;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Transport.Internal.Items.Store.Envelope
{
    public class ServerEnvelope
    {
        private const string Archived = "archived";
        private const string Link = "link";
        private const string Model = "model";

        public static IList<TypedLinkLocator> FindDeletedLinks(ExternalItemServerEnvelope envelope)
        {
            if (envelope.CorrelationTree == null) return new List<TypedLinkLocator>();

            var removedLinks = new List<TypedLinkLocator>();
            var queue = new Queue<CorrelationTreeMessage>();

            // The walk is breadth-first, so results come out level by level. A node whose locator
            // map doesn't yield a TypedLinkLocator is skipped, but its children are still visited.
            queue.Enqueue(envelope.CorrelationTree);
            while (queue.Count != 0)
            {
                var node = queue.Dequeue();
                if (node.Status.Equals(Archived) && node.Type.Equals(Link))
                {
                    var removedLink = TypedLinkLocator.TryOf(node.LocatorMap).OrElse(null);
                    if (removedLink != null)
                    {
                        removedLinks.Add(removedLink);
                    }
                }

                foreach (var child in node.Children)
                {
                    queue.Enqueue(child);
                }
            }

            return removedLinks;
        }

        /// <summary>
        /// Only the root node is inspected; a missing tree gives false.
        /// </summary>
        public static bool IsModelDelete(ExternalItemServerEnvelope envelope)
        {
            var correlationTree = envelope.CorrelationTree;
            var isArchived = Archived.Equals(correlationTree?.Status);
            return isArchived && Model.Equals(correlationTree?.Type);
        }
    }
}
