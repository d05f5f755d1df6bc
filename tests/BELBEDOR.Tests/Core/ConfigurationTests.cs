using System;
using BELBEDOR.Core.Services;
using BELBEDOR.Core.Types;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BELBEDOR.Tests.Core
{
    public class ConfigurationTests
    {
        [Theory]
        [InlineData("platform.example", "https://platform.example")]
        [InlineData("platform.example:443", "https://platform.example")]
        [InlineData("platform.example:9443", "https://platform.example:9443")]
        [InlineData("https://platform.example:443", "https://platform.example")]
        [InlineData("https://platform.example:443/base", "https://platform.example:443/base")]
        [InlineData("http://platform.example:80", "http://platform.example")]
        [InlineData("localhost:5000", "http://localhost:5000")]
        [InlineData("platform.example:8080", "http://platform.example:8080")]
        public void RestEndpointGetsSchemeAndLosesDefaultPort(string configured, string expected)
        {
            Assert.Equal(expected, EndpointFix.FixRestEndpoint(configured));
        }

        [Theory]
        [InlineData("rpc.example", "rpc.example", 443, true)]
        [InlineData("RPC.Example:8443", "rpc.example", 8443, true)]
        [InlineData("localhost", "localhost", 443, false)]
        [InlineData("localhost:5001", "localhost", 5001, false)]
        [InlineData("grpc://rpc.example:80", "rpc.example", 80, false)]
        [InlineData("GRPCS://localhost:5001", "localhost", 5001, true)]
        public void GrpcEndpointParsed(string configured, string host, int port, bool secure)
        {
            Assert.Equal(new Endpoint(host, port, secure), EndpointFix.FixGrpcEndpoint(configured));
        }

        [Fact]
        public void EachIntentReadsBackAsWritten()
        {
            foreach (Intent intent in Enum.GetValues(typeof(Intent)))
                Assert.Equal(intent, JsonConvert.DeserializeObject<Intent>(JsonConvert.SerializeObject(intent)));
        }

        private static Configuration Parse(string json, Func<Configuration, Configuration> decorator = null)
        {
            var options = new SharedOptions { DataSourceType = new DataSourceType("GENESYS") };
            if (decorator != null) options.ConfigurationDecorator = decorator;
            return ConfigurationParser.Parse(options, JObject.Parse(json));
        }

        private const string Minimal = "\"tenant_web_host\": \"platform.example\", \"tenant_rpc_host\": \"rpc.example:8443\", \"token_endpoint\": \"https://auth.example/token\"";

        [Fact]
        public void DefaultsFollowTheWebHost()
        {
            var cfg = Parse("{" + Minimal + "}");

            Assert.Equal(("GENESYS", "https://platform.example", "https://auth.example/token"), (cfg.DataSourceType.AsString(), cfg.RestEndpoint, cfg.TokenEndpoint));
            Assert.Equal(new Endpoint("rpc.example", 8443, true), cfg.GrpcEndpoint);
            Assert.Equal(cfg.GrpcEndpoint, cfg.GrpcProxyEndpoint);
            Assert.Equal(new Version(6, 4, 99999), cfg.Version);
            var links = cfg.TemplateLinks.Templates;
            Assert.Equal("https://platform.example/embedded/#/channel-manager/{dataSourceTypeName}", links.AttachUiLink);
            Assert.Equal("https://platform.example/#/admin/", links.AdminUiLink);
            Assert.Equal("https://platform.example/embedded/#/subscription/edit/{dataSource}/{channel}", links.EditSubscriptionUiLink);
            Assert.Equal("https://platform.example/embedded/#/tracking-center/{tracking-id}", links.TrackingCenterPipelineLinkTemplate);
        }

        [Fact]
        public void ExplicitValuesWin()
        {
            var cfg = Parse("{" + Minimal + ", \"tenant_rpc_proxy\": \"proxy.example\", \"tenant_rpc_ssl\": false, \"tenant_version\": \"6.6.1\","
                            + " \"attach_url\": \"https://ui.example/attach\", \"admin_url\": \"\"}");

            Assert.Equal(new Endpoint("rpc.example", 8443, false), cfg.GrpcEndpoint);
            Assert.Equal(new Endpoint("proxy.example", 443, false), cfg.GrpcProxyEndpoint);
            Assert.Equal(new Version(6, 6, 1), cfg.Version);
            Assert.Equal(("https://ui.example/attach", ""), (cfg.TemplateLinks.Templates.AttachUiLink, cfg.TemplateLinks.Templates.AdminUiLink));

            Assert.True(Parse("{" + Minimal + ", \"tenant_rpc_ssl\": true}").GrpcEndpoint.secure);
            Assert.Equal("decorated", Parse("{" + Minimal + "}", c => c with { TokenEndpoint = "decorated" }).TokenEndpoint);
        }
    }
}
