using Newtonsoft.Json;

namespace BELBEDOR.Core.Types.Point
{
    /// <summary>
    /// A point in the plane.
    /// </summary>
    public record Point2D
    {
        [JsonProperty("x")]
        public double X { get; init; }

        [JsonProperty("y")]
        public double Y { get; init; }
    }
}
