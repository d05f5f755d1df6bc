namespace BELBEDOR.Core.Internal
{
    /// <summary>
    /// Reports progress through a long run. Tick is expected once per processed item and Done once
    /// when the batch ends.
    /// </summary>
    internal interface BatchLogger
    {
        void Tick();

        void Done();
    }
}
