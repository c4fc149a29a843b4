/*
 * A three-call transaction contract: begin, then commit or roll back.
 */
namespace MobileClientXT.Persistence.Services
{
    public interface ITransactionManager
    {
        void BeginTransaction();

        void CommitTransaction();

        void RollbackTransaction();
    }
}
