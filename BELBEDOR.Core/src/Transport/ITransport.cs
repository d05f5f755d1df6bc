/*
 * A disposable bundle of the transport-level services for connect, publish, refresh, audit and
 * handshake, each obtained through its own Provide method.
 */
using System;
using BELBEDOR.Core.Transport.Upgrade;

namespace BELBEDOR.Core.Transport
{
	public interface ITransport : IDisposable
	{
		IConnectTransport ProvideConnectTransport();
		IPublishTransport ProvidePublishTransport();
		IRefreshTransport ProvideRefreshTransport();
		IAuditTransport ProvideAuditTransport();
		IHandshakeTransport ProvideHandshakeTransport();
	}
}
