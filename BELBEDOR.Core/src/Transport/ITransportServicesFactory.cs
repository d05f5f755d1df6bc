/*
 * A disposable factory for the higher-level services: tracking, connect, publish, refresh,
 * synchronize, handshake and verification, plus an upgrade service factory. Each is obtained
 * through its own Provide method.
 */
using System;
using BELBEDOR.Core.Rest;
using BELBEDOR.Core.Transport.Upgrade;

namespace BELBEDOR.Core.Transport
{
	public interface ITransportServicesFactory : IDisposable
	{
		TrackingService ProvideTrackingService();
		ConnectService ProvideConnectService();
		IPublishService ProvidePublishService();
		IRefreshService ProvideRefreshService();
		ISynchronizeService ProvideSynchronizeService();
		IHandshakeService ProvideHandshakeService();
		IUpgradeServiceFactory ProvideUpgradeServiceFactory();
		IVerificationService ProvideVerificationService();
	}
}
