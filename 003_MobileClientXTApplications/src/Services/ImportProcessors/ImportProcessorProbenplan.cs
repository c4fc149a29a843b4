/*
 * Turns one received sample-plan record into a local position entity of the matching kind (Lm, Fm,
 * Nrkp or Hyg) and stores it. ImportEntity picks the kind from the record's runtime type and looks
 * up any local position with the same external id. It then hands both to the importer for that
 * kind. Each importer first calls CreateProbenplanPosition for the fields every kind shares, then
 * adds its own fields, resolving each catalog reference by its sid through the shared catalog
 * repository. Only the Id of an earlier local position is reused; a fresh object is built each
 * time, so nothing else from the old object is carried over.
 */
using System;
using System.ComponentModel.Composition.Hosting;

using MobileClientXT.Domain;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Domain.External.Generated;

namespace MobileClientXT.Applications.Services.ImportProcessors
{
    /// <summary>
    /// Resolves its repositories once, in the constructor, and shares them across every import call
    /// made on the instance.
    /// </summary>
    public class ImportProcessorProbenplan : AbstractImportProcessor
    {
        /// <summary>
        /// Betriebe named in a position are found here by their external id; those not present
        /// locally are left out of the position.
        /// </summary>
        private readonly IBetriebRepository                   betriebRepository;
        private readonly ILmProbenplanPositionRepository      lmProbenplanPositionRepository;
        private readonly IFmProbenplanPositionRepository      fmProbenplanPositionRepository;
        private readonly INrkpProbenplanPositionRepository    nrkpProbenplanPositionRepository;
        private readonly IHygProbenplanPositionRepository     hygProbenplanPositionRepository;
        /// <summary>
        /// Catalog lookups by sid for all four kinds and for the shared builder go through this one
        /// repository.
        /// </summary>
        private readonly ICatalogEntryRepository              catalogEntryRepository;

        /// <summary>
        /// GetExportedValue throws unless the container holds exactly one export for the requested
        /// contract, so all six repositories must be registered before this processor is built.
        /// </summary>
        public ImportProcessorProbenplan(CompositionContainer container)
            : base(container)
        {
            lmProbenplanPositionRepository     = (ILmProbenplanPositionRepository)    container.GetExportedValue<ILmProbenplanPositionRepository>();
            fmProbenplanPositionRepository     = (IFmProbenplanPositionRepository)    container.GetExportedValue<IFmProbenplanPositionRepository>();
            nrkpProbenplanPositionRepository   = (INrkpProbenplanPositionRepository)  container.GetExportedValue<INrkpProbenplanPositionRepository>();
            hygProbenplanPositionRepository    = (IHygProbenplanPositionRepository)   container.GetExportedValue<IHygProbenplanPositionRepository>();
            betriebRepository                  = (IBetriebRepository)                 container.GetExportedValue<IBetriebRepository>();
            catalogEntryRepository             = (ICatalogEntryRepository)            container.GetExportedValue<ICatalogEntryRepository>();
        }

        /// <summary>
        /// Returns the stored position, or null for null input or for a record whose type matches
        /// none of the four branches. Each branch fetches an existing position by the same external
        /// id and passes it to the importer, which only reads its Id, so the new object keeps that
        /// Id.
        /// </summary>
        public ProbenplanPositionBase ImportEntity(probenplanBaseType probenplan)
        {
            if (probenplan != null)
            {
                // The type tests run in the order Lm, Fm, Nrkp, Hyg and the first match returns,
                // so a record is imported as at most one kind.
                if (probenplan is probenplanLmType)
                {
                    var local_probenplan = probenplan as probenplanLmType;
                    var local = ImportLmProbenplanPosition(local_probenplan, lmProbenplanPositionRepository.FindByExternalId(probenplan.id, false));
                    // The importers return null only for null input, and the record here is
                    // non-null after the type test, so Store runs whenever this branch is taken.
                    if (local != null)
                    {
                        lmProbenplanPositionRepository.Store(local);
                    }

                    return local;
                }

                if (probenplan is probenplanFmType)
                {
                    var local_probenplan = probenplan as probenplanFmType;
                    var local = ImportFmProbenplanPosition(local_probenplan, fmProbenplanPositionRepository.FindByExternalId(probenplan.id, false));
                    if (local != null)
                    {
                        fmProbenplanPositionRepository.Store(local);
                    }

                    return local;
                }

                if (probenplan is probenplanNrkpType)
                {
                    var local_probenplan = probenplan as probenplanNrkpType;
                    var local = ImportNrkpProbenplanPosition(local_probenplan, nrkpProbenplanPositionRepository.FindByExternalId(probenplan.id, false));
                    if(local != null)
                    {
                        nrkpProbenplanPositionRepository.Store(local);
                    }

                    return local;
                }

                if (probenplan is probenplanHygType)
                {
                    var local_probenplan = probenplan as probenplanHygType;
                    var local = ImportHygProbenplanPosition(local_probenplan, hygProbenplanPositionRepository.FindByExternalId(probenplan.id, false));
                    if (local != null)
                    {
                        hygProbenplanPositionRepository.Store(local);
                    }

                    return local;
                }
            }

            // Reached for null input and for unhandled record types; nothing is stored in either
            // case.
            return null;
        }

