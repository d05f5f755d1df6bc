/*
 * Normalizes host strings from tenant configuration. REST hosts gain an http or https scheme and
 * drop a redundant default port. gRPC hosts become Endpoint values with a port and a security flag
 * taken from a scheme prefix or the host name.
 */
using BELBEDOR.Core.Types;

namespace BELBEDOR.Core.Services
{
    internal static class EndpointFix
    {
        // rest endpoint may or may not contain http:// or https:// scheme and/or port
        public static string FixRestEndpoint(string restEndpoint)
        {
            if (restEndpoint.StartsWith("https://"))
            {
                return Remove443Port(restEndpoint);
            }

            if (restEndpoint.StartsWith("http://"))
            {
                return Remove80Port(restEndpoint);
            }

            if (restEndpoint.StartsWith("localhost") || restEndpoint.EndsWith("80"))
            {
                return "http://" + Remove80Port(restEndpoint);
            }

            return "https://" + Remove443Port(restEndpoint);
        }
        
        public static Endpoint FixGrpcEndpoint(string grpcEndpoint)
        {
            grpcEndpoint = grpcEndpoint.ToLower();
            if (grpcEndpoint.StartsWith("grpc://"))
            {
                return FixGrpcEndpoint(grpcEndpoint.Substring(7)).AsSecure(false);
            }

            if (grpcEndpoint.StartsWith("grpcs://"))
            {
                return FixGrpcEndpoint(grpcEndpoint.Substring(8)).AsSecure(true);
            }

            // Only the first colon splits; without a port 443 is assumed, and security is on for
            // every host except exactly localhost.
            var splittedEndpoint = grpcEndpoint.Split(new[] {':'}, 2);
            if (splittedEndpoint.Length == 1)
            {
                return new Endpoint(grpcEndpoint, 443, !grpcEndpoint.Equals("localhost"));
            }

            var host = splittedEndpoint[0];
            // A non-numeric port makes Convert.ToInt32 throw.
            var port = System.Convert.ToInt32(splittedEndpoint[1]);
            return new Endpoint(host, port, !host.Equals("localhost"));
        }

        private static string Remove443Port(string restEndpoint)
        {
            return restEndpoint.EndsWith(":443") ? restEndpoint.Substring(0, restEndpoint.Length - 4) : restEndpoint;
        }

        private static string Remove80Port(string restEndpoint)
        {
            return restEndpoint.EndsWith(":80") ? restEndpoint.Substring(0, restEndpoint.Length - 3) : restEndpoint;
        }
    }
}
