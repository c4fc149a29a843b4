/*
 * Reads and writes Betreiber rows through named iBatis statements, with an optional in-memory map
 * from external ID to stored ID. EnableExternalIdCache loads that map through DomainTypeHelper,
 * and Store keeps it current on insert. FindByExternalId consults it only when asked for IDs
 * alone. Any failure while adding to the map switches it off, so later lookups fall back to the
 * database.
 */
using MobileClientXT.Domain;
using IBatisNet.DataMapper;
using MobileClientXT.Persistence.Services;
using System;
using System.Collections.Generic;
using System.Collections;
using NLog;
using System.ComponentModel.Composition;

namespace MobileClientXT.Persistence.Repositories.Ibatis
{
    [Export(typeof(IBetreiberRepository))]
    public class BetreiberRepositoryIBatis : IBetreiberRepository, IExternalAssoicatedDomainTypeRepository<Betreiber>
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private readonly DBMappingServiceIBatis iBatisMappingService;

        private readonly IGuidService guidService;

        private readonly DomainTypeHelper domainTypeHelper;

        /// <summary>
        /// Null means the cache is off. When loaded, it is keyed by external ID and holds entries
        /// carrying the stored Id.
        /// </summary>
        private IDictionary<string, ExternalAssociatedDomainType> externalIdCache = null;

        [ImportingConstructor]
        public BetreiberRepositoryIBatis(
            DBMappingServiceIBatis iBatisMappingService,
            IGuidService guidService,
            DomainTypeHelper domainTypeHelper
        ) {
            this.iBatisMappingService = iBatisMappingService;
            this.guidService = guidService;
            this.domainTypeHelper = domainTypeHelper;

            externalIdCache = null;
        }

        public Betreiber FindByExternalId(String id, bool loadIdsOnly = false)
        {
            if (id == null)
                return null;

            // The cache is used only when it is loaded and the caller wants IDs alone. Every other
            // combination, including loadIdsOnly with the cache off, queries the database.
            if(this.externalIdCache != null && loadIdsOnly)
            {
                ExternalAssociatedDomainType result = null;
                this.externalIdCache.TryGetValue(id, out result);
                if (result != null)
                {
                    // Only Id and ExternalId are filled. On a cache miss the method returns null
                    // below without asking the database.
                    return new Betreiber()
                    {
                        Id = result.Id,
                        ExternalId = result.ExternalId
                    };
                }
            }
            else
            {
                // FindById and ListAll use the same statement, which is narrowed by whichever
                // parameters are passed: externalId here, id there, none for ListAll.
                IDictionary<String, Object> parameters = new Dictionary<String, Object>();
                parameters.Add("externalId", id);
                return this.iBatisMappingService.Mapper.QueryForObject<Betreiber>("getAllBetreiber", parameters);
            }

            return null;          
        }

        public Betreiber FindById(String id)
        {
            if (id == null)
                return null;

            IDictionary<String, Object> parameters = new Dictionary<String, Object>();
            parameters.Add("id", id);

            return this.iBatisMappingService.Mapper.QueryForObject<Betreiber>("getAllBetreiber", parameters);
        }

        public IList<Betreiber> ListAll()
        {
            return this.iBatisMappingService.Mapper.QueryForList<Betreiber>("getAllBetreiber", null);
        }

        public void Store(Betreiber bt)
        {
            // An empty or null Id marks a new Betreiber. Otherwise the row is updated and only
            // UpdatedOn is refreshed, leaving CreatedOn untouched.
            if(String.IsNullOrEmpty(bt.Id))
            {
                bt.CreatedOn = DateTime.Now;
                bt.UpdatedOn = DateTime.Now;
                bt.Id = guidService.GenerateNormalizedGuid();

                this.iBatisMappingService.Mapper.Insert("insertBetreiber", bt);

                // Inserts made while the cache is on are added under their ExternalId, so later
                // ID-only lookups find them without reloading.
                if (this.externalIdCache != null)
                {
                    try
                    {
                        this.externalIdCache.Add(bt.ExternalId, bt);
                    }
                    catch (Exception ex)
                    {
                        // After a failed add, the map may no longer match the table, so it is
                        // dropped and lookups go back to the database.
                        logger.Error("Turing Off External ID Cache.");
                        logger.Info("20150701142645");
                        logger.Error<Exception>(ex);
                        this.DisableExternalIdCache();
                    }
                }
            }
            else
            {
                bt.UpdatedOn = DateTime.Now;
                this.iBatisMappingService.Mapper.Update("updateBetreiber", bt);
            }
        }

        public void Delete(Betreiber bt)
        {
            this.iBatisMappingService.Mapper.Delete("deleteBetreiber", bt);
        }

        /// <summary>
        /// Calling this again reloads the map from the BETREIBER data, replacing any entries added
        /// since.
        /// </summary>
        public void EnableExternalIdCache()
        {
            this.externalIdCache = this.domainTypeHelper.GetExternalIds("BETREIBER");
        }
        public void DisableExternalIdCache()
        {
            this.externalIdCache = null;
        }
    }
}