        /// <summary>
        /// Builds an Lm position from the shared fields plus Produktarten, Untersuchungsziele,
        /// Probenumfang, Probenart, Betriebsarten and the internal remark. probenplanPosition is
        /// only read for its Id.
        /// </summary>
        private LmProbenplanPosition ImportLmProbenplanPosition(probenplanLmType probenplan, ProbenplanPositionBase probenplanPosition = null)
        {
            if (probenplan == null)
            {
                return null;
            }

            var localProbenplanPosition = CreateProbenplanPosition<LmProbenplanPosition>(probenplan, probenplanPosition != null ? probenplanPosition.Id : null);

            if (probenplan.produktarten != null)
            {
                probenplan.produktarten.ForEach(p => 
                    {
                        // An entry flagged vorbelegung becomes the preferred Produktart; if
                        // several are flagged, the last one processed wins. The lookup result is
                        // assigned without the null check applied to alternatives below.
                        if (p.vorbelegung)
                        {
                            localProbenplanPosition.PreferedProduktart = catalogEntryRepository.FindByExternalId<ProduktartenCatalogEntry>(p.sid);
                        }
                        else
                        {
                            // Non-preferred entries are collected as alternatives, skipping sids
                            // the catalog does not return.
                            var alternativeProduktart = catalogEntryRepository.FindByExternalId<ProduktartenCatalogEntry>(p.sid);
                            if (alternativeProduktart != null)
                            {
                                localProbenplanPosition.AlternativeProduktarten.Add(alternativeProduktart);
                            }
                        }
                    });
            }

            if (probenplan.untersuchungsziele != null)
            {
                probenplan.untersuchungsziele.ForEach(uziel =>
                    {
                        var untersuchungsZiel = catalogEntryRepository.FindByExternalId<UntersuchungsZieleCatalogEntry>(uziel.sid);
                        if (untersuchungsZiel != null)
                        {
                            localProbenplanPosition.UntersuchungsZiele.Add(untersuchungsZiel);
                        }
                    });
            }

            // Anzahl and Menge are copied as given, with no Specified check; Gebinde and Einheit
            // are looked up only when their reference element is present, otherwise they become
            // null.
            if (probenplan.probenumfang != null)
            {
                localProbenplanPosition.ProbenumfangAnzahl = probenplan.probenumfang.anzahl;
                localProbenplanPosition.ProbenumfangMenge = probenplan.probenumfang.menge;
                localProbenplanPosition.ProbenumfangGebinde = probenplan.probenumfang.gebinde != null ? catalogEntryRepository.FindByExternalId<GebindeCatalogEntry>(probenplan.probenumfang.gebinde.sid) : null;
                localProbenplanPosition.ProbenumfangEinheit = probenplan.probenumfang.einheit != null ? catalogEntryRepository.FindByExternalId<EinheitenCatalogEntry>(probenplan.probenumfang.einheit.sid) : null;
            }

            // Probenart is assigned in every case, so a missing reference sets it to null.
            localProbenplanPosition.Probenart = probenplan.probenart != null ? catalogEntryRepository.FindByExternalId<ProbenartenCatalogEntry>(probenplan.probenart.sid) : null;

            // Betriebsarten fill PreferedBetriebsarten in input order; sids with no catalog entry
            // are dropped.
            if (probenplan.betriebsarten != null)
            {
                probenplan.betriebsarten.ForEach(betriebsArt =>
                    {
                        var localBetriebsArt = catalogEntryRepository.FindByExternalId<BetriebsartenCatalogEntry>(betriebsArt.sid);
                        if (localBetriebsArt != null)
                        {
                            localProbenplanPosition.PreferedBetriebsarten.Add(localBetriebsArt);
                        }
                    });
            }

            // In this class only the Lm importer copies the internal remark; the shared builder
            // copies the general remark.
            localProbenplanPosition.BemerkungIntern = probenplan.bemerkungIntern;

            return localProbenplanPosition;
        }

