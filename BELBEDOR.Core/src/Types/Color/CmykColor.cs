using Newtonsoft.Json;

namespace BELBEDOR.Core.Types.Color
{
    /// <summary>
    /// A colour as cyan, magenta, yellow and key (black) in percent (0-100).
    /// </summary>
    public record CmykColor : Color
    {
        [JsonProperty("name")]
        public string Name { get; init; } = "";

        [JsonProperty("colorModel")]
        public string ColorModel => "CMYK";

        [JsonProperty("c")]
        public double C { get; init; }

        [JsonProperty("m")]
        public double M { get; init; }

        [JsonProperty("y")]
        public double Y { get; init; }

        [JsonProperty("k")]
        public double K { get; init; }
    }
}
