/*
 * Reads, deletes and re-associates HygTeilProbenahme rows, and each call opens its own unit of
 * work on a new data context. InternalFind eager-loads Material, Abteilung and Tierart as the load
 * options allow and applies an optional filter. It then replaces each loaded Abteilung with the
 * one returned by the injected department repository. FindById and ListAll both go through
 * InternalFind. StoreAndAssociateWithDomainObject rebuilds the set of samples linked to one domain
 * object through a join table, in the order delete, clear, store, link. DeleteAll and DeleteB4Date
 * throw NotSupportedException.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.EntityFramework;
using MobileClientXT.Persistence.Repositories.Ibatis;
using MobileClientXT.Persistence.Services;
using FirebirdSql.Data.FirebirdClient;
using MobileClientXT.Domain.Catalogs;
using NLog;

#endregion

namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
    [Export(typeof (IHygTeilProbenahmeRepository))]
    public partial class HygTeilProbenahmeRepositoryEntityFramework : RepositoryBase, IHygTeilProbenahmeRepository
    {

        #region Fields

        private static Logger logger = LogManager.GetCurrentClassLogger();

        private readonly IORMappingService orMappingService;
	    /// <summary>
	    /// InternalFind uses this to reload each sample's department through that department's own
	    /// repository.
	    /// </summary>
	    private readonly IBetriebsAbteilungRepository betriebsAbteilungRepository;
        private readonly DomainTypeHelper domainTypeHelper;

        #endregion

        #region Constructors

        [ImportingConstructor]
        public HygTeilProbenahmeRepositoryEntityFramework(IORMappingService orMappingService, DomainTypeHelper domainTypeHelper, IDataBaseProfileManager dataBaseProfileManager, IBetriebsAbteilungRepository betriebsAbteilungRepository) : base(dataBaseProfileManager)
        {
            this.orMappingService = orMappingService;
            this.domainTypeHelper = domainTypeHelper;
			this.betriebsAbteilungRepository = betriebsAbteilungRepository;
        }

        #endregion

        #region Methods

        /// <summary>
        /// When nothing matches, the result is an empty list and not null, because ToList always
        /// yields a list.
        /// </summary>
        private List<HygTeilProbenahme> InternalFind(System.Linq.Expressions.Expression<Func<HygTeilProbenahme, bool>> filterExpression, MemberLoadOptions<HygTeilProbenahme> memberLoadOptions = null)
		{
			List<HygTeilProbenahme> allHygienischTeilProbenahmen = null;

			using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
			{
                // A null argument becomes options built with true, whereas ListAll passes options
                // from the parameterless constructor.
                if (memberLoadOptions == null)
                {
                    memberLoadOptions = new MemberLoadOptions<HygTeilProbenahme>(true);
                }

                var query = unitOfWork.Repository<HygTeilProbenahme>().Query();
                if (this.CanLoadMember<HygTeilProbenahme, HygMaterialCatalogEntry>(hygtp => hygtp.Material, memberLoadOptions))
                {
                    query = query.Include(hygtp => hygtp.Material);
                }
                if (this.CanLoadMember<HygTeilProbenahme, BetriebsAbteilung>(hygtp => hygtp.Abteilung, memberLoadOptions))
                {
                    query = query.Include(hygtp => hygtp.Abteilung);
                }
                if (this.CanLoadMember<HygTeilProbenahme, HygTierartCatalogEntry>(hygtp => hygtp.Tierart, memberLoadOptions))
                {
                    query = query.Include(hygtp => hygtp.Tierart);
                }
                if (filterExpression != null)
                {
                    query = query.Filter(filterExpression);
                }

				// The query is materialized inside the using block, so the loop below still runs
				// while the unit of work is open.
				allHygienischTeilProbenahmen = query.Get().ToList();

				foreach (var teilProbenahme in allHygienischTeilProbenahmen)
				{
					// The included Abteilung is swapped for the object that
					// betriebsAbteilungRepository.FindById returns for its id. Samples with no
					// department keep null, and the swap is skipped when the options exclude
					// Abteilung.
					if (this.CanLoadMember<HygTeilProbenahme, BetriebsAbteilung>(tp => tp.Abteilung, memberLoadOptions))
					{
						if (teilProbenahme.Abteilung != null)
						{
							teilProbenahme.Abteilung = betriebsAbteilungRepository.FindById(teilProbenahme.Abteilung.Id);
						}
					}
				}
			}

			return allHygienischTeilProbenahmen;
		}

		public IList<HygTeilProbenahme> ListAll()
		{
            return this.InternalFind(null, new MemberLoadOptions<HygTeilProbenahme>());
		}

        public HygTeilProbenahme FindById(string id, MemberLoadOptions<HygTeilProbenahme> memberLoadOptions = null)
		{
			// Null and empty ids are rejected, and an id with no matching row gives null.
			if (string.IsNullOrEmpty(id))
			{
				throw new NoNullAllowedException("Id is not defined!");
			}
			return InternalFind(hygtp => hygtp.Id == id, memberLoadOptions).FirstOrDefault();
		}

        public void StoreAndAssociateWithDomainObject(IList<HygTeilProbenahme> teilProbenahmen, DomainType domainObject, string joinTableName, string domainTypeFieldName)
		{
			// The call returns without changes when the list is null or the domain object has no
			// id.
			if (teilProbenahmen == null || domainObject == null || string.IsNullOrEmpty(domainObject.Id))
			{
				return;
			}
            // Samples linked now are deleted through Delete, each as a new object holding only the
            // id, before the join rows are cleared. The given samples are then stored and linked,
            // so afterwards the link set equals the list passed in.
            domainTypeHelper.DeleteAllAssociatedObjectsByDomainObject(domainObject, joinTableName, domainTypeFieldName, "HYG_TEIL_PROBENAHME_ID", id => Delete(new HygTeilProbenahme { Id = id }));
			domainTypeHelper.DeleteAllAssociationsForDomainObject(domainObject, joinTableName, domainTypeFieldName);
			foreach (var hygTeilProbenahme in teilProbenahmen)
			{
				Store(hygTeilProbenahme);
			}
			domainTypeHelper.CreateMultipleDomainObjectAssociations(domainObject, new List<DomainType>(teilProbenahmen), joinTableName, domainTypeFieldName, "HYG_TEIL_PROBENAHME_ID", true);
		}

        public void Delete(HygTeilProbenahme hygtp)
		{
			if (hygtp == null || string.IsNullOrEmpty(hygtp.Id))
			{
				throw new NoNullAllowedException("Null Value for HygTeilprobe or its ID is not allowed");
			}
            using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
            {
                // Deletion runs the stored procedure with the sample's id bound as @p0.
                unitOfWork.Repository<HygTeilProbenahme>().ExecuteSql("EXECUTE PROCEDURE DELETE_HYGTP_BY_ID @p0;", hygtp.Id);
            }
        }

		public void DeleteAll()
		{
            throw new NotSupportedException();
		}

        public void DeleteB4Date(DateTime date, Action<TaetigkeitBase> removeAssociations = null)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