        /// <summary>
        /// Builds an Fm position: Futtermittel category and kinds, Betriebsart category, analysis
        /// orders, Probenart and Betriebsarten. probenplanPosition is only read for its Id.
        /// </summary>
        private FmProbenplanPosition ImportFmProbenplanPosition(probenplanFmType probenplan, ProbenplanPositionBase probenplanPosition = null)
        {
            if(probenplan == null)
            {
                return null;
            }

            var localProbenplanPosition = CreateProbenplanPosition<FmProbenplanPosition>(probenplan, probenplanPosition != null ? probenplanPosition.Id : null);

            // The category is set only when the catalog returns an entry, so an unknown sid leaves
            // the property as the new object holds it.
            if (probenplan.futtermittelartkategorie != null)
            {
                var futtermittelartKategorie = catalogEntryRepository.FindByExternalId<FuttermittelartKategorieCatalogEntry>(probenplan.futtermittelartkategorie.sid);
                if(futtermittelartKategorie != null)
                {
                    localProbenplanPosition.FuttermittelartKategorie = futtermittelartKategorie;
                }
            }

            // Futtermittel kinds are added in input order; unknown sids are skipped.
            if (probenplan.futtermittelarten != null)
            {
                probenplan.futtermittelarten.ForEach(futart =>
                    {
                        var localFuttermittelArt = catalogEntryRepository.FindByExternalId<FuttermittelartCatalogEntry>(futart.sid);
                        if (localFuttermittelArt != null)
                        {
                            localProbenplanPosition.FuttermittelArten.Add(localFuttermittelArt);
                        }
                    });
            }

            // Same rule as the Futtermittel category: assigned only on a successful lookup.
            if (probenplan.betriebsartkategorie != null)
            {
                var betriebsArtKategorie = catalogEntryRepository.FindByExternalId<BetriebsartKategorieCatalogEntry>(probenplan.betriebsartkategorie.sid);
                if(betriebsArtKategorie != null)
                {
                    localProbenplanPosition.BetriebsartKategorie = betriebsArtKategorie;
                }
            }

            // Analysis orders are read only when laborDaten is also present; a record with orders
            // but no lab data ends up with an empty order list.
            if(probenplan.laborDaten != null && probenplan.untersuchungsauftraege != null)
            {
                probenplan.untersuchungsauftraege.ForEach(uauftr =>
                    {
                        // Each order is resolved through its parameter sid; orders whose parameter
                        // is not in the catalog are skipped entirely.
                        var uauftrag = catalogEntryRepository.FindByExternalId<UntersuchungsAuftragCatalogEntry>(uauftr.parameter.sid);
                        if(uauftrag != null)
                        {
                            // The reference unit and measuring unit are written onto the looked-up
                            // catalog entry object itself, which then becomes the order's
                            // Untersuchung.
                            uauftrag.BezugsMasseinheitCatalogEntry = catalogEntryRepository.FindByExternalId<BezugsMasseinheitCatalogEntry>(uauftr.bezugsmasseinheit.sid);
                            uauftrag.EinheitenCatalogEntry = catalogEntryRepository.FindByExternalId<EinheitenCatalogEntry>( uauftr.masseinheit.sid);

                            // Pos uses lfdnr only when lfdnrSpecified is set; for example
                            // lfdnrSpecified false with lfdnr 3 gives Pos 0.
                            FmUntersuchungsAuftragsPosition untersuchungsAuftrag = new FmUntersuchungsAuftragsPosition
                                {
                                    Untersuchung      = uauftrag, 
                                    ProbenPlanPosition = localProbenplanPosition, 
                                    Pos               = uauftr.parameter.lfdnrSpecified ? uauftr.parameter.lfdnr : 0,
                                };
                            // Called straight after construction, before Soll is set and before
                            // the order joins the position's list.
                            untersuchungsAuftrag.InitializeAndAdd();

                            // Follows the XmlSerializer Specified pattern: Soll is taken only when
                            // the record flags it as sent, otherwise the order keeps its initial
                            // value.
                            if (uauftr.parameter.sollSpecified)
                            {                        
                                untersuchungsAuftrag.Soll = uauftr.parameter.soll;
                            }

                            localProbenplanPosition.UntersuchungsAuftragsPositionen.Add(untersuchungsAuftrag);
                        }
                    });
            }

            // Probenart and Betriebsarten follow the same rules as for Lm positions.
            localProbenplanPosition.Probenart  = probenplan.probenart != null ? catalogEntryRepository.FindByExternalId<ProbenartenCatalogEntry>(probenplan.probenart.sid) : null;

            if (probenplan.betriebsarten != null)
            {
                probenplan.betriebsarten.ForEach(betriebsArt =>
                    {
                        var localBetriebsArt = catalogEntryRepository.FindByExternalId<BetriebsartenCatalogEntry>(betriebsArt.sid);
                        if (localBetriebsArt != null)
                        {
                            localProbenplanPosition.PreferedBetriebsarten.Add(localBetriebsArt);
                        }
                    });
            }

            return localProbenplanPosition;
        }

