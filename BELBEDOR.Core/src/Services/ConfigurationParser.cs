/*
 * Builds the client Configuration from a tenant JSON object. The web host becomes the REST base,
 * and the eight UI links come from explicit keys or from defaults formatted with that base. The
 * RPC host and an optional proxy become gRPC endpoints, and an explicit tenant_rpc_ssl of false
 * makes both insecure. The finished object then goes through the options' decorator, and its
 * return value is what callers receive.
 */
using System;
using Newtonsoft.Json.Linq;
using BELBEDOR.Core.Types;

namespace BELBEDOR.Core.Services
{
    internal static class ConfigurationParser
    {
        private const string DefaultAttach = "{0}/embedded/#/channel-manager/{{dataSourceTypeName}}";
        private const string DefaultSubCreate = "{0}/embedded/#/subscription/create/{{dataSource}}/{{channel}}";
        private const string DefaultSubEdit = "{0}/embedded/#/subscription/edit/{{dataSource}}/{{channel}}";
        private const string DefaultSubMerge = "{0}/embedded/#/diff/datasource/{{dataSource}}/channel/{{channel}}/subscription";
        private const string DefaultAdmin = "{0}/#/admin/";
        private const string DefaultAsotMerge = "{0}/embedded/#/diff/datasource/{{dataSource}}/channel/{{channel}}";
        private const string DefaultTrackingCenter = "{0}/embedded/#/tracking-center/{{dataSource}}/{{channel}}";
        private const string DefaultTrackingCenterPipeline = "{0}/embedded/#/tracking-center/{{tracking-id}}";

        internal static Configuration Parse(SharedOptions options, JObject cfg)
        {
            // The JObject indexer returns null for an absent key, so tenant_web_host,
            // tenant_rpc_host and token_endpoint must be present or ToString throws.
            var endpoint = EndpointFix.FixRestEndpoint(cfg["tenant_web_host"].ToString());
            
            var links = new ChannelLinks
            {
                AttachUiLink = GetUrlFromConfig(cfg, "attach_url", DefaultAttach, endpoint),
                AdminUiLink = GetUrlFromConfig(cfg, "admin_url", DefaultAdmin, endpoint),
                CreateSubscriptionUiLink = GetUrlFromConfig(cfg, "create_subscription_url", DefaultSubCreate, endpoint),
                EditSubscriptionUiLink = GetUrlFromConfig(cfg, "edit_subscription_url", DefaultSubEdit, endpoint),
                SubscriptionMergeUiLink = GetUrlFromConfig(cfg, "merge_subscription_url", DefaultSubMerge, endpoint),
                AuthoritativeMergeUiLink = GetUrlFromConfig(cfg, "merge_asot_url", DefaultAsotMerge, endpoint),
                TrackingCenterLink = GetUrlFromConfig(cfg, "tracking_center_url", DefaultTrackingCenter, endpoint),
                TrackingCenterPipelineLinkTemplate = GetUrlFromConfig(cfg, "tracking_center_pipeline_url", DefaultTrackingCenterPipeline, endpoint),
            };

            var grpcEndpoint = EndpointFix.FixGrpcEndpoint(cfg["tenant_rpc_host"].ToString());
            // Without tenant_rpc_proxy, the proxy is the very same endpoint as the RPC host.
            var grpcProxy = (cfg["tenant_rpc_proxy"] != null)
                ? EndpointFix.FixGrpcEndpoint(cfg["tenant_rpc_proxy"].ToString())
                : grpcEndpoint;
            var sslToken = cfg.GetValue("tenant_rpc_ssl");

            if (sslToken != null && !sslToken.Value<bool>())
            {
                grpcEndpoint = grpcEndpoint.AsSecure(false);
                grpcProxy = grpcProxy.AsSecure(false);
            }

            var function = options.ConfigurationDecorator;

            var configuration = new Configuration
            {
                DataSourceType = Preconditions.CheckNotNull(options.DataSourceType, "Argument can't be null"),
                RestEndpoint = endpoint,
                GrpcEndpoint = grpcEndpoint,
                GrpcProxyEndpoint = grpcProxy,
                Version = ParseStackVersion(cfg.GetValue("tenant_version")?.Value<string>()),
                TemplateLinks = new ChannelTemplateLinks(links),
                TokenEndpoint = cfg["token_endpoint"].ToString()
            };

            // The decorator runs last, after every field is set, and its result, not necessarily
            // the object built here, is returned.
            return function(configuration);
        }

        private static string GetUrlFromConfig(JObject cfg, string key, string defaultUrl, string endpoint)
        {
            // A configured URL is returned verbatim without {0} formatting; only the default is
            // combined with the endpoint.
            return cfg.GetValue(key)?.Value<string>() ?? string.Format(defaultUrl, endpoint);
        }
 
        private static Version ParseStackVersion(string version)
        {
            return string.IsNullOrEmpty(version)
                // If version is not provided, let it sees features for the closes stable release
                ? new Version(6, 4, 99999)
                : Version.Parse(version);
        }
    }
}
