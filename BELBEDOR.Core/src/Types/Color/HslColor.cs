using Newtonsoft.Json;

namespace BELBEDOR.Core.Types.Color
{
    /// <summary>
    /// A colour as hue in degrees (0-360) and saturation and lightness in percent (0-100).
    /// </summary>
    public record HslColor : Color
    {
        [JsonProperty("name")]
        public string Name { get; init; } = "";

        [JsonProperty("colorModel")]
        public string ColorModel => "HSL";

        [JsonProperty("h")]
        public double H { get; init; }

        [JsonProperty("s")]
        public double S { get; init; }

        [JsonProperty("l")]
        public double L { get; init; }
    }
}
