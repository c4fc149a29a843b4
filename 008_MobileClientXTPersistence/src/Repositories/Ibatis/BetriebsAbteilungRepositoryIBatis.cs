/*
 * Manages BetriebsAbteilung rows through iBatis statements named for Kontrollbereiche. It also
 * offers usage queries against Kontrollen and the same optional external-ID cache as the other
 * repositories that implement IExternalAssoicatedDomainTypeRepository. Most lookups and listings
 * share one select statement, filtered by the parameters placed in a dictionary. Deletion is
 * either a hard delete or an update through the remove statement. DeleteByBetrieb builds on
 * ListByBetrieb and Delete to hard-delete every row of a Betrieb except an exclusion list.
 */
using MobileClientXT.Domain;
using IBatisNet.DataMapper;
using MobileClientXT.Persistence.Services;
using System;
using System.Collections.Generic;
using System.Collections;
using NLog;
using System.ComponentModel.Composition;
using System.Linq;

namespace MobileClientXT.Persistence.Repositories.Ibatis
{
    [Export(typeof(IBetriebsAbteilungRepository))]
    public class BetriebsAbteilungRepositoryIBatis : IBetriebsAbteilungRepository, IExternalAssoicatedDomainTypeRepository<BetriebsAbteilung>
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private readonly DBMappingServiceIBatis iBatisMappingService;

        private readonly IGuidService guidService;

        private readonly DomainTypeHelper domainTypeHelper;

        /// <summary>
        /// Null until EnableExternalIdCache runs, since the constructor leaves it unset. Store
        /// never adds to it, so entries inserted while it is enabled appear only after a reload.
        /// </summary>
        private IDictionary<string, ExternalAssociatedDomainType> externalIdCache = null;

        [ImportingConstructor]
        public BetriebsAbteilungRepositoryIBatis(
            DBMappingServiceIBatis iBatisMappingService,
            IGuidService guidService,
            DomainTypeHelper domainTypeHelper
        ) {
            this.iBatisMappingService = iBatisMappingService;
            this.guidService = guidService;
            this.domainTypeHelper = domainTypeHelper;
        }

        public BetriebsAbteilung FindByExternalId(String id, bool loadIdsOnly = false)
        {
            if (id == null)
                return null;

            // With the cache loaded and loadIdsOnly true, a hit returns a stub holding only Id and
            // ExternalId, and a miss returns null without a query. In every other case the
            // database is asked.
            if(this.externalIdCache != null && loadIdsOnly)
            {
                ExternalAssociatedDomainType result = null;
                this.externalIdCache.TryGetValue(id, out result);

                if (result != null)
                {
                    return new BetriebsAbteilung()
                    {
                        Id = result.Id,
                        ExternalId = result.ExternalId
                    };
                }
            }
            else
            {
                IDictionary<String, Object> parameters = new Dictionary<String, Object>();
                parameters.Add("externalId", id);
                return this.iBatisMappingService.Mapper.QueryForObject<BetriebsAbteilung>("getAllBetriebsKontrollBereiche", parameters);
            }

            return null;          
        }

        public IList<BetriebsAbteilung> ListByBetrieb(Betrieb betrieb, bool? listDeleted)
        {
            if (betrieb == null)
                return null;

            IDictionary<String, Object> parameters = new Dictionary<String, Object>();
            parameters.Add("betriebId", betrieb.Id);

            // Null sends no deleted parameter, so the statement gets no deleted filter. true is
            // sent as 1 and false as 0.
            if (listDeleted.HasValue)
            {
                parameters.Add("deleted", listDeleted.Value ? 1 : 0);
            }

            return this.iBatisMappingService.Mapper.QueryForList<BetriebsAbteilung>("getAllBetriebsKontrollBereiche", parameters);
        }

