/*
 * Maps NRKP sampling records to and from the database, building on the generic sampling
 * repository, which receives this type's table and statement names. On Store, the animal holder is
 * saved first, then the sampling row, then its link rows to the sample-plan position, materials
 * and substance groups. Delete works the other way round: material rows, then link rows, then the
 * sampling itself. FindById loads the base record and then swaps each reference that carries only
 * an Id for the full object from its repository. The Export attributes make one instance available
 * to MEF under both repository interfaces.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Persistence.Repositories.Ibatis.Probenahme {
    /// <summary>
    /// Exported twice so that code asking for either the non-generic or the NRKP-specific
    /// repository contract gets this implementation through MEF composition.
    /// </summary>
    [Export (typeof (INonGenericBasicRepository))]
    [Export (typeof (INrkpProbenahmeRepository))]
    public class NrkpProbenahmeRepositoryIBatis : ProbenahmeBaseRepositoryIBatis<NrkpProbenahme>, INrkpProbenahmeRepository, INonGenericBasicRepository {
        /// <summary>
        /// Used to store, load and delete the material rows linked to a sampling.
        /// </summary>
        private readonly INrkpMaterialRepository nrkpMaterialRepository;
        /// <summary>
        /// Used only in FindById, to turn the linked sample-plan position Id into a full object.
        /// </summary>
        private readonly INrkpProbenplanPositionRepository probenplanPositionRepository;

        /// <summary>
        /// MEF fills every parameter; the string literals passed to base name the table and the
        /// mapped list, exists, insert, update and delete statements the base class runs for this
        /// type.
        /// </summary>
        [ImportingConstructor]
        public NrkpProbenahmeRepositoryIBatis (DBMappingServiceIBatis batisMappingService, ICatalogEntryRepository catalogEntryRepository, IBetriebRepository betriebRepository,
            IAttachedDocumentRepository attachedDocumentRepository, IAccountRepository accountRepository, DomainTypeHelper domainTypeHelper,
            IBezugsquellenRepository bezugsquellenRepository, IBetriebsartRepository betriebsartRepository, IBetriebsPersonalRepository betriebsPersonalRepository,
            INrkpMaterialRepository nrkpMaterialRepository, IDataBaseProfileManager dataBaseProfileManager, INrkpProbenplanPositionRepository probenplanPositionRepository,
            ITaetigkeitHistorieRepository taetigkeitHistorieRepository, IAttachedFileRepository attachedFileRepository)
            : base(batisMappingService, dataBaseProfileManager, domainTypeHelper, accountRepository, attachedDocumentRepository, bezugsquellenRepository, betriebsartRepository, betriebRepository,
                   betriebsPersonalRepository, catalogEntryRepository, attachedFileRepository, taetigkeitHistorieRepository,
                   "NRKP_PROBENAHMEN", "listAllNrkpProbenahmen", "existsNrkpProbenahme", "insertNrkpProbenahme", "updateNrkpProbenahme", "deleteNrkpProbenahme") {
            this.nrkpMaterialRepository = nrkpMaterialRepository;
            this.probenplanPositionRepository = probenplanPositionRepository;
        }

        #region INrkpProbenahmeRepository Members

        /// <summary>
        /// Filters by the given Betrieb and the states Transferable treats as valid for business
        /// details, then sorts newest StartTime first. Each hit is then reloaded through FindById,
        /// so every result costs a further set of queries but comes back with its catalog entries,
        /// materials and links filled in; the Betrieb member is skipped in that reload.
        /// </summary>
        public IList<NrkpProbenahme> ListValidByBetriebWithDetails (Betrieb betrieb) {
            return ListByBetriebAndState(betrieb, Transferable.GetValidStatesForBetriebsDetails())
                .OrderByDescending(p => p.StartTime)
                .Select(p => FindById(p.Id, new MemberLoadOptions<NrkpProbenahme>().AddIgnoreMember(i => i.Betrieb)))
                .ToList();
        }

        /// <summary>
        /// Delegates to the base overload, tagging the history entry with
        /// TaetigkeitType.ltLmProbenahme.
        /// </summary>
        public void CreateTaetigkeitHistory (NrkpProbenahme taetigkeit) {
            CreateTaetigkeitHistory(taetigkeit, TaetigkeitType.ltLmProbenahme);
        }

        #endregion

        #region IBasicTaetigkeitRepository<NrkpProbenahme> Members

        /// <summary>
        /// Order matters: the animal holder is stored before the sampling row, and all link rows
        /// are written after base.Store.
        /// </summary>
        public override void Store (NrkpProbenahme nrkpProbenahme) {

            // A sampling without an animal holder simply skips this step.
            if (nrkpProbenahme.Tierhalter != null) {
                bezugsquellenRepository.Store(nrkpProbenahme.Tierhalter);
            }


            // Writes the sampling itself; the association calls below need the row, and its Id, to
            // exist first.
            base.Store(nrkpProbenahme);

            // A position that is present but has no Id yet gets no link row.
            if ((nrkpProbenahme.ProbenplanPosition != null) && (nrkpProbenahme.ProbenplanPosition.Id != null)) {
                DomainTypeHelper.CreateMultipleDomainObjectAssociations(nrkpProbenahme, new List<DomainType> { new DomainType { Id = nrkpProbenahme.ProbenplanPosition.Id } }, "PPLAN_POS_PROBENAHMEN", "PROBENAHMEN_ID", "PROBENPLAN_POSITIONEN_ID", true);
            }

            // Stores the materials and links each of them to this sampling through the
            // PROBENAHMEN_NRKP_MATERIAL table.
            nrkpMaterialRepository.StoreAndAssociateWithDomainObject(nrkpProbenahme.Materialien, nrkpProbenahme, "PROBENAHMEN_NRKP_MATERIAL", "PROBENAHMEN_ID");


            // The substance groups are wrapped in a plain DomainType list because the helper takes
            // DomainType items.
            if (nrkpProbenahme.Stoffgruppen != null) {
                DomainTypeHelper.CreateMultipleDomainObjectAssociations(nrkpProbenahme, new List<DomainType>(nrkpProbenahme.Stoffgruppen), "PROBENAHMEN_C_STOFFGRUPPEN", "PROBENAHMEN_ID",
                                                                        "C_STOFFGRUPPE_ID", true);
            }
        }


        /// <summary>
        /// Cleanup runs only for an object that has a non-empty Id; a null or unsaved object goes
        /// straight to base.Delete.
        /// </summary>
        public override void Delete (NrkpProbenahme nrkpProbenahme) {
            if ((nrkpProbenahme != null) && (!string.IsNullOrEmpty(nrkpProbenahme.Id))) {
                // Unlike the other links, materials belong to the sampling: for each linked
                // material Id, the callback deletes that material record through a stub carrying
                // only the Id.
                DomainTypeHelper.DeleteAllAssociatedObjectsByDomainObject(nrkpProbenahme, "PROBENAHMEN_NRKP_MATERIAL", "PROBENAHMEN_ID", "NRKP_MATERIAL_ID",
                                                                          delegate (string i) { nrkpMaterialRepository.Delete(new NrkpMaterial { Id = i }); });

                // Only the link to the sample-plan position is removed; the position itself stays.
                DomainTypeHelper.DeleteAllAssociationsForDomainObject(nrkpProbenahme, "PPLAN_POS_PROBENAHMEN", "PROBENAHMEN_ID");

                // Substance groups are catalog entries, so only the link rows are removed.
                DomainTypeHelper.DeleteAllAssociationsForDomainObject(nrkpProbenahme, "PROBENAHMEN_C_STOFFGRUPPEN", "PROBENAHMEN_ID");
            }

            // Removes the sampling row once its dependants and links are gone.
            base.Delete(nrkpProbenahme);
        }

        /// <summary>
        /// Returns null when the base lookup finds nothing; otherwise replaces Id-only references
        /// with full objects, honouring memberLoadOptions for the members routed through
        /// LoadAndAssignMember and CanLoadMember.
        /// </summary>
        public override NrkpProbenahme FindById (string id, MemberLoadOptions<NrkpProbenahme> memberLoadOptions = null) {

            var nrkpProbenahme = base.FindById(id, memberLoadOptions);
            if (nrkpProbenahme != null) {
                // With no options passed, a default MemberLoadOptions built with true is used, so
                // the checks below have something to consult.
                if (memberLoadOptions == null)
                    memberLoadOptions = new MemberLoadOptions<NrkpProbenahme>(true);

                // The association query is typed as PSchwerpunkteCatalogEntry, while each Id is
                // resolved as the NRKP-specific NrkpPSchwerpunkteCatalogEntry.
                LoadAndAssignMember(nrkpProbenahme, p => p.Schwerpunkte, memberLoadOptions,
                                    () =>
                                        DomainTypeHelper.FindAllAssociationsForBaseDomainObject<PSchwerpunkteCatalogEntry>(nrkpProbenahme, "PROBENAHMEN_CAT_P_SCHWERPUNKTE", "PROBENAHMEN_ID", "CAT_P_SCHWERPUNKTE_ID", idc => catalogEntryRepository.FindById<NrkpPSchwerpunkteCatalogEntry>(idc)));

                // Each of these lines follows one pattern: after the base load the member holds a
                // stub with just an Id, and it is replaced by the catalog entry of the stated
                // type. A member that is null passes a null Id to the catalog lookup instead of
                // failing here.
                LoadAndAssignMember(nrkpProbenahme, p => p.Probenart, memberLoadOptions, () => catalogEntryRepository.FindById<NrkpProbenartenCatalogEntry>(nrkpProbenahme.Probenart != null ? nrkpProbenahme.Probenart.Id : null));
                LoadAndAssignMember(nrkpProbenahme, p => p.Tierart, memberLoadOptions, () => catalogEntryRepository.FindById<NrkpTierartCatalogEntry>(nrkpProbenahme.Tierart != null ? nrkpProbenahme.Tierart.Id : null));
                LoadAndAssignMember(nrkpProbenahme, p => p.ProbenahmeOrt, memberLoadOptions, () => catalogEntryRepository.FindById<ProbenahmeOrtCatalogEntry>(nrkpProbenahme.ProbenahmeOrt != null ? nrkpProbenahme.ProbenahmeOrt.Id : null));
                LoadAndAssignMember(nrkpProbenahme, p => p.ExterneProbenkennungsArt, memberLoadOptions, () => catalogEntryRepository.FindById<ExterneProbenkennungsArtenCatalogEntry>(nrkpProbenahme.ExterneProbenkennungsArt != null ? nrkpProbenahme.ExterneProbenkennungsArt.Id : null));
                LoadAndAssignMember(nrkpProbenahme, p => p.Geschlecht, memberLoadOptions, () => catalogEntryRepository.FindById<GeschlechtCatalogEntry>(nrkpProbenahme.Geschlecht != null ? nrkpProbenahme.Geschlecht.Id : null));
                LoadAndAssignMember(nrkpProbenahme, p => p.HaltungsformWild, memberLoadOptions, () => catalogEntryRepository.FindById<HaltungsformWildCatalogEntry>(nrkpProbenahme.HaltungsformWild != null ? nrkpProbenahme.HaltungsformWild.Id : null));
                LoadAndAssignMember(nrkpProbenahme, p => p.HaltungsformGefluegel, memberLoadOptions, () => catalogEntryRepository.FindById<HaltungsformGefluegelCatalogEntry>(nrkpProbenahme.HaltungsformGefluegel != null ? nrkpProbenahme.HaltungsformGefluegel.Id : null));
                LoadAndAssignMember(nrkpProbenahme, p => p.Entnahmeplatz, memberLoadOptions, () => catalogEntryRepository.FindById<EntnahmeplatzCatalogEntry>(nrkpProbenahme.Entnahmeplatz != null ? nrkpProbenahme.Entnahmeplatz.Id : null));
                LoadAndAssignMember(nrkpProbenahme, p => p.Verarbeitung, memberLoadOptions, () => catalogEntryRepository.FindById<VerarbeitungenCatalogEntry>(nrkpProbenahme.Verarbeitung != null ? nrkpProbenahme.Verarbeitung.Id : null));
                LoadAndAssignMember(nrkpProbenahme, p => p.Verpackung, memberLoadOptions, () => catalogEntryRepository.FindById<VerpackungenCatalogEntry>(nrkpProbenahme.Verpackung != null ? nrkpProbenahme.Verpackung.Id : null));
                LoadAndAssignMember(nrkpProbenahme, p => p.Herkunfsland, memberLoadOptions, () => catalogEntryRepository.FindById<LaenderCatalogEntry>(nrkpProbenahme.Herkunfsland != null ? nrkpProbenahme.Herkunfsland.Id : null));
                LoadAndAssignMember(nrkpProbenahme, p => p.Herkunftsgemeinde, memberLoadOptions, () => catalogEntryRepository.FindById<PostleitzahlenCatalogEntry>(nrkpProbenahme.Herkunftsgemeinde != null ? nrkpProbenahme.Herkunftsgemeinde.Id : null));
                LoadAndAssignMember(nrkpProbenahme, p => p.ZusatzHerkunft, memberLoadOptions, () => catalogEntryRepository.FindById<HerkunftAngabenCatalogEntry>(nrkpProbenahme.ZusatzHerkunft != null ? nrkpProbenahme.ZusatzHerkunft.Id : null));
                LoadAndAssignMember(nrkpProbenahme, p => p.GegenZweitprobeArt, memberLoadOptions, () => catalogEntryRepository.FindById<GzpCatalogEntry>(nrkpProbenahme.GegenZweitprobeArt != null ? nrkpProbenahme.GegenZweitprobeArt.Id : null));
                LoadAndAssignMember(nrkpProbenahme, p => p.ZusatzAngabeMatrixCode, memberLoadOptions, () => catalogEntryRepository.FindById<ZusatzMatrixCodeAngabenCatalogEntry>(nrkpProbenahme.ZusatzAngabeMatrixCode != null ? nrkpProbenahme.ZusatzAngabeMatrixCode.Id : null));

                // Tierhalter

                if (nrkpProbenahme.Tierhalter != null) {
                    // Replaces the holder stub with the full source record; if that record also
                    // appears in BezugsQuellen it is removed there, so it is listed only as
                    // holder.
                    nrkpProbenahme.Tierhalter = bezugsquellenRepository.FindById(nrkpProbenahme.Tierhalter.Id);
                    if (nrkpProbenahme.BezugsQuellen.Contains(nrkpProbenahme.Tierhalter)) {
                        nrkpProbenahme.BezugsQuellen.Remove(nrkpProbenahme.Tierhalter);
                    }
                }


                // Materials

                nrkpProbenahme.Materialien = new List<NrkpMaterial>(DomainTypeHelper.FindAllAssociationsForBaseDomainObject(nrkpProbenahme, "PROBENAHMEN_NRKP_MATERIAL", "PROBENAHMEN_ID",
                                                                                                                            "NRKP_MATERIAL_ID", delegate (string i) { return nrkpMaterialRepository.FindById(i); }));

                // Stoffgruppen

                nrkpProbenahme.Stoffgruppen = new List<StoffgruppeCatalogEntry>(DomainTypeHelper.FindAllAssociationsForBaseDomainObject(nrkpProbenahme, "PROBENAHMEN_C_STOFFGRUPPEN", "PROBENAHMEN_ID", "C_STOFFGRUPPE_ID",
                                                                                                                                         delegate (string i) { return catalogEntryRepository.FindById<StoffgruppeCatalogEntry>(i); }));

                // Materials and substance groups above load regardless of the options, but the
                // sample-plan position is read only when the options allow it.
                if (CanLoadMember(p => p.ProbenplanPosition, memberLoadOptions)) {
                    var ppoAssoc = DomainTypeHelper.FindAllAssociationsForBaseDomainObject(nrkpProbenahme, "PPLAN_POS_PROBENAHMEN", "PROBENAHMEN_ID", "PROBENPLAN_POSITIONEN_ID",
                                                                                           delegate (string idc) { return probenplanPositionRepository.FindById(idc); });
                    
                    // The link table could return several positions; only the first is kept, and
                    // an empty result sets ProbenplanPosition to null.
                    if (ppoAssoc != null) {
                        nrkpProbenahme.ProbenplanPosition = ppoAssoc.FirstOrDefault();
                    }
                }
            }

            // Null here means no sampling with that Id was found.
            return nrkpProbenahme;
        }

        #endregion
    }
}
