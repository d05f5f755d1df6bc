/*
 * Transaction handle that opens buckets and ends by commit or rollback.
 */
using System;

namespace BELBEDOR.Persistence.KV
{
    public interface IUserTransaction<out T> : IDisposable
    {
        T Bucket(string name);

        void Commit();

        void Rollback();
    }
}
