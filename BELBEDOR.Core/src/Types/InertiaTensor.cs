using Newtonsoft.Json;

namespace BELBEDOR.Core.Types
{
    /// <summary>
    /// A symmetric 3x3 inertia tensor given by its six independent components, with the unit they
    /// are expressed in.
    /// </summary>
    public record InertiaTensor
    {
        [JsonProperty("ixx")]
        public double Ixx { get; init; }

        [JsonProperty("iyy")]
        public double Iyy { get; init; }

        [JsonProperty("izz")]
        public double Izz { get; init; }

        [JsonProperty("ixy")]
        public double Ixy { get; init; }

        [JsonProperty("ixz")]
        public double Ixz { get; init; }

        [JsonProperty("iyz")]
        public double Iyz { get; init; }

        [JsonProperty("unit")]
        public string Unit { get; init; } = "";
    }
}