        public BetriebsAbteilung FindById(String id, bool check4ExternalNull = false)
        {
            // Unlike FindByExternalId, an empty string is rejected here as well as null.
            if (String.IsNullOrEmpty(id))
                return null;

            IDictionary<String, Object> parameters = new Dictionary<String, Object>();
            parameters.Add("id", id);

            // This adds the literal string "null" as externalIdNull, leaving it to the statement
            // to restrict the match to rows without an external ID.
            if (check4ExternalNull)
            {
                parameters.Add("externalIdNull", "null");
            }

            return this.iBatisMappingService.Mapper.QueryForObject<BetriebsAbteilung>("getAllBetriebsKontrollBereiche", parameters);
        }

        /// <summary>
        /// Yields null for a missing or unsaved BetriebsAbteilung, or when the query itself returns
        /// null.
        /// </summary>
        public DateTime? FindFirstUsageDateInKontrollen(BetriebsAbteilung ba)
        {
            if (ba == null || String.IsNullOrEmpty(ba.Id))
                return null;

            IDictionary<String, Object> parameters = new Dictionary<String, Object>();
            parameters.Add("baId", ba.Id);

            return this.iBatisMappingService.Mapper.QueryForObject<DateTime?>("getFirstUsageDateInKontrollen", parameters);
        }
        
        /// <summary>
        /// The Id is returned in both branches. After an insert it is the newly generated GUID, for
        /// example for callers linking child rows.
        /// </summary>
        public String Store(BetriebsAbteilung ba)
        {
            if(String.IsNullOrEmpty(ba.Id))
            {
                ba.CreatedOn = DateTime.Now;
                ba.UpdatedOn = DateTime.Now;
                ba.Id = guidService.GenerateNormalizedGuid();
                this.iBatisMappingService.Mapper.Insert("insertBetriebsKontrollBereich", ba);
            }
            else
            {
                ba.UpdatedOn = DateTime.Now;
                this.iBatisMappingService.Mapper.Update("updateBetriebsKontrollBereich", ba);
            }

            return ba.Id;
        }

        public int GetUsageCount(BetriebsAbteilung ba)
        {
            // An unsaved or null BetriebsAbteilung reports zero uses without querying.
            if (ba == null || String.IsNullOrEmpty(ba.Id))
                return 0;

            IDictionary<String, Object> parameters = new Dictionary<String, Object>();
            parameters.Add("baId", ba.Id);

            return this.iBatisMappingService.Mapper.QueryForObject<int>("getUsageBetriebsAbteilungCountInKontrollen", parameters);
        }

        public void Delete(BetriebsAbteilung ba, bool destroy = true)
        {
            // The default removes the row outright. With destroy set to false, UpdatedOn is
            // stamped and the remove update statement runs instead.
            if(destroy)
            {
                this.iBatisMappingService.Mapper.Delete("deleteBetriebsKontrollBereich", ba);
                return;
            }

            ba.UpdatedOn = DateTime.Now;
            this.iBatisMappingService.Mapper.Update("removeBetriebsKontrollBereich", ba);
        }

        public void DeleteByBetrieb(Betrieb betrieb, IList<BetriebsAbteilung> excludeList = null)
        {
            // Passing null lists rows regardless of their deleted flag, so earlier removed rows
            // are hard-deleted too.
            foreach(var ba in this.ListByBetrieb(betrieb, null))
            {
                // Exclusion compares Id strings only, so excluded entries need not be the same
                // instances as those listed.
                if (excludeList != null && excludeList.FirstOrDefault(v => String.Equals(v.Id, ba.Id)) != null)
                    continue;

                this.Delete(ba);                 
            }
        }

        public void EnableExternalIdCache()
        {
            // The map is rebuilt from BETRIEBS_KONTROLLBEREICHE on every call, discarding the
            // previous one.
            this.externalIdCache = this.domainTypeHelper.GetExternalIds("BETRIEBS_KONTROLLBEREICHE");
        }
        public void DisableExternalIdCache()
        {
            this.externalIdCache = null;
        }
    }
}
