/*
 * Loads, stores and deletes FmProbenahme records. A generic base repository does the row-level
 * work, using the table and statement names passed to it. This class adds the related data around
 * those rows: Befund lists, counts and links of UntersuchungsAuftrag rows, the link to a
 * Probenplan position, Schwerpunkte, and Tierart quotas kept through an Entity Framework unit of
 * work. Store calls the base store first and then writes every association keyed on the entity's
 * Id. Delete removes the dependents before it calls the base delete. FindById loads the base row
 * and then fills each catalog reference and collection that its MemberLoadOptions allow, loading
 * everything when no options are given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Dapper;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.EntityFramework;
using MobileClientXT.Persistence.Repositories.EntityFramework;
using MobileClientXT.Persistence.Services;
using NLog;

namespace MobileClientXT.Persistence.Repositories.Ibatis.Probenahme
{
    /// <summary>
    /// Exported under two MEF contracts, so the same class can be imported either as the
    /// non-generic repository or as IFmProbenahmeRepository.
    /// </summary>
    [Export(typeof (INonGenericBasicRepository))]
    [Export(typeof(IFmProbenahmeRepository))]
    public class FmProbenahmeRepositoryIBatis : ProbenahmeBaseRepositoryIBatis<FmProbenahme>, IFmProbenahmeRepository, INonGenericBasicRepository
    {
        #region Fields

        /// <summary>
        /// Used to list and delete the Befund entries tied to a probenahme, always with
        /// TaetigkeitType.ltFmProbenahme.
        /// </summary>
        private readonly IBefundRepository befundRepository;
        /// <summary>
        /// Stores, finds and deletes the Untersuchungsauftraege that are linked through the
        /// PROBENAHMEN_UAUFTRAEGE table.
        /// </summary>
        private readonly IUntersuchungsAuftragRepository untersuchungsAuftragRepository;
        /// <summary>
        /// Resolves the ids read from PPLAN_POS_PROBENAHMEN into FmProbenplanPosition objects in
        /// FindById.
        /// </summary>
        private readonly IFmProbenplanPositionRepository probenplanPositionRepository;
        /// <summary>
        /// Supplies a new data context for each unit of work that reads or writes Tierart quotas.
        /// </summary>
        private readonly IORMappingService orMappingService;
        private readonly IDataBaseProfileManager dataBaseProfileManager;
        /// <summary>
        /// Static logger shared by all instances; ListByState uses it to record failed count
        /// queries.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Constructor

        /// <summary>
        /// MEF resolves every parameter. Most go straight to the base constructor together with the
        /// table name and the five statement names; this class keeps only five of the dependencies
        /// for its own work.
        /// </summary>
        [ImportingConstructor]
        public FmProbenahmeRepositoryIBatis(DBMappingServiceIBatis batisMappingService,
            ICatalogEntryRepository catalogEntryRepository,
            IBetriebRepository betriebRepository,
            IBefundRepository befundRepository,
            IAttachedDocumentRepository attachedDocumentRepository,
            IAccountRepository accountRepository,
            DomainTypeHelper domainTypeHelper,
            IBezugsquellenRepository bezugsquellenRepository,
            IUntersuchungsAuftragRepository untersuchungsAuftragRepository,
            IBetriebsPersonalRepository betriebsPersonalRepository,
            IFmProbenplanPositionRepository fmProbenplanPositionRepository,
            IBetriebsartRepository betriebsartRepository,
            IORMappingService orMappingService,
            IDataBaseProfileManager dataBaseProfileManager,
            ITaetigkeitHistorieRepository taetigkeitHistorieRepository,
            IAttachedFileRepository attachedFileRepository) : base(batisMappingService, dataBaseProfileManager, domainTypeHelper, 
            accountRepository, attachedDocumentRepository, bezugsquellenRepository, betriebsartRepository, betriebRepository,
            betriebsPersonalRepository, catalogEntryRepository, attachedFileRepository, taetigkeitHistorieRepository,
            "FM_PROBENAHMEN",
            "listAllFmProbenahmen",
            "existsFmProbenahme",
            "insertFmProbenahme",
            "updateFmProbenahme",
            "deleteFmProbenahme")
        {
            this.befundRepository = befundRepository;
            this.untersuchungsAuftragRepository = untersuchungsAuftragRepository;
            this.probenplanPositionRepository = fmProbenplanPositionRepository;
            this.orMappingService = orMappingService;
            this.dataBaseProfileManager = dataBaseProfileManager;
        }

        #endregion
        
        #region IFmProbenahmeRepository Members

        /// <summary>
        /// Reads the matching probenahmen and then adds each one's Befund list. A null result is
        /// returned as it is, and null options mean every member is loaded. This runs one Befund
        /// query per probenahme, so 20 results cause 20 extra calls.
        /// </summary>
        public IList<FmProbenahme> ListByBetriebAndStateWithMemberLoadOptions(Betrieb betrieb, MutableState[] states,
            MemberLoadOptions<FmProbenahme> memberLoadOptions = null)
        {
            IList<FmProbenahme> fmProbenahmen = ListByBetriebAndState(betrieb, states);
            if (fmProbenahmen != null)
            {
                if (memberLoadOptions == null)
                {
                    memberLoadOptions = new MemberLoadOptions<FmProbenahme>(true);  //load all nested members and collections
                }
                foreach (FmProbenahme fp in fmProbenahmen)
                {
                    // The factory is a lambda, so the Befund query only runs if
                    // LoadAndAssignMember calls it under the given options. The result is copied
                    // into a new List<Befund>.
                    LoadAndAssignMember(fp, p => p.BefundList, memberLoadOptions, 
                        () => new List<Befund>(this.befundRepository.ListByTaetigkeit(fp, TaetigkeitType.ltFmProbenahme)));
                }
            }
            return fmProbenahmen;
        }

        public IList<FmProbenahme> ListValidByBetriebWithDetails(Betrieb betrieb)
        {
            // Sorts by StartTime with the newest first. The Select is an identity projection, and
            // ToList returns a new list independent of the loaded one.
            return ListByBetriebAndStateWithMemberLoadOptions(betrieb, Transferable.GetValidStatesForBetriebsDetails(), new MemberLoadOptions<FmProbenahme>().AddExclusiveMember(b => b.BefundList))
                .OrderByDescending(p => p.StartTime).Select(p => p).ToList(); //BefundList not needed
        }

        /// <summary>
        /// Adds AnzahlUntersuchungsAuftraege to each result of the base query. It opens a new
        /// connection and runs one COUNT query for each probenahme.
        /// </summary>
        public override IList<FmProbenahme> ListByState(MutableState[] states)
        {
            var fmProbenahmen = base.ListByState(states);
            if (fmProbenahmen != null)
            {
                foreach (var fmProbenahme in fmProbenahmen)
                {
                    // The using block disposes each connection before the next item is handled, so
                    // no connection is held across the whole loop.
                    using (var connection = dataBaseProfileManager.GetConnectionService().GetConnection())
                    {
                        try
                        {
                            // COUNT returns a single row, so FirstOrDefault gives the count
                            // itself. For three link rows for this Id the property becomes 3, and
                            // with no rows it is 0.
                            var result = connection.Query<int>("SELECT COUNT(PROBENAHMEN_ID) FROM PROBENAHMEN_UAUFTRAEGE WHERE PROBENAHMEN_ID = @Id", new { Id = fmProbenahme.Id });
                            fmProbenahme.AnzahlUntersuchungsAuftraege = result.FirstOrDefault();
                        }
                        catch (Exception ex)
                        {
                            // A failed count is only logged. The property keeps its previous value
                            // and the loop goes on with the next probenahme.
                            logger.Error("Anzahl der UAuftraege konnte nicht bestimmt werden.", ex);
                        }
                    }
                }
            }
            return fmProbenahmen;
        }

        /// <summary>
        /// Passes this type's TaetigkeitType to the base history method, so callers need not supply
        /// it.
        /// </summary>
        public void CreateTaetigkeitHistory(FmProbenahme taetigkeit)
        {
            base.CreateTaetigkeitHistory(taetigkeit, TaetigkeitType.ltFmProbenahme);
        }

        #endregion

        #region Store

        /// <summary>
        /// The order matters. The base row is written first, and every later step keys its
        /// association rows on fmProbenahme.Id.
        /// </summary>
        public override void Store(FmProbenahme fmProbenahme)
        {
            base.Store(fmProbenahme);

            // When there is no position, or the position has no Id, no link row is written at this
            // step.
            if (fmProbenahme.ProbenplanPosition != null && fmProbenahme.ProbenplanPosition.Id != null)
            {
                this.DomainTypeHelper.CreateMultipleDomainObjectAssociations<DomainType>(fmProbenahme, 
                    new List<DomainType>()
                    {
                        new DomainType()
                        {
                            // The link only needs the position's Id, so a bare DomainType carrying
                            // that Id is enough.
                            Id = fmProbenahme.ProbenplanPosition.Id
                        }
                    },"PPLAN_POS_PROBENAHMEN", "PROBENAHMEN_ID", "PROBENPLAN_POSITIONEN_ID", true);
            }

            // Stores the Untersuchungsauftraege and records each one against this probenahme in
            // PROBENAHMEN_UAUFTRAEGE.
            untersuchungsAuftragRepository.StoreAndAssociateWithDomainObject(fmProbenahme.UntersuchungsAuftraege,
                fmProbenahme,
                "PROBENAHMEN_UAUFTRAEGE", "PROBENAHMEN_ID");

            // Tierart quotas are replaced rather than merged. All stored quotas for this Id are
            // deleted, and then the current list is inserted. A list of two quotas, where four
            // were stored before, leaves exactly those two. A null list leaves none.
            using (var uow = new UnitOfWork(this.orMappingService.GetNewDataContext()))
            {
                FmProbenahmeTierartRepositoryEf.DeleteAllFmProbenahmeTierartenByProbenahme(uow.Repository<FmProbenahmeTierart>(),
                    fmProbenahme.Id);
                if (fmProbenahme.TierArtEinmischQuoten != null)
                {
                    foreach (FmProbenahmeTierart fta in fmProbenahme.TierArtEinmischQuoten)
                    {
                        uow.Repository<FmProbenahmeTierart>().Insert(fta);
                    }
                }
                // The deletes and inserts queued on this unit of work are saved by this one call.
                uow.Save();
            }

            
        }

        #endregion

        #region Delete

        /// <summary>
        /// Dependents are removed before the base row. A null probenahme or an empty Id skips the
        /// cleanup, but base.Delete is still called.
        /// </summary>
        public override void Delete(FmProbenahme fmProbenahme)
        {
            if (fmProbenahme != null && !string.IsNullOrEmpty(fmProbenahme.Id))
            {
                this.befundRepository.DeleteByTaetigkeit(fmProbenahme, TaetigkeitType.ltFmProbenahme);

                // Each linked Untersuchungsauftrag is deleted through its own repository. This
                // must run before the association rows are removed, because it finds the ids
                // through PROBENAHMEN_UAUFTRAEGE.
                this.DomainTypeHelper.DeleteAllAssociatedObjectsByDomainObject(fmProbenahme, 
                    "PROBENAHMEN_UAUFTRAEGE", "PROBENAHMEN_ID", "UNTERSUCHUNGSAUFTRAG_ID",
                    id => { this.untersuchungsAuftragRepository.Delete(new UntersuchungsAuftrag(){Id = id}); });

                // After the linked objects are gone, this removes the link rows that pointed to
                // them.
                this.DomainTypeHelper.DeleteAllAssociationsForDomainObject(fmProbenahme, "PROBENAHMEN_UAUFTRAEGE", "PROBENAHMEN_ID");

                // Only the link to the Probenplan position is removed; the position itself is
                // kept.
                this.DomainTypeHelper.DeleteAllAssociationsForDomainObject(fmProbenahme, "PPLAN_POS_PROBENAHMEN", "PROBENAHMEN_ID");

                //delete tierquoten
                using (var uow = new UnitOfWork(this.orMappingService.GetNewDataContext()))
                {
                    // Removes all Tierart quotas stored for this probenahme's Id.
                    FmProbenahmeTierartRepositoryEf.DeleteAllFmProbenahmeTierartenByProbenahme(uow.Repository<FmProbenahmeTierart>(), fmProbenahme.Id);
                }
            }

            base.Delete(fmProbenahme);
        }

        #endregion

        #region FindById

        /// <summary>
        /// A null base result is returned unchanged. Otherwise each reference that the base load
        /// left on the object is replaced by the full catalog entry, looked up by its Id; a null
        /// reference passes a null Id. Gebinde entries serve four members and Einheiten entries
        /// serve three.
        /// </summary>
        public override FmProbenahme FindById(string id, MemberLoadOptions<FmProbenahme> memberLoadOptions = null)
        {
            var fmProbenahme = base.FindById(id, memberLoadOptions);
            if (fmProbenahme != null)
            {
                if (memberLoadOptions == null)
                {
                    memberLoadOptions = new MemberLoadOptions<FmProbenahme>(true); //load all nested members and collections
                }
                this.LoadAndAssignMember(fmProbenahme, p => p.Probenart, memberLoadOptions, () => catalogEntryRepository.FindById<ProbenartenCatalogEntry>(fmProbenahme.Probenart != null ? fmProbenahme.Probenart.Id : null));
                this.LoadAndAssignMember(fmProbenahme, p => p.FuttermittelArt, memberLoadOptions, () => catalogEntryRepository.FindById<FuttermittelartCatalogEntry>(fmProbenahme.FuttermittelArt != null ? fmProbenahme.FuttermittelArt.Id : null));
                this.LoadAndAssignMember(fmProbenahme, p => p.Inverkehrbringer, memberLoadOptions, () => catalogEntryRepository.FindById<InverkehrbringerArtenCatalogEntry>(fmProbenahme.Inverkehrbringer != null ? fmProbenahme.Inverkehrbringer.Id : null));
                this.LoadAndAssignMember(fmProbenahme, p => p.FuttermittelForm, memberLoadOptions, () => catalogEntryRepository.FindById<FuttermittelFormenCatalogEntry>(fmProbenahme.FuttermittelForm != null ? fmProbenahme.FuttermittelForm.Id : null));
                this.LoadAndAssignMember(fmProbenahme, p => p.Herkunft, memberLoadOptions, () => catalogEntryRepository.FindById<HerkunftCatalogEntry>(fmProbenahme.Herkunft != null ? fmProbenahme.Herkunft.Id : null));
                this.LoadAndAssignMember(fmProbenahme, p => p.HerkunftsStaat, memberLoadOptions, () => catalogEntryRepository.FindById<LaenderCatalogEntry>(fmProbenahme.HerkunftsStaat != null ? fmProbenahme.HerkunftsStaat.Id : null));
                this.LoadAndAssignMember(fmProbenahme, p => p.LiefernachweisArt, memberLoadOptions, () => catalogEntryRepository.FindById<LiefernachweisArtCatalogEntry>(fmProbenahme.LiefernachweisArt != null ? fmProbenahme.LiefernachweisArt.Id : null));
                this.LoadAndAssignMember(fmProbenahme, p => p.HaltbarkeitsArt, memberLoadOptions, () => catalogEntryRepository.FindById<HaltbarkeitsArtenCatalogEntry>(fmProbenahme.HaltbarkeitsArt != null ? fmProbenahme.HaltbarkeitsArt.Id : null));
                this.LoadAndAssignMember(fmProbenahme, p => p.Entnahmeplatz, memberLoadOptions, () => catalogEntryRepository.FindById<EntnahmeplatzCatalogEntry>(fmProbenahme.Entnahmeplatz != null ? fmProbenahme.Entnahmeplatz.Id : null));
                this.LoadAndAssignMember(fmProbenahme, p => p.Gebinde, memberLoadOptions, () => catalogEntryRepository.FindById<GebindeCatalogEntry>(fmProbenahme.Gebinde != null ? fmProbenahme.Gebinde.Id : null));
                this.LoadAndAssignMember(fmProbenahme, p => p.VerschlussArt, memberLoadOptions, () => catalogEntryRepository.FindById<VerschlussArtenCatalogEntry>(fmProbenahme.VerschlussArt != null ? fmProbenahme.VerschlussArt.Id : null));
                this.LoadAndAssignMember(fmProbenahme, p => p.ProbenMengeGebinde, memberLoadOptions, () => catalogEntryRepository.FindById<GebindeCatalogEntry>(fmProbenahme.ProbenMengeGebinde != null ? fmProbenahme.ProbenMengeGebinde.Id : null));
                this.LoadAndAssignMember(fmProbenahme, p => p.ProbenMengeEinheit, memberLoadOptions, () => catalogEntryRepository.FindById<EinheitenCatalogEntry>(fmProbenahme.ProbenMengeEinheit != null ? fmProbenahme.ProbenMengeEinheit.Id : null));
                this.LoadAndAssignMember(fmProbenahme, p => p.VorgefundeneMengeGebinde, memberLoadOptions, () => catalogEntryRepository.FindById<GebindeCatalogEntry>(fmProbenahme.VorgefundeneMengeGebinde != null ? fmProbenahme.VorgefundeneMengeGebinde.Id : null));
                this.LoadAndAssignMember(fmProbenahme, p => p.VorgefundeneMengeEinheit, memberLoadOptions, () => catalogEntryRepository.FindById<EinheitenCatalogEntry>(fmProbenahme.VorgefundeneMengeEinheit != null ? fmProbenahme.VorgefundeneMengeEinheit.Id : null));
                this.LoadAndAssignMember(fmProbenahme, p => p.GelieferteMengeGebinde, memberLoadOptions, () => catalogEntryRepository.FindById<GebindeCatalogEntry>(fmProbenahme.GelieferteMengeGebinde != null ? fmProbenahme.GelieferteMengeGebinde.Id : null));
                this.LoadAndAssignMember(fmProbenahme, p => p.GelieferteMengeEinheit, memberLoadOptions, () => catalogEntryRepository.FindById<EinheitenCatalogEntry>(fmProbenahme.GelieferteMengeEinheit != null ? fmProbenahme.GelieferteMengeEinheit.Id : null));
                this.LoadAndAssignMember(fmProbenahme, p => p.Kennzeichnung, memberLoadOptions, () => catalogEntryRepository.FindById<KennzeichnungCatalogEntry>(fmProbenahme.Kennzeichnung != null ? fmProbenahme.Kennzeichnung.Id : null));
                // Collections are read from link tables, and each id is resolved through its own
                // repository or catalog lookup.
                this.LoadAndAssignMember(fmProbenahme, p => p.UntersuchungsAuftraege, memberLoadOptions, () => DomainTypeHelper.FindAllAssociationsForBaseDomainObject<UntersuchungsAuftrag>(fmProbenahme, "PROBENAHMEN_UAUFTRAEGE", "PROBENAHMEN_ID", "UNTERSUCHUNGSAUFTRAG_ID", idc => untersuchungsAuftragRepository.FindById(idc)));
                this.LoadAndAssignMember(fmProbenahme, p => p.Schwerpunkte, memberLoadOptions, () => DomainTypeHelper.FindAllAssociationsForBaseDomainObject<PSchwerpunkteCatalogEntry>(fmProbenahme, "PROBENAHMEN_CAT_P_SCHWERPUNKTE", "PROBENAHMEN_ID", "CAT_P_SCHWERPUNKTE_ID", idc => catalogEntryRepository.FindById<PSchwerpunkteCatalogEntry>(idc)));
                
                // Quotas come from Entity Framework with their Tierart included, filtered by this
                // probenahme's Id. ToList runs inside the using block so that the query executes
                // while the context is still open.
                if (this.CanLoadMember(p => p.TierArtEinmischQuoten, memberLoadOptions))
                {
                    using (var uow = new UnitOfWork(this.orMappingService.GetNewDataContext()))
                    {
                        fmProbenahme.TierArtEinmischQuoten = uow.Repository<FmProbenahmeTierart>().Query().Include(e => e.Tierart).Filter(f => f.FmProbenahme.Id == fmProbenahme.Id).Get().ToList();
                    }
                }

                // Only the first associated position is taken. A null lookup result leaves
                // ProbenplanPosition as the base load set it.
                if (this.CanLoadMember(p => p.ProbenplanPosition, memberLoadOptions))
                {
                    var idi = this.DomainTypeHelper.FindAllAssociationsForBaseDomainObject<FmProbenplanPosition>(fmProbenahme, "PPLAN_POS_PROBENAHMEN", "PROBENAHMEN_ID", "PROBENPLAN_POSITIONEN_ID", idc => probenplanPositionRepository.FindById(idc));
                    if (idi != null)
                    {
                        fmProbenahme.ProbenplanPosition = idi.FirstOrDefault();
                    }
                }
            }

            return fmProbenahme;
        }

        #endregion
    }
}