        /// <summary>
        /// Builds an Nrkp position: Nrkp Probenart, sampling place, animal type, materials with
        /// their amounts, Untersuchungsziele and Stoffgruppen. probenplanPosition is only read for
        /// its Id.
        /// </summary>
        private NrkpProbenplanPosition ImportNrkpProbenplanPosition(probenplanNrkpType probenplan, ProbenplanPositionBase probenplanPosition = null)
        {
            if(probenplan == null)
            {
                return null;
            }

            var localProbenplanPosition = CreateProbenplanPosition<NrkpProbenplanPosition>(probenplan, probenplanPosition != null ? probenplanPosition.Id : null);

            // Each of these three references becomes null when its element is absent from the
            // record.
            localProbenplanPosition.Probenart        = (NrkpProbenartenCatalogEntry)   (probenplan.probenart != null ? catalogEntryRepository.FindByExternalId<NrkpProbenartenCatalogEntry>(probenplan.probenart.sid) : null);
            localProbenplanPosition.ProbenahmeOrt    =                                 probenplan.probenahmeOrt != null ? catalogEntryRepository.FindByExternalId<ProbenahmeOrtCatalogEntry>(probenplan.probenahmeOrt.sid) : null;
            localProbenplanPosition.Tierart          =                                 probenplan.nrkpTierart   != null ? catalogEntryRepository.FindByExternalId<NrkpTierartCatalogEntry>(probenplan.nrkpTierart.sid) : null;

            if(probenplan.nrkpMaterialien != null)
            {
                // A new NrkpMaterial is added for every incoming material, in input order, even
                // when its material reference is missing or not found.
                foreach(var material in probenplan.nrkpMaterialien)
                {
                    var localMaterial = new NrkpMaterial();
                    
                    localMaterial.Material    = material.material != null ? catalogEntryRepository.FindByExternalId<NrkpMaterialCatalogEntry>(material.material.sid) : null;

                    if(material.probenumfang != null)
                    {
                        // anzahl is converted to Double? and copied only when flagged as
                        // specified; for example anzahlSpecified false leaves Anzahl as the new
                        // material holds it rather than taking the raw value.
                        if(material.probenumfang.anzahlSpecified)
                        {
                           localMaterial.Anzahl  = (Double?)material.probenumfang.anzahl;
                        }

                        // Menge follows the same Specified rule as Anzahl.
                        if(material.probenumfang.mengeSpecified)
                        {
                            localMaterial.Menge   = material.probenumfang.menge;
                        }

                        // Gebinde and unit are looked up only when the probenumfang element
                        // carries them; otherwise they are null.
                        localMaterial.Gebinde      = material.probenumfang.gebinde != null ? catalogEntryRepository.FindByExternalId<GebindeCatalogEntry>(material.probenumfang.gebinde.sid) : null;
                        localMaterial.MengenEinheit = material.probenumfang.einheit != null ? catalogEntryRepository.FindByExternalId<EinheitenCatalogEntry>(material.probenumfang.einheit.sid) : null;
                    }

                    localMaterial.Bemerkung = material.bemerkung;

                    localProbenplanPosition.Materialien.Add(localMaterial);
                }
            }

            // Untersuchungsziele are added in input order; unknown sids are skipped.
            if(probenplan.untersuchungsziele != null)
            {
                probenplan.untersuchungsziele.ForEach(uziel =>
                    {
                        var localUziel = catalogEntryRepository.FindByExternalId<UntersuchungsZieleCatalogEntry>(uziel.sid);
                        if(localUziel != null)
                        {
                            localProbenplanPosition.UntersuchungsZiele.Add(localUziel);
                        }
                    });
            }

            if(probenplan.stoffgruppen != null)
            {
                // Stoffgruppen receive the lookup result for each entry directly, without the null
                // check used for Untersuchungsziele above.
                foreach(var stoffgruppe in probenplan.stoffgruppen)
                {
                    localProbenplanPosition.Stoffgruppen.Add(catalogEntryRepository.FindByExternalId<StoffgruppeCatalogEntry>(stoffgruppe.sid));
                }
            }

            return localProbenplanPosition;
        }

