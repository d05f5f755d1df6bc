// Stands in for the platform server, which is not available: its REST endpoints over HttpListener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PlatformStub
{
    /// <summary>
    /// Configuration discovery, the token endpoint, audit tracking, commits and the data source
    /// list. All but the first two want a bearer token this server issued.
    /// </summary>
    internal class RestServer : IDisposable
    {
        public const string TokenPath = "/auth/token";

        private readonly PlatformState _state;
        private readonly HttpListener _listener = new HttpListener();
        private readonly int _httpPort;
        private readonly Func<int> _grpcPort;

        public RestServer(PlatformState state, int httpPort, Func<int> grpcPort)
        {
            _state = state;
            _httpPort = httpPort;
            _grpcPort = grpcPort;
            _listener.Prefixes.Add($"http://127.0.0.1:{httpPort}/");
            _listener.Prefixes.Add($"http://localhost:{httpPort}/");
        }

        public void Start()
        {
            _listener.Start();
            Task.Run(Listen);
        }

        private async Task Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    continue;
                }
                _ = Task.Run(() => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                var path = request.Url.AbsolutePath.TrimEnd('/');
                var method = request.HttpMethod;
                if (method == "GET" && (path == "/.well-known/configuration" || path == "/sys/.well-known/configuration"))
                {
                    Reply(response, 200, Configuration(request.Url.Host));
                    return;
                }
                if (method == "POST" && path == TokenPath)
                {
                    Token(request, response);
                    return;
                }

                var user = _state.UserOf(request.Headers["Authorization"]);
                if (user == null)
                {
                    Reply(response, 401, new JObject { ["error"] = "unauthorized", ["error_description"] = "missing or unknown bearer token" });
                    return;
                }

                if (method == "PUT" && path.StartsWith("/lake/tracking/"))
                {
                    var audit = JObject.Parse(ReadBody(request));
                    audit["trackingId"] = Uri.UnescapeDataString(path.Substring("/lake/tracking/".Length));
                    if (string.IsNullOrEmpty((string)audit["username"])) audit["username"] = user;
                    Reply(response, 200, _state.AddAudit(audit));
                }
                else if (method == "GET" && path == "/lake/tracking")
                {
                    var query = Query(request, "_queryType", "sortBy", "sortOrder");
                    Reply(response, 200, new JArray(_state.QueryAudits(query, request.QueryString["sortBy"], request.QueryString["sortOrder"])));
                }
                else if (method == "GET" && path.StartsWith("/delta/commits/"))
                {
                    var commit = _state.QueryCommits(Uri.UnescapeDataString(path.Substring("/delta/commits/".Length)), new Dictionary<string, string>()).FirstOrDefault();
                    Reply(response, commit == null ? 404 : 200, commit ?? new JObject { ["error"] = "commit not found" });
                }
                else if (method == "GET" && path == "/delta/commits")
                {
                    Reply(response, 200, new JArray(_state.QueryCommits(null, Query(request))));
                }
                else if (method == "GET" && path == "/api/v1/datasources")
                {
                    var items = _state.DataSources().Select(d => new JObject
                    {
                        ["_id"] = d.Name, ["_name"] = d.Name, ["_displayName"] = d.Name, ["_datasourcetype"] = d.DataSourceType,
                        ["_type"] = "datasource", ["_archived"] = false
                    });
                    Reply(response, 200, new JObject { ["_items"] = new JArray(items) });
                }
                else
                {
                    Reply(response, 404, new JObject { ["error"] = "no such resource: " + method + " " + path });
                }
            }
            catch (Exception e)
            {
                Reply(response, 500, new JObject { ["error"] = e.Message });
            }
        }

        /// <summary>Points every endpoint at this server under the host name the client used.</summary>
        private JObject Configuration(string host)
        {
            var web = $"http://{host}:{_httpPort}";
            var rpc = $"{host}:{_grpcPort()}";
            return new JObject
            {
                ["tenant_web_host"] = web, ["tenant_rpc_host"] = rpc, ["tenant_rpc_proxy"] = rpc, ["tenant_rpc_ssl"] = false,
                ["tenant_version"] = _state.TenantVersion, ["token_endpoint"] = web + TokenPath, ["issuer"] = web
            };
        }

        /// <summary>OAuth2 password and refresh_token grants, form-encoded.</summary>
        private void Token(HttpListenerRequest request, HttpListenerResponse response)
        {
            var form = ReadBody(request).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(new[] { '=' }, 2))
                .ToDictionary(p => Decode(p[0]), p => p.Length > 1 ? Decode(p[1]) : "");
            form.TryGetValue("grant_type", out var grant);
            form.TryGetValue("client_id", out var clientId);
            JObject tokens;
            switch (grant)
            {
                case "password":
                    form.TryGetValue("username", out var username);
                    form.TryGetValue("password", out var password);
                    tokens = _state.Login(username, password, clientId);
                    break;
                case "refresh_token":
                    form.TryGetValue("refresh_token", out var refreshToken);
                    tokens = _state.Refresh(refreshToken, clientId);
                    break;
                default:
                    Reply(response, 400, new JObject { ["error"] = "unsupported_grant_type" });
                    return;
            }
            if (tokens == null)
            {
                Reply(response, 401, new JObject { ["error"] = "invalid_grant", ["error_description"] = "Invalid user credentials" });
                return;
            }
            Reply(response, 200, tokens);
        }

        private static Dictionary<string, string> Query(HttpListenerRequest request, params string[] skip)
        {
            return request.QueryString.AllKeys.Where(k => k != null && !skip.Contains(k))
                .ToDictionary(k => k, k => request.QueryString[k]);
        }

        private static string Decode(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));

        private static string ReadBody(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
                return reader.ReadToEnd();
        }

        private static void Reply(HttpListenerResponse response, int status, JToken body)
        {
            var bytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
            response.StatusCode = status;
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.OutputStream.Close();
        }

        public void Dispose()
        {
            if (_listener.IsListening) _listener.Stop();
            _listener.Close();
        }
    }
}
