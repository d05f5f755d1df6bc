namespace BELBEDOR.Persistence.KV
{
    /// <summary>
    /// One entry of a bucket: the raw key and value bytes.
    /// </summary>
    public class KeyValue
    {
        public KeyValue(byte[] key, byte[] value)
        {
            Key = key;
            Value = value;
        }

        public byte[] Key { get; }

        public byte[] Value { get; }
    }
}
