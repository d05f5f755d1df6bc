/*
 * Start opens a disposable streamer that takes client envelopes through OnNext and returns a
 * TicketMessage from GetResponse, waiting up to a timeout.
 */
using System;
using System.Threading.Tasks;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Transport
{
	public interface IPublishTransport
	{
		interface IStreamer : IDisposable
		{
			Task OnNext(ExternalItemClientEnvelope envelope);

			Task<TicketMessage> GetResponse(TimeSpan timeout);
		}

		string Type { get; }

		IStreamer Start(PublishOptions options);

	}
}
