using System;

namespace BELBEDOR.Persistence.KV
{
    /// <summary>
    /// Thrown when a bucket is created under a name that is already taken.
    /// </summary>
    public class BucketAlreadyExistsException : Exception
    {
        public BucketAlreadyExistsException(string bucketName)
            : base("Bucket " + bucketName + " already exists")
        {
        }
    }
}
