// Stands in for the platform server, which is not available: the settings it starts from.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace PlatformStub
{
    /// <summary>
    /// Users who may sign in, the data sources listed by /api/v1/datasources and channels known
    /// from the start, read from platformserver.json beside the program unless given in code.
    /// </summary>
    public class PlatformSettings
    {
        public const string FileName = "platformserver.json";

        [JsonProperty("users")]
        public List<UserSetting> Users { get; set; } = new List<UserSetting>();

        [JsonProperty("dataSources")]
        public List<DataSourceSetting> DataSources { get; set; } = new List<DataSourceSetting>();

        [JsonProperty("channels")]
        public List<ChannelSetting> Channels { get; set; } = new List<ChannelSetting>();

        [JsonProperty("tenantVersion")]
        public string TenantVersion { get; set; } = "7.0.0";

        [JsonProperty("tokenLifetimeSeconds")]
        public int TokenLifetimeSeconds { get; set; } = 300;

        [JsonProperty("refreshTokenLifetimeSeconds")]
        public int RefreshTokenLifetimeSeconds { get; set; } = 1800;

        /// <summary>False makes the gateway answer connect as unimplemented, as gateways without it do.</summary>
        [JsonProperty("connectSupported")]
        public bool ConnectSupported { get; set; } = true;

        public static PlatformSettings Load(string path = null)
        {
            path = path ?? Path.Combine(System.AppContext.BaseDirectory, FileName);
            return File.Exists(path)
                ? JsonConvert.DeserializeObject<PlatformSettings>(File.ReadAllText(path)) ?? new PlatformSettings()
                : new PlatformSettings();
        }
    }

    public class UserSetting
    {
        [JsonProperty("username")] public string Username { get; set; } = "";
        [JsonProperty("password")] public string Password { get; set; } = "";
    }

    public class DataSourceSetting
    {
        [JsonProperty("name")] public string Name { get; set; } = "";
        [JsonProperty("dataSourceType")] public string DataSourceType { get; set; } = "";
    }

    public class ChannelSetting
    {
        [JsonProperty("name")] public string Name { get; set; } = "";
        [JsonProperty("dataSource")] public string DataSource { get; set; } = "";
        [JsonProperty("dataSourceType")] public string DataSourceType { get; set; } = "";
        [JsonProperty("params")] public Dictionary<string, string> Params { get; set; } = new Dictionary<string, string>();
    }
}
