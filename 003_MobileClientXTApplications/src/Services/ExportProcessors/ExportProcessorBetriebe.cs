/*
 * Converts one local Betrieb into the generated betriebType request object for export and pairs it
 * with a meta record built by the base class. BuildRequestValuesForTransferable is the entry
 * point. It always copies the external id, but it copies master data, address, responsible person
 * and Merkmale only when the Betrieb is flagged as changed. It then always runs the three
 * collection builders, which keep only entries whose UpdatedOn is later than the last final-sync
 * date from the configuration service, tagging each as deleted, added or, with no tag, changed.
 * The Merkmale and Sortiment parts depend on FbGlobal.Current, so LM and FM produce different
 * payloads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Applications.Services.ExportProcessors
{
    /// <summary>
    /// Export processor for Betrieb transferables. Its two services are taken from the composition
    /// container once, in the constructor, and reused for every Betrieb exported.
    /// </summary>
    public class ExportProcessorBetriebe : AbstractExportProcessor
    {

        /// <summary>
        /// Used only to look up the first date a Kontrollbereich was used in a Kontrolle, which can
        /// move its sent gueltigVon to an earlier date.
        /// </summary>
        private readonly IBetriebsAbteilungRepository betriebsAbteilungRepository;
        /// <summary>
        /// Supplies the last final-sync date that decides which Kontrollbereiche, personnel entries
        /// and Sortiment positions are exported.
        /// </summary>
        private readonly IConfigurationService configurationService;


        /// <summary>
        /// Both lookups use MEF's GetExportedValue, which throws if the container holds no export,
        /// or more than one, for the requested contract, so a missing service fails here rather
        /// than during an export.
        /// </summary>
        public ExportProcessorBetriebe(CompositionContainer container) : base(container)
        {
            this.container = container;
            this.configurationService = container.GetExportedValue<IConfigurationService>();
            this.betriebsAbteilungRepository = container.GetExportedValue<IBetriebsAbteilungRepository>();
        }

        /// <summary>
        /// Builds the meta record and payload for one Betrieb. The payload always carries the
        /// external id and the filtered child collections, while descriptive fields are filled only
        /// when IsBetriebDatenChanged is set and otherwise keep their defaults. The transferable
        /// must be a Betrieb, since the cast below throws InvalidCastException for any other type.
        /// </summary>
        public override Tuple<metaType, Object> BuildRequestValuesForTransferable(Transferable transferable, UserSettings settings)
        {
            metaType meta = BuildMetaType(typeof(Betrieb).FullName, "");

            Betrieb localBetrieb = (Betrieb)transferable;

            logger.Info("Betrieb: {0} {1} (Id: {2})", localBetrieb.Bezeichnung, localBetrieb.Zusatzbezeichnung, localBetrieb.Id);

            var betrieb = new betriebType();

            // The external id is copied even when nothing about the Betrieb itself changed, so the
            // child collections below are always tied to a Betrieb id.
            betrieb.id = localBetrieb.ExternalId;

            // Only a changed Betrieb sends master data, address, responsible person and Merkmale.
            // An unchanged one still sends whatever Kontrollbereiche, personnel and Sortiment
            // entries changed since the last final sync.
            if(localBetrieb.IsBetriebDatenChanged) {
                betrieb.bezeichnung = localBetrieb.Bezeichnung;
                betrieb.zusatzbezeichnung = localBetrieb.Zusatzbezeichnung;
                betrieb.telefax = localBetrieb.Telefax;
                betrieb.mobil = localBetrieb.Mobil;
                betrieb.telefon = localBetrieb.Telefon;
                betrieb.email = localBetrieb.Email;
                betrieb.internet = localBetrieb.Internet;
                betrieb.bemerkung = localBetrieb.Bemerkung;

                // The address object is created only inside this branch, so an unchanged Betrieb
                // sends no address object at all rather than an empty one.
                betrieb.adresse = new noCommonTypeAdressType();
                betrieb.adresse.strasse = localBetrieb.Strasse;
                betrieb.adresse.hausnummer = localBetrieb.Hausnummer;
                betrieb.adresse.ort = localBetrieb.Ort;
                betrieb.adresse.ortsteil = localBetrieb.Ortsteil;
                betrieb.teilort = localBetrieb.Teilort;
                betrieb.adresse.plz = localBetrieb.Plz;

                // The responsible person element is created when at least one of first or last
                // name is non-empty. With both names null or empty, verantwortlicher stays unset,
                // and one empty name is sent as it stands beside the other.
                if(!string.IsNullOrEmpty(localBetrieb.VerantwortlicherVorname) || !string.IsNullOrEmpty(localBetrieb.VerantwortlicherNachname)) {
                    betrieb.verantwortlicher = new verantwortlicherType();
                    betrieb.verantwortlicher.vorname = localBetrieb.VerantwortlicherVorname;
                    betrieb.verantwortlicher.nachname = localBetrieb.VerantwortlicherNachname;
                }

                // Merkmale are part of the master data and are therefore sent only together with
                // it.
                SetMerkmale(ref betrieb, localBetrieb);
            }

            // These builders run whether or not the master data changed. Each one looks only at
            // entries updated strictly after the last final-sync date.
            SetKontrollBereiche(ref betrieb, localBetrieb);
            SetBetriebsPersonal(ref betrieb, localBetrieb);

            SetBetriebsSortiment(ref betrieb, localBetrieb);


            // Betriebsarten, Massnahmen and Termine are cleared explicitly, so this processor
            // sends none of them for a Betrieb.
            betrieb.betriebsarten = null;
                        
            betrieb.massnahmen = null;
                    
            betrieb.termine = null;

            return Tuple.Create(meta, (Object)betrieb);
        }

        /// <summary>
        /// Fills betrieb.merkmale with the Fachbereich-specific characteristics. For LM and FM, a
        /// new merkmaleXTType replaces any earlier value. For a null Betrieb, or any other
        /// Fachbereich, merkmale is left unchanged.
        /// </summary>
        private void SetMerkmale(ref betriebType betrieb, Betrieb localBetrieb)
        {
            if (localBetrieb == null)
            {
                return;
            }

            switch (FbGlobal.Current)
            {
                case FbGlobal.MobilFachbereich.LM:
                    // LM sends opening hours, rest days, season data, the risk category info and
                    // the annual turnover. infoRisikokategorieErfolgtAmSpecified follows the info
                    // flag, and a null info date becomes DateTime.MinValue through
                    // GetValueOrDefault. Each catalog reference becomes a katalogXTType whose sid
                    // is the catalog entry's ExternalId, or null when the entry is unset.
                    betrieb.merkmale = new merkmaleXTType()
                                       {
                                           merkmaleLM = new betriebmerkmaleLMType
                                                        {
                                                            oeffnungszeiten = localBetrieb.Oeffnungszeiten,
                                                            ruhetage = localBetrieb.Ruhetage,
                                                            saisonbetrieb = localBetrieb.IsSaisonBetrieb,
                                                            saisonbetriebSpecified = true,
                                                            saisonbetriebVon = localBetrieb.SaisonBetriebVon,
                                                            saisonbetriebBis = localBetrieb.SaisonBetriebBis,
                                                            infoRisikokategorieErfolgtSpecified = true,
                                                            infoRisikokategorieErfolgt = localBetrieb.IsInfoRisikoKategorieErfolgt,
                                                            infoRisikokategorieErfolgtAmSpecified = localBetrieb.IsInfoRisikoKategorieErfolgt,
                                                            infoRisikokategorieErfolgtAm = localBetrieb.InfoRisikoKategorieErfolgtDatum.GetValueOrDefault(),
                                                            jahresumsatz = localBetrieb.JahresUmsatz != null ? new katalogXTType() {sid = localBetrieb.JahresUmsatz.ExternalId} : null
                                                        }
                                       };
                    break;
                case FbGlobal.MobilFachbereich.FM:
                    // FM sends Vertriebsorganisation, Lagerung, Handel, Transport and the
                    // Probenplan year and category as katalogXTType references by ExternalId, each
                    // null when unset. All boolean flags are marked specified. The two Anteil
                    // values are marked specified only when they have a value, with 0 filled in
                    // otherwise. The three BaZR fields all follow AenderungenBaZRDatum: with a
                    // date, bazrGeaendert is true and that date is sent. Without one, all three
                    // Specified flags are false and DateTime.Now only fills the unmarked field.
                    betrieb.merkmale = new merkmaleXTType()
                                       {
                                           merkmaleFM = new betriebmerkmaleFMType
                                                        {
                                                            vertriebsorganisation = localBetrieb.VertriebsOrganisation != null ? new katalogXTType() {sid = localBetrieb.VertriebsOrganisation.ExternalId} : null,
                                                            trocknungIndirektSpecified = true,
                                                            trocknungIndirekt = localBetrieb.TrocknungIndirekt,
                                                            trocknungDirektGrasLMmitOelSpecified = true,
                                                            trocknungDirektGrasLMmitOel = localBetrieb.TrocknungGrasOel,
                                                            trocknungDirektGrasLMmitGasSpecified = true,
                                                            trocknungDirektGrasLMmitGas = localBetrieb.TrocknungGrasGas,
                                                            trocknungDirektGrasLMmitFestSpecified = true,
                                                            trocknungDirektGrasLMmitFest = localBetrieb.TrocknungGrasFest,
                                                            trocknungDirektSonstmitOelSpecified = true,
                                                            trocknungDirektSonstmitOel = localBetrieb.TrocknungSonstOel,
                                                            trocknungDirektSonstmitGasSpecified = true,
                                                            trocknungDirektSonstmitGas = localBetrieb.TrocknungSonstGas,
                                                            trocknungDirektSonstmitFestSpecified = true,
                                                            trocknungDirektSonstmitFest = localBetrieb.TrocknungSonstFest,
                                                            streckengeschaeftSpecified = true,
                                                            streckengeschaeft = localBetrieb.IsStreckengeschaeft,
                                                            streckengeschaeftAnteilSpecified = localBetrieb.StreckengeschaeftAnteil.HasValue,
                                                            streckengeschaeftAnteil = localBetrieb.StreckengeschaeftAnteil ?? 0,
                                                            importStreckeSpecified = true,
                                                            importStrecke = localBetrieb.IsImportStrecke,
                                                            importStreckeAnteilSpecified = localBetrieb.ImportStreckeAnteil.HasValue,
                                                            importStreckeAnteil = localBetrieb.ImportStreckeAnteil ?? 0,
                                                            umschlagAuftragSpecified = true,
                                                            umschlagAuftrag = localBetrieb.IsUmschlagFuttermittelImAuftrag,
                                                            herstellungEinfacherMFMSpecified = true,
                                                            herstellungEinfacherMFM = localBetrieb.IsEinfacheMischfuttermittel,
                                                            probenplanGesetztSpecified = true,
                                                            probenplanGesetzt = localBetrieb.IsProbenplanGesetzt,
                                                            probenplanGesetztJahr = localBetrieb.ProbenplanGesetztJahr != null ? new katalogXTType() {sid = localBetrieb.ProbenplanGesetztJahr.ExternalId} : null,
                                                            probenplanGesetztBetriebskategorie = localBetrieb.ProbenplanGesetztBetriebkategorie != null ? new katalogXTType() {sid = localBetrieb.ProbenplanGesetztBetriebkategorie.ExternalId} : null,
                                                            probenplanGesetztBem = localBetrieb.ProbenplanGesetztBemerkung,
                                                            bazrGeaendertSpecified = localBetrieb.AenderungenBaZRDatum.HasValue,
                                                            bazrGeaendert = localBetrieb.AenderungenBaZRDatum.HasValue,
                                                            bazrGeaendertAmSpecified = localBetrieb.AenderungenBaZRDatum.HasValue,
                                                            bazrGeaendertAm = localBetrieb.AenderungenBaZRDatum ?? DateTime.Now,
                                                            emailPruefbericht = localBetrieb.EmailPruefbericht,
                                                            lagerung = localBetrieb.Lagerung != null ? new katalogXTType() {sid = localBetrieb.Lagerung.ExternalId} : null,
                                                            lagerungBem = localBetrieb.LagerungBemerkung,
                                                            handel = localBetrieb.Handel != null ? new katalogXTType() {sid = localBetrieb.Handel.ExternalId} : null,
                                                            handelBem = localBetrieb.HandelBemerkung,
                                                            transport = localBetrieb.Transport != null ? new katalogXTType() {sid = localBetrieb.Transport.ExternalId} : null,
                                                            transportBem = localBetrieb.TransportBemerkung
                                                        }
                                       };
                                            
                    break;
                default:
                    // Other Fachbereiche have no Merkmale mapping, so merkmale keeps its previous
                    // value.
                    break;
            }
        }

        /// <summary>
        /// Replaces betrieb.kontrollbereiche with the Kontrollbereiche changed since the last final
        /// sync. The field is reset to null first, so a Betrieb without Kontrollbereiche sends
        /// none. Once the local list is non-empty, a list is always sent, and it is empty when no
        /// entry passes the date filter.
        /// </summary>
        private void SetKontrollBereiche(ref betriebType betrieb, Betrieb localBetrieb)
        {
            betrieb.kontrollbereiche = null;
            if (localBetrieb == null || localBetrieb.BetriebsKontrollBereicheList.Count <= 0) { return; }

            betrieb.kontrollbereiche = new List<kontrollbereichBetriebType>();

            // Only entries with UpdatedOn strictly later than the last final-sync date pass, so an
            // entry updated at exactly that instant is skipped. The sync date is read from the
            // configuration service inside the predicate, once per entry.
            foreach (var betriebsKontrollBereich in
                localBetrieb.BetriebsKontrollBereicheList
                            .Where(bkb => bkb.UpdatedOn.CompareTo(
                                    configurationService.GetLastSyncDate(KeyConstants.FINAL_SYNC)) > 0))
            {
                // An entry without an ExternalId (null or empty) sends its local Id and is tagged
                // added. An entry with Deleted == 1 is tagged deleted, whether or not it has an
                // ExternalId. All other entries get no tag, which the log below reports as
                // changed. For example, an empty ExternalId with Deleted 0 gives id = local Id and
                // info "added". EntnahmeplatzCatalogEntry is read unconditionally, so every
                // exported entry needs one.
                var betriebsabteilung =   new kontrollbereichBetriebType
                  {
                      name = betriebsKontrollBereich.Name,
                      id = string.IsNullOrEmpty(betriebsKontrollBereich.ExternalId) ? betriebsKontrollBereich.Id : betriebsKontrollBereich.ExternalId,
                      info = betriebsKontrollBereich.Deleted == 1 ? "deleted" : string.IsNullOrEmpty(betriebsKontrollBereich.ExternalId) ? "added" : null,
                      lfdnr = betriebsKontrollBereich.Position, lfdnrSpecified = true, 
                      bereichsart = new katalogXTType() { sid = betriebsKontrollBereich.EntnahmeplatzCatalogEntry.ExternalId}
                  };

                // gueltigVon is marked specified only when the local entry has a start date.
                // Otherwise gueltigVonSpecified stays false.
                if (betriebsKontrollBereich.GueltigVon != null)
                {
                    var firstInspection = betriebsAbteilungRepository.FindFirstUsageDateInKontrollen(betriebsKontrollBereich);


                    betriebsabteilung.gueltigVonSpecified = true;
                    // The earlier of GueltigVon and the first Kontrolle using this area is taken
                    // by comparing ticks. A GueltigVon later than the first use is pulled back to
                    // that first use, and an earlier GueltigVon is kept. Because the result is
                    // built from ticks alone, the new DateTime has DateTimeKind.Unspecified.
                    betriebsabteilung.gueltigVon = firstInspection != null
                                                       ? new DateTime(Math.Min(betriebsKontrollBereich.GueltigVon.Value.Ticks,
                                                                               firstInspection.Value.Ticks))
                                                       : betriebsKontrollBereich.GueltigVon.Value;
                }

                // The placeholders are not in argument order: {1} is the name, {2} the lfdnr and
                // {3} the tag, with untagged entries logged as changed.
                logger.Info("Betrieb: {0} Kontrollbereich ({3}): {1} ({2})", localBetrieb.Bezeichnung,
                            betriebsabteilung.name, betriebsabteilung.lfdnr,
                            String.IsNullOrEmpty(betriebsabteilung.info) ? "changed" : betriebsabteilung.info);

                betrieb.kontrollbereiche.Add(betriebsabteilung);
            }
            

        }

        /// <summary>
        /// Replaces betrieb.betriebspersonal with the personnel entries updated after the last
        /// final sync. It follows the same null reset, non-empty-list and strict date rules as the
        /// Kontrollbereiche.
        /// </summary>
        private void SetBetriebsPersonal(ref betriebType betrieb, Betrieb localBetrieb)
        {
            betrieb.betriebspersonal = null;
            if (localBetrieb == null ||
                localBetrieb.BetriebsPersonalList.Count <= 0) { return; }

            betrieb.betriebspersonal = new List<personXTType>();

            foreach (BetriebsPersonal betriebsPersonal in
                localBetrieb.BetriebsPersonalList
                            .Where(bp => bp.UpdatedOn.CompareTo(
                                    configurationService.GetLastSyncDate(KeyConstants.FINAL_SYNC)) > 0))
            {
                // Here id and the added tag test ExternalId only for null, so an empty-string
                // ExternalId counts as present: it is sent as the id, and the entry is not tagged
                // added. The three role flags are always marked specified, so false values are
                // sent explicitly as well.
                personXTType person = new personXTType
                    {
                        betriebsverantwortlicher = betriebsPersonal.IsVerantwortlicher,
                        betriebsverantwortlicherSpecified = true,
                        inhaber = betriebsPersonal.IsInhaber,
                        inhaberSpecified = true,
                        betreiberpersonal = betriebsPersonal.IsBetreiberpersonal,
                        betreiberpersonalSpecified = true,
                        nachname = betriebsPersonal.Nachname,
                        vorname = betriebsPersonal.Vorname,
                        namevorsatz = betriebsPersonal.NamensVorsatz, 
                        namezusatz = betriebsPersonal.NamensZusatz, 
                        titel = betriebsPersonal.Titel, 
                        anrede = betriebsPersonal.Anrede, 
                        telefon = betriebsPersonal.Telefon, 
                        telefax = betriebsPersonal.Telefax, 
                        mobil = betriebsPersonal.Mobil, 
                        email = betriebsPersonal.Email, 
                        geburtsort = betriebsPersonal.Geburtsort, 
                        ort = betriebsPersonal.Ort, 
                        strasse = betriebsPersonal.Strasse, 
                        hausnummer = betriebsPersonal.Hausnummer, 
                        plz = betriebsPersonal.Plz,
                        id = betriebsPersonal.ExternalId ?? betriebsPersonal.Id, 
                        info = betriebsPersonal.Deleted == 1 ? "deleted" : betriebsPersonal.ExternalId == null ? "added" : null
                    };

                // geburtsdatum is assigned only when the local birth date is known, and otherwise
                // keeps its default value.
                if (betriebsPersonal.Geburtsdatum != null)
                    person.geburtsdatum = betriebsPersonal.Geburtsdatum.Value;




                // Functions are sent as catalog references carrying each entry's ExternalId as
                // sid. An empty local list becomes null rather than an empty list.
                if (betriebsPersonal.PersonalFunktionen.Count > 0)
                {
                    List<katalogXTType> list = betriebsPersonal.PersonalFunktionen
                                                               .Select(fkt => new katalogXTType(){ sid = fkt.ExternalId})
                                                               .ToList();

                    person.funktionen = list;
                }
                else
                {
                    person.funktionen = null;
                }

                // Sachkundenachweise follow the same rule: one catalog reference per entry, or
                // null when there are none.
                if (betriebsPersonal.SachkundeNachweise.Count > 0)
                {
                    List<katalogXTType> list = betriebsPersonal.SachkundeNachweise
                        .Select(sknw => new katalogXTType(){ sid = sknw.ExternalId}).ToList();

                    person.sachkundenachweise = list;
                }
                else
                {
                    person.sachkundenachweise = null;
                }

                // Logs with the local KompletterName, and reports untagged entries as changed.
                logger.Info("Betrieb: {0} Personal ({2}): {1}", localBetrieb.Bezeichnung, betriebsPersonal.KompletterName,
                            String.IsNullOrEmpty(person.info) ? "changed" : person.info);

                betrieb.betriebspersonal.Add(person);
            }
        }

        /// <summary>
        /// Fills betrieb.sortiment from the Sortiment positions changed since the last final sync.
        /// Unlike the other builders it does not reset first, so with a null Betrieb or no
        /// positions, sortiment keeps its previous value.
        /// </summary>
        private void SetBetriebsSortiment(ref betriebType betrieb, Betrieb localBetrieb)
        {
            if (localBetrieb == null ||
                localBetrieb.SortimentsPositionList.Count <= 0) { return; }

            betrieb.sortiment = new sortimentGesamtType();
            // Both Fachbereich lists start null. Only the FM branch below creates sortimentFM, and
            // sortimentDM is not filled anywhere in this method.
            betrieb.sortiment.sortimentDM = null;
            betrieb.sortiment.sortimentFM = null;

            switch (FbGlobal.Current)
            {
                case FbGlobal.MobilFachbereich.FM:
                {
                    betrieb.sortiment.sortimentFM = new List<sortimentFMType>();
                    // In FM every position must be an FmSortimentsPosition. Cast is lazy, so a
                    // position of another type throws InvalidCastException when the loop reaches
                    // it, not on this line.
                    var positions = localBetrieb.SortimentsPositionList.Cast<FmSortimentsPosition>();

                    // Same strict UpdatedOn filter as the other builders, with the sync date read
                    // once per position.
                    foreach (var sortimentsPos in
                        positions.Where(sp => sp.UpdatedOn.CompareTo(
                                    configurationService.GetLastSyncDate(KeyConstants.FINAL_SYNC)) > 0))
                    {
                        // Without a FuttermittelArt, sid is -1 and sidSpecified is false.
                        // sortimentID and the added tag use the null-only ExternalId test, so an
                        // empty-string ExternalId is sent as the id.
                        var sortimentFMType = new sortimentFMType()
                        { 
                            bezeichnung = sortimentsPos.Bezeichnung,
                            bemerkung = sortimentsPos.Bemerkung,
                            menge = sortimentsPos.Menge,
                            sortimentID = sortimentsPos.ExternalId ?? sortimentsPos.Id,
                            sidSpecified = sortimentsPos.FuttermittelArt != null,
                            sid = sortimentsPos.FuttermittelArt != null ? sortimentsPos.FuttermittelArt.ExternalId : -1,
                            info = sortimentsPos.Deleted == 1 ? "deleted" : sortimentsPos.ExternalId == null ? "added" : null
                        };

                        // Each of the four collections below stays null when its local list is
                        // empty. Otherwise it gets one entry per local item carrying that item's
                        // ExternalId, which is placed in betriebsartID for Betriebsarten and in
                        // sid for the catalog lists.
                        sortimentFMType.betriebsarten = null;
                        if (sortimentsPos.Betriebsarten.Count > 0)
                        {
                            sortimentFMType.betriebsarten = new List<sortimentBetriebsartSetType>();
                            foreach (var sortimentBetriebsartSetType in
                                sortimentsPos.Betriebsarten.Select(betriebsart => new sortimentBetriebsartSetType
                                                                                   {
                                                                                       betriebsartID =
                                                                                           betriebsart.ExternalId
                                                                                   }))
                            {
                                sortimentFMType.betriebsarten.Add(sortimentBetriebsartSetType);
                            }
                        }

                        sortimentFMType.tierarten = null;
                        if (sortimentsPos.Tierarten.Count > 0)
                        {
                            sortimentFMType.tierarten = new List<katalogXTType>();
                            foreach (var katalogXTType in
                                sortimentsPos.Tierarten.Select(tierart => new katalogXTType()
                                                                          {
                                                                              sid = tierart.ExternalId
                                                                          }))
                            {
                                sortimentFMType.tierarten.Add(katalogXTType);
                            }
                        }

                        sortimentFMType.zusatzstoffe = null;
                        if (sortimentsPos.Zusatzstoffe.Count > 0)
                        {
                            sortimentFMType.zusatzstoffe = new List<katalogXTType>();
                            foreach (var katalogXTType in
                                sortimentsPos.Zusatzstoffe.Select(zusatz => new katalogXTType()
                                                                            {
                                                                                sid = zusatz.ExternalId
                                                                            }))
                            {
                                sortimentFMType.zusatzstoffe.Add(katalogXTType);
                            }
                        }

                        sortimentFMType.herkunftslaender = null;
                        if (sortimentsPos.Herkunftslaender.Count > 0)
                        {
                            sortimentFMType.herkunftslaender = new List<katalogXTType>();
                            foreach (var katalogXTType in
                                sortimentsPos.Herkunftslaender.Select(land => new katalogXTType()
                                                                              {
                                                                                  sid = land.ExternalId
                                                                              }))
                            {
                                sortimentFMType.herkunftslaender.Add(katalogXTType);
                            }
                        }

                        // Untagged positions are logged as changed, the same as in the other
                        // builders.
                        logger.Info("Betrieb: {0} Sortiment ({2}): {1}", localBetrieb.Bezeichnung, sortimentFMType.bezeichnung,
                                    String.IsNullOrEmpty(sortimentFMType.info) ? "changed" : sortimentFMType.info);

                        betrieb.sortiment.sortimentFM.Add(sortimentFMType);
                    }
                }
                    break;
                default:
                    // For any Fachbereich other than FM, the method ends with a sortiment object
                    // in place whose sortimentDM and sortimentFM are both null.
                    return;
            }


        }
    }
}
