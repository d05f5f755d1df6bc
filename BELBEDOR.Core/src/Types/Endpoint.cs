namespace BELBEDOR.Core.Types
{
    /// <summary>
    /// A gRPC host and port, and whether the channel uses TLS.
    /// </summary>
    public record Endpoint(string host, int port, bool secure)
    {
        /// <summary>
        /// Returns a copy with only the TLS flag changed.
        /// </summary>
        public Endpoint AsSecure(bool secure)
        {
            return this with { secure = secure };
        }
    }
}
