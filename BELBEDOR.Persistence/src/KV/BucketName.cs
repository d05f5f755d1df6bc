namespace BELBEDOR.Persistence.KV
{
    /// <summary>
    /// The name of a bucket; "/" separates a sub-bucket from its parent, e.g. "parent/child".
    /// </summary>
    public class BucketName
    {
        public BucketName(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString() => Name;
    }
}
