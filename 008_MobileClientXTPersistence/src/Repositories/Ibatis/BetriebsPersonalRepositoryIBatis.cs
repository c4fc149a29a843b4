/*
 * Reads and writes BetriebsPersonal rows through iBatis mapped statements. It also fills two
 * catalog lists, PersonalFunktionen and SachkundeNachweise, from link tables through
 * DomainTypeHelper, and the catalog entry repository loads each linked id one at a time.
 * ListByBetrieb and FindById both run the "getAllBetriebsPersonal" statement, each with its own
 * parameters, and then attach the lists. Store writes the row first and then rewrites the link
 * tables, since links need the row's Id. DeleteByBetrieb is built from ListByBetrieb and Delete,
 * and the externalIdCache field is filled or cleared by the two cache methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Persistence.Repositories.Ibatis
{
    [Export(typeof(IBetriebsPersonalRepository))]
    public class BetriebsPersonalRepositoryIBatis : IBetriebsPersonalRepository, IExternalAssoicatedDomainTypeRepository<BetriebsPersonal> {
        private readonly DBMappingServiceIBatis iBatisMappingService;
        private readonly IGuidService guidService;
        private readonly ICatalogEntryRepository catalogEntryRepository;
        private readonly DomainTypeHelper domainTypeHelper;

        [ImportingConstructor]
        public BetriebsPersonalRepositoryIBatis(DBMappingServiceIBatis iBatisMappingService, IGuidService guidService, ICatalogEntryRepository catalogEntryRepository, DomainTypeHelper domainTypeHelper) {
            this.iBatisMappingService = iBatisMappingService;
            this.guidService = guidService;
            this.catalogEntryRepository = catalogEntryRepository;
            this.domainTypeHelper = domainTypeHelper;
        }

        /// <summary>
        /// A null betrieb returns null, not an empty list. listDeleted controls the "deleted"
        /// parameter: null leaves it out, true sends 1 and false sends 0, so the default call sends
        /// deleted=0.
        /// </summary>
        public IList<BetriebsPersonal> ListByBetrieb(Betrieb betrieb, bool? listDeleted = false, bool minimalSelect = false) {
            if (betrieb != null) {
                IDictionary<string, object> queryParams = new Dictionary<string, object>();
                queryParams.Add("betriebId", betrieb.Id);
                if (listDeleted != null) {
                    queryParams.Add("deleted", listDeleted != null && listDeleted == true ? 1 : 0);
                }
                IList<BetriebsPersonal> pList = iBatisMappingService.Mapper.QueryForList<BetriebsPersonal>("getAllBetriebsPersonal", queryParams);

                // With minimalSelect the loop walks a fresh empty list, so no link-table queries
                // run and each entry keeps whatever lists the mapper gave it.
                foreach (BetriebsPersonal bp in minimalSelect ? new List<BetriebsPersonal>() : pList) {
                    // Each linked id is loaded on its own by the catalog repository.
                    // FindAllAssociationsForBaseDomainObject drops ids whose loader returns null,
                    // so a link to a missing catalog entry silently disappears from the list.
                    bp.PersonalFunktionen = new List<PersonalFunktionCatalogEntry>(domainTypeHelper.FindAllAssociationsForBaseDomainObject<PersonalFunktionCatalogEntry>(bp, PERSONAL_FUNKTION_TABLE_NAME, "BETRIEBSPERSONAL_ID", "CAT_PERSONALFUNKTION_ID",
                                                                  (id) => 
                                                                  {
                                                                      return this.catalogEntryRepository.FindById<PersonalFunktionCatalogEntry>(id);
                                                                  }));

                    bp.SachkundeNachweise = new List<SachkundeNachweisCatalogEntry>(domainTypeHelper.FindAllAssociationsForBaseDomainObject<SachkundeNachweisCatalogEntry>(bp, PERSONAL_SACHKUNDE_TABLE_NAME, "BETRIEBSPERSONAL_ID", "CAT_SACHKUNDENACHWEIS_ID",
                                                                    (id) => 
                                                                    {
                                                                        return this.catalogEntryRepository.FindById<SachkundeNachweisCatalogEntry>(id);
                                                                    }));
                }

                return pList;
            }

            return null;
        }

        /// <summary>
        /// destroy defaults to true and removes the row. With false the row stays: it gets a fresh
        /// UpdatedOn and the "removeBetriebsPersonal" update runs instead.
        /// </summary>
        public void Delete(BetriebsPersonal bp, bool destroy=true) {
            if (bp == null) return;
            if (destroy) {
                iBatisMappingService.Mapper.Delete("deleteBetriebsPersonal", bp);
            } else {
                bp.UpdatedOn = DateTime.Now;
                iBatisMappingService.Mapper.Update("removeBetriebsPersonal", bp);
            }
        }

        /// <summary>
        /// Passing null for listDeleted leaves out the deleted filter, so rows are listed whatever
        /// their deleted flag. Every listed row is then destroyed (Delete's default) unless
        /// excludeList holds an entry with an equal Id.
        /// </summary>
        public void DeleteByBetrieb(Betrieb betrieb, IList<BetriebsPersonal> excludeList = null) {
            var pList = ListByBetrieb(betrieb, null);
            foreach (BetriebsPersonal p in pList) {
                if (excludeList != null && excludeList.FirstOrDefault(v => string.Equals(v.Id, p.Id))!=null) {
                    continue;
                }
                Delete(p);
            }
        }

        /// <summary>
        /// An Id that is null or empty means a new row: both timestamps are set, a normalized guid
        /// becomes the Id and the row is inserted. Any other Id only updates UpdatedOn and the row.
        /// </summary>
        public void Store(BetriebsPersonal bp) {
            if (string.IsNullOrEmpty (bp.Id)) {
				bp.CreatedOn = DateTime.Now;
				bp.UpdatedOn = DateTime.Now;
				bp.Id = guidService.GenerateNormalizedGuid ();
				iBatisMappingService.Mapper.Insert ("insertBetriebsPersonal", bp);
			} else {
				bp.UpdatedOn = DateTime.Now;
				iBatisMappingService.Mapper.Update ("updateBetriebsPersonal", bp);
			}

			// Both link tables are rewritten only when PersonalFunktionen is non-null. Old links
			// are deleted first because the last argument is true. If SachkundeNachweise is null
			// while PersonalFunktionen is set, only the role links are rewritten and the expertise
			// links stay as they are.
			if (bp.PersonalFunktionen != null) {
				domainTypeHelper.CreateMultipleDomainObjectAssociations (bp, new List<DomainType> (bp.PersonalFunktionen),
				                                                         PERSONAL_FUNKTION_TABLE_NAME, "BETRIEBSPERSONAL_ID", "CAT_PERSONALFUNKTION_ID", true);
				if (bp.SachkundeNachweise != null) {
					domainTypeHelper.CreateMultipleDomainObjectAssociations (bp, new List<DomainType> (bp.SachkundeNachweise),
					                                                         PERSONAL_SACHKUNDE_TABLE_NAME, "BETRIEBSPERSONAL_ID", "CAT_SACHKUNDENACHWEIS_ID", true);
				}
			}

		}

       private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger ();

        /// <summary>
        /// Link-table names shared by the load and store paths; the column names are passed as
        /// literals at each call.
        /// </summary>
        private static string  PERSONAL_FUNKTION_TABLE_NAME ="BETRIEBSPERSONAL_CAT_PERS_FKT";
        private static string  PERSONAL_SACHKUNDE_TABLE_NAME ="BETRIEBSPERSONAL_CAT_SACHKUNDE";

		#region IExternalAssoicatedDomainTypeRepository implementation

	    /// <summary>
	    /// Keyed by ExternalId as GetExternalIds builds it. It is null after
	    /// DisableExternalIdCache, and also when loading fails.
	    /// </summary>
	    private IDictionary<String, ExternalAssociatedDomainType> externalIdCache;

        public void EnableExternalIdCache() 
		{
			// GetExternalIds swallows query errors and returns null, so the cache can still be
			// null after enabling it.
			this.externalIdCache = this.domainTypeHelper.GetExternalIds ("BETRIEBSPERSONAL");
		}

		public void DisableExternalIdCache() 
		{
			this.externalIdCache = null;
		}

		/// <summary>
		/// Always logs and throws. The message says one staff member can belong to several
		/// businesses, so an external id cannot pick out a single row.
		/// </summary>
		public BetriebsPersonal FindByExternalId(string id, bool loadIdsOnly = false) {
            logger.Error("20151112162638 Nicht Eindeutig! Betreiberpersonal kann bei mehreren Betrieben enthalten sein");
            throw new NotImplementedException("Keine eindeutige Zuordnung moeglich.");
        }

        /// <summary>
        /// An empty or null id returns null without a query. The "externalIdNull" parameter is
        /// added only when check4ExternalNull is true. If no row is found, null is returned without
        /// loading any associations.
        /// </summary>
        public BetriebsPersonal FindById(string id, bool check4ExternalNull = false)
		{
			if (!string.IsNullOrEmpty(id)) {
				IDictionary<string, object> queryParams = new Dictionary<string, object>();
				queryParams.Add("id", id);
				if (check4ExternalNull) {
					queryParams.Add("externalIdNull","null");
				}
				BetriebsPersonal bp = iBatisMappingService.Mapper.QueryForObject<BetriebsPersonal> ("getAllBetriebsPersonal", queryParams);
				if (bp != null) {
					bp.PersonalFunktionen = new List<PersonalFunktionCatalogEntry>(
						domainTypeHelper.FindAllAssociationsForBaseDomainObject<PersonalFunktionCatalogEntry>(bp, PERSONAL_FUNKTION_TABLE_NAME, "BETRIEBSPERSONAL_ID", "CAT_PERSONALFUNKTION_ID",
							(i) => {
								return this.catalogEntryRepository.FindById<PersonalFunktionCatalogEntry>(i);
							}));

					bp.SachkundeNachweise = new List<SachkundeNachweisCatalogEntry>(
						domainTypeHelper.FindAllAssociationsForBaseDomainObject<SachkundeNachweisCatalogEntry>(bp, PERSONAL_SACHKUNDE_TABLE_NAME, "BETRIEBSPERSONAL_ID", "CAT_SACHKUNDENACHWEIS_ID",
							(i) => {
								return this.catalogEntryRepository.FindById<SachkundeNachweisCatalogEntry>(i);
							}));
				}
				return bp;
			}

			return null;
		}

		#endregion

        /// <summary>
        /// A null object, or one without an Id, gives 0 without touching the database. Otherwise
        /// the count comes from the mapped statement, keyed by bpId.
        /// </summary>
        public int GetUsageCount(BetriebsPersonal bp) {
            if (bp == null || string.IsNullOrEmpty(bp.Id)) return 0;

            IDictionary<string, object> queryParams = new Dictionary<string, object>();
            queryParams.Add("bpId", bp.Id);

            return iBatisMappingService.Mapper.QueryForObject<int>("getBetriebsPersonalUsageCountInKontrollen", queryParams);
        }
    }
    
}