        /// <summary>
        /// Builds a Hyg position: Hyg Probenart, materials with animal type, count and preset flag,
        /// and Untersuchungsziele. probenplanPosition is only read for its Id.
        /// </summary>
        private HygProbenplanPosition ImportHygProbenplanPosition(probenplanHygType probenplan, ProbenplanPositionBase probenplanPosition = null)
        {
            if (probenplan == null)
            {
                return null;
            }

            var localProbenplanPosition = CreateProbenplanPosition<HygProbenplanPosition>(probenplan, probenplanPosition != null ? probenplanPosition.Id : null);

            // A missing probenart reference sets Probenart to null.
            localProbenplanPosition.Probenart = (HygProbenartenCatalogEntry)(probenplan.probenart != null ? catalogEntryRepository.FindByExternalId<HygProbenartenCatalogEntry>(probenplan.probenart.sid) : null);

            if (probenplan.hygMaterialien != null)
            {
                // One HygMaterial per incoming material, in input order, whether or not its
                // references resolve.
                foreach (var material in probenplan.hygMaterialien)
                {
                    var localMaterial = new HygMaterial();

                    localMaterial.Material = material.material != null ? catalogEntryRepository.FindByExternalId<HygMaterialCatalogEntry>(material.material.sid) : null;
                    localMaterial.Tierart = material.tierart != null ? catalogEntryRepository.FindByExternalId<HygTierartCatalogEntry>(material.tierart.sid) : null;

                    // Anzahl is copied only when anzahlSpecified is set.
                    if(material.anzahlSpecified)
                    {
                        localMaterial.Anzahl = material.anzahl;
                    }

                    // True only when the flag is both specified and true; for example
                    // vorbelegungSpecified false with vorbelegung true gives false.
                    localMaterial.Vorbelegung = material.vorbelegungSpecified && material.vorbelegung ? true : false;

                    localProbenplanPosition.Materialien.Add(localMaterial);
                }
            }

            // Untersuchungsziele are added in input order; unknown sids are skipped.
            if (probenplan.untersuchungsziele != null)
            {
                probenplan.untersuchungsziele.ForEach(uziel =>
                    {
                        var localUziel = catalogEntryRepository.FindByExternalId<UntersuchungsZieleCatalogEntry>(uziel.sid);
                        if (localUziel != null)
                        {
                            localProbenplanPosition.UntersuchungsZiele.Add(localUziel);
                        }
                    });
            }

            return localProbenplanPosition;
        }

