/*
 * Reads, stores and deletes LmProbenahme records on top of a generic Probenahme base repository,
 * which is given the table name and five mapped statement names in the constructor. Store saves
 * the record through the base first and then writes link rows for examination goals, labels and
 * the optional plan position. Delete removes those link rows before calling the base delete.
 * FindById loads the base record and then replaces each catalog reference, link-table collection,
 * department and plan position with a fully loaded object, passing the caller's member load
 * options to every step. ListValidByBetriebWithDetails lists by Betrieb and state and reloads each
 * hit through that FindById.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Persistence.Repositories.Ibatis.Probenahme
{
    /// <summary>
    /// Registered with MEF under both repository interfaces, so consumers asking for either
    /// contract get this implementation.
    /// </summary>
    [Export(typeof (INonGenericBasicRepository))]
    [Export(typeof (ILmProbenahmeRepository))]
    public class LmProbenahmeRepositoryIBatis : ProbenahmeBaseRepositoryIBatis<LmProbenahme>, ILmProbenahmeRepository, INonGenericBasicRepository
    {
        /// <summary>
        /// Used only in FindById to resolve the plan position ids read from the
        /// PPLAN_POS_PROBENAHMEN link table.
        /// </summary>
        private readonly ILmProbenplanPositionRepository probenplanPositionRepository;
        /// <summary>
        /// Resolves EntnahmeAbteilung in FindById; departments are not looked up through the
        /// catalog repository.
        /// </summary>
        private readonly IBetriebsAbteilungRepository betriebsAbteilungRepository;
        private readonly ITaetigkeitHistorieRepository taetigkeitHistorieRepository;

        /// <summary>
        /// MEF supplies every parameter. The trailing strings hand the base its table name followed
        /// by the list, exists, insert, update and delete statement names, in the order the base
        /// constructor expects them.
        /// </summary>
        [ImportingConstructor]
        public LmProbenahmeRepositoryIBatis(DBMappingServiceIBatis batisMappingService,
                                            ICatalogEntryRepository catalogEntryRepository,
                                            IBetriebRepository betriebRepository,
                                            IAttachedDocumentRepository attachedDocumentRepository,
                                            IAccountRepository accountRepository,
                                            DomainTypeHelper domainTypeHelper,
                                            ILmProbenplanPositionRepository probenplanPositionRepository,
                                            IBezugsquellenRepository bezugsquellenRepository,
                                            IBetriebsartRepository betriebsartRepository,
                                            IBetriebsPersonalRepository betriebsPersonalRepository,
                                            IBetriebsAbteilungRepository betriebsAbteilungRepository,
                                            IDataBaseProfileManager dataBaseProfileManager,
                                            ITaetigkeitHistorieRepository taetigkeitHistorieRepository,
                                            IAttachedFileRepository attachedFileRepository)
            :
                base(batisMappingService, dataBaseProfileManager, domainTypeHelper, accountRepository,
                     attachedDocumentRepository,
                     bezugsquellenRepository, betriebsartRepository, betriebRepository, betriebsPersonalRepository,
                     catalogEntryRepository, attachedFileRepository,taetigkeitHistorieRepository, "LM_PROBENAHMEN", "listAllLmProbenahmen", "existsLmProbenahme", "insertLmProbenahme", "updateLmProbenahme", "deleteLmProbenahme")
        {
            this.probenplanPositionRepository = probenplanPositionRepository;
            this.betriebsAbteilungRepository = betriebsAbteilungRepository;
            this.taetigkeitHistorieRepository = taetigkeitHistorieRepository;
        }

        /// <summary>
        /// Filters by the Betrieb and the states from
        /// Transferable.GetValidStatesForBetriebsDetails, orders newest StartTime first, then
        /// reloads each hit through the overridden FindById with Betrieb ignored, since the caller
        /// already holds it. Select keeps the sorted order, and ToList forces all reloads before
        /// returning. With three hits this means one list query plus three full FindById loads,
        /// each with its own catalog lookups.
        /// </summary>
        public IList<LmProbenahme> ListValidByBetriebWithDetails(Betrieb betrieb)
        {
            return
                ListByBetriebAndState(betrieb, Transferable.GetValidStatesForBetriebsDetails()).OrderByDescending(
                    p => p.StartTime).Select(p => FindById(p.Id, new MemberLoadOptions<LmProbenahme>().AddIgnoreMember(i => i.Betrieb))).ToList();
        }

        /// <summary>
        /// Delegates to the base overload with the type tag for food samples, so history entries
        /// from this repository are kept apart from other sample kinds.
        /// </summary>
        public void CreateTaetigkeitHistory(LmProbenahme taetigkeit)
        {
            CreateTaetigkeitHistory(taetigkeit, TaetigkeitType.ltLmProbenahme);
        }

        /// <summary>
        /// The base store runs first, so the link rows written below belong to a record that has
        /// already been saved. UntersuchungsZiele and Auszeichnungen must not be null, because new
        /// List&lt;DomainType&gt;(null) throws ArgumentNullException. Copying them into a
        /// List&lt;DomainType&gt; turns the typed catalog collections into the base-type list that
        /// the helper takes.
        /// </summary>
        public override void Store(LmProbenahme probenahme)
        {
            base.Store(probenahme);

            // Links each examination goal to this record through PROBENAHMEN_CAT_UZIELE, keyed by
            // PROBENAHMEN_ID on the record side and CAT_UZIELE_ID on the catalog side. These are
            // the same table and columns that FindById reads back.
            DomainTypeHelper.CreateMultipleDomainObjectAssociations(probenahme,
                                                                    new List<DomainType>(probenahme.UntersuchungsZiele),
                                                                    "PROBENAHMEN_CAT_UZIELE", "PROBENAHMEN_ID",
                                                                    "CAT_UZIELE_ID", true);

            // Same pattern for labels through PROBENAHMEN_CAT_AUSZ, which FindById reads back into
            // Auszeichnungen.
            DomainTypeHelper.CreateMultipleDomainObjectAssociations(probenahme,
                                                                    new List<DomainType>(probenahme.Auszeichnungen),
                                                                    "PROBENAHMEN_CAT_AUSZ", "PROBENAHMEN_ID",
                                                                    "CAT_AUSZEICHNUNGEN_ID", true);

            // The plan position link is written only when a position with an Id is set. Without
            // one, this method makes no call for PPLAN_POS_PROBENAHMEN, so link rows already
            // stored for this record are left as they are. Only the position's Id is carried into
            // the fresh DomainType passed to the helper.
            if (probenahme.ProbenplanPosition != null && probenahme.ProbenplanPosition.Id != null)
            {
                DomainTypeHelper.CreateMultipleDomainObjectAssociations(probenahme, new List<DomainType>
                    {
                        new DomainType {Id = probenahme.ProbenplanPosition.Id}
                    }, "PPLAN_POS_PROBENAHMEN", "PROBENAHMEN_ID", "PROBENPLAN_POSITIONEN_ID", true);
            }
        }

        /// <summary>
        /// Link rows are removed before the base delete, so no row in the three link tables still
        /// points at the removed record. A null object or one with an empty Id skips this cleanup
        /// but is still passed to base.Delete.
        /// </summary>
        public override void Delete(LmProbenahme lmProbenahme)
        {
            if (lmProbenahme != null && !string.IsNullOrEmpty(lmProbenahme.Id))
            {
                DomainTypeHelper.DeleteAllAssociationsForDomainObject(lmProbenahme,
                                                                      "PROBENAHMEN_CAT_UZIELE",
                                                                      "PROBENAHMEN_ID");

                DomainTypeHelper.DeleteAllAssociationsForDomainObject(lmProbenahme,
                                                                      "PROBENAHMEN_CAT_AUSZ",
                                                                      "PROBENAHMEN_ID");

                DomainTypeHelper.DeleteAllAssociationsForDomainObject(lmProbenahme,
                                                                      "PPLAN_POS_PROBENAHMEN",
                                                                      "PROBENAHMEN_ID");
            }
            base.Delete(lmProbenahme);
        }

        /// <summary>
        /// Returns null at once when the base finds no record, without any further lookups.
        /// Otherwise each reference on the loaded object is replaced by a full object, and the
        /// caller's options can exclude members. ListValidByBetriebWithDetails uses this to skip
        /// Betrieb, for example.
        /// </summary>
        public override LmProbenahme FindById(string id, MemberLoadOptions<LmProbenahme> memberLoadOptions = null)
        {
            LmProbenahme lmProbenahme = base.FindById(id, memberLoadOptions);

            if (lmProbenahme != null)
            {
                // When no options are given, a MemberLoadOptions built with true is used, so every
                // load call below gets a non-null options object.
                if (memberLoadOptions == null)
                {
                    memberLoadOptions = new MemberLoadOptions<LmProbenahme>(true);
                }
                // Each catalog member follows one pattern. The loader reads the Id of the
                // reference already on the object and fetches the typed catalog entry for it. For
                // example, a Probenart with Id "A" becomes FindById<ProbenartenCatalogEntry>("A").
                // A null member passes a null id to the catalog lookup.
                LoadAndAssignMember(lmProbenahme, p => p.Probenart,
                                    memberLoadOptions,
                                    () => catalogEntryRepository.FindById<ProbenartenCatalogEntry>(
                                        lmProbenahme.Probenart != null ? lmProbenahme.Probenart.Id : (string) null));

                LoadAndAssignMember(lmProbenahme, p => p.Produktart,
                                    memberLoadOptions,
                                    () => catalogEntryRepository.FindById<ProduktartenCatalogEntry>(
                                        lmProbenahme.Produktart != null
                                            ? lmProbenahme.Produktart.Id
                                            : (string) null));

                LoadAndAssignMember(lmProbenahme, p => p.Entnahmeplatz,
                                    memberLoadOptions,
                                    () => catalogEntryRepository.FindById<EntnahmeplatzCatalogEntry>(
                                        lmProbenahme.Entnahmeplatz != null
                                            ? lmProbenahme.Entnahmeplatz.Id
                                            : (string) null));

                LoadAndAssignMember(lmProbenahme, p => p.GegenZweitprobeArt,
                                    memberLoadOptions,
                                    () => catalogEntryRepository.FindById<GzpCatalogEntry>(
                                        lmProbenahme.GegenZweitprobeArt != null
                                            ? lmProbenahme.GegenZweitprobeArt.Id
                                            : (string) null));

                LoadAndAssignMember(lmProbenahme, p => p.Haltbarkeitsart,
                                    memberLoadOptions,
                                    () => catalogEntryRepository.FindById<HaltbarkeitsArtenCatalogEntry>(
                                        lmProbenahme.Haltbarkeitsart != null
                                            ? lmProbenahme.Haltbarkeitsart.Id
                                            : (string) null));

                LoadAndAssignMember(lmProbenahme, p => p.ExterneProbenkennungsArt,
                                    memberLoadOptions,
                                    () => catalogEntryRepository.FindById<ExterneProbenkennungsArtenCatalogEntry>(
                                        lmProbenahme.ExterneProbenkennungsArt != null
                                            ? lmProbenahme.ExterneProbenkennungsArt.Id
                                            : (string) null));

                LoadAndAssignMember(lmProbenahme, p => p.Verarbeitung,
                                    memberLoadOptions,
                                    () => catalogEntryRepository.FindById<VerarbeitungenCatalogEntry>(
                                        lmProbenahme.Verarbeitung != null
                                            ? lmProbenahme.Verarbeitung.Id
                                            : (string) null));

                LoadAndAssignMember(lmProbenahme, p => p.Angebotsform,
                                    memberLoadOptions,
                                    () => catalogEntryRepository.FindById<AngebotsformenCatalogEntry>(
                                        lmProbenahme.Angebotsform != null
                                            ? lmProbenahme.Angebotsform.Id
                                            : (string) null));

                LoadAndAssignMember(lmProbenahme, p => p.Verpackung,
                                    memberLoadOptions,
                                    () => catalogEntryRepository.FindById<VerpackungenCatalogEntry>(
                                        lmProbenahme.Verpackung != null
                                            ? lmProbenahme.Verpackung.Id
                                            : (string) null));

                // Herkunfsland and Herkunftsgemeinde come from different catalogs: countries and
                // postal codes.
                LoadAndAssignMember(lmProbenahme, p => p.Herkunfsland,
                                    memberLoadOptions,
                                    () => catalogEntryRepository.FindById<LaenderCatalogEntry>(
                                        lmProbenahme.Herkunfsland != null
                                            ? lmProbenahme.Herkunfsland.Id
                                            : (string) null));

                LoadAndAssignMember(lmProbenahme, p => p.Herkunftsgemeinde,
                                    memberLoadOptions,
                                    () => catalogEntryRepository.FindById<PostleitzahlenCatalogEntry>(
                                        lmProbenahme.Herkunftsgemeinde != null
                                            ? lmProbenahme.Herkunftsgemeinde.Id
                                            : (string) null));

                LoadAndAssignMember(lmProbenahme, p => p.ZusatzHerkunft,
                                    memberLoadOptions,
                                    () => catalogEntryRepository.FindById<HerkunftAngabenCatalogEntry>(
                                        lmProbenahme.ZusatzHerkunft != null
                                            ? lmProbenahme.ZusatzHerkunft.Id
                                            : (string) null));

                LoadAndAssignMember(lmProbenahme, p => p.ZusatzMatrixCode,
                                    memberLoadOptions,
                                    () => catalogEntryRepository.FindById<ZusatzMatrixCodeAngabenCatalogEntry>(
                                        lmProbenahme.ZusatzMatrixCode != null
                                            ? lmProbenahme.ZusatzMatrixCode.Id
                                            : (string) null));


                // Gebinde and MengenEinheit share their catalog types with the BV members below,
                // so both pairs resolve against the same catalogs.
                LoadAndAssignMember(lmProbenahme, p => p.Gebinde,
                                    memberLoadOptions,
                                    () => catalogEntryRepository.FindById<GebindeCatalogEntry>(
                                        lmProbenahme.Gebinde != null
                                            ? lmProbenahme.Gebinde.Id
                                            : (string) null));

                LoadAndAssignMember(lmProbenahme, p => p.MengenEinheit,
                                    memberLoadOptions,
                                    () => catalogEntryRepository.FindById<EinheitenCatalogEntry>(
                                        lmProbenahme.MengenEinheit != null
                                            ? lmProbenahme.MengenEinheit.Id
                                            : (string) null));

                // backwards compatible laden
                LoadAndAssignMember(lmProbenahme, p => p.BVGebinde,
                                    memberLoadOptions,
                                    () => catalogEntryRepository.FindById<GebindeCatalogEntry>(
                                        lmProbenahme.BVGebinde != null
                                            ? lmProbenahme.BVGebinde.Id
                                            : (string) null));

                // backwards compatible laden
                LoadAndAssignMember(lmProbenahme, p => p.BVMengenEinheit,
                                    memberLoadOptions,
                                    () => catalogEntryRepository.FindById<EinheitenCatalogEntry>(
                                        lmProbenahme.BVMengenEinheit != null
                                            ? lmProbenahme.BVMengenEinheit.Id
                                            : (string) null));

                // Collections are rebuilt from link tables rather than from ids already on the
                // object. Every catalog id found in PROBENAHMEN_CAT_AUSZ for this PROBENAHMEN_ID
                // is resolved through the catalog repository. This is the table Store writes and
                // Delete clears.
                LoadAndAssignMember(lmProbenahme, p => p.Auszeichnungen,
                                    memberLoadOptions,
                                    () =>
                                    DomainTypeHelper.FindAllAssociationsForBaseDomainObject
                                        <AuszeichnungenCatalogEntry>
                                        (lmProbenahme,
                                         "PROBENAHMEN_CAT_AUSZ",
                                         "PROBENAHMEN_ID",
                                         "CAT_AUSZEICHNUNGEN_ID",
                                         idc => catalogEntryRepository.FindById<AuszeichnungenCatalogEntry>(idc)));

                // Reads the PROBENAHMEN_CAT_UZIELE rows that Store writes from UntersuchungsZiele
                // and resolves each one through the catalog repository.
                LoadAndAssignMember(lmProbenahme, p => p.UntersuchungsZiele,
                                    memberLoadOptions,
                                    () =>
                                    DomainTypeHelper.FindAllAssociationsForBaseDomainObject
                                        <UntersuchungsZieleCatalogEntry>
                                        (lmProbenahme,
                                         "PROBENAHMEN_CAT_UZIELE",
                                         "PROBENAHMEN_ID",
                                         "CAT_UZIELE_ID",
                                         idc => catalogEntryRepository.FindById<UntersuchungsZieleCatalogEntry>(idc)));

                // Schwerpunkte come from the PROBENAHMEN_CAT_P_SCHWERPUNKTE link table, resolved
                // through the PSchwerpunkte catalog.
                LoadAndAssignMember(lmProbenahme, p => p.Schwerpunkte,
                                    memberLoadOptions,
                                    () =>
                                    DomainTypeHelper.FindAllAssociationsForBaseDomainObject
                                        <PSchwerpunkteCatalogEntry>
                                        (lmProbenahme,
                                         "PROBENAHMEN_CAT_P_SCHWERPUNKTE",
                                         "PROBENAHMEN_ID",
                                         "CAT_P_SCHWERPUNKTE_ID",
                                         idc => catalogEntryRepository.FindById<PSchwerpunkteCatalogEntry>(idc)));

                // The department is resolved by the Id of the reference already present, through
                // the department repository; a null reference passes a null id.
                LoadAndAssignMember(lmProbenahme, p => p.EntnahmeAbteilung,
                                    memberLoadOptions,
                                    () =>
                                        betriebsAbteilungRepository.FindById(
                                                lmProbenahme.EntnahmeAbteilung != null
                                                    ? lmProbenahme.EntnahmeAbteilung.Id
                                                    : (string)null)

                    );

                // Handled by hand instead of through LoadAndAssignMember because the link table
                // yields a collection while the member holds one position. CanLoadMember applies
                // the same options check, so excluding ProbenplanPosition skips this query
                // entirely.
                if (CanLoadMember(p => p.ProbenplanPosition, memberLoadOptions))
                {
                    // Each PROBENPLAN_POSITIONEN_ID linked to this record is resolved through the
                    // plan position repository.
                    var probenplanPosition = DomainTypeHelper.FindAllAssociationsForBaseDomainObject
                                                <LmProbenplanPosition>
                                                (lmProbenahme,
                                                 "PPLAN_POS_PROBENAHMEN",
                                                 "PROBENAHMEN_ID",
                                                 "PROBENPLAN_POSITIONEN_ID",
                                                 idc => probenplanPositionRepository.FindById(idc));

                    // Only the first linked position is kept. With two link rows, the one returned
                    // first wins; with none, FirstOrDefault sets the member to null. A null result
                    // from the helper leaves the member as the base load set it.
                    if (probenplanPosition != null)
                        lmProbenahme.ProbenplanPosition = probenplanPosition.FirstOrDefault();
                }

            }
            // May be null when the base found nothing; otherwise the record carries every member
            // the options allowed.
            return lmProbenahme;
        }
    }
}
