/*
 * Reads, filters, stores and deletes sample plan positions through iBatis statements whose ids
 * derived classes supply in the SQL fields. Every read path funnels through InternalLoad, which
 * runs the list query and then lets member load options attach the Betriebsarten and Betriebe
 * associations to each row. Store and Delete write the position row and keep its association
 * tables in step through the shared domain type helper. An optional external id cache, filled by
 * EnableExternalIdCache and cleared by DisableExternalIdCache, lets FindByExternalId answer
 * id-only lookups without touching the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.Search;
using MobileClientXT.Persistence.Services;
using NLog;

namespace MobileClientXT.Persistence.Repositories.Ibatis.Probenplan
{
    /// <summary>
    /// Base abstract class which implements @IProbenplanBaseRepository with IBatis
    /// Uses generic <TTargetType> as concrete instance of @ProbenplanPositionBase
    /// Please implement every generic parts that are not working here
    /// </summary>
    public abstract class ProbenplanBaseRepositoryIBatis<TTargetType> : RepositoryBase, IProbenplanBaseRepository where TTargetType : ProbenplanPositionBase, new()
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private readonly DBMappingServiceIBatis iBatisMappingService;
        private readonly IGuidService guidService;
        private readonly DomainTypeHelper domainTypeHelper;
        private readonly ICatalogEntryRepository catalogEntryRepository;
        private readonly IBetriebRepository betriebRepository;
        private readonly ISearchItemEvaluator searchItemEvaluator;

        /// <summary>
        /// Snapshot of external ids keyed by external id; null means the cache is off, and it is
        /// not refreshed until EnableExternalIdCache is called again.
        /// </summary>
        private IDictionary<string, ExternalAssociatedDomainType> externalIdCache;

        protected ProbenplanBaseRepositoryIBatis(DBMappingServiceIBatis iBatisMappingService, DomainTypeHelper domainTypeHelper, ICatalogEntryRepository catalogEntryRepository, IBetriebRepository betriebRepository, IGuidService guidService, ISearchItemEvaluator searchItemEvaluator, IDataBaseProfileManager dataBaseProfileManager) : base(dataBaseProfileManager)
        {
            this.iBatisMappingService = iBatisMappingService;
            this.domainTypeHelper = domainTypeHelper;
            this.catalogEntryRepository = catalogEntryRepository;
            this.betriebRepository = betriebRepository;
            this.guidService = guidService;
            this.searchItemEvaluator = searchItemEvaluator;
        }

        #region SQL
        /// <summary>
        /// The constructor never sets these statement ids, so a derived class must assign them
        /// before any query, store or delete runs.
        /// </summary>
        protected string GetAllProbenplanPositions;
        protected string ProbenPlanTableId;
        protected string InsertProbenPlanPosition;
        protected string UpdateProbenPlanPosition;
        protected string GetAllProbenplanPositionIds;
        protected string DeleteProbenplanPositionQueryId;
        #endregion

        #region helper
        /// <summary>
        /// InternalLoad with optional @MemberLoadOptions
        /// </summary>
        protected virtual IList<TTargetType> InternalLoad(Dictionary<string, object> parameters, MemberLoadOptions<TTargetType> memberLoadOptions = null)
        {
            // Parameters may be null, as ListAll() passes, in which case the statement runs
            // without a parameter object.
            var list = iBatisMappingService.Mapper.QueryForList<TTargetType>(GetAllProbenplanPositions, parameters);

            if (memberLoadOptions == null)
            {
                // With no options given, a default built with true is used; FindByExternalId
                // passes one built with false for id-only loads.
                memberLoadOptions = new MemberLoadOptions<TTargetType>(true);
            }

            foreach (var ppp in list)
            {
                // The association is read through the join table and each id is resolved into a
                // full catalog entry; the factory runs only if the load options call for this
                // member.
                LoadAndAssignMember(ppp, p => p.PreferedBetriebsarten, memberLoadOptions, () => new List<BetriebsartenCatalogEntry>(domainTypeHelper.FindAllAssociationsForBaseDomainObject<BetriebsartenCatalogEntry>(ppp, "PPLAN_POS_CAT_BETRIEBSARTEN", "PROBENPLAN_POSITIONEN_ID", "CAT_BETRIEBSARTEN_ID", betriebsartenId => catalogEntryRepository.FindById<BetriebsartenCatalogEntry>(betriebsartenId))));
                LoadAndAssignMember(ppp, p => p.Betriebe, memberLoadOptions, () => new List<Betrieb>(domainTypeHelper.FindAllAssociationsForBaseDomainObject<Betrieb>(ppp, "PPLAN_POS_BETRIEBE", "PROBENPLAN_POSITIONEN_ID", "BETRIEBE_ID", betriebId => betriebRepository.FindById(betriebId))));
            }

            return list;
        }

        public TTargetType FindById(string id, MemberLoadOptions<TTargetType> memberLoadOptions = null)
        {
            if (id == null)
            {
                return null;
            }

            var parameters = new Dictionary<string, object>
            {
                { "probenplanPositionId", id }
            };

            // Only the first row is returned; an unknown id gives null.
            return InternalLoad(parameters, memberLoadOptions).FirstOrDefault();
        }

        public IList<TTargetType> ListAll()
        {
            return InternalLoad(null);
        }
        #endregion

        #region IProbenplanPositionBaseRepository
        public IList<TTargetType> ListAll(SearchRequest searchRequest, Dictionary<string, object> parameters, MemberLoadOptions<TTargetType> memberLoadOptions = null)
        {
            // Add changes the caller's dictionary and throws if it already holds a searchItems
            // entry, so a dictionary can't be passed here twice.
            parameters.Add("searchItems", searchItemEvaluator.EvaluateItems(searchRequest));

            var list = InternalLoad(parameters, memberLoadOptions);
            // The filter runs in memory after loading, so positions with AmountOpen of zero or
            // less are loaded and then dropped.
            return list.Where(x => x.AmountOpen > 0).ToList();
        }

        public virtual IList<TTargetType> ListAllOpen(SearchRequest searchRequest, Betrieb betrieb = null, DateTime? beginDate = null, DateTime? endDate = null, bool searchInUeberwacher = false, string ueberwacher = null, bool excludeUeberwacher = false, MemberLoadOptions<TTargetType> memberLoadOptions = null)
        {
            // The OPEN state is always part of the query; every other filter is added only when
            // given.
            var parameters = new Dictionary<string, object>
            {
                { "state", MutableState.OPEN }
            };

            if (beginDate != null)
            {
                parameters.Add("beginEntnahme", beginDate.Value);
            }

            if (endDate != null)
            {
                parameters.Add("endEntnahme", endDate.Value);
            }

            if (betrieb != null)
            {
                parameters.Add("betriebId", betrieb.Id);
            }

            if (searchInUeberwacher)
            {
                parameters.Add("searchInUeberwacher", true);
            }

            // The name is wrapped for a LIKE match, so "Mey" becomes "%Mey%"; an empty or null
            // name adds neither key and excludeUeberwacher then has no effect.
            if (!string.IsNullOrEmpty(ueberwacher))
            {
                // excludeUeberwacher decides which key is sent, so the same pattern either keeps
                // or removes matching positions.
                if (excludeUeberwacher)
                {
                    parameters.Add("disconnectUeberwacher", "%" + ueberwacher + "%");
                }
                else
                {
                    parameters.Add("connectUeberwacher", "%" + ueberwacher + "%");
                }
            }

            // Goes through ListAll, so the AmountOpen filter also applies to these results.
            return ListAll(searchRequest, parameters, memberLoadOptions);
        }

        public IList<TTargetType> ListByState(MutableState state)
        {
            var parameters = new Dictionary<string, object>
            {
                { "state", state }
            };

            return InternalLoad(parameters);
        }

        public IList<TTargetType> ListByState(MutableState[] states)
        {
            // Results are concatenated in the order of the states array; a state listed twice
            // yields its positions twice.
            var orderedList = new List<TTargetType>();

            foreach (var state in states)
            {
                orderedList.AddRange(ListByState(state));
            }

            return orderedList;
        }

        public void SetState(TTargetType obj, MutableState state, string stateText = null)
        {
            domainTypeHelper.SetTransferableState(ProbenPlanTableId, obj, state, stateText);
        }

        public virtual void Store(TTargetType probenplanPosition)
        {
            // A null or empty Id marks a new position: it gets a fresh normalized GUID and both
            // timestamps, then is inserted; otherwise only UpdatedOn changes and the row is
            // updated.
            if (String.IsNullOrEmpty(probenplanPosition.Id))
            {
                probenplanPosition.Id = guidService.GenerateNormalizedGuid();
                // The two DateTime.Now calls are separate, so CreatedOn and UpdatedOn can differ
                // by a few ticks.
                probenplanPosition.CreatedOn = DateTime.Now;
                probenplanPosition.UpdatedOn = DateTime.Now;

                iBatisMappingService.Mapper.Insert(InsertProbenPlanPosition, probenplanPosition);
            }
            else
            {
                probenplanPosition.UpdatedOn = DateTime.Now;

                iBatisMappingService.Mapper.Update(UpdateProbenPlanPosition, probenplanPosition);
            }

            // Update associated Betriebsarten
            domainTypeHelper.CreateMultipleDomainObjectAssociations(probenplanPosition, new List<DomainType>(probenplanPosition.PreferedBetriebsarten), "PPLAN_POS_CAT_BETRIEBSARTEN", "PROBENPLAN_POSITIONEN_ID", "CAT_BETRIEBSARTEN_ID", true);

            // Update associated Schwerpunkte
            domainTypeHelper.CreateMultipleDomainObjectAssociations(probenplanPosition, new List<DomainType>(probenplanPosition.Schwerpunkte), "PPLAN_POS_CAT_P_SCHWERPUNKTE", "PROBENPLAN_POSITIONEN_ID", "CAT_P_SCHWERPUNKTE_ID", true);

            // Update associated Betriebe
            domainTypeHelper.CreateMultipleDomainObjectAssociations(probenplanPosition, new List<DomainType>(probenplanPosition.Betriebe), "PPLAN_POS_BETRIEBE", "PROBENPLAN_POSITIONEN_ID", "BETRIEBE_ID", true);
        }

        public virtual void DeleteAll(List<ProbenplanPositionBase> excludeList = null)
        {
            // All ids are read into a list before deleting, so the loop does not run against the
            // result being removed.
            var idsQuery = new List<string>(iBatisMappingService.Mapper.QueryForList<string>(GetAllProbenplanPositionIds, null));

            idsQuery.ForEach(delegate(string id)
            {
                // Exclusion matches by Id with an ordinal string compare; with ids A, B, C and an
                // exclude list holding B, only A and C are deleted.
                if (excludeList == null || !excludeList.Any(x => string.Equals(x.Id, id)))
                {
                    // Each id goes through Delete with a bare instance carrying only the Id, so
                    // its join rows are removed as well.
                    Delete(new TTargetType
                    {
                        Id = id
                    });
                }
            });
        }

        public void DeleteAll()
        {
            DeleteAll(null);
        }

        /// <summary>
        /// Positions of the sample plan are replaced as a whole by the synchronisation (DeleteAll); they are not aged out by date.
        /// </summary>
        public void DeleteB4Date(DateTime date, Action<TaetigkeitBase> removeAssociations = null)
        {
        }

        public virtual void Delete(TTargetType probenplanPosition)
        {
            // Delete all associations to the ProbenplanPosition
            domainTypeHelper.DeleteAllAssociationsForDomainObject(probenplanPosition, "PPLAN_POS_CAT_BETRIEBSARTEN", "PROBENPLAN_POSITIONEN_ID");
            domainTypeHelper.DeleteAllAssociationsForDomainObject(probenplanPosition, "PPLAN_POS_CAT_P_SCHWERPUNKTE", "PROBENPLAN_POSITIONEN_ID");
            domainTypeHelper.DeleteAllAssociationsForDomainObject(probenplanPosition, "PPLAN_POS_BETRIEBE", "PROBENPLAN_POSITIONEN_ID");
            domainTypeHelper.DeleteAllAssociationsForDomainObject(probenplanPosition, "PPLAN_POS_PROBENAHMEN", "PROBENPLAN_POSITIONEN_ID");

            iBatisMappingService.Mapper.Delete(DeleteProbenplanPositionQueryId, probenplanPosition);
        }
        #endregion

        #region externalIdCache
        public void EnableExternalIdCache()
        {
            // The table id decides which external ids are loaded, so ProbenPlanTableId must be set
            // before the cache is enabled.
            externalIdCache = domainTypeHelper.GetExternalIds(ProbenPlanTableId);
        }

        /// <summary>
        /// With the cache on and loadIdsOnly, only Id and ExternalId are set, and a miss gives null.
        /// </summary>
        public TTargetType FindByExternalId(string id, bool loadIdsOnly = false)
        {
            if (id == null)
            {
                return null;
            }

            // Without loadIdsOnly the cache is ignored and a full database load runs even when the
            // cache is on.
            if (externalIdCache != null && loadIdsOnly)
            {
                ExternalAssociatedDomainType result;
                // TryGetValue leaves result null on a miss, which becomes a null return.
                externalIdCache.TryGetValue(id, out result);
                return result == null ? null : new TTargetType { Id = result.Id, ExternalId = result.ExternalId };
            }

            var parameters = new Dictionary<string, object>
            {
                { "externalId", id }
            };

            // With loadIdsOnly but no cache, member loading is switched off through options built
            // with false; otherwise the default options apply.
            return InternalLoad(parameters, loadIdsOnly ? new MemberLoadOptions<TTargetType>(false) : null).FirstOrDefault();
        }

        public void DisableExternalIdCache()
        {
            externalIdCache = null;
        }
        #endregion
    }
}
