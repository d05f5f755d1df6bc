/*
 * A disposable factory that builds an ITransport from a Configuration and a TokenProvider
 * delegate.
 */
using System;
using BELBEDOR.Core.Auth;
using BELBEDOR.Core.Services;

namespace BELBEDOR.Core.Transport
{
	public interface TransportFactory : IDisposable
	{
		ITransport Create(Configuration cfg, TokenProvider tokenProvider);
	}
}
