namespace BELBEDOR.Persistence.KV
{
    /// <summary>
    /// The read-modify-write view of one bucket inside a transaction.
    /// </summary>
    public interface Writable
    {
        string Name { get; }

        byte[] Get(byte[] key);

        void Put(byte[] key, byte[] value);

        void Delete(byte[] key);
    }
}
