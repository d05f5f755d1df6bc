// Stands in for the platform server, which is not available: hosts its REST and gRPC sides on
// 127.0.0.1, in this process or as a program of its own.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using BELBEDOR.Grpc.Lake.Audit;
using BELBEDOR.Grpc.Lifecycle;
using BELBEDOR.Grpc.Lifecycle.Model;
using BELBEDOR.Grpc.Lifecycle.Subscription;
using BELBEDOR.Grpc.Service;
using Grpc.Core;
using Grpc.Core.Interceptors;

namespace PlatformStub
{
    /// <summary>
    /// <code>
    /// using (var server = new PlatformServer(0, 0)) { server.Start(); ... server.BaseUrl ... }
    /// </code>
    /// Port 0 picks a free port; the chosen ones are in HttpPort and GrpcPort once started.
    /// </summary>
    public class PlatformServer : IDisposable
    {
        private readonly Server _grpc;
        private RestServer _rest;

        /// <param name="users">user name to password; when given, the only users who may sign in</param>
        /// <param name="settings">the starting state; by default read from platformserver.json</param>
        public PlatformServer(int httpPort = 0, int grpcPort = 0, IDictionary<string, string> users = null, PlatformSettings settings = null)
        {
            settings = settings ?? PlatformSettings.Load();
            if (users != null) settings.Users = users.Select(u => new UserSetting { Username = u.Key, Password = u.Value }).ToList();
            State = new PlatformState(settings);
            HttpPort = httpPort;

            var auth = new AuthInterceptor(State);
            _grpc = new Server
            {
                Services =
                {
                    GatewayService.BindService(new GatewayServiceImpl(State)).Intercept(auth),
                    AuditService.BindService(new AuditServiceImpl(State)).Intercept(auth),
                    PartitionService.BindService(new PartitionServiceImpl(State)).Intercept(auth),
                    EntitySetService.BindService(new EntitySetServiceImpl(State)).Intercept(auth),
                    SubscriptionExpressionService.BindService(new SubscriptionServiceImpl(State)).Intercept(auth),
                    ModelService.BindService(new ModelServiceImpl(State)).Intercept(auth)
                },
                Ports = { new ServerPort("127.0.0.1", grpcPort, ServerCredentials.Insecure) }
            };
        }

        public PlatformState State { get; }

        public int HttpPort { get; private set; }

        public int GrpcPort => _grpc.Ports.First().BoundPort;

        /// <summary>The endpoint a client configures: REST here, gRPC found through its configuration.</summary>
        public string BaseUrl => $"http://127.0.0.1:{HttpPort}";

        public string GrpcTarget => $"127.0.0.1:{GrpcPort}";

        public PlatformServer Start()
        {
            if (HttpPort == 0) HttpPort = FreePort();
            _rest = new RestServer(State, HttpPort, () => GrpcPort);
            _rest.Start();
            _grpc.Start();
            return this;
        }

        public void Dispose()
        {
            _rest?.Dispose();
            _grpc.KillAsync().Wait();
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>dotnet run --project stubs/PlatformServer -f net10.0 -- [--http 5080] [--grpc 5081] [--settings file.json]</summary>
        public static void Main(string[] args)
        {
            string Arg(string name, string fallback)
            {
                var i = Array.IndexOf(args, name);
                return i >= 0 && i + 1 < args.Length ? args[i + 1] : fallback;
            }

            var settings = PlatformSettings.Load(Arg("--settings", null));
            using (var server = new PlatformServer(int.Parse(Arg("--http", "5080")), int.Parse(Arg("--grpc", "5081")), null, settings).Start())
            {
                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
                Console.WriteLine($"Platform stand-in: REST {server.BaseUrl}, gRPC {server.GrpcTarget}; Ctrl+C stops it.");
                stop.Wait();
            }
        }
    }

    /// <summary>Refuses calls without a bearer token this server issued; keeps the caller's name for the call.</summary>
    internal class AuthInterceptor : Interceptor
    {
        private readonly PlatformState _state;

        public AuthInterceptor(PlatformState state)
        {
            _state = state;
        }

        public static string User(ServerCallContext context) =>
            context.UserState.TryGetValue("user", out var user) ? (string)user : "";

        private void Authenticate(ServerCallContext context)
        {
            var user = _state.UserOf(context.RequestHeaders.FirstOrDefault(h => h.Key == "authorization")?.Value);
            if (user == null) throw new RpcException(new Status(StatusCode.Unauthenticated, "missing or unknown bearer token"));
            context.UserState["user"] = user;
        }

        public override Task<TResponse> UnaryServerHandler<TRequest, TResponse>(TRequest request, ServerCallContext context, UnaryServerMethod<TRequest, TResponse> continuation)
        {
            Authenticate(context);
            return continuation(request, context);
        }

        public override Task<TResponse> ClientStreamingServerHandler<TRequest, TResponse>(IAsyncStreamReader<TRequest> requestStream, ServerCallContext context, ClientStreamingServerMethod<TRequest, TResponse> continuation)
        {
            Authenticate(context);
            return continuation(requestStream, context);
        }

        public override Task ServerStreamingServerHandler<TRequest, TResponse>(TRequest request, IServerStreamWriter<TResponse> responseStream, ServerCallContext context, ServerStreamingServerMethod<TRequest, TResponse> continuation)
        {
            Authenticate(context);
            return continuation(request, responseStream, context);
        }

        public override Task DuplexStreamingServerHandler<TRequest, TResponse>(IAsyncStreamReader<TRequest> requestStream, IServerStreamWriter<TResponse> responseStream, ServerCallContext context, DuplexStreamingServerMethod<TRequest, TResponse> continuation)
        {
            Authenticate(context);
            return continuation(requestStream, responseStream, context);
        }
    }
}
