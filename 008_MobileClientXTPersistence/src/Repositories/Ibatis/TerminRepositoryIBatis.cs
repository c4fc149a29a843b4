/*
 * Reads and writes Termin records through named iBatis statements on the injected mapping service,
 * passing each one a parameter dictionary. Listing all records, lookup by external id and
 * filtering by Betrieb or Taetigkeit all run the same "getTermine" statement, and only the
 * parameter keys differ. Store picks insert or update by whether the Id is empty. An optional
 * external-id cache is filled by EnableExternalIdCache and cleared by DisableExternalIdCache.
 * FindByExternalId uses it, without a query, only while it is enabled and the caller asks for ids
 * only.
 */
using MobileClientXT.Domain;
using MobileClientXT.Persistence.IBatis.TypeHandlers;
using MobileClientXT.Persistence.Services;
using NLog;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace MobileClientXT.Persistence.Repositories.Ibatis
{
    /// <summary>
    /// IBatis repository class for <i>Termin</i>.
    /// </summary>
    [Export(typeof(ITerminRepository))]
    public class TerminRepositoryIBatis : ITerminRepository, IExternalAssoicatedDomainTypeRepository<Termin>
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private readonly DBMappingServiceIBatis iBatisMappingService;
        private readonly IAccountRepository accountRepository;
        private readonly IGuidService guidService;
        private readonly DomainTypeHelper domainTypeHelper;

        /// <summary>
        /// Null means the cache is disabled; otherwise maps an external id to an entry holding the
        /// internal Id and ExternalId.
        /// </summary>
        private IDictionary<string, ExternalAssociatedDomainType> externalIdCache;

        [ImportingConstructor]
        public TerminRepositoryIBatis(DBMappingServiceIBatis iBatisMappingService, IGuidService guidService, IAccountRepository accountRepository, DomainTypeHelper domainTypeHelper)
        {
            this.iBatisMappingService = iBatisMappingService;
            this.guidService = guidService;
            this.accountRepository = accountRepository;
            this.domainTypeHelper = domainTypeHelper;
        }

        /// <see cref="ITerminRepository.ListAll()"/>
        public IList<Termin> ListAll()
        {
            return iBatisMappingService.Mapper.QueryForList<Termin>("getTermine", null);
        }

        /// <see cref="ITerminRepository.ListByBetrieb(Betrieb)"/>
        public IList<Termin> ListByBetrieb(Betrieb betrieb)
        {
            // A null Betrieb or a Betrieb without an Id gives null rather than an empty list.
            if (betrieb != null && betrieb.Id != null)
            {
                IDictionary<string, object> paramMap = new Dictionary<string, object>();
                paramMap.Add("betriebId", betrieb.Id);
                paramMap.Add("deleted", 0);

                return iBatisMappingService.Mapper.QueryForList<Termin>("getTermine", paramMap);
            }

            return null;
        }

        /// <see cref="ITerminRepository.FindByExternalId(string, bool)"/>
        public Termin FindByExternalId(string id, bool loadIdsOnly = false)
        {
            if (id != null)
            {
                // The cache is read only when it is enabled and loadIdsOnly is true; every other
                // call goes to the database.
                if (externalIdCache != null && loadIdsOnly != false)
                {
                    ExternalAssociatedDomainType idEntry = null;

                    externalIdCache.TryGetValue(id, out idEntry);

                    if (idEntry != null)
                    {
                        // Builds a partial Termin carrying only Id and ExternalId, so all other
                        // fields keep their defaults.
                        Termin termin = new Termin();
                        termin.Id = idEntry.Id;
                        termin.ExternalId = idEntry.ExternalId;
                        return termin;
                    }

                    // A cache miss returns null and does not fall back to a database query.
                    return null;
                }
                else
                {
                    IDictionary<string, object> paramMap = new Dictionary<string, object>();
                    paramMap.Add("externalId", id);

                    // QueryForObject is used here, so the external id is expected to match at most
                    // one row.
                    return iBatisMappingService.Mapper.QueryForObject<Termin>("getTermine", paramMap);
                }
            }

            return null;
        }

        /// <see cref="ITerminRepository.Store(Termin)"/>
        public void Store(Termin termin)
        {
            // A null or empty Id marks a new record. The generated Id is written onto the passed
            // object before the insert, so the caller sees it after the call.
            if (string.IsNullOrEmpty(termin.Id))
            {
                termin.Id = guidService.GenerateNormalizedGuid();
                termin.CreatedOn = System.DateTime.Now;
                termin.UpdatedOn = System.DateTime.Now;

                // The Taetigkeit is converted to a type id by the type handler and sent alongside
                // the Termin, because the statement takes both values.
                iBatisMappingService.Mapper.Insert("insertTermin", new Dictionary<string, object>() {
                { "termin", termin },
                { "taetigkeitType", TaetigkeitTypeHandlerCallback.ConvertToTaetigkeitTypeId(termin.Taetigkeit) }
                });
            }
            else
            {
                // An update refreshes only UpdatedOn; CreatedOn keeps its stored value.
                termin.UpdatedOn = System.DateTime.Now;

                iBatisMappingService.Mapper.Update("updateTermin", new Dictionary<string, object>() {
                { "termin", termin },
                { "taetigkeitType", TaetigkeitTypeHandlerCallback.ConvertToTaetigkeitTypeId(termin.Taetigkeit)
                 }});
            }
        }

        /// <see cref="ITerminRepository.Delete(Termin)"/>
        public void Delete(Termin termin)
        {
            iBatisMappingService.Mapper.Delete("deleteTermin", termin);
        }

        /// <see cref="ITerminRepository.DeleteByBetrieb(Betrieb, IList<Termin>)"/>
        public void DeleteByBetrieb(Betrieb betrieb, IList<Termin> excludeList = null)
        {
            // Excluded items are matched by Id with string.Equals. For example, an excludeList
            // holding Id "a" keeps Termin "a" and deletes the others one by one through Delete.
            foreach (var termin in ListByBetrieb(betrieb))
            {
                if (excludeList != null && excludeList.FirstOrDefault(v => string.Equals(v.Id, termin.Id)) != null)
                {
                    continue;
                }

                Delete(termin);
            }
        }

        /// <see cref="ITerminRepository.ReleaseAssociationWithTaetigkeit(TaetigkeitBase)"/>
        public void ReleaseAssociationWithTaetigkeit(TaetigkeitBase taetigkeit)
        {
            var filter = new Dictionary<string, object>()
            {
                { "taetigkeitId", taetigkeit.Id }
            };

            // Only the Taetigkeit id is sent; the named statement decides which Termin rows are
            // released and how.
            iBatisMappingService.Mapper.Update("releaseTermineFromTaetigkeit", filter);
        }

        /// <see cref="ITerminRepository.ListByTaetigkeit(TaetigkeitBase)"/>
        public IList<Termin> ListByTaetigkeit(TaetigkeitBase taetigkeit)
        {
            if (taetigkeit != null && taetigkeit.Id != null)
            {
                IDictionary<string, object> paramMap = new Dictionary<string, object>();
                paramMap.Add("taetigkeitId", taetigkeit.Id);

                return iBatisMappingService.Mapper.QueryForList<Termin>("getTermine", paramMap);
            }

            return null;
        }

        /// <see cref="IExternalAssoicatedDomainTypeRepository<Termin>"/>
        public void EnableExternalIdCache()
        {
            // Each call replaces the cache with a fresh snapshot for "TERMINE". Later Store calls
            // do not add to it until this method runs again.
            externalIdCache = domainTypeHelper.GetExternalIds("TERMINE");
        }

        /// <see cref="IExternalAssoicatedDomainTypeRepository<Termin>"/>
        public void DisableExternalIdCache()
        {
            externalIdCache = null;
        }
    }
}
