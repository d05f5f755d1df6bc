/*
 * Holds the connection settings for one data source and joins host and port into a single endpoint
 * string.
 */
namespace Syrerio.Genesys.Connector.PrireVex.Plugin
{
    public class BELBEDORConnectionProperties
    {
        public string EndPoint { get; private set; }
        public string Password { get; private set; }
        public string UserName { get; private set; }
        public string DataSourceType { get; private set; }

        public BELBEDORConnectionProperties(string host, string port, string userName, string password,
            string datasourceType)
        {
            // A null or empty port leaves the host alone: host "srv" with port "8080" gives
            // "srv:8080", and with port "" gives "srv".
            EndPoint = host + (string.IsNullOrEmpty(port) ? "" : ":" + port);
            Password = password;
            UserName = userName;
            DataSourceType = datasourceType;
        }
    }
}
