/*
 * A disposable factory that creates a TransportFactory from a Configuration.
 */
using System;
using BELBEDOR.Core.Services;

namespace BELBEDOR.Core.Transport
{
	public interface SharedTransportFactory : IDisposable
	{
		TransportFactory Create(Configuration cfg);
	}
}
