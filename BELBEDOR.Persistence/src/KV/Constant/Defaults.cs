namespace BELBEDOR.Persistence.KV.Constant
{
    /// <summary>
    /// Sizes shared by queries and batch inserters.
    /// </summary>
    internal static class Defaults
    {
        /// <summary>
        /// Rows a cursor reads per page.
        /// </summary>
        internal const int Prefetch = 1000;

        /// <summary>
        /// Items a batch inserter buffers before it flushes.
        /// </summary>
        internal const int BatchSize = 1000;
    }
}
