using Newtonsoft.Json;

namespace BELBEDOR.Core.Types
{
    /// <summary>
    /// A decimal quantity with its unit of measure, e.g. 12.5 "mm".
    /// </summary>
    public record DecimalWithUnit
    {
        [JsonProperty("value")]
        public decimal Value { get; init; }

        [JsonProperty("unit")]
        public string Unit { get; init; } = "";
    }
}
