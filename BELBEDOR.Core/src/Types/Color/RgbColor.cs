using Newtonsoft.Json;

namespace BELBEDOR.Core.Types.Color
{
    /// <summary>
    /// A colour as red, green and blue components, each 0-255.
    /// </summary>
    public record RgbColor : Color
    {
        [JsonProperty("name")]
        public string Name { get; init; } = "";

        [JsonProperty("colorModel")]
        public string ColorModel => "RGB";

        [JsonProperty("r")]
        public int R { get; init; }

        [JsonProperty("g")]
        public int G { get; init; }

        [JsonProperty("b")]
        public int B { get; init; }
    }
}
