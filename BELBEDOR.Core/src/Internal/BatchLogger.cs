namespace BELBEDOR.Core.Internal
{
    /// <summary>
    /// Reports progress through a long run: Tick once per item, Done once at the end.
    /// </summary>
    interface BatchLogger
    {
        void Tick();

        void Done();
    }
}
