/*
 * Loads, saves and deletes feed sample plan positions through iBatis statements, and fills in
 * their related catalog lists and ordered order positions after each load. The constructor fixes
 * the table name and statement ids that the inherited operations run. Delete first clears the
 * association rows and then lets the inherited delete remove the position. InternalLoad takes the
 * inherited result and, for each position, assigns Schwerpunkte, FuttermittelArten and the order
 * positions, and computes each position's open target count. That count subtracts existing usage,
 * counted either per Untersuchung or, for Untersuchungen of profiles that do not require all
 * entries, per profile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.EntityFramework;
using MobileClientXT.Persistence.Search;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Persistence.Repositories.Ibatis.Probenplan
{
    /// <summary>
    /// Exported under the interface, so composition hands out this class wherever
    /// IFmProbenplanPositionRepository is imported.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof (IFmProbenplanPositionRepository))]
    public class FmProbenplanPositionRepositoryIBatis : ProbenplanBaseRepositoryIBatis<FmProbenplanPosition>,
        IFmProbenplanPositionRepository
    {
        /// <summary>
        /// Used only to warn when an Untersuchungsauftrag is assigned to more than one group
        /// profile.
        /// </summary>
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger(); 
       
        /// <summary>
        /// Kept so InternalLoad can run the count statements on the mapper directly.
        /// </summary>
        private readonly DBMappingServiceIBatis iBatisMappingService;

        private readonly IGuidService guidService;

        private readonly DomainTypeHelper domainTypeHelper;
        private readonly ICatalogEntryRepository catalogEntryRepository;
        private readonly IBetriebRepository betriebRepository;

        /// <summary>
        /// Supplies a fresh data context for each UnitOfWork that loads order positions.
        /// </summary>
        private readonly IORMappingService orMappingService;

        private readonly ISearchItemEvaluator searchItemEvaluator;

        [System.ComponentModel.Composition.ImportingConstructor]
        public FmProbenplanPositionRepositoryIBatis(DBMappingServiceIBatis iBatisMappingService,
            DomainTypeHelper domainTypeHelper, ICatalogEntryRepository catalogEntryRepository,
            IBetriebRepository betriebRepository, IORMappingService orMappingService,
            IGuidService guidService, ISearchItemEvaluator searchItemEvaluator, 
            IDataBaseProfileManager dataBaseProfileManager)
            :base(iBatisMappingService, domainTypeHelper, catalogEntryRepository, betriebRepository, guidService, searchItemEvaluator, dataBaseProfileManager)
        {
            this.iBatisMappingService = iBatisMappingService;
            this.domainTypeHelper = domainTypeHelper;
            this.catalogEntryRepository = catalogEntryRepository;
            this.betriebRepository = betriebRepository;
            this.guidService = guidService;
            this.orMappingService = orMappingService;
            this.searchItemEvaluator = searchItemEvaluator;
            // Sets the table name and statement ids for this position type on inherited
            // properties, so the shared load, insert, update and delete logic works on the feed
            // plan tables.
            ProbenPlanTableId = "FM_PROBENPLAN_POSITIONEN";
            GetAllProbenplanPositions = "getAllFmProbenplanPositions";
            GetAllProbenplanPositionIds = "getAllFmProbenplanPositionIds";
            DeleteProbenplanPositionQueryId = "deleteFmProbenplanPosition";
            InsertProbenPlanPosition = "insertFmProbenplanPosition";
            UpdateProbenPlanPosition = "updateFmProbenplanPosition";
        }

        public override void Delete(FmProbenplanPosition probenplanPosition)
        {
            // The association rows are removed before the position itself, so no catalog link or
            // order position row still refers to the deleted id.
            domainTypeHelper.DeleteAllAssociationsForDomainObject(probenplanPosition, "PPLAN_POS_CAT_FM_ARTEN",
                "PROBENPLAN_POSITIONEN_ID");
            domainTypeHelper.DeleteAllAssociationsForDomainObject(probenplanPosition, "UNTERSUCHUNGSAUFTRAGSPOSITIONEN",
                "PROBENPLAN_POSITION_ID");

            base.Delete(probenplanPosition);
        }

        protected override IList<FmProbenplanPosition> InternalLoad(Dictionary<string, object> parameters,MemberLoadOptions<FmProbenplanPosition> memberLoadOptions = null)
        {
            var result = base.InternalLoad(parameters,memberLoadOptions);

            // Null options become an instance built with true, so the member checks below always
            // have a concrete object.
            if (memberLoadOptions == null) memberLoadOptions = new MemberLoadOptions<FmProbenplanPosition>(true);

            // Maps an Untersuchungsauftrag id to its catalog entry and the name of the profile it
            // belongs to, for profiles whose AllEntriesRequired is false. Ids missing from this
            // map are counted individually further down.
            Dictionary<string, Tuple<UntersuchungsAuftragCatalogEntry, string>> untersuchungsAufTuplesForGruppenMethoden = new Dictionary<string, Tuple<UntersuchungsAuftragCatalogEntry, string>>();

            // The map is filled only when order positions will be loaded, because only the open
            // count calculation reads it.
            if (CanLoadMember<FmProbenplanPosition, List<FmUntersuchungsAuftragsPosition>>(
                p => p.UntersuchungsAuftragsPositionen,memberLoadOptions))
            {
                var uAufProfiles = catalogEntryRepository.ListAllUntersuchungsAuftragsProfile();
                ListUtils.ForEach(uAufProfiles, prof =>
                {
                    if (!prof.AllEntriesRequired)
                    {
                        var uAufs = catalogEntryRepository.FindAllUntersuchungsAuftraegeByProfil(prof.Name);
                        ListUtils.ForEach(uAufs,uauf =>
                        {
                            // The first profile that lists an id wins. For example, if id X
                            // appears in profiles A and then B, X stays mapped to A and B is only
                            // logged.
                            if (!untersuchungsAufTuplesForGruppenMethoden.ContainsKey(uauf.Id))
                            {
                                untersuchungsAufTuplesForGruppenMethoden.Add(uauf.Id,new Tuple<UntersuchungsAuftragCatalogEntry, string>(uauf,prof.Name));
                            }
                            else
                            {
                                logger.Warn(
                                    "ACHTUNG! - Der Untersuchnungsauftragstyp [{0}] ist bereits der Gruppenmethode [{1}] zugeordet. Keine Zuordnung zur weiteren Gruppenmethode [{2}] möglich !",
                                    untersuchungsAufTuplesForGruppenMethoden[uauf.Id].Item1.Name,
                                    untersuchungsAufTuplesForGruppenMethoden[uauf.Id].Item2, prof.Name);
                            }
                        });
                    }

                });


            }

            for (var i = 0; i < result.Count; i++)
            {
                var ppp = result[i];
                // The member is filled from the association table by resolving each linked id
                // through the catalog repository.
                this.LoadAndAssignMember(ppp, p => p.Schwerpunkte, memberLoadOptions,
                    () =>
                        new List<PSchwerpunkteCatalogEntry>(
                            domainTypeHelper.FindAllAssociationsForBaseDomainObject<PSchwerpunkteCatalogEntry>(
                                ppp, "PPLAN_POS_CAT_P_SCHWERPUNKTE", "PROBENPLAN_POSITIONEN_ID",
                                "CAT_P_SCHWERPUNKTE_ID", (string id) => { return catalogEntryRepository.FindById<PSchwerpunkteCatalogEntry>(id); })));
                this.LoadAndAssignMember(ppp, p => p.FuttermittelArten, memberLoadOptions,
                    () =>
                        new List<FuttermittelartCatalogEntry>(
                            domainTypeHelper.FindAllAssociationsForBaseDomainObject<FuttermittelartCatalogEntry>(
                                ppp, "PPLAN_POS_CAT_FM_ARTEN", "PROBENPLAN_POSITIONEN_ID", "CAT_FUTTERMITTELARTEN_ID",
                                (string id) => { return catalogEntryRepository.FindById<FuttermittelartCatalogEntry>(id); })));

                if (CanLoadMember<FmProbenplanPosition, List<FmUntersuchungsAuftragsPosition>>(
                p => p.UntersuchungsAuftragsPositionen, memberLoadOptions))
                {
                    // The unit is disposed right after the query. Including Untersuchung makes
                    // uap.Untersuchung.Id usable below, and the result is sorted by Pos.
                    using (UnitOfWork unit = new UnitOfWork(orMappingService.GetNewDataContext()))
                    {
                        ppp.UntersuchungsAuftragsPositionen =
                        unit.Repository<FmUntersuchungsAuftragsPosition>().Query().Filter(
                            f => f.FmProbenPlanPosition.Id == ppp.Id).
                                Include(f => f.Untersuchung).
                                OrderBy(q => q.OrderBy(uap => uap.Pos)).Get().ToList();
                    }
                    
                    if (ppp.UntersuchungsAuftragsPositionen != null)
                    {
                        // Array(0) - Untersuchnung.Id, Array(1) - Anzahl
                        // Beachte: Die Gruppenmethodenausschluss ist hier noch nicht beräcksichtigt und muß explizit im folgenden Schritt ermittelt werden
                        var counts =
                            iBatisMappingService.Mapper.QueryForList<Hashtable>("countUsedUntersuchnungAufPerProbenplan",
                                ppp);

                        // Add throws if the statement returns the same UA_ID twice, and the cast
                        // throws if COUNT is not a boxed int.
                        var usageDictionary = new Dictionary<string, int>();
                        ListUtils.ForEach(counts, ht =>
                        {
                            usageDictionary.Add(ht["UA_ID"] as string, (int) ht["COUNT"]);
                        });

                        // Array(0) - UAPROF_NAME , Array(1) - Anzahl
                        var untersuchungAufGruppenMethodencount = iBatisMappingService.Mapper.QueryForList<Hashtable>(
                            "countUsedUntersuchnungAufPerGruppenMethode",
                            ppp);

                        // Keyed by profile name, and used for Untersuchungen found in the group
                        // map.
                        var gruppenMethodenCounts = new Dictionary<string, int>();
                        ListUtils.ForEach(untersuchungAufGruppenMethodencount, ht =>
                        {
                            gruppenMethodenCounts.Add(ht["UAPROF_NAME"] as string, (int) ht["COUNT"]);
                        });

                        foreach (var uap in ppp.UntersuchungsAuftragsPositionen)
                        {
                            // Positions without Soll keep their SollOpen value unchanged.
                            if (uap.Soll != null)
                            {
                                uap.SollOpen = uap.Soll;

                                var usageC = 0;
                                Tuple<UntersuchungsAuftragCatalogEntry, string> uauTuple = null;
                                // For an Untersuchung mapped to profile P, the usage is the count
                                // for P, or 0 if P has no row. Otherwise the usage is its own
                                // count from usageDictionary, and TryGetValue leaves 0 when there
                                // is no row.
                                untersuchungsAufTuplesForGruppenMethoden.TryGetValue(uap.Untersuchung.Id,out uauTuple);
                                if (uauTuple != null)
                                {
                                    int gruppenMethodenCount = 0;
                                    gruppenMethodenCounts.TryGetValue(uauTuple.Item2,out gruppenMethodenCount);
                                    usageC = gruppenMethodenCount;
                                }
                                else
                                {
                                    usageDictionary.TryGetValue(uap.Untersuchung.Id, out usageC);
                                }
                                
                                // The result is clamped at zero. For example, Soll 5 with usage 2
                                // gives 3, and Soll 5 with usage 7 gives 0.
                                uap.SollOpen = Math.Max(uap.SollOpen.Value - usageC, 0);
                            }
                        }
                    }
                }
            }

            // The list from the inherited load is returned with its members assigned in place.
            return result;
        }
    }
}
