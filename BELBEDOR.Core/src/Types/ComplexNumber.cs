using Newtonsoft.Json;

namespace BELBEDOR.Core.Types
{
    /// <summary>
    /// A complex number as its real and imaginary parts.
    /// </summary>
    public record ComplexNumber
    {
        [JsonProperty("real")]
        public double Real { get; init; }

        [JsonProperty("imaginary")]
        public double Imaginary { get; init; }
    }
}
