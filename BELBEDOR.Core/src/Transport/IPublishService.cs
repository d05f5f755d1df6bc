/*
 * Publishes, optionally from a given commit id; the options and the strategy may be left null.
 */
using System.Threading.Tasks;

namespace BELBEDOR.Core.Transport
{
	public interface IPublishService
    {
	    Task<Ticket> Publish(PublishOptions opts = null, IPublishStrategy strategy = null);

	    Task<Ticket> Publish(string commitId, PublishOptions opts = null, IPublishStrategy strategy = null);

    }
}
