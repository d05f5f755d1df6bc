using System;

namespace BELBEDOR.Persistence.Item
{
    /// <summary>
    /// Indicates that a unique index constraint was violated
    /// </summary>
    public class UniqueIndexViolationException : Exception
    {
        /// <summary>
        /// The message passed by the indexer is the name of the violated index bucket.
        /// </summary>
        public UniqueIndexViolationException(string message)
            : base(message)
        {}
    }
}
