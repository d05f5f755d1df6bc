using Newtonsoft.Json;

namespace BELBEDOR.Core.Types.Point
{
    /// <summary>
    /// A point in space.
    /// </summary>
    public record Point3D
    {
        [JsonProperty("x")]
        public double X { get; init; }

        [JsonProperty("y")]
        public double Y { get; init; }

        [JsonProperty("z")]
        public double Z { get; init; }
    }
}
