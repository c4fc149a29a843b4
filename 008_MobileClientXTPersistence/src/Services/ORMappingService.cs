/*
 * Creates Entity Framework data contexts for the active database profile. When an iBATIS
 * transaction is open on the mapper's local session, a new context joins that connection and
 * transaction, so work done through both mappers commits or rolls back together. Otherwise the
 * context gets a fresh connection from the profile manager's connection service.
 */
using System.Data.Entity;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.EntityFramework;
using System.ComponentModel.Composition;
using NLog;
using IBatisNet.Common;

namespace MobileClientXT.Persistence.Services
{
    [Export(typeof(IORMappingService))]
    public class ORMappingService : IORMappingService
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        private readonly IDataBaseProfileManager dataBaseProfileManager;

        /// <summary>
        /// MEF imports this property after construction, so it is still null inside the
        /// constructor.
        /// </summary>
        [Import()]
        public DBMappingServiceIBatis dBMappingServiceIBatis { get; set; }

        [ImportingConstructor]
        public ORMappingService(IDataBaseProfileManager dataBaseProfileManager)
        {
            // Datenbank-Creation/Migration nicht automatisch starten
            Database.SetInitializer(new NullDatabaseInitializer<DataContext>());

            this.dataBaseProfileManager = dataBaseProfileManager;
        }

        public void PrintDbScript()
        {
            using (var context = GetNewDataContext())
            {
                // Logs the DDL Entity Framework would generate for the model, without running it.
                logger.Info(((System.Data.Entity.Infrastructure.IObjectContextAdapter)context).ObjectContext.CreateDatabaseScript());
            }
        }

        /// <summary>
        /// Läuft bereits eine IBatis-Transaktion, wird deren Verbindung und Transaktion auch für den Kontext genutzt.
        /// </summary>
        /// <returns></returns>
        public IDbContext GetNewDataContext()
        {
            // The mapper must already exist, since the Mapper getter throws rather than returning
            // null.
            if (dBMappingServiceIBatis != null && dBMappingServiceIBatis.Mapper != null && dBMappingServiceIBatis.Mapper.LocalSession != null 
                && dBMappingServiceIBatis.Mapper.LocalSession.IsTransactionStart)
            {
                var context = new DataContext(dBMappingServiceIBatis.Mapper.LocalSession.Connection as System.Data.Common.DbConnection, false);

                // UseTransaction makes the context's commands run inside the iBATIS transaction,
                // so its SaveChanges is committed or rolled back through TransactionManagerIbatis.
                context.Database.UseTransaction(dBMappingServiceIBatis.Mapper.LocalSession.Transaction as System.Data.Common.DbTransaction);

                return context;
            }

            return new DataContext(dataBaseProfileManager.GetConnectionService().GetConnection(), true);
        }
    }
}
