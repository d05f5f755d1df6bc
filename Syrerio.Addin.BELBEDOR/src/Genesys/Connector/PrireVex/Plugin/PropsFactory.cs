/*
 * Builds property dictionaries: channel properties come straight from the project, and data source
 * properties hold the given project name under the single key "project".
 */
using System.Collections.Generic;
using Syrerio.Genesys.Connector.PrireVex.Api;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin
{
    public class PropsFactory
    {
        public static Dictionary<string, string> CreateChannelProps(Project project) => project.ChannelProperties;

        public static Dictionary<string, string> CreateDataSourceProps(string project) =>
            new Dictionary<string, string>() { { "project", project } };
    }
}
