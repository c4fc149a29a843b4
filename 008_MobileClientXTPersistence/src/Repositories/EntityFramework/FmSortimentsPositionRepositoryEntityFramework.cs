/*
 * Implements IFmSortimentsPositionRepository and is exported to MEF under that interface. Store
 * hands its argument to the two-argument Store with true. Deleting by Betrieb calls the
 * DELETE_SORT_POS_BY_BETRIEB procedure with the Betrieb id. It does so inside a unit of work built
 * on a fresh data context and disposed when the call ends.
 */
using System;
using MobileClientXT.Domain;
using NLog;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Persistence.Repositories.Ibatis;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using MobileClientXT.Persistence.IBatis.TypeHandlers;
using MobileClientXT.Persistence.DBProfile;

namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
    [Export(typeof(IFmSortimentsPositionRepository))]
    public partial class FmSortimentsPositionRepositoryEntityFramework : IFmSortimentsPositionRepository
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        private readonly IORMappingService orMappingService;
        private readonly DomainTypeHelper domainTypeHelper;

        /// <summary>
        /// MEF supplies the mapping service and the DomainTypeHelper when it composes this export.
        /// </summary>
        [ImportingConstructor]
        public FmSortimentsPositionRepositoryEntityFramework(IORMappingService orMappingService, DomainTypeHelper domainTypeHelper)
        {
            this.orMappingService = orMappingService;
            this.domainTypeHelper = domainTypeHelper;
        }

        public IList<FmSortimentsPosition> ListAll()
        {
            throw new NotImplementedException();
        }

        public FmSortimentsPosition FindById(string id, MemberLoadOptions<FmSortimentsPosition> memberLoadOptions = null)
        {
            throw new NotImplementedException();
        }

        public void Store(FmSortimentsPosition fmSortimentsPosition)
        {
            // Passes true as the second argument of the two-argument Store.
            Store(fmSortimentsPosition, true);
        }

        public void Delete(FmSortimentsPosition obj)
        {
            throw new NotImplementedException();
        }

        public void DeleteAll()
        {
            throw new NotImplementedException();
        }

        public void DeleteB4Date(DateTime date, Action<TaetigkeitBase> removeAssociations = null)
        {
            throw new NotImplementedException();
        }

        public int DeleteAllSortimentsPositionenByBetriebId(string betriebId)
        {
            // A null or empty betriebId skips the database. Both paths return 0, because the value
            // of ExecuteSql is not passed back.
            if (!string.IsNullOrEmpty(betriebId))
            {
                using (var context = new Persistence.EntityFramework.UnitOfWork(orMappingService.GetNewDataContext()))
                {
                    context.Repository<FmSortimentsPosition>().ExecuteSql("EXECUTE PROCEDURE DELETE_SORT_POS_BY_BETRIEB @p0;", betriebId);
                }
            }
            return 0;
        }
    }
}
