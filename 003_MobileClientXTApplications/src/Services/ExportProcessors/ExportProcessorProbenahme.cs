/*
 * Converts a stored sample of one of four kinds into a pair of a generic meta record and a typed
 * import request. BuildRequestValuesForTransferable dispatches on the runtime type, reloads the
 * record and calls the matching BuildRequestValues overload. Each overload fills a data object
 * from shared builders (CreateProbenahmeData, CreateProbendaten, CreateVersand,
 * CreateBezugsquelle, CreateUmfang) plus a kind-specific CreateProbenmerkmale. Throughout, a
 * nullable source value is copied only when it has a value, and a missing catalog entry becomes
 * null, so absent data stays unset in the payload. The repositories are resolved from the
 * container once, in the constructor, and are only read from afterwards.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Applications.Services.ExportProcessors
{
    /// <summary>
    /// Builds the exchange payload for a Probenahme: a meta part plus a data part holding the
    /// sample data, Betriebsart, Gegen-/Zweitprobe, Versand with Labor, Probenplan and the
    /// characteristics of its kind (Lm, Fm, Hyg, Nrkp).
    /// </summary>
    public class ExportProcessorProbenahme : AbstractExportProcessor
    {
        private readonly ILmProbenahmeRepository lmProbenahmeRepository;
        private readonly IFmProbenahmeRepository fmProbenahmeRepository;
        private readonly IHygProbenahmeRepository hygProbenahmeRepository;
        private readonly INrkpProbenahmeRepository nrkpProbenahmeRepository;
        private readonly IBetriebsBesuchRepository betriebsBesuchRepository;

        public ExportProcessorProbenahme(CompositionContainer container)
            : base(container)
        {
            // One repository per sample kind serves the reload by Id; the BetriebsBesuch
            // repository is used only by CreateTaetigkeitMeta.
            lmProbenahmeRepository = container.GetExportedValue<ILmProbenahmeRepository>();
            fmProbenahmeRepository = container.GetExportedValue<IFmProbenahmeRepository>();
            hygProbenahmeRepository = container.GetExportedValue<IHygProbenahmeRepository>();
            nrkpProbenahmeRepository = container.GetExportedValue<INrkpProbenahmeRepository>();
            betriebsBesuchRepository = container.GetExportedValue<IBetriebsBesuchRepository>();
        }

        /// <summary>
        /// The kind of the sample decides the request type: Lm gives importDataRequestType, Fm
        /// importFMDataRequestType, Hyg importHYGDataRequestType and Nrkp importNRKPDataRequestType.
        /// The passed transferable is used only for its Id; the record is reloaded from its
        /// repository so all related data is present. Any other type returns null.
        /// </summary>
        public override Tuple<metaType, object> BuildRequestValuesForTransferable(Transferable transferable, UserSettings settings)
        {
            // The checks run in this order and the first match wins; a Transferable of any other
            // kind falls through to null.
            if (transferable is LmProbenahme)
                return BuildRequestValues(lmProbenahmeRepository.FindById(transferable.Id));
            if (transferable is FmProbenahme)
                return BuildRequestValues(fmProbenahmeRepository.FindById(transferable.Id));
            if (transferable is HygProbenahme)
                return BuildRequestValues(hygProbenahmeRepository.FindById(transferable.Id));
            if (transferable is NrkpProbenahme)
                return BuildRequestValues(nrkpProbenahmeRepository.FindById(transferable.Id));
            return null;
        }

        #region Probenahmen

        private Tuple<metaType, object> BuildRequestValues(LmProbenahme lmProbenahme)
        {
            // Nummer and Id are logged before any building starts, so a failure further down can
            // be matched to the sample.
            logger.Info("LmProbenahme: {0} (Id: {1})", lmProbenahme.Nummer, lmProbenahme.Id);

            var data = CreateProbenahmeData<probenahmeDataType>(lmProbenahme);
            // Lm sends the counter/second sample with seal number and unsealing date; NRKP passes
            // nulls for both, so there only the art can make the block appear.
            data.gegenZweitProbe = CreateGegenZweitProbe(lmProbenahme.GegenZweitprobeArt, lmProbenahme.GzpSiegelNummer, lmProbenahme.GzpEntsiegelungsDatum);
            data.probendaten = CreateProbendaten<probendatenType>(lmProbenahme);
            data.probendaten.verkehrsbezeichnung = lmProbenahme.Bezeichnung;
            // The matrix code carries only the ExternalId of the Produktart catalog entry.
            data.probendaten.matrixcode = CreateKatalog(lmProbenahme.Produktart);
            data.probendaten.eanCode = lmProbenahme.EANCode;
            // Each purchase source is mapped separately; for Lm the source's Inverkehrbringer flag
            // travels inside the source itself.
            data.bezugsquellen = lmProbenahme.BezugsQuellen.Select(bq =>
            {
                var quelle = CreateBezugsquelle<bezugsquelleType>(bq);
                optionBezugsquelleType art;
                // The catalog code is parsed by enum member name, so a null art or a code matching
                // no name leaves quelle.art at its default. Enum.TryParse also accepts a numeric
                // string, so a code such as "2" yields the value 2.
                if (bq.BezugsQuellenArt != null && Enum.TryParse(bq.BezugsQuellenArt.Code, out art))
                    quelle.art = art;
                quelle.inverkehrbringer = bq.IsInverkehrbringer;
                return quelle;
            }).ToList();
            data.probenmerkmale = CreateProbenmerkmale(lmProbenahme);
            // Each planned examination target becomes one catalog entry holding only its
            // ExternalId.
            data.geplanteUntersuchungsziele = lmProbenahme.UntersuchungsZiele.Select(CreateKatalog).ToList();

            var request = new importDataRequestType { meta = CreateTaetigkeitMeta(lmProbenahme), data = data };
            // The meta part is labelled with the full name of the domain type, while the request
            // object carries the actual data.
            return new Tuple<metaType, object>(BuildMetaType(typeof(LmProbenahme).FullName), request);
        }

        private Tuple<metaType, object> BuildRequestValues(FmProbenahme fmProbenahme)
        {
            logger.Info("FmProbenahme: {0} (Id: {1})", fmProbenahme.Nummer, fmProbenahme.Id);

            var data = CreateProbenahmeData<probenahmeFMDataType>(fmProbenahme);
            data.probendaten = CreateProbendaten<probendatenFMType>(fmProbenahme);
            data.probendaten.handelsbezeichnung = fmProbenahme.Bezeichnung;
            data.probendaten.futtermittelart = CreateKatalog(fmProbenahme.FuttermittelArt);
            data.bezugsquellen = fmProbenahme.BezugsQuellen.Select(bq =>
            {
                var quelle = CreateBezugsquelle<bezugsquelleFMType>(bq);
                // Unlike Lm and NRKP, Fm sends the source art as a catalog entry rather than
                // parsing its code into an enum.
                quelle.art = CreateKatalog(bq.BezugsQuellenArt);
                return quelle;
            }).ToList();
            // Fm sends the placing-on-market party once for the whole sample, as a catalog entry,
            // not per source.
            data.inverkehrbringer = CreateKatalog(fmProbenahme.Inverkehrbringer);
            data.probenmerkmale = CreateProbenmerkmale(fmProbenahme);
            // Each examination order becomes one entry; its parameter, unit and reference unit are
            // catalog entries, and the declared value and lab Adv code are copied as they are.
            data.untersuchungsauftraege = fmProbenahme.UntersuchungsAuftraege.Select(ua => new untersuchungsauftragFMType
            {
                parameter = CreateKatalog(ua.Untersuchung),
                masseinheit = CreateKatalog(ua.Masseinheit),
                bezugsmasseinheit = CreateKatalog(ua.BezugsMasseinheit),
                deklarierterWert = ua.DeklarierterWert,
                bemerkung = ua.Bemerkung,
                verdacht = ua.IsVerdacht,
                advKennungLabor = ua.LaborAdv
            }).ToList();

            var request = new importFMDataRequestType { meta = CreateTaetigkeitMeta(fmProbenahme), data = data };
            return new Tuple<metaType, object>(BuildMetaType(typeof(FmProbenahme).FullName), request);
        }

        private Tuple<metaType, object> BuildRequestValues(HygProbenahme hygProbenahme)
        {
            logger.Info("HygProbenahme: {0} (Id: {1})", hygProbenahme.Nummer, hygProbenahme.Id);

            var data = CreateProbenahmeData<probenahmeHYGDataType>(hygProbenahme);
            data.probendaten = CreateProbendaten<probendatenHYGType>(hygProbenahme);
            data.probendaten.bezeichnung = hygProbenahme.Bezeichnung;
            // Each partial sample gets a number only when Nummer has a value, and its department
            // is sent by name.
            data.probendaten.teilproben = hygProbenahme.Teilprobenahmen.Select(tp =>
            {
                var teilprobe = new teilprobeHYGType
                {
                    material = CreateKatalog(tp.Material),
                    abteilung = tp.Abteilung != null ? tp.Abteilung.Name : null,
                    entnahmeort = tp.EntnahmeOrt,
                    tierart = CreateKatalog(tp.Tierart)
                };
                if (tp.Nummer != null)
                    teilprobe.nr = tp.Nummer.Value;
                return teilprobe;
            }).ToList();
            // Hyg builds its characteristics inline from only the delivery place and the
            // temperature measurement; it has no CreateProbenmerkmale overload.
            data.probenmerkmale = new probenmerkmaleHYGType
            {
                anlieferort = CreateKatalog(hygProbenahme.AnlieferOrt),
                temperaturmessung = hygProbenahme.TemperaturMessung
            };
            data.geplanteUntersuchungsziele = hygProbenahme.UntersuchungsZiele.Select(CreateKatalog).ToList();

            var request = new importHYGDataRequestType { meta = CreateTaetigkeitMeta(hygProbenahme), data = data };
            return new Tuple<metaType, object>(BuildMetaType(typeof(HygProbenahme).FullName), request);
        }

        private Tuple<metaType, object> BuildRequestValues(NrkpProbenahme nrkpProbenahme)
        {
            logger.Info("NrkpProbenahme: {0} (Id: {1})", nrkpProbenahme.Nummer, nrkpProbenahme.Id);

            var data = CreateProbenahmeData<probenahmeNRKPDataType>(nrkpProbenahme);
            // NRKP holds no seal data, so nulls are passed and the block depends on
            // GegenZweitprobeArt alone.
            data.gegenZweitProbe = CreateGegenZweitProbe(nrkpProbenahme.GegenZweitprobeArt, null, null);
            data.probendaten = CreateProbendaten<probendatenNRKPType>(nrkpProbenahme);
            data.probendaten.bezeichnung = nrkpProbenahme.Bezeichnung;
            data.probendaten.tierart = CreateKatalog(nrkpProbenahme.Tierart);
            data.probendaten.ortProbenahme = CreateKatalog(nrkpProbenahme.ProbenahmeOrt);
            data.probendaten.materialien = nrkpProbenahme.Materialien.Select(m =>
            {
                // The quantity of each material is built by CreateUmfang; its count is set only
                // when Anzahl has a value.
                var umfang = new probenumfangNRKPType { umfang = CreateUmfang(m.Gebinde, m.IsMengeCa, m.Menge, m.MengenEinheit) };
                if (m.Anzahl != null)
                    umfang.anzahl = m.Anzahl.Value;
                return new materialNRKPType { material = CreateKatalog(m.Material), probenumfang = umfang };
            }).ToList();
            data.beprobtesTier = CreateBeprobtesTier(nrkpProbenahme);
            data.bezugsquellen = nrkpProbenahme.BezugsQuellen.Select(bq =>
            {
                var quelle = CreateBezugsquelle<bezugsquelleNRKPType>(bq);
                optionBezugsquelleNRKPType art;
                // The code is parsed into optionBezugsquelleNRKPType the same way as for Lm, and
                // an unmatched code leaves art at its default.
                if (bq.BezugsQuellenArt != null && Enum.TryParse(bq.BezugsQuellenArt.Code, out art))
                    quelle.art = art;
                return quelle;
            }).ToList();
            data.probenmerkmale = CreateProbenmerkmale(nrkpProbenahme);
            // Each substance group becomes one catalog entry holding only its ExternalId.
            data.stoffgruppen = nrkpProbenahme.Stoffgruppen.Select(CreateKatalog).ToList();

            var request = new importNRKPDataRequestType { meta = CreateTaetigkeitMeta(nrkpProbenahme), data = data };
            return new Tuple<metaType, object>(BuildMetaType(typeof(NrkpProbenahme).FullName), request);
        }

        #endregion

        #region Gemeinsame Teile

        /// <summary>
        /// Links the sample to its BetriebsBesuch, if one is found; a sample without a Betrieb gets
        /// establishmentID "-1". Surveillant and documents are filled as for the other activities.
        /// </summary>
        private taetigkeitMetaType CreateTaetigkeitMeta(ProbenahmeBase probenahme)
        {
            // When no BetriebsBesuch is found, betriebsbesuchId stays null and the sample is sent
            // without that link.
            BetriebsBesuch betriebsBesuch = betriebsBesuchRepository.FindByTaetigkeitBase(probenahme, false);
            var meta = new taetigkeitMetaType
            {
                instanceID = probenahme.Id,
                caption = probenahme.Caption,
                establishmentID = probenahme.Betrieb == null ? "-1" : probenahme.Betrieb.ExternalId,
                betriebsbesuchId = betriebsBesuch != null ? betriebsBesuch.Id : null
            };

            // The surveillant block needs both an Account and its Personal, and galsaniaSID is
            // always sent as "-1".
            if (probenahme.Account != null && probenahme.Account.Personal != null)
            {
                meta.surveillant = new surveillantType
                {
                    galsaniaSID = "-1",
                    firstName = probenahme.Account.Personal.Vorname,
                    lastName = probenahme.Account.Personal.Nachname,
                    officialPosition = probenahme.Account.Personal.Dienststellung
                };
            }

            // Documents are built only when at least one attachment exists; otherwise
            // meta.document is left unset.
            if (probenahme.AttachedDocuments.Count > 0)
            {
                meta.document = BuildDocuments(probenahme.AttachedDocuments);
            }
            return meta;
        }

        /// <summary>
        /// The parts every kind of sample shares. Each optional value is only sent when the sample
        /// has it; empty lists are left out.
        /// </summary>
        private TData CreateProbenahmeData<TData>(ProbenahmeBase probenahme) where TData : probenahmeBaseType, new()
        {
            var data = new TData();
            // The start date is always sent; the end date only when EndTime has a value.
            data.probenahme = new probenahmeType { datum = probenahme.StartTime };
            if (probenahme.EndTime != null)
                data.probenahme.endeDatum = probenahme.EndTime.Value;

            // The Betriebsart block is sent when either the catalog entry or the free-text name
            // exists; with only the text, id is null.
            if (probenahme.BetriebsArt != null || !string.IsNullOrEmpty(probenahme.BetriebsartBezeichnung))
            {
                data.betriebsart = new betriebsartProbeType
                {
                    id = probenahme.BetriebsArt != null ? probenahme.BetriebsArt.ExternalId : null,
                    name = probenahme.BetriebsartBezeichnung
                };
            }

            // The responsible person's id prefers ExternalId and falls back to the local Id; with
            // only a typed surname, id is null.
            if (probenahme.Verantwortlicher != null || !string.IsNullOrEmpty(probenahme.VerantwortlicherNachname))
            {
                data.verantwortlicher = new begleitpersonType
                {
                    id = probenahme.Verantwortlicher == null ? null : probenahme.Verantwortlicher.ExternalId ?? probenahme.Verantwortlicher.Id,
                    vorname = probenahme.VerantwortlicherVorname,
                    nachname = probenahme.VerantwortlicherNachname
                };
            }

            // A null or empty focus list gives null. Here the catalog entries also carry the name
            // as bez, unlike CreateKatalog.
            data.schwerpunkte = probenahme.Schwerpunkte != null && probenahme.Schwerpunkte.Count > 0
                ? probenahme.Schwerpunkte.Select(sw => new katalogXTType { bez = sw.Name, sid = sw.ExternalId }).ToList()
                : null;
            data.versand = CreateVersand(probenahme);

            if (probenahme.ProbenplanPosition != null)
            {
                data.probenplan = new probenplanType
                {
                    probenplanID = probenahme.ProbenplanPosition.ExternalId,
                    externeNummer = probenahme.ProbenplanPosition.NummerExtern,
                    bezeichnung = probenahme.ProbenplanBezeichnung,
                    zusatzBezeichnung = probenahme.ProbenplanPosition.ZusatzBezeichnung
                };
            }

            // Extended properties are converted only when the container holds at least one entry.
            data.weitereProbenmerkmale = probenahme.ExtendedPropertiesContainer.Count > 0
                ? ConvertSerializedPropertyContainerToExtendedProperties(probenahme.ExtendedPropertiesContainer)
                : null;
            // The process id is the Code of Vorgang, or null when there is none.
            data.vorgangsid = probenahme.Vorgang != null ? probenahme.Vorgang.Code : null;
            data.herstellerInformiert = probenahme.IsHerstellerInformiert;
            return data;
        }

        /// <summary>
        /// Probenummer, Labornummer, Probenart, Nachprobe and remark of the sample.
        /// </summary>
        private TDaten CreateProbendaten<TDaten>(ProbenahmeBase probenahme) where TDaten : probendatenBaseType, new()
        {
            // The sample number goes into the Item of probenummerType; the Probenart is sent as a
            // catalog entry.
            return new TDaten
            {
                probenummer = new probenummerType { Item = probenahme.Nummer },
                laborNummer = probenahme.LaborNummer,
                probenart = CreateKatalog(probenahme.Probenart),
                nachprobeZu = probenahme.NachprobeZuNummer,
                bemerkung = probenahme.Bemerkung
            };
        }

        /// <summary>
        /// Versand is left out when the sample holds none of its values; the Labor goes along
        /// with it.
        /// </summary>
        private versandType CreateVersand(ProbenahmeBase probenahme)
        {
            // Versand is null only when all six values are absent. For example, a sample with only
            // a Labor set yields versand with null art, logger number and storage, but filled
            // labordaten.
            if (probenahme.VersandDatum == null && probenahme.VersandTemperatur == null && probenahme.VersandArt == null &&
                string.IsNullOrEmpty(probenahme.LoggerNummer) && probenahme.AufbewahrungBisVersand == null && probenahme.Labor == null)
            {
                return null;
            }

            var versand = new versandType
            {
                art = CreateKatalog(probenahme.VersandArt),
                loggerNummer = probenahme.LoggerNummer,
                aufbewahrungBisVersand = CreateKatalog(probenahme.AufbewahrungBisVersand)
            };
            if (probenahme.VersandDatum != null)
                versand.datum = probenahme.VersandDatum.Value;
            if (probenahme.VersandTemperatur != null)
                versand.temperatur = probenahme.VersandTemperatur.Value;
            if (probenahme.Labor != null)
            {
                // The lab is identified by its Code and Name, not by an ExternalId; its Sachgebiet
                // is sent as a catalog entry.
                versand.labordaten = new laborType
                {
                    id = probenahme.Labor.Code,
                    bez = probenahme.Labor.Name,
                    sachgebiet = CreateKatalog(probenahme.LaborSachgebiet)
                };
            }
            return versand;
        }

        private gegenZweitProbeType CreateGegenZweitProbe(GzpCatalogEntry art, string siegelNummer, DateTime? siegelDatum)
        {
            // All three inputs missing gives null; any one of them is enough to send the block.
            if (art == null && string.IsNullOrEmpty(siegelNummer) && siegelDatum == null)
                return null;

            var gzp = new gegenZweitProbeType { probe = CreateKatalog(art), siegelNummer = siegelNummer };
            if (siegelDatum != null)
                gzp.siegelDatum = siegelDatum.Value;
            return gzp;
        }

        /// <summary>
        /// The source's address and, when it is a known Betrieb, its external id.
        /// </summary>
        private TQuelle CreateBezugsquelle<TQuelle>(BezugsQuelle bezugsQuelle) where TQuelle : bezugsquelleBaseType, new()
        {
            var quelle = new TQuelle();
            // Name and address are filled only when a Quelle is linked, and kennung only when
            // BetriebExternalId is non-empty, so a source with neither becomes an empty object.
            if (bezugsQuelle.Quelle != null)
            {
                quelle.bezeichnung = bezugsQuelle.Quelle.Bezeichnung;
                quelle.zusatzBezeichnung = bezugsQuelle.Quelle.ZusatzBezeichnung;
                quelle.adresse = new noCommonTypeAdressType
                {
                    strasse = bezugsQuelle.Quelle.Strasse,
                    hausnummer = bezugsQuelle.Quelle.Hausnummer,
                    plz = bezugsQuelle.Quelle.Postleitzahl,
                    ort = bezugsQuelle.Quelle.Ort,
                    ortsteil = bezugsQuelle.Quelle.Ortsteil,
                    land = bezugsQuelle.Quelle.Land
                };
            }
            if (!string.IsNullOrEmpty(bezugsQuelle.BetriebExternalId))
            {
                quelle.kennung = new bezugsquelleBaseTypeKennung { galsaniaID = bezugsQuelle.BetriebExternalId };
            }
            return quelle;
        }

        /// <summary>
        /// Quantity block: a null Menge or Ca-flag is left out.
        /// </summary>
        private umfangType CreateUmfang(GebindeCatalogEntry gebinde, bool? isMengeCa, double? menge, EinheitenCatalogEntry einheit)
        {
            // Container and unit are always assigned, as null when there is no catalog entry; the
            // flag and amount follow only when they have values.
            var umfang = new umfangType { gebinde = CreateKatalog(gebinde), einheit = CreateKatalog(einheit) };
            if (isMengeCa != null)
                umfang.mengeCa = isMengeCa.Value;
            if (menge != null)
                umfang.menge = menge.Value;
            return umfang;
        }

        private static katalogXTType CreateKatalog(CommonCatalogEntry entry)
        {
            // Only the ExternalId is sent, as sid, and a null entry yields null rather than an
            // empty catalog object.
            return entry != null ? new katalogXTType { sid = entry.ExternalId } : null;
        }

        private static haltbarkeitType CreateHaltbarkeit(string haltbarkeit)
        {
            // A null or empty shelf-life text yields null, so the block is left out.
            return string.IsNullOrEmpty(haltbarkeit) ? null : new haltbarkeitType { wert = haltbarkeit };
        }

        private static externeProbenkennungType CreateExterneProbenkennung(string kennung, ExterneProbenkennungsArtenCatalogEntry art)
        {
            // Without an identifier the block is null even when an art is set; the art's code and
            // name are sent only when an art exists.
            if (string.IsNullOrEmpty(kennung))
                return null;
            return new externeProbenkennungType { nummer = kennung, code = art != null ? art.Code : null, bez = art != null ? art.Name : null };
        }

        #endregion

        #region Probenmerkmale

        private probenmerkmaleType CreateProbenmerkmale(LmProbenahme lmProbenahme)
        {
            // Both quantity blocks are always created, so the count fields below can be set on
            // them without null checks.
            var merkmale = new probenmerkmaleType
            {
                haltbarkeit = CreateHaltbarkeit(lmProbenahme.Haltbarkeit),
                externeProbenkennung = CreateExterneProbenkennung(lmProbenahme.ExterneProbenKennung, lmProbenahme.ExterneProbenkennungsArt),
                zusaetzlicheAngabeMatrixcode = CreateKatalog(lmProbenahme.ZusatzMatrixCode),
                beVerarbeitung = CreateKatalog(lmProbenahme.Verarbeitung),
                angebotsform = CreateKatalog(lmProbenahme.Angebotsform),
                verpackungsmaterial = CreateKatalog(lmProbenahme.Verpackung),
                herkunftsland = CreateKatalog(lmProbenahme.Herkunfsland),
                herkunftgemeinde = lmProbenahme.Herkunftsgemeinde != null ? lmProbenahme.Herkunftsgemeinde.Name : null,
                naehereAngabenHerkunft = CreateKatalog(lmProbenahme.ZusatzHerkunft),
                probenumfang = new probenumfangType { umfang = CreateUmfang(lmProbenahme.Gebinde, lmProbenahme.IsMengeCa, lmProbenahme.Menge, lmProbenahme.MengenEinheit) },
                bezogeneVorhandeneMenge = new bezogeneVorhandeneMengeType { umfang = CreateUmfang(lmProbenahme.BVGebinde, lmProbenahme.IsBVMengeCa, lmProbenahme.BVMenge, lmProbenahme.BVMengenEinheit) }
            };
            if (lmProbenahme.LagerTemperatur != null)
                merkmale.lagertemperatur = (double)lmProbenahme.LagerTemperatur.Value;
            if (lmProbenahme.LieferscheinDatum != null)
                merkmale.lieferscheinVom = lmProbenahme.LieferscheinDatum.Value;
            if (lmProbenahme.LieferDatum != null)
                merkmale.geliefertAm = lmProbenahme.LieferDatum.Value;
            if (lmProbenahme.RechnungsDatum != null)
                merkmale.rechnungVom = lmProbenahme.RechnungsDatum.Value;
            if (lmProbenahme.HerstellungsDatum != null)
                merkmale.hergestelltAm = lmProbenahme.HerstellungsDatum.Value;
            if (lmProbenahme.IsAnzahlCa != null)
                merkmale.probenumfang.anzahlCa = lmProbenahme.IsAnzahlCa.Value;
            if (lmProbenahme.Anzahl != null)
                merkmale.probenumfang.anzahl = lmProbenahme.Anzahl.Value;
            if (lmProbenahme.IsBezogeneAnzahlCa != null)
                merkmale.bezogeneVorhandeneMenge.bezogeneAnzahlCa = lmProbenahme.IsBezogeneAnzahlCa.Value;
            if (lmProbenahme.BezogeneAnzahl != null)
                merkmale.bezogeneVorhandeneMenge.bezogeneAnzahl = lmProbenahme.BezogeneAnzahl.Value;
            if (lmProbenahme.IsVorhandeneAnzahlCa != null)
                merkmale.bezogeneVorhandeneMenge.vorhandeneAnzahlCa = lmProbenahme.IsVorhandeneAnzahlCa.Value;
            if (lmProbenahme.VorhandeneAnzahl != null)
                merkmale.bezogeneVorhandeneMenge.vorhandeneAnzahl = lmProbenahme.VorhandeneAnzahl.Value;
            return merkmale;
        }

        private probenmerkmaleFMType CreateProbenmerkmale(FmProbenahme fmProbenahme)
        {
            // The three quantity blocks are built whether or not their values exist, each
            // combining a count, a CreateUmfang result and a total-amount text.
            var merkmale = new probenmerkmaleFMType
            {
                identifikationPartie = fmProbenahme.PartieId,
                futtermittelform = CreateKatalog(fmProbenahme.FuttermittelForm),
                herkunft = CreateKatalog(fmProbenahme.Herkunft),
                herkunftstaat = CreateKatalog(fmProbenahme.HerkunftsStaat),
                oekoFuttermittel = fmProbenahme.OekoFuttermittel,
                liefernr = fmProbenahme.LieferNr,
                liefernachweis = CreateKatalog(fmProbenahme.LiefernachweisArt),
                haltbarkeit = CreateHaltbarkeit(fmProbenahme.Haltbarkeit),
                entnahmeort = fmProbenahme.EntnahmeOrt,
                verschlussart = CreateKatalog(fmProbenahme.VerschlussArt),
                kennzeichnungGebinde = CreateKatalog(fmProbenahme.Kennzeichnung),
                beprobteMenge = CreateProbenumfangFm(fmProbenahme.ProbenMengeAnzahl, CreateUmfang(fmProbenahme.ProbenMengeGebinde, fmProbenahme.IsProbenMengeCa, fmProbenahme.ProbenMenge, fmProbenahme.ProbenMengeEinheit), fmProbenahme.ProbenMengeGesamt),
                vorgefundeneMenge = CreateProbenumfangFm(fmProbenahme.VorgefundeneMengeAnzahl, CreateUmfang(fmProbenahme.VorgefundeneMengeGebinde, fmProbenahme.IsVorgefundeneMengeCa, fmProbenahme.VorgefundeneMenge, fmProbenahme.VorgefundeneMengeEinheit), fmProbenahme.VorgefundeneMengeGesamt),
                gelieferteMenge = CreateProbenumfangFm(fmProbenahme.GelieferteMengeAnzahl, CreateUmfang(fmProbenahme.GelieferteMengeGebinde, fmProbenahme.IsGelieferteMengeCa, fmProbenahme.GelieferteMenge, fmProbenahme.GelieferteMengeEinheit), fmProbenahme.GelieferteMengeGesamt)
            };
            if (fmProbenahme.HerstellungsDatum != null)
                merkmale.hergestelltAm = fmProbenahme.HerstellungsDatum.Value;
            if (fmProbenahme.LieferDatum != null)
                merkmale.geliefertAm = fmProbenahme.LieferDatum.Value;
            return merkmale;
        }

        private probenumfangFMType CreateProbenumfangFm(double? anzahl, umfangType umfang, string gesamtmenge)
        {
            // Umfang and total amount are always assigned; the count only when it has a value.
            var probenumfang = new probenumfangFMType { umfang = umfang, gesamtmenge = gesamtmenge };
            if (anzahl != null)
                probenumfang.anzahl = anzahl.Value;
            return probenumfang;
        }

        private probenmerkmaleNRKPType CreateProbenmerkmale(NrkpProbenahme nrkpProbenahme)
        {
            // Here the delivery, invoice and production dates are assigned directly, while the two
            // temperatures below are copied only when set.
            var merkmale = new probenmerkmaleNRKPType
            {
                entnahmeplatz = CreateKatalog(nrkpProbenahme.Entnahmeplatz),
                beVerarbeitung = CreateKatalog(nrkpProbenahme.Verarbeitung),
                verpackungsmaterial = CreateKatalog(nrkpProbenahme.Verpackung),
                geliefertAm = nrkpProbenahme.LieferDatum,
                rechnungVom = nrkpProbenahme.RechnungsDatum,
                hergestelltAm = nrkpProbenahme.HerstellungsDatum,
                herkunftsland = CreateKatalog(nrkpProbenahme.Herkunfsland),
                herkunftgemeinde = nrkpProbenahme.Herkunftsgemeinde != null ? nrkpProbenahme.Herkunftsgemeinde.Name : null,
                naehereAngabenHerkunft = CreateKatalog(nrkpProbenahme.ZusatzHerkunft),
                zusaetzlicheAngabeMatrixcode = CreateKatalog(nrkpProbenahme.ZusatzAngabeMatrixCode)
            };
            if (nrkpProbenahme.Kuehltemperatur != null)
                merkmale.kuehltemperatur = nrkpProbenahme.Kuehltemperatur.Value;
            if (nrkpProbenahme.Kerntemperatur != null)
                merkmale.kerntemperatur = nrkpProbenahme.Kerntemperatur.Value;
            return merkmale;
        }

        /// <summary>
        /// The sampled animal with its keeper; the keeper's Balvi number is its kennung.
        /// </summary>
        private beprobtesTierNRKPType CreateBeprobtesTier(NrkpProbenahme nrkpProbenahme)
        {
            var tier = new beprobtesTierNRKPType
            {
                externeProbenkennung = CreateExterneProbenkennung(nrkpProbenahme.ExterneProbenKennung, nrkpProbenahme.ExterneProbenkennungsArt),
                geschlecht = CreateKatalog(nrkpProbenahme.Geschlecht),
                haltungsformWild = CreateKatalog(nrkpProbenahme.HaltungsformWild),
                haltungsformGefluegel = CreateKatalog(nrkpProbenahme.HaltungsformGefluegel)
            };
            if (nrkpProbenahme.Tierhalter != null)
            {
                // The keeper is mapped like a purchase source into the base type, which may set
                // kennung.galsaniaID from its Betrieb.
                tier.tierhalter = CreateBezugsquelle<bezugsquelleBaseType>(nrkpProbenahme.Tierhalter);
            }
            if (!string.IsNullOrEmpty(nrkpProbenahme.TierhalterBalviNummer))
            {
                // The Balvi number goes into kennung.galsaniaNummer, and tierhalter and kennung
                // are created when missing. A keeper with BetriebExternalId and a Balvi number
                // thus sends both galsaniaID and galsaniaNummer.
                tier.tierhalter = tier.tierhalter ?? new bezugsquelleBaseType();
                tier.tierhalter.kennung = tier.tierhalter.kennung ?? new bezugsquelleBaseTypeKennung();
                tier.tierhalter.kennung.galsaniaNummer = nrkpProbenahme.TierhalterBalviNummer;
            }
            // Pregnancy and age are set only when they have values.
            if (nrkpProbenahme.IsTraechtig != null)
                tier.traechtig = nrkpProbenahme.IsTraechtig.Value;
            if (nrkpProbenahme.Alter != null)
                tier.alter = nrkpProbenahme.Alter.Value;
            return tier;
        }

        #endregion
    }
}
