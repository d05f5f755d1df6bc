using Newtonsoft.Json;

namespace BELBEDOR.Core.Types.Color
{
    /// <summary>
    /// A colour as hexadecimal text, e.g. "#FF8000".
    /// </summary>
    public record HexColor : Color
    {
        [JsonProperty("name")]
        public string Name { get; init; } = "";

        [JsonProperty("colorModel")]
        public string ColorModel => "HEX";

        [JsonProperty("value")]
        public string Value { get; init; } = "";
    }
}
