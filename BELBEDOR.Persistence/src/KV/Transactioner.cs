/*
 * Creates writable or read-only transactions and drops buckets by name.
 */
namespace BELBEDOR.Persistence.KV
{
    public interface Transactioner
    {
        IUserTransaction<Transaction> CreateTransaction();

        IUserTransaction<TransactionReadonly> CreateReadonlyTransaction();

        void DropBucket(string bucketName);
    }
}