        /// <summary>
        /// Creates the position through the new() constraint and fills the fields all four kinds
        /// share. probenplanPositionId is null when no local position with this external id was
        /// found; ExternalId comes from the same record id that ImportEntity used for that lookup.
        /// </summary>
        private TProbenPlanType CreateProbenplanPosition<TProbenPlanType>(probenplanBaseType probenplan, String probenplanPositionId = null)
            where TProbenPlanType : ProbenplanPositionBase, new()
        {
            var localProbenplanPosition = new TProbenPlanType();

            localProbenplanPosition.Id       = probenplanPositionId;
            localProbenplanPosition.ExternalId     = probenplan.id;
            localProbenplanPosition.Bemerkung      = probenplan.bemerkung;
            localProbenplanPosition.Bezeichnung    = probenplan.bezeichnung;
            localProbenplanPosition.ZusatzBezeichnung = probenplan.zusatzbezeichnung;
            // Amount takes soll directly, with no Specified check.
            localProbenplanPosition.Amount         = probenplan.soll;

            // Plan numbers and project data are copied only when kennungPlan is present.
            if (probenplan.kennungPlan != null)
            {
                localProbenplanPosition.NummerExtern = probenplan.kennungPlan.extNr;
                localProbenplanPosition.NummerIntern = probenplan.kennungPlan.intNr;
                localProbenplanPosition.ProjektBezeichnung = probenplan.kennungPlan.projektBez;
                localProbenplanPosition.ProjektNummer = probenplan.kennungPlan.projektNr;
            }
            
            // Each date bound becomes null unless its Specified flag is set; for example
            // datumVonSpecified true and datumBisSpecified false give a period with a start and an
            // open end. Without the period element both properties stay as the new object holds
            // them.
            if (probenplan.entnahmeZeitraum != null)
            {
                localProbenplanPosition.EntnahmeZeitraumBis = probenplan.entnahmeZeitraum.datumBisSpecified ? probenplan.entnahmeZeitraum.datumBis : (DateTime?)null;
                localProbenplanPosition.EntnahmeZeitraumVon = probenplan.entnahmeZeitraum.datumVonSpecified ? probenplan.entnahmeZeitraum.datumVon : (DateTime?)null;
            }
            
            if (probenplan.anlieferZeitraum != null)
            {
                localProbenplanPosition.AnlieferZeitraumBis = probenplan.anlieferZeitraum.datumBisSpecified ? probenplan.anlieferZeitraum.datumBis : (DateTime?)null;
                localProbenplanPosition.AnlieferZeitraumVon = probenplan.anlieferZeitraum.datumVonSpecified ? probenplan.anlieferZeitraum.datumVon : (DateTime?)null;
            }

            // Schwerpunkte are added in input order; sids without a catalog entry are skipped.
            if (probenplan.schwerpunkte != null)
            {
                probenplan.schwerpunkte.ForEach(schwerpunkt =>
                    {
                        var localSchwerpunkt = catalogEntryRepository.FindByExternalId<PSchwerpunkteCatalogEntry>(schwerpunkt.sid);
                        if (localSchwerpunkt != null)
                        {
                            localProbenplanPosition.Schwerpunkte.Add(localSchwerpunkt);
                        }
                    });
            }

            // The two lab identities are copied only when their elements exist, while AnlieferOrt,
            // AZGZ and Bearbeiter are set whenever lab data is present, with AnlieferOrt null if
            // its reference is absent.
            if (probenplan.laborDaten != null)
            {
                if (probenplan.laborDaten.labor != null)
                {
                    localProbenplanPosition.LaborAdvKennung = probenplan.laborDaten.labor.advKennung;
                    localProbenplanPosition.LaborBezeichnung = probenplan.laborDaten.labor.bez;
                }

                if (probenplan.laborDaten.untersuchendesLabor != null)
                {
                    localProbenplanPosition.UntersuchendesLaborAdvKennung = probenplan.laborDaten.untersuchendesLabor.advKennung;
                    localProbenplanPosition.UntersuchendesLaborBezeichnung = probenplan.laborDaten.untersuchendesLabor.bez;
                }
             
                localProbenplanPosition.AnlieferOrt   = probenplan.laborDaten.anlieferort != null ? catalogEntryRepository.FindByExternalId<AnlieferOrteCatalogEntry>(probenplan.laborDaten.anlieferort.sid) : null;
                localProbenplanPosition.LaborAZGZ     = probenplan.laborDaten.azgz;
                localProbenplanPosition.LaborBearbeiter = probenplan.laborDaten.bearbeiter;
            }

            if (probenplan.betriebe != null)
            {
                probenplan.betriebe.ForEach(betrieb =>
                    {
                        // Uses the same false argument as the lookups in ImportEntity; Betriebe
                        // not found locally are left out.
                        var localBetrieb = betriebRepository.FindByExternalId(betrieb.id, false);
                        if (localBetrieb != null)
                        {
                            localProbenplanPosition.Betriebe.Add(localBetrieb);
                        }
                    });
            }

            if (probenplan.ueberwacher != null)
            {
                // Supervisors are joined into one string, one per line; for example two names give
                // the first name, a newline, then the second, and an empty list gives an empty
                // string.
                localProbenplanPosition.Ueberwacher = String.Join(Environment.NewLine, probenplan.ueberwacher);
            }

            // True only when meine is both specified and true; any other combination gives false.
            localProbenplanPosition.IsEigener = probenplan.meineSpecified && probenplan.meine ? true : false;

            return localProbenplanPosition;
        }

        #region Abstract overrides

        /// <summary>
        /// Nothing to prepare: every repository is already resolved in the constructor.
        /// </summary>
        public override void PrepareProcessor()
        {            
        }


        /// <summary>
        /// Nothing is done after the imports and nothing is added to the result.
        /// </summary>
        public override void FinalizeProcessor(SyncJobResult result)
        {
        }

        #endregion
    }
}
