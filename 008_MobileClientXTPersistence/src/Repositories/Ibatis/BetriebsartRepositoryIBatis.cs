using IBatisNet.DataMapper;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace MobileClientXT.Persistence.Repositories.Ibatis
{
    /// <summary>
    /// iBatis.NET based implementation for <see cref="IBetriebsartRepository"/>
    /// </summary>
    [Export(typeof(IBetriebsartRepository))]
    public class BetriebsartRepositoryIBatis : IBetriebsartRepository, IExternalAssoicatedDomainTypeRepository<Betriebsart>
    {
        /// <summary>
        /// Mapping service for iBatis
        /// </summary>
        private readonly DBMappingServiceIBatis iBatisMappingService;

        /// <summary>
        /// GUID Service instance 
        /// </summary>
        private readonly IGuidService guidService;

        /// <summary>
        /// DomainTypeHelper instance
        /// </summary>
        private readonly DomainTypeHelper domainTypeHelper;

        /// <summary>
        /// Local cache for all external IDs for fast lookup.
        /// </summary>
        private IDictionary<string, ExternalAssociatedDomainType> externalIdCache;


        /// <summary>
        /// MEF creates the repository through this constructor and supplies all three services, so
        /// the type can be composed without a parameterless constructor.
        /// </summary>
        [ImportingConstructor]
        public BetriebsartRepositoryIBatis(DBMappingServiceIBatis iBatisMappingService,IGuidService guidService,DomainTypeHelper domainTypeHelper)
        {
            this.iBatisMappingService = iBatisMappingService;
            this.guidService = guidService;
            this.domainTypeHelper = domainTypeHelper;
        }

        /// <summary>
        /// Returns a list of all available betriebsart.
        /// </summary>
        /// <returns><see cref="IList<Betriebsart>"/> instance of all available betriebsart. An empty list is returned is there are no entries else null in case of an error.</returns>
        public IList<Betriebsart> ListAll()
        {
            // The same "getAllBetriebsarten" statement serves every lookup; passing null as the
            // parameter object returns every entry without a filter.
            return iBatisMappingService.Mapper.QueryForList<Betriebsart>("getAllBetriebsarten", null) as IList<Betriebsart>;
        }

        /// <summary>
        /// Returns a list of all available betriebsart per <see cref="Betrieb" />.
        /// </summary>
        /// <param name="betrieb">Betrieb</param>
        /// <returns><see cref="IList<Betriebsart>"/> instance of all available betriebsart. An empty list is returned is there are no entries else null in case of an error.</returns>
        public IList<Betriebsart> ListByBetrieb(Betrieb betrieb)
        {
            // A missing Betrieb or Betrieb ID returns null rather than an empty list, so callers
            // such as DeleteByBetrieb must handle null.
            if (betrieb != null && betrieb.Id != null)
            {
                IDictionary<string, Object> param = new Dictionary<string, object>();
                param.Add("betriebId", betrieb.Id);

                return iBatisMappingService.Mapper.QueryForList<Betriebsart>("getAllBetriebsarten", param) as IList<Betriebsart>;
            }

            // DeleteByBetrieb iterates this result directly and would throw on this null.
            return null;

        }

        /// <summary>
        /// Stores a new or edited object.
        /// </summary>
        /// <param name="betriebsart">betriebsart to persist.</param>
        /// <returns>true if the passed object was successfully persisted else false.</returns>
        public bool Store(Betriebsart betriebsart)
        {
            // An empty or null Id marks the entry as new; a fresh GUID is assigned here, so
            // callers must not set an Id before the first store.
            if (string.IsNullOrEmpty(betriebsart.Id))
            {
                //persist the new betriebsart object.
                betriebsart.CreatedOn = System.DateTime.Now;
                // Both timestamps get the same value on insert so a new entry shows no later
                // change.
                betriebsart.UpdatedOn = betriebsart.CreatedOn;
                // The Id is set before the insert so the statement writes it and the caller's
                // object carries it afterwards.
                betriebsart.Id = guidService.GenerateNormalizedGuid();

                iBatisMappingService.Mapper.Insert("insertBetriebsart", betriebsart);
            }
            else
            {
                //update the betriebsart object.
                betriebsart.UpdatedOn = System.DateTime.Now;

                iBatisMappingService.Mapper.Update("updateBetriebsart", betriebsart);
            }


            // The result is always true; a failing insert or update surfaces as an exception from
            // the mapper, not as false.
            return true;

        }


        /// <summary>
        /// Returns the related object by its id.
        /// </summary>
        /// <param name="id">The GUID of the object.</param>
        public Betriebsart FindById(string id)
        {
            if (id != null)
            {
                IDictionary<string, Object> param = new Dictionary<string, object>();
                param.Add("id", id);

                // QueryForObject expects at most one row for the given Id.
                return iBatisMappingService.Mapper.QueryForObject<Betriebsart>("getAllBetriebsarten", param);
            }

            return null;
        }

        /// <summary>
        /// Returns a betriebsart by the external identifier.
        /// </summary>
        /// <param name="id">ID from binnenschifferdatenbank (importer funktion)</param>
        /// <returns>instance of the betriebsart if found by the passed ID else null if not found.</returns>
        public Betriebsart FindByExternalId(string id, bool loadIdsOnly = false)
        {
            if (id != null)
            {
                // The cache is consulted only when it is enabled and the caller asked for IDs
                // only; otherwise the database is queried.
                if (this.externalIdCache != null && loadIdsOnly == true)
                {
                    ExternalAssociatedDomainType idCache = null;
                    this.externalIdCache.TryGetValue(id, out idCache);
                    // A cache miss falls through and returns null without querying the database,
                    // so while the cache is enabled, entries missing from it are treated as
                    // absent.
                    if (idCache != null)
                    {
                        // The returned object carries only Id and ExternalId; all other fields
                        // stay at their defaults.
                        Betriebsart foundBetriebsart = new Betriebsart();
                        foundBetriebsart.Id = idCache.Id;
                        foundBetriebsart.ExternalId = idCache.ExternalId;
                        return foundBetriebsart;
                    }
                }
                else
                {
                    IDictionary<string, Object> param = new Dictionary<string, object>();
                    param.Add("externalId", id);

                    return iBatisMappingService.Mapper.QueryForObject<Betriebsart>("getAllBetriebsarten", param);
                }
            }

            return null;
        }

      

        /// <summary>
        /// Deletes a <seealso cref="Betriebsart" /> instance from the data source.
        /// </summary>
        public void Delete(Betriebsart betriebsart)
        {
            iBatisMappingService.Mapper.Delete("deleteBetriebsart", betriebsart);
        }

        /// <summary>
        /// Deletes all <see cref="Betriebsart"/> entries per <see cref="Betrieb"/>
        /// </summary>
        /// <param name="excludeList">Optional list which will be excluded when removing the Betriebsart's by the passed betrieb.</param>
        public void DeleteByBetrieb(Betrieb betrieb, IList<Betriebsart> excludeList = null)
        {
            foreach (var ba in this.ListByBetrieb(betrieb))
            {
                // Entries are matched by Id only, so excluded entries need not be the same
                // instances as those loaded here.
                if (excludeList != null && excludeList.FirstOrDefault(v => String.Equals(v.Id, ba.Id)) != null)
                {
                    continue;
                }

                this.Delete(ba);
            }

        }

        /// <summary>
        /// Enable the cache holding the custom external Ids.
        /// </summary>
        public void EnableExternalIdCache()
        {
            // The cache is a snapshot taken at this call; entries stored afterwards are not in it
            // until it is enabled again.
            this.externalIdCache = this.domainTypeHelper.GetExternalIds("BETRIEBSARTEN");
        }

        /// <summary>
        /// Disable the cache of custom external ids.
        /// </summary>
        public void DisableExternalIdCache()
        {
            // With the cache cleared, FindByExternalId always queries the database.
            this.externalIdCache = null;
        }
    }
}
