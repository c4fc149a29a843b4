/*
 * Implements ITransactionManager by forwarding begin, commit and rollback to the iBATIS mapper.
 * ORMappingService.GetNewDataContext detects a transaction begun here, so contexts created before
 * the commit or rollback share it.
 */
using System.ComponentModel.Composition;
namespace MobileClientXT.Persistence.Services
{
    [Export(typeof(ITransactionManager))]
    public class TransactionManagerIbatis : ITransactionManager
    {
        [ImportingConstructor]
        public TransactionManagerIbatis(DBMappingServiceIBatis mappingService)
        {
            this.mappingService = mappingService;
        }

        private readonly DBMappingServiceIBatis mappingService;

        #region ITransactionManager Members

        public void BeginTransaction()
        {
            // Needs a configured mapper, because Mapper throws otherwise.
            mappingService.Mapper.BeginTransaction();
        }

        public void CommitTransaction()
        {
            mappingService.Mapper.CommitTransaction();
        }

        public void RollbackTransaction()
        {
            mappingService.Mapper.RollBackTransaction();
        }

        #endregion
    }
}
