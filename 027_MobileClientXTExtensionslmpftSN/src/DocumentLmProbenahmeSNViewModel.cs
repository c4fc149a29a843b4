/*
 * Backs an editing form for one LmProbenahme record. Every field is a change-notifying property,
 * ten catalog mappers drive the pick lists, and validation rules cover the sample number, the
 * follow-up number, the description, the sampling spot and the remark. BindToViewModel copies the
 * record into the fields and then calls the base class. BindToModel writes the fields back,
 * rebuilds the supply-source list and reports the used number to the number provider. The sample
 * number is built from four segments: the first and third come from the current account, the
 * second is the current two-digit year, and the fourth comes from the number provider or the user.
 * GegenZweitprobeArt keeps the counter-sample flags and gzpCheckState in step with a single
 * catalog entry.
 */
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Foundation.PropterySerialization;
using MobileClientXT.Persistence.Repositories;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Waf.Applications;

namespace MobileClientXT.Extensions.lmpftSN {
    /// <summary>
    /// Uses members of DocumentLmProbenahmeBase that are not declared here: currentLmProbenahme,
    /// catalogEntryRepository, DataErrorSupport, DomainModel, CurrentAccount and
    /// RegisterCatalogMapper. Every plain property setter below compares the new value with the
    /// stored one and raises change notification only when they differ.
    /// </summary>
    public class DocumentLmProbenahmeSNViewModel : DocumentLmProbenahmeBase {
        /// <summary>
        /// Joins the four number segments with hyphens, so segments "AB", "12", "07" and "5" give
        /// "AB-12-07-5". string.Format turns a null segment into an empty string, so a missing
        /// first segment gives "-12-07-5".
        /// </summary>
        private const string SN_PROBENUMMER_FORMAT = "{0}-{1}-{2}-{3}";

        /// <summary>
        /// After C# unescaping, the pattern is a negated character class anchored at both ends, so
        /// it matches only strings that contain none of semicolon, pipe, caret or double quote.
        /// Letters, digits, spaces and all other punctuation pass. The empty string also matches.
        /// </summary>
        private readonly Regex validationRegexAlphaNumericOhneSemikolonAnfuehungszeichen =
            new Regex("^[^\\;|^\\u0022]*$");

        /// <summary>
        /// May be null. ValidateProbeSegment4 checks for that and then skips the uniqueness lookup.
        /// </summary>
        private INumberValidationService numberValidationService;
        /// <summary>
        /// Used without a null check in NeueNummer and BindToModel, so those methods need the
        /// instance passed to the constructor.
        /// </summary>
        private INumberProvider numberProvider;
        /// <summary>
        /// Starts as an empty list so that BindToViewModel can call Add on it directly.
        /// HandleBetriebModified swaps in a new list instance.
        /// </summary>
        private IList<BetriebsAbteilung> betriebsAbteilungList = new List<BetriebsAbteilung>();
        /// <summary>
        /// While true, the Hersteller mapper's change callback does not overwrite the supply-source
        /// address fields. BindToViewModel sets it before selecting the stored Hersteller, and the
        /// callback clears it once it receives a non-null entry.
        /// </summary>
        private bool keepHerstellerDataManuell;
        /// <summary>
        /// Starts true. BindToViewModel sets it from the Betrieb's list of control areas: true when
        /// that list has entries, false when it is null or empty.
        /// </summary>
        private bool isEntnahmeCatalogEnabled = true;
        private bool isEntnahmeCatalogEntryEmpty = true;
        private string entnahmeplatzText;
        private string probeNummerSegment4;
        private bool isGegenProbe;
        private bool isZweitProbe;
        private bool isGZZurueckgelassen;
        private bool isGZVerzichtet;
        private bool isGZNichtMoeglich;
        private GzpCatalogEntry selectedGzpCatalogEntry;
        /// <summary>
        /// Holds 0 when neither Gegen- nor Zweitprobe is checked, 1 for Gegenprobe and 2 for
        /// Zweitprobe. GZPCheckChanged keeps it current, and the GegenZweitprobeArt setter falls
        /// back on it.
        /// </summary>
        private int gzpCheckState;
        private List<GtinProduktInfo> availableGtins;
        private bool isPlanprobe;
        private bool isProbenartSonstiges;
        private ProbenartenCatalogEntry selectedProbenartenCatalogEntry;
        private DateTime entnahmeDatum;
        private DateTime entnahmeUhrzeit;
        private bool isChemnitz;
        private bool isDresden;
        private bool isLeipzig;
        private bool hasBetriebGkz5;
        private long entnahmeortGKZ;
        private string aDVKennung;
        private string bezeichnung;
        private bool isVersiegelt;
        private bool isUngekuehlt;
        private bool isGekuehlt;
        private bool isGefroren;
        private string kuehlung;
        /// <summary>
        /// Nullable because the model's IsAnzahlCa is nullable. InitialValues sets it to false for
        /// new records.
        /// </summary>
        private bool? isAnzahlCa;
        private double? anzahl;
        private double? menge;
        private string eANCode;
        private string nachprobeZuNummer;
        private bool isUAuftragBestrahlung;
        private bool isUAuftragDioxin;
        private bool isUAuftragGVO;
        private bool isUAuftragMykotoxine;
        private bool isUAuftragMikrobiologie;
        private string untersuchungsziel;
        private bool isUAuftragLUEP;
        private bool isUAuftragNachprobe;
        private bool isUAuftragFreieProbe;
        private bool isUAuftragExport;
        private bool isGebuehrenpflichtig;
        private bool isAngebotsformLoseWare;
        private bool isAngebotsformFertigPackung;
        private bool isAngebotsformSelbstbedienung;
        private bool isAngebotsformImHauptbAbgepackt;
        private bool isAngebotsformInFilialeAbgepackt;
        private Domain.Betrieb entnahmeBetrieb;
        private bool isKategorieErzeuger;
        private bool isKategorieHersteller;
        private bool isKategorieImporteur;
        private bool isKategorieEinzelHaendler;
        private bool isKategorieDienstleistung;
        private bool isKategorieDirektVermarktung;
        private bool isKategorieErzeugerEnabled;
        private bool isKategorieHerstellerEnabled;
        private bool isKategorieImporteurEnabled;
        private bool isKategorieEinzelHaendlerEnabled;
        private bool isKategorieDienstleistungEnabled;
        private bool isKategorieDirektVermarktungEnabled;
        private string probeNummerSegment1;
        private string probeNummerSegment2;
        private string probeNummerSegment3;
        private string amtlMessungTemp;
        private bool isProbenTempKern;
        private bool isProbenTempUmgebung;
        private bool isProbenTempAmtlMessung;
        private bool isProbenTempVorhThermometer;
        private bool isEntnahmeortHerstellung;
        private bool isEntnahmeortLager;
        private bool isEntnahmeortVerkauf;
        private bool isEntnahmeortKuehlraum;
        private bool isEntnahmeortGefrierraum;
        private bool isEntnahmeortSonstiges;
        private bool isAuszeichnungAufdruckAufVerpackg;
        private bool isAuszeichnungMuendlicheAngabe;
        private bool isAuszeichnungSchild;
        private bool isAuszeichnungPreisliste;
        private bool isAuszeichnungWandtafel;
        private bool gegenprobeJa;
        private bool gegenprobeNein;
        private string warenbestand;
        private string preisJeEinheit;
        private string externeProbenKennung;
        private string haltbarkeit;
        private string aufbewahrungsbedingungen;
        private string mHD_Temperatur;
        private string mHD_Zusatz;
        private string verbrauchsdatum;
        private string bemerkung;
        private DateTime? herstellungsDatum;
        private DateTime? lieferDatum;
        private DateTime? gzpEntsiegelungsDatum;
        private string herstellerName;
        private string bezugsquelleBezeichnung;
        private string bezugsquelleZusatzbezeichnung;
        private string bezugsquelleStrasse;
        private string bezugsquelleHausnummer;
        private string bezugsQuellePLZ;
        private string bezugsQuelleOrt;
        private bool isBezugsQuelleInverkehrbringer;


        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The four validation rules and all catalog mappers are set up here, so their lambdas
        /// capture this instance. Lambdas that read later-assigned properties such as PlzCatMapper
        /// read them only when they run, after construction has finished.
        /// </summary>
        public DocumentLmProbenahmeSNViewModel(ILmProbenahmeView view, ICatalogEntryRepository catalogEntryRepository,
            INumberValidationService numberValidationService, INumberProvider numberProvider)
            : base(view, catalogEntryRepository) {
            // Each rule is keyed by a property name and returns an empty string when the value is
            // valid, or a message otherwise. The Add calls are chained, so each one returns the
            // object the next rule is added to.
            DataErrorSupport.AddValidationRule("ProbeNummerSegment4", ValidateProbeSegment4)
                .AddValidationRule("NachprobeZuNummer", ValidateNachprobeZuNummer)
                .AddValidationRule("Bezeichnung", ValidateBezeichnung)
                .AddValidationRule("Entnahmeplatz", ValidateEntnahmeplatz).AddValidationRule("Bemerkung", ValidateBemerkung);
            // Assigned after the rules are registered. ValidateProbeSegment4 tolerates a null
            // service, so a rule that ran earlier would only skip the duplicate check.
            this.numberValidationService = numberValidationService;
            this.numberProvider = numberProvider;

            // Resets the manufacturer selection and every supply-source address field. The text
            // fields are set to "" rather than null, so BindToModel then sees them as empty and
            // adds no Hersteller supply source unless another branch applies.
            HerstellerDelete = new DelegateCommand(() => {
                HerstellerCatMapper.SelectedEntry = null;
                HerstellerCatMapper.IsAcTextEmpty = true;
                BezugsquelleBezeichnung = "";
                BezugsquelleZusatzbezeichnung = "";
                BezugsquelleStrasse = "";
                BezugsquelleHausnummer = "";
                PlzCatMapper.SelectedEntry = null;
                BezugsQuellePLZ = "";
                BezugsQuelleOrt = "";
            });

            // Maps the model's Probenart. ForceSelectionInListMode and the default message apply
            // to this mapper only. The separate Probenart property below is what BindToModel
            // writes.
            var probenartenCatMapper = new VmCatalogMapper<ProbenartenCatalogEntry, LmProbenahme>(
             catalogEntryRepository, probe => probe.Probenart)
             {
                 ForceSelectionInListMode = true,
                 DefaultValidationMessageText = "Eine Probenart muss ausgewählt werden."
             };
            this.ProbenartenCatMapper = probenartenCatMapper;

            // The last lambda is this mapper's validator: it returns the message when no country
            // is selected and an empty string otherwise. The two null arguments leave the entry
            // predicate and change callback unset.
            this.LandCatMapper = new VmCatalogMapper<LaenderCatalogEntry, LmProbenahme>(catalogEntryRepository, probe => probe.Herkunfsland, null, null, (LaenderCatalogEntry entry) => {
                if (entry == null)
                {
                    return "Ein Land muss ausgewählt werden.";
                }
                return "";
            })
            {
                SelectFromList = true
            };

            // Gebinde, Einheiten and ZusatzMatrixCode mappers use only a model selector and a
            // default message, with no custom predicate, callback or validator.
            this.GebindeCatMapper = new VmCatalogMapper<GebindeCatalogEntry, LmProbenahme>(catalogEntryRepository, probe => probe.Gebinde)
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Ein Gebinde muss ausgewählt werden."
            };

            this.EinheitenCatMapper = new VmCatalogMapper<EinheitenCatalogEntry, LmProbenahme>(catalogEntryRepository, probe => probe.MengenEinheit)
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Eine Maßeinheit muss ausgewählt werden."
            };

            // The entry predicate accepts only entries whose Code is non-empty and at most two
            // characters long: "12" passes, "123" and "" do not. A null selection yields the
            // Produktart message.
            this.ProduktartCatMapper = new VmCatalogMapper<ProduktartenCatalogEntry, LmProbenahme>(catalogEntryRepository,
                probenahme => probenahme.Produktart, x => !string.IsNullOrEmpty(x.Code) && x.Code.Length <= 2,
                null, (ProduktartenCatalogEntry entry) => {
                    if (entry == null)
                    {
                        return "Eine Produktart wird benötigt.";
                    }
                    return "";
                })
            {
                SelectFromList = true
            };

            // Selects into this view model's SonderEntnahmePLZ rather than into the model. An
            // empty selection is an error only when HasBetriebGkz5 is true, so Betriebe without a
            // five-character Gkz8 need no Gemeinde.
            this.GemeindeCatMapper1 = new VmCatalogMapper<GemeindenCatalogEntry, DocumentLmProbenahmeSNViewModel>(catalogEntryRepository,
                vm => vm.SonderEntnahmePLZ, null, null, ent => {
                    if (ent == null && HasBetriebGkz5) {
                        return "Ein Entnahmeort muss ausgewählt werden";
                    }

                    return "";
                }) {SelectFromList = true};

            // No selector is given, so this mapper does not write into the model. Its change
            // callback copies the chosen manufacturer's address into the supply-source fields that
            // BindToModel turns into a Hersteller supply source.
            this.HerstellerCatMapper = new VmCatalogMapper<HerstellerCatalogEntry, DocumentLmProbenahmeSNViewModel>(catalogEntryRepository, null, null, entry => {
                if (entry != null)
                {
                    // Skipped while BindToViewModel restores a stored supply source, so the
                    // address saved with the record wins over the current catalog data.
                    if (!keepHerstellerDataManuell)
                    {
                        BezugsquelleBezeichnung = entry.Name;
                        BezugsquelleZusatzbezeichnung = entry.Zusatzbezeichnung;
                        BezugsquelleStrasse = entry.Strasse;
                        BezugsquelleHausnummer = entry.Hausnummer;

                        // Looks for a postcode entry whose Code equals the manufacturer's Plz and
                        // whose Name starts with its Ort, ignoring case. For example, Plz "12345"
                        // and Ort "Musterstadt" match an entry with Code "12345" and Name
                        // "Musterstadt Nord". A null Name or Ort never matches.
                        PlzCatMapper.SafeSetValue(cat => {
                            var plzEntry = cat.FirstOrDefault(p =>
                                string.Equals(p.Code, entry.Plz) && p.Name != null && entry.Ort != null &&
                                p.Name.StartsWith(entry.Ort, StringComparison.CurrentCultureIgnoreCase));
                            // With no matching catalog entry, the raw Plz and Ort are written
                            // straight into the text fields and null is handed back as the
                            // selection. When a match is returned, these fields are not written
                            // here; the postcode mapper's own change callback copies Code and Name
                            // from a selected entry.
                            if (plzEntry == null)
                            {
                                BezugsQuellePLZ = entry.Plz;
                                BezugsQuelleOrt = entry.Ort;
                            }
                            return plzEntry;
                        });
                    }
                    // Cleared only for a non-null entry, so later selections copy catalog data
                    // again.
                    keepHerstellerDataManuell = false;
                }
            })
            {
                SelectFromList = true
            };

            // The callback copies Code and Name into the postcode and place fields whenever a
            // non-null entry is chosen. The validator always returns an empty string, so this
            // mapper never reports an error.
            this.PlzCatMapper = new VmCatalogMapper<PostleitzahlenCatalogEntry, DocumentLmProbenahmeSNViewModel>(catalogEntryRepository, null, null, entry => {
                if (entry != null)
                {
                    BezugsQuellePLZ = entry.Code;
                    BezugsQuelleOrt = entry.Name;
                }
            }, entry => "")
            {
                SelectFromList = true
            };

            // The entry predicate rejects null entries and the entry with ExternalId 6. The
            // callback re-announces IsSelbstherstellungFelderInaktiv, because that property is
            // computed from this mapper's selection and raises nothing on its own.
            this.BezugsquelleCatMapper = new VmCatalogMapper<BezugsquellenArtenCatalogEntry, DocumentLmProbenahmeSNViewModel>(catalogEntryRepository, vm => vm.Bezugsquelle, entry => entry != null && !(entry.ExternalId == 6),
                entry => { RaisePropertyChanged(nameof(IsSelbstherstellungFelderInaktiv)); },
                null)
            {
                SelectFromList = true, DefaultValidationMessageText = "Eine Bezugsquelle muss ausgewählt werden."
            };

            this.ZusatzMatrixCodeCatMapper = new VmCatalogMapper<ZusatzMatrixCodeAngabenCatalogEntry, LmProbenahme>(catalogEntryRepository, probe => probe.ZusatzMatrixCode)
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Eine Zusatzangabe zur Produktart muss ausgewählt werden."
            };

            // All ten mappers created above are handed to the base class here. A new mapper must
            // be added to this list as well.
            RegisterCatalogMapper(this.ProbenartenCatMapper);
            RegisterCatalogMapper(this.ProduktartCatMapper);
            RegisterCatalogMapper(this.GemeindeCatMapper1);
            RegisterCatalogMapper(this.LandCatMapper);
            RegisterCatalogMapper(this.GebindeCatMapper);
            RegisterCatalogMapper(this.EinheitenCatMapper);
            RegisterCatalogMapper(this.HerstellerCatMapper);
            RegisterCatalogMapper(this.PlzCatMapper);
            RegisterCatalogMapper(this.BezugsquelleCatMapper);
            RegisterCatalogMapper(this.ZusatzMatrixCodeCatMapper);
        }

        public VmCatalogMapper<ProbenartenCatalogEntry, LmProbenahme> ProbenartenCatMapper { get; private set; }

        public VmCatalogMapper<LaenderCatalogEntry, LmProbenahme> LandCatMapper { get; private set; }

        public VmCatalogMapper<GebindeCatalogEntry, LmProbenahme> GebindeCatMapper { get; private set; }

        public VmCatalogMapper<EinheitenCatalogEntry, LmProbenahme> EinheitenCatMapper { get; private set; }

        public VmCatalogMapper<ProduktartenCatalogEntry, LmProbenahme> ProduktartCatMapper { get; private set; }

        public VmCatalogMapper<GemeindenCatalogEntry, DocumentLmProbenahmeSNViewModel> GemeindeCatMapper1 { get; private set; }

        public VmCatalogMapper<HerstellerCatalogEntry, DocumentLmProbenahmeSNViewModel> HerstellerCatMapper { get; private set; }

        public VmCatalogMapper<PostleitzahlenCatalogEntry, DocumentLmProbenahmeSNViewModel> PlzCatMapper { get; private set; }

        public VmCatalogMapper<BezugsquellenArtenCatalogEntry, DocumentLmProbenahmeSNViewModel> BezugsquelleCatMapper { get; private set; }

        public VmCatalogMapper<ZusatzMatrixCodeAngabenCatalogEntry, LmProbenahme> ZusatzMatrixCodeCatMapper { get; private set; }

        /// <summary>
        /// Set through BezugsquelleCatMapper's selector. Carries the serialization attribute with
        /// IsExportProperty false.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public BezugsquellenArtenCatalogEntry Bezugsquelle { get; set; }

        /// <summary>
        /// Target of GemeindeCatMapper1. BindToModel reads the mapper's SelectedEntry rather than
        /// this property to compute EntnahmeortGKZ.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public GemeindenCatalogEntry SonderEntnahmePLZ { get; set; }

        /// <summary>
        /// Raises change notification for NachprobeZuNummer without changing its value. The rule
        /// registered under that name depends on the selected Probenart, so callers use this when
        /// the Probenart changes.
        /// </summary>
        public void ForceValidationNachprobeZuNummer() {
            RaisePropertyChanged(nameof(NachprobeZuNummer));
        }

        /// <summary>
        /// Compares by reference, so adding items to the current list raises nothing. Only
        /// assigning a different list instance notifies.
        /// </summary>
        public IList<BetriebsAbteilung> BetriebsAbteilungList
        {
            get => betriebsAbteilungList;
            set {
                if (betriebsAbteilungList != value)
                {
                    betriebsAbteilungList = value;
                    RaisePropertyChanged(nameof(BetriebsAbteilungList));
                }
            }
        }

        /// <summary>
        /// Schaltet die Catalog-Ansicht der Entnahmeplätze aktiv oder inaktiv. Wird beim Suchen des Betriebes gesetzt
        /// </summary>
        public bool IsEntnahmeCatalogEnabled
        {
            get => isEntnahmeCatalogEnabled;
            set {
                if (isEntnahmeCatalogEnabled != value)
                {
                    isEntnahmeCatalogEnabled = value;
                    RaisePropertyChanged(nameof(IsEntnahmeCatalogEnabled));
                }
            }
        }

        /// <summary>
        /// Prüft ob der Text für die Freieingabe des Entnahmeplatzes gefüllt wurde
        /// </summary>
        public bool IsEntnahmeCatalogEntryEmpty
        {
            get => isEntnahmeCatalogEntryEmpty;
            set {
                if (isEntnahmeCatalogEntryEmpty != value)
                {
                    isEntnahmeCatalogEntryEmpty = value;
                    RaisePropertyChanged(nameof(IsEntnahmeCatalogEntryEmpty));
                    // Also announces a property named EntnahmeAbteilung on this view model.
                    // ValidateEntnahmeplatz combines this flag with the domain model's
                    // EntnahmeAbteilung.
                    RaisePropertyChanged(nameof(LmProbenahme.EntnahmeAbteilung));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string EntnahmeplatzText
        {
            get => entnahmeplatzText;
            set {
                if (entnahmeplatzText != value)
                {
                    entnahmeplatzText = value;
                    RaisePropertyChanged(nameof(EntnahmeplatzText));
                    // Raises the same EntnahmeAbteilung notification as the flag above.
                    // BindToModel stores this text as EntnahmeplatzBemerkung only when no catalog
                    // Entnahmeplatz is assigned.
                    RaisePropertyChanged(nameof(LmProbenahme.EntnahmeAbteilung));
                }
            }
        }

        /// <summary>
        /// True only when a supply-source kind is selected and its code is neither "selbst" nor
        /// "sieheEANcode". No selection gives false, as do those two codes.
        /// </summary>
        public bool IsSelbstherstellungFelderInaktiv =>
            BezugsquelleCatMapper.SelectedEntry != null && !string.Equals("selbst", BezugsquelleCatMapper.SelectedEntry.Code) && !string.Equals("sieheEANcode", BezugsquelleCatMapper.SelectedEntry.Code);

        public DelegateCommand HerstellerDelete { get; set; }

        /// <summary>
        /// Computed from the four segment fields on every read. Only the segment-4 setter announces
        /// a change of it.
        /// </summary>
        public string ProbeNummer => string.Format(SN_PROBENUMMER_FORMAT, probeNummerSegment1, probeNummerSegment2, probeNummerSegment3, probeNummerSegment4);
        [SerializeModelProperty(IsExportProperty = false)]
        public string ProbeNummerSegment4
        {
            get => probeNummerSegment4;
            set {
                if (probeNummerSegment4 != value)
                {
                    // Stores the value with whitespace removed, so " 1 2" becomes "12"; null stays
                    // null. The guard compares the raw input, so " 12" still notifies when "12" is
                    // stored.
                    probeNummerSegment4 = value?.RemoveWhitespaces();
                    RaisePropertyChanged(nameof(ProbeNummerSegment4));
                    RaisePropertyChanged(nameof(ProbeNummer));
                }
            }
        }

        public bool IsGegenProbe
        {
            get => isGegenProbe;
            set {
                if (isGegenProbe != value)
                {
                    isGegenProbe = value;
                    // GZPCheckChanged runs before the notifications, so listeners already see the
                    // updated gzpCheckState and any cleared GZ flags.
                    GZPCheckChanged();
                    RaisePropertyChanged(nameof(IsGegenProbe));
                    RaisePropertyChanged(nameof(IsGegenOderZweitProbe));
                }
            }
        }

        public bool IsZweitProbe
        {
            get => isZweitProbe;
            set {
                if (isZweitProbe != value)
                {
                    isZweitProbe = value;
                    GZPCheckChanged();
                    RaisePropertyChanged(nameof(IsZweitProbe));
                    RaisePropertyChanged(nameof(IsGegenOderZweitProbe));
                }
            }
        }

        /// <summary>
        /// These three GZ flags are set independently, but GZPCheckChanged clears all three as soon
        /// as neither Gegen- nor Zweitprobe is checked.
        /// </summary>
        public bool IsGZZurueckgelassen
        {
            get => isGZZurueckgelassen;
            set {
                if (isGZZurueckgelassen != value)
                {
                    isGZZurueckgelassen = value;
                    RaisePropertyChanged(nameof(IsGZZurueckgelassen));
                }
            }
        }

        public bool IsGZVerzichtet
        {
            get => isGZVerzichtet;
            set {
                if (isGZVerzichtet != value)
                {
                    isGZVerzichtet = value;
                    RaisePropertyChanged(nameof(IsGZVerzichtet));
                }
            }
        }

        public bool IsGZNichtMoeglich
        {
            get => isGZNichtMoeglich;
            set {
                if (isGZNichtMoeglich != value)
                {
                    isGZNichtMoeglich = value;
                    RaisePropertyChanged(nameof(IsGZNichtMoeglich));
                }
            }
        }

        /// <summary>
        /// A stored selection only. The record's GZ catalog value is computed by GegenZweitprobeArt
        /// from the flags, not read from this property.
        /// </summary>
        public GzpCatalogEntry SelectedGzpCatalogEntry
        {
            get => selectedGzpCatalogEntry;
            set {
                if (selectedGzpCatalogEntry != value)
                {
                    selectedGzpCatalogEntry = value;
                    RaisePropertyChanged(nameof(SelectedGzpCatalogEntry));
                }
            }
        }

        /// <summary>
        /// Turns the flags back into one catalog entry, checking in a fixed order: Gegenprobe left
        /// behind, Zweitprobe left behind, not possible, waived. If both Gegenprobe and
        /// IsGZNichtMoeglich are set together with IsGZZurueckgelassen, the first entry wins. With
        /// no matching flag the result is null.
        /// </summary>
        public GzpCatalogEntry GegenZweitprobeArt
        {
            get {
                if (IsGegenProbe && IsGZZurueckgelassen)
                {
                    // Each call queries the repository again; no result is cached.
                    return catalogEntryRepository.FindByExternalId<GzpCatalogEntry>(756001);
                }
                if (IsZweitProbe && IsGZZurueckgelassen)
                {
                    return catalogEntryRepository.FindByExternalId<GzpCatalogEntry>(757001);
                }
                if (IsGZNichtMoeglich)
                {
                    return catalogEntryRepository.FindByExternalId<GzpCatalogEntry>(1106001);
                }
                if (IsGZVerzichtet)
                {
                    return catalogEntryRepository.FindByExternalId<GzpCatalogEntry>(1007001);
                }

                return null;
            }
            // A null value is ignored and leaves all flags as they were.
            set {
                if (value != null)
                {
                    // gzpCheckState keeps the Gegen/Zweit choice when the entry itself does not
                    // encode it. With state 1 and entry 1106001, IsGegenProbe becomes true (which
                    // sets state 1 again), IsZweitProbe stays false and IsGZNichtMoeglich becomes
                    // true.
                    IsGegenProbe = value.ExternalId == 756001 || gzpCheckState == 1;
                    IsZweitProbe = value.ExternalId == 757001 || gzpCheckState == 2;
                    // The GZ flags are assigned after IsGegenProbe and IsZweitProbe, because those
                    // setters call GZPCheckChanged, which could otherwise clear the flags again
                    // once both are false.
                    IsGZZurueckgelassen = value.ExternalId == 756001 || value.ExternalId == 757001;
                    IsGZNichtMoeglich = value.ExternalId == 1106001;
                    IsGZVerzichtet = value.ExternalId == 1007001;
                }
            }
        }

        /// <summary>
        /// Reads the field for Gegenprobe and the property for Zweitprobe; both return the same
        /// stored values.
        /// </summary>
        public bool IsGegenOderZweitProbe => isGegenProbe || IsZweitProbe;

        /// <summary>
        /// Keeps gzpCheckState in step with the two checkboxes and clears the dependent GZ flags.
        /// Both property setters call it after storing their field.
        /// </summary>
        public void GZPCheckChanged() {
            if (isGegenProbe)
            {
                // Gegenprobe is tested first, so if both boxes are checked the state is 1.
                gzpCheckState = 1;
            }
            else if (IsZweitProbe)
            {
                gzpCheckState = 2;
            }
            else
            {
                gzpCheckState = 0;
            }

            // When both boxes are unchecked, the three GZ flags are reset through their setters,
            // each of which notifies only if it was set.
            if (!IsGegenProbe && !IsZweitProbe)
            {
                IsGZZurueckgelassen = false;
                IsGZVerzichtet = false;
                IsGZNichtMoeglich = false;
            }
        }

        /// <summary>
        /// The setter raises no notification. The value is used only by the GegenZweitprobeArt
        /// setter and carries the serialization attribute.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public int GzpCheckState
        {
            get => gzpCheckState;
            set => gzpCheckState = value;
        }

        /// <summary>
        /// Gathers every problem with the number segments into one message, one problem per line. A
        /// duplicate number is reported alone.
        /// </summary>
        private string ValidateProbeSegment4(object objectInstance, string memberName) {
            var msgList = new List<string>();
            // Lengths are checked after Trim. Segment 4 accepts up to three characters, so "123"
            // passes and "1234" fails.
            if (string.IsNullOrEmpty(probeNummerSegment4))
            {
                msgList.Add("Eine Probenummer wird benötigt.");
            }
            else if (probeNummerSegment4.Trim().Length > 3)
            {
                msgList.Add("Die Probenummer darf maximal 3 Zeichen lang sein.");
            }

            // The uniqueness lookup runs only when the assembled number differs, ignoring case,
            // from the number already stored on the bound record, so re-saving a record is not
            // reported as a duplicate. A null stored number never equals the assembled one.
            if (numberValidationService != null && !ProbeNummer.Equals(currentLmProbenahme.Nummer, StringComparison.CurrentCultureIgnoreCase) && numberValidationService.ProbenummerExists(ProbeNummer))
            {
                // Returns at once and drops any segment messages collected above.
                return "Die Probenummer wurde bereits vergeben.";
            }

            // Segments 1 and 3 come from the account settings, so their messages point the user to
            // the settings screens. Each may be at most two characters after trimming.
            if (string.IsNullOrEmpty(probeNummerSegment1))
            {
                msgList.Add("Ein Kreiskennzeichen wird benötigt. Eingabe unter Einstellungen - Behördenangaben - Stadt/Kreis-Kennung");
            }
            else if (probeNummerSegment1.Trim().Length > 2)
            {
                msgList.Add("Das Kreiskennzeichen darf maximal 2 Zeichen lang sein. Eingabe unter Einstellungen - Behördenangaben - Stadt/Kreis-Kennung");
            }
            if (string.IsNullOrEmpty(probeNummerSegment3))
            {
                msgList.Add("Eine Personalnummer wird benötigt. Eingabe unter Einstellungen - Personalangaben - Nummer/Kürzel");
            }
            else if (probeNummerSegment3.Trim().Length > 2)
            {
                msgList.Add("Die Personalnummer darf maximal 2 Zeichen lang sein. Eingabe unter Einstellungen - Personalangaben - Nummer/Kürzel");
            }

            // Appends a newline after each message and then trims trailing CR and LF. Messages A
            // and B give "A", newline, "B"; no messages give an empty string, meaning valid.
            return msgList.Aggregate("", (current, msg) => current + msg + Environment.NewLine).TrimEnd('\r', '\n');
        }

        /// <summary>
        /// An empty or null description is an error. Otherwise the regex rejects any description
        /// containing a semicolon, pipe, caret or double quote.
        /// </summary>
        private string ValidateBezeichnung(object objectInstance, string memberName) {
            if (string.IsNullOrEmpty(Bezeichnung))
            {
                return "Eine Probenbezeichnung muss eingegeben werden.";
            }

            if (Bezeichnung != null && !validationRegexAlphaNumericOhneSemikolonAnfuehungszeichen.IsMatch(Bezeichnung))
            {
                return
                "Es wurde ein nichterlaubtes Zeichen bei 'Bezeichnung' verwendet! Erlaubte Zeichen sind Buchstaben, Ziffern und Leerzeichen.";
            }

            return "";
        }

        /// <summary>
        /// The follow-up number is required only while the selected Probenart has code "010240".
        /// For any other Probenart, or no selection, an empty value is valid.
        /// </summary>
        private string ValidateNachprobeZuNummer(object objectInstance, string memberName) {
            if (string.IsNullOrEmpty(NachprobeZuNummer) && ProbenartenCatMapper.SelectedEntry != null && ProbenartenCatMapper.SelectedEntry.Code == "010240") {
                return "Eine Nachprobenummer muss eingegeben werden.";
            }

            return "";
        }

        /// <summary>
        /// Reports a missing spot only when no catalog EntnahmeAbteilung is assigned and
        /// IsEntnahmeCatalogEntryEmpty is false.
        /// </summary>
        private string ValidateEntnahmeplatz(object objectInstance, string memberName) {
            if (DomainModel.EntnahmeAbteilung == null && !IsEntnahmeCatalogEntryEmpty)
            {
                return "Ein Entnahmeplatz wird benötigt.";
            }

            return "";
        }

        /// <summary>
        /// The remark is optional: null passes, while a non-null remark must pass the same
        /// character regex as Bezeichnung.
        /// </summary>
        private string ValidateBemerkung(object objectInstance, string memberName) {
            if (Bemerkung != null && !validationRegexAlphaNumericOhneSemikolonAnfuehungszeichen.IsMatch(Bemerkung))
            {
                return
                "Es wurde ein nichterlaubtes Zeichen bei 'zusätzliche Angaben zur Probe' verwendet! Erlaubte Zeichen sind Buchstaben, Ziffern und Leerzeichen.";
            }

            return "";
        }

        /// <summary>
        /// Compares by reference, so changes inside the same list raise nothing.
        /// </summary>
        public List<GtinProduktInfo> AvailableGtins
        {
            get => availableGtins;
            set {
                if (availableGtins != value)
                {
                    availableGtins = value;
                    RaisePropertyChanged(nameof(AvailableGtins));
                }
            }
        }

        public bool IsPlanprobe
        {
            get => isPlanprobe;
            set {
                if (isPlanprobe != value)
                {
                    isPlanprobe = value;
                    RaisePropertyChanged(nameof(IsPlanprobe));
                }
            }
        }

        /// <summary>
        /// Also announces SelectedProbenartenCatalogEntry, because the Probenart getter switches
        /// between that entry and null based on this flag.
        /// </summary>
        public bool IsProbenartSonstiges
        {
            get => isProbenartSonstiges;
            set {
                if (isProbenartSonstiges != value)
                {
                    isProbenartSonstiges = value;
                    RaisePropertyChanged(nameof(IsProbenartSonstiges));
                    RaisePropertyChanged(nameof(SelectedProbenartenCatalogEntry));
                }
            }
        }

        public ProbenartenCatalogEntry SelectedProbenartenCatalogEntry
        {
            get => selectedProbenartenCatalogEntry;
            set {
                if (selectedProbenartenCatalogEntry != value)
                {
                    selectedProbenartenCatalogEntry = value;
                    RaisePropertyChanged(nameof(SelectedProbenartenCatalogEntry));
                }
            }
        }

        /// <summary>
        /// Turns two flags into one entry. IsPlanprobe returns the "010210" catalog entry,
        /// IsProbenartSonstiges returns the stored selection, and neither returns null. IsPlanprobe
        /// is checked first.
        /// </summary>
        public ProbenartenCatalogEntry Probenart
        {
            get {
                if (IsPlanprobe)
                {
                    // Looked up by code on every read.
                    return catalogEntryRepository.FindByCode<ProbenartenCatalogEntry>("010210");
                }
                if (IsProbenartSonstiges)
                {
                    return SelectedProbenartenCatalogEntry;
                }
                return null;
            }
            // Entry "010210" sets IsPlanprobe and clears the other selection. Any other entry
            // clears IsPlanprobe, sets IsProbenartSonstiges and stores the entry.
            set {
                if (value != null)
                {
                    IsPlanprobe = value.Code == "010210";
                    if (value.Code != "010210")
                    {
                        IsProbenartSonstiges = true;
                        // Assigns the field directly, so this line itself raises no
                        // SelectedProbenartenCatalogEntry notification.
                        selectedProbenartenCatalogEntry = value;
                    }
                    else
                    {
                        IsProbenartSonstiges = false;
                        selectedProbenartenCatalogEntry = null;
                    }
                }
                else
                {
                    // A null value clears both flags but keeps the stored selection, which the
                    // getter then no longer returns.
                    IsPlanprobe = false;
                    this.IsProbenartSonstiges = false;
                }
            }
        }

        /// <summary>
        /// Filled from DateTime.Now by AktuelleUhrzeit. BindToModel writes this value into
        /// DateOfStartTime.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public DateTime EntnahmeDatum
        {
            get => entnahmeDatum;
            set {
                if (entnahmeDatum != value)
                {
                    entnahmeDatum = value;
                    RaisePropertyChanged(nameof(EntnahmeDatum));
                }
            }
        }

        /// <summary>
        /// Also a full DateTime from DateTime.Now. BindToModel writes it into TimeOfStartTime.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public DateTime EntnahmeUhrzeit
        {
            get => entnahmeUhrzeit;
            set {
                if (entnahmeUhrzeit != value)
                {
                    entnahmeUhrzeit = value;
                    RaisePropertyChanged(nameof(EntnahmeUhrzeit));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsChemnitz
        {
            get => isChemnitz;
            set {
                if (isChemnitz != value)
                {
                    isChemnitz = value;
                    RaisePropertyChanged(nameof(IsChemnitz));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsDresden
        {
            get => isDresden;
            set {
                if (isDresden != value)
                {
                    isDresden = value;
                    RaisePropertyChanged(nameof(IsDresden));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsLeipzig
        {
            get => isLeipzig;
            set {
                if (isLeipzig != value)
                {
                    isLeipzig = value;
                    RaisePropertyChanged(nameof(IsLeipzig));
                }
            }
        }

        /// <summary>
        /// Set by BindToViewModel when the Betrieb's Gkz8 is exactly five characters long. It
        /// decides whether GemeindeCatMapper1 requires a selection.
        /// </summary>
        public bool HasBetriebGkz5
        {
            get => hasBetriebGkz5;
            set {
                if (hasBetriebGkz5 != value)
                {
                    hasBetriebGkz5 = value;
                    RaisePropertyChanged(nameof(HasBetriebGkz5));
                }
            }
        }

        /// <summary>
        /// BindToModel sets it on every save: the selected Gemeinde's ExternalId when that applies,
        /// otherwise -1.
        /// </summary>
        [SerializeModelProperty]
        public long EntnahmeortGKZ
        {
            get => entnahmeortGKZ;
            set {
                if (entnahmeortGKZ != value)
                {
                    entnahmeortGKZ = value;
                    RaisePropertyChanged(nameof(EntnahmeortGKZ));
                }
            }
        }

        /// <summary>
        /// Taken from the account's Behoerde in InitialValues.
        /// </summary>
        [SerializeModelProperty]
        public string ADVKennung
        {
            get => aDVKennung;
            set {
                if (aDVKennung != value)
                {
                    aDVKennung = value;
                    RaisePropertyChanged(nameof(ADVKennung));
                }
            }
        }

        public string Bezeichnung
        {
            get => bezeichnung;
            set {
                if (bezeichnung != value)
                {
                    bezeichnung = value;
                    RaisePropertyChanged(nameof(Bezeichnung));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsVersiegelt
        {
            get => isVersiegelt;
            set {
                if (isVersiegelt != value)
                {
                    isVersiegelt = value;
                    RaisePropertyChanged(nameof(IsVersiegelt));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUngekuehlt
        {
            get => isUngekuehlt;
            set {
                if (isUngekuehlt != value)
                {
                    isUngekuehlt = value;
                    RaisePropertyChanged(nameof(IsUngekuehlt));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsGekuehlt
        {
            get => isGekuehlt;
            set {
                if (isGekuehlt != value)
                {
                    isGekuehlt = value;
                    RaisePropertyChanged(nameof(IsGekuehlt));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsGefroren
        {
            get => isGefroren;
            set {
                if (isGefroren != value)
                {
                    isGefroren = value;
                    RaisePropertyChanged(nameof(IsGefroren));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string Kuehlung
        {
            get => kuehlung;
            set {
                if (kuehlung != value)
                {
                    kuehlung = value;
                    RaisePropertyChanged(nameof(Kuehlung));
                }
            }
        }

        /// <summary>
        /// A null from the model is kept as null. Only InitialValues sets a definite false.
        /// </summary>
        public bool? IsAnzahlCa
        {
            get => isAnzahlCa;
            set {
                if (isAnzahlCa != value)
                {
                    isAnzahlCa = value;
                    RaisePropertyChanged(nameof(IsAnzahlCa));
                }
            }
        }

        public double? Anzahl
        {
            get => anzahl;
            set {
                if (anzahl != value)
                {
                    anzahl = value;
                    RaisePropertyChanged(nameof(Anzahl));
                }
            }
        }

        public double? Menge
        {
            get => menge;
            set {
                if (menge != value)
                {
                    menge = value;
                    RaisePropertyChanged(nameof(Menge));
                }
            }
        }

        public string EANCode
        {
            get => eANCode;
            set {
                if (eANCode != value)
                {
                    eANCode = value;
                    RaisePropertyChanged(nameof(EANCode));
                }
            }
        }

        public string NachprobeZuNummer
        {
            get => nachprobeZuNummer;
            set {
                if (nachprobeZuNummer != value)
                {
                    nachprobeZuNummer = value;
                    RaisePropertyChanged(nameof(NachprobeZuNummer));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUAuftragBestrahlung
        {
            get => isUAuftragBestrahlung;
            set {
                if (isUAuftragBestrahlung != value)
                {
                    isUAuftragBestrahlung = value;
                    RaisePropertyChanged(nameof(IsUAuftragBestrahlung));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUAuftragDioxin
        {
            get => isUAuftragDioxin;
            set {
                if (isUAuftragDioxin != value)
                {
                    isUAuftragDioxin = value;
                    RaisePropertyChanged(nameof(IsUAuftragDioxin));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUAuftragGVO
        {
            get => isUAuftragGVO;
            set {
                if (isUAuftragGVO != value)
                {
                    isUAuftragGVO = value;
                    RaisePropertyChanged(nameof(IsUAuftragGVO));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUAuftragMykotoxine
        {
            get => isUAuftragMykotoxine;
            set {
                if (isUAuftragMykotoxine != value)
                {
                    isUAuftragMykotoxine = value;
                    RaisePropertyChanged(nameof(IsUAuftragMykotoxine));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUAuftragMikrobiologie
        {
            get => isUAuftragMikrobiologie;
            set {
                if (isUAuftragMikrobiologie != value)
                {
                    isUAuftragMikrobiologie = value;
                    RaisePropertyChanged(nameof(IsUAuftragMikrobiologie));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string Untersuchungsziel
        {
            get => untersuchungsziel;
            set {
                if (untersuchungsziel != value)
                {
                    untersuchungsziel = value;
                    RaisePropertyChanged(nameof(Untersuchungsziel));
                }
            }
        }

        /// <summary>
        /// From here the investigation-order flags and fee flag carry the attribute without
        /// IsExportProperty = false, unlike most neighbouring properties. Beyond that they are
        /// plain stored values.
        /// </summary>
        [SerializeModelProperty]
        public bool IsUAuftragLUEP
        {
            get => isUAuftragLUEP;
            set {
                if (isUAuftragLUEP != value)
                {
                    isUAuftragLUEP = value;
                    RaisePropertyChanged(nameof(IsUAuftragLUEP));
                }
            }
        }

        [SerializeModelProperty]
        public bool IsUAuftragNachprobe
        {
            get => isUAuftragNachprobe;
            set {
                if (isUAuftragNachprobe != value)
                {
                    isUAuftragNachprobe = value;
                    RaisePropertyChanged(nameof(IsUAuftragNachprobe));
                }
            }
        }

        [SerializeModelProperty]
        public bool IsUAuftragFreieProbe
        {
            get => isUAuftragFreieProbe;
            set {
                if (isUAuftragFreieProbe != value)
                {
                    isUAuftragFreieProbe = value;
                    RaisePropertyChanged(nameof(IsUAuftragFreieProbe));
                }
            }
        }

        [SerializeModelProperty]
        public bool IsUAuftragExport
        {
            get => isUAuftragExport;
            set {
                if (isUAuftragExport != value)
                {
                    isUAuftragExport = value;
                    RaisePropertyChanged(nameof(IsUAuftragExport));
                }
            }
        }

        [SerializeModelProperty]
        public bool IsGebuehrenpflichtig
        {
            get => isGebuehrenpflichtig;
            set {
                if (isGebuehrenpflichtig != value)
                {
                    isGebuehrenpflichtig = value;
                    RaisePropertyChanged(nameof(IsGebuehrenpflichtig));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAngebotsformLoseWare
        {
            get => isAngebotsformLoseWare;
            set {
                if (isAngebotsformLoseWare != value)
                {
                    isAngebotsformLoseWare = value;
                    RaisePropertyChanged(nameof(IsAngebotsformLoseWare));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAngebotsformFertigPackung
        {
            get => isAngebotsformFertigPackung;
            set {
                if (isAngebotsformFertigPackung != value)
                {
                    isAngebotsformFertigPackung = value;
                    RaisePropertyChanged(nameof(IsAngebotsformFertigPackung));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAngebotsformSelbstbedienung
        {
            get => isAngebotsformSelbstbedienung;
            set {
                if (isAngebotsformSelbstbedienung != value)
                {
                    isAngebotsformSelbstbedienung = value;
                    RaisePropertyChanged(nameof(IsAngebotsformSelbstbedienung));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAngebotsformImHauptbAbgepackt
        {
            get => isAngebotsformImHauptbAbgepackt;
            set {
                if (isAngebotsformImHauptbAbgepackt != value)
                {
                    isAngebotsformImHauptbAbgepackt = value;
                    RaisePropertyChanged(nameof(IsAngebotsformImHauptbAbgepackt));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAngebotsformInFilialeAbgepackt
        {
            get => isAngebotsformInFilialeAbgepackt;
            set {
                if (isAngebotsformInFilialeAbgepackt != value)
                {
                    isAngebotsformInFilialeAbgepackt = value;
                    RaisePropertyChanged(nameof(IsAngebotsformInFilialeAbgepackt));
                }
            }
        }

        /// <summary>
        /// Compares by reference. BindToViewModel and BindToModel read Gkz8 from it, so a record
        /// with a null Betrieb fails in BindToViewModel.
        /// </summary>
        public Domain.Betrieb EntnahmeBetrieb
        {
            get => entnahmeBetrieb;
            set {
                if (entnahmeBetrieb != value)
                {
                    entnahmeBetrieb = value;
                    RaisePropertyChanged(nameof(EntnahmeBetrieb));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieErzeuger
        {
            get => isKategorieErzeuger;
            set {
                if (isKategorieErzeuger != value)
                {
                    isKategorieErzeuger = value;
                    RaisePropertyChanged(nameof(IsKategorieErzeuger));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieHersteller
        {
            get => isKategorieHersteller;
            set {
                if (isKategorieHersteller != value)
                {
                    isKategorieHersteller = value;
                    RaisePropertyChanged(nameof(IsKategorieHersteller));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieImporteur
        {
            get => isKategorieImporteur;
            set {
                if (isKategorieImporteur != value)
                {
                    isKategorieImporteur = value;
                    RaisePropertyChanged(nameof(IsKategorieImporteur));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieEinzelHaendler
        {
            get => isKategorieEinzelHaendler;
            set {
                if (isKategorieEinzelHaendler != value)
                {
                    isKategorieEinzelHaendler = value;
                    RaisePropertyChanged(nameof(IsKategorieEinzelHaendler));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieDienstleistung
        {
            get => isKategorieDienstleistung;
            set {
                if (isKategorieDienstleistung != value)
                {
                    isKategorieDienstleistung = value;
                    RaisePropertyChanged(nameof(IsKategorieDienstleistung));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieDirektVermarktung
        {
            get => isKategorieDirektVermarktung;
            set {
                if (isKategorieDirektVermarktung != value)
                {
                    isKategorieDirektVermarktung = value;
                    RaisePropertyChanged(nameof(IsKategorieDirektVermarktung));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieErzeugerEnabled
        {
            get => isKategorieErzeugerEnabled;
            set {
                if (isKategorieErzeugerEnabled != value)
                {
                    isKategorieErzeugerEnabled = value;
                    RaisePropertyChanged(nameof(IsKategorieErzeugerEnabled));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieHerstellerEnabled
        {
            get => isKategorieHerstellerEnabled;
            set {
                if (isKategorieHerstellerEnabled != value)
                {
                    isKategorieHerstellerEnabled = value;
                    RaisePropertyChanged(nameof(IsKategorieHerstellerEnabled));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieImporteurEnabled
        {
            get => isKategorieImporteurEnabled;
            set {
                if (isKategorieImporteurEnabled != value)
                {
                    isKategorieImporteurEnabled = value;
                    RaisePropertyChanged(nameof(IsKategorieImporteurEnabled));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieEinzelHaendlerEnabled
        {
            get => isKategorieEinzelHaendlerEnabled;
            set {
                if (isKategorieEinzelHaendlerEnabled != value)
                {
                    isKategorieEinzelHaendlerEnabled = value;
                    RaisePropertyChanged(nameof(IsKategorieEinzelHaendlerEnabled));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieDienstleistungEnabled
        {
            get => isKategorieDienstleistungEnabled;
            set {
                if (isKategorieDienstleistungEnabled != value)
                {
                    isKategorieDienstleistungEnabled = value;
                    RaisePropertyChanged(nameof(IsKategorieDienstleistungEnabled));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieDirektVermarktungEnabled
        {
            get => isKategorieDirektVermarktungEnabled;
            set {
                if (isKategorieDirektVermarktungEnabled != value)
                {
                    isKategorieDirektVermarktungEnabled = value;
                    RaisePropertyChanged(nameof(IsKategorieDirektVermarktungEnabled));
                }
            }
        }

        /// <summary>
        /// Filled from the account's KreisKennung by AssignAccountDataToProbenummer.
        /// ValidateProbeSegment4 allows at most two characters.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string ProbeNummerSegment1
        {
            get => probeNummerSegment1;
            set {
                if (probeNummerSegment1 != value)
                {
                    probeNummerSegment1 = value;
                    RaisePropertyChanged(nameof(ProbeNummerSegment1));
                }
            }
        }

        /// <summary>
        /// Set by NeueNummer to the current year in two digits. No length rule applies to it.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string ProbeNummerSegment2
        {
            get => probeNummerSegment2;
            set {
                if (probeNummerSegment2 != value)
                {
                    probeNummerSegment2 = value;
                    RaisePropertyChanged(nameof(ProbeNummerSegment2));
                }
            }
        }

        /// <summary>
        /// Filled from the account's Personal.Nummer. It is limited to two characters by the
        /// segment-4 rule.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string ProbeNummerSegment3
        {
            get => probeNummerSegment3;
            set {
                if (probeNummerSegment3 != value)
                {
                    probeNummerSegment3 = value;
                    RaisePropertyChanged(nameof(ProbeNummerSegment3));
                }
            }
        }

        [SerializeModelProperty]
        public string AmtlMessungTemp
        {
            get => amtlMessungTemp;
            set {
                if (amtlMessungTemp != value)
                {
                    amtlMessungTemp = value;
                    RaisePropertyChanged(nameof(AmtlMessungTemp));
                }
            }
        }

        [SerializeModelProperty]
        public bool IsProbenTempKern
        {
            get => isProbenTempKern;
            set {
                if (isProbenTempKern != value)
                {
                    isProbenTempKern = value;
                    RaisePropertyChanged(nameof(IsProbenTempKern));
                }
            }
        }

        [SerializeModelProperty]
        public bool IsProbenTempUmgebung
        {
            get => isProbenTempUmgebung;
            set {
                if (isProbenTempUmgebung != value)
                {
                    isProbenTempUmgebung = value;
                    RaisePropertyChanged(nameof(IsProbenTempUmgebung));
                }
            }
        }

        [SerializeModelProperty]
        public bool IsProbenTempAmtlMessung
        {
            get => isProbenTempAmtlMessung;
            set {
                if (isProbenTempAmtlMessung != value)
                {
                    isProbenTempAmtlMessung = value;
                    RaisePropertyChanged(nameof(IsProbenTempAmtlMessung));
                }
            }
        }

        [SerializeModelProperty]
        public bool IsProbenTempVorhThermometer
        {
            get => isProbenTempVorhThermometer;
            set {
                if (isProbenTempVorhThermometer != value)
                {
                    isProbenTempVorhThermometer = value;
                    RaisePropertyChanged(nameof(IsProbenTempVorhThermometer));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsEntnahmeortHerstellung
        {
            get => isEntnahmeortHerstellung;
            set {
                if (isEntnahmeortHerstellung != value)
                {
                    isEntnahmeortHerstellung = value;
                    RaisePropertyChanged(nameof(IsEntnahmeortHerstellung));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsEntnahmeortLager
        {
            get => isEntnahmeortLager;
            set {
                if (isEntnahmeortLager != value)
                {
                    isEntnahmeortLager = value;
                    RaisePropertyChanged(nameof(IsEntnahmeortLager));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsEntnahmeortVerkauf
        {
            get => isEntnahmeortVerkauf;
            set {
                if (isEntnahmeortVerkauf != value)
                {
                    isEntnahmeortVerkauf = value;
                    RaisePropertyChanged(nameof(IsEntnahmeortVerkauf));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsEntnahmeortKuehlraum
        {
            get => isEntnahmeortKuehlraum;
            set {
                if (isEntnahmeortKuehlraum != value)
                {
                    isEntnahmeortKuehlraum = value;
                    RaisePropertyChanged(nameof(IsEntnahmeortKuehlraum));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsEntnahmeortGefrierraum
        {
            get => isEntnahmeortGefrierraum;
            set {
                if (isEntnahmeortGefrierraum != value)
                {
                    isEntnahmeortGefrierraum = value;
                    RaisePropertyChanged(nameof(IsEntnahmeortGefrierraum));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsEntnahmeortSonstiges
        {
            get => isEntnahmeortSonstiges;
            set {
                if (isEntnahmeortSonstiges != value)
                {
                    isEntnahmeortSonstiges = value;
                    RaisePropertyChanged(nameof(IsEntnahmeortSonstiges));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAuszeichnungAufdruckAufVerpackg
        {
            get => isAuszeichnungAufdruckAufVerpackg;
            set {
                if (isAuszeichnungAufdruckAufVerpackg != value)
                {
                    isAuszeichnungAufdruckAufVerpackg = value;
                    RaisePropertyChanged(nameof(IsAuszeichnungAufdruckAufVerpackg));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAuszeichnungMuendlicheAngabe
        {
            get => isAuszeichnungMuendlicheAngabe;
            set {
                if (isAuszeichnungMuendlicheAngabe != value)
                {
                    isAuszeichnungMuendlicheAngabe = value;
                    RaisePropertyChanged(nameof(IsAuszeichnungMuendlicheAngabe));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAuszeichnungSchild
        {
            get => isAuszeichnungSchild;
            set {
                if (isAuszeichnungSchild != value)
                {
                    isAuszeichnungSchild = value;
                    RaisePropertyChanged(nameof(IsAuszeichnungSchild));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAuszeichnungPreisliste
        {
            get => isAuszeichnungPreisliste;
            set {
                if (isAuszeichnungPreisliste != value)
                {
                    isAuszeichnungPreisliste = value;
                    RaisePropertyChanged(nameof(IsAuszeichnungPreisliste));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAuszeichnungWandtafel
        {
            get => isAuszeichnungWandtafel;
            set {
                if (isAuszeichnungWandtafel != value)
                {
                    isAuszeichnungWandtafel = value;
                    RaisePropertyChanged(nameof(IsAuszeichnungWandtafel));
                }
            }
        }

        /// <summary>
        /// Two independent stored flags; setting one does not change the other.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool GegenprobeJa
        {
            get => gegenprobeJa;
            set {
                if (gegenprobeJa != value)
                {
                    gegenprobeJa = value;
                    RaisePropertyChanged(nameof(GegenprobeJa));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool GegenprobeNein
        {
            get => gegenprobeNein;
            set {
                if (gegenprobeNein != value)
                {
                    gegenprobeNein = value;
                    RaisePropertyChanged(nameof(GegenprobeNein));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string Warenbestand
        {
            get => warenbestand;
            set {
                if (warenbestand != value)
                {
                    warenbestand = value;
                    RaisePropertyChanged(nameof(Warenbestand));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string PreisJeEinheit
        {
            get => preisJeEinheit;
            set {
                if (preisJeEinheit != value)
                {
                    preisJeEinheit = value;
                    RaisePropertyChanged(nameof(PreisJeEinheit));
                }
            }
        }

        public string ExterneProbenKennung
        {
            get => externeProbenKennung;
            set {
                if (externeProbenKennung != value)
                {
                    externeProbenKennung = value;
                    RaisePropertyChanged(nameof(ExterneProbenKennung));
                }
            }
        }

        /// <summary>
        /// BindToModel first copies this value and then overwrites it with MHD_Zusatz or
        /// Verbrauchsdatum when either is filled.
        /// </summary>
        public string Haltbarkeit
        {
            get => haltbarkeit;
            set {
                if (haltbarkeit != value)
                {
                    haltbarkeit = value;
                    RaisePropertyChanged(nameof(Haltbarkeit));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string Aufbewahrungsbedingungen
        {
            get => aufbewahrungsbedingungen;
            set {
                if (aufbewahrungsbedingungen != value)
                {
                    aufbewahrungsbedingungen = value;
                    RaisePropertyChanged(nameof(Aufbewahrungsbedingungen));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string MHD_Temperatur
        {
            get => mHD_Temperatur;
            set {
                if (mHD_Temperatur != value)
                {
                    mHD_Temperatur = value;
                    RaisePropertyChanged(nameof(MHD_Temperatur));
                }
            }
        }

        /// <summary>
        /// When non-empty, BindToModel stores it as Haltbarkeit with the Haltbarkeitsart of
        /// ExternalId 1. It takes precedence over Verbrauchsdatum.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string MHD_Zusatz
        {
            get => mHD_Zusatz;
            set {
                if (mHD_Zusatz != value)
                {
                    mHD_Zusatz = value;
                    RaisePropertyChanged(nameof(MHD_Zusatz));
                }
            }
        }

        /// <summary>
        /// Used as Haltbarkeit, with the Haltbarkeitsart of ExternalId 2, only when MHD_Zusatz is
        /// empty.
        /// </summary>
        [SerializeModelProperty]
        public string Verbrauchsdatum
        {
            get => verbrauchsdatum;
            set {
                if (verbrauchsdatum != value)
                {
                    verbrauchsdatum = value;
                    RaisePropertyChanged(nameof(Verbrauchsdatum));
                }
            }
        }

        public string Bemerkung
        {
            get => bemerkung;
            set {
                if (bemerkung != value)
                {
                    bemerkung = value;
                    RaisePropertyChanged(nameof(Bemerkung));
                }
            }
        }

        /// <summary>
        /// The three nullable dates are copied unchanged in both directions between the model and
        /// the view model.
        /// </summary>
        public DateTime? HerstellungsDatum
        {
            get => herstellungsDatum;
            set {
                if (herstellungsDatum != value)
                {
                    herstellungsDatum = value;
                    RaisePropertyChanged(nameof(HerstellungsDatum));
                }
            }
        }

        public DateTime? LieferDatum
        {
            get => lieferDatum;
            set {
                if (lieferDatum != value)
                {
                    lieferDatum = value;
                    RaisePropertyChanged(nameof(LieferDatum));
                }
            }
        }

        public DateTime? GzpEntsiegelungsDatum
        {
            get => gzpEntsiegelungsDatum;
            set {
                if (gzpEntsiegelungsDatum != value)
                {
                    gzpEntsiegelungsDatum = value;
                    RaisePropertyChanged(nameof(GzpEntsiegelungsDatum));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string HerstellerName
        {
            get => herstellerName;
            set {
                if (herstellerName != value)
                {
                    herstellerName = value;
                    RaisePropertyChanged(nameof(HerstellerName));
                }
            }
        }

        /// <summary>
        /// The six supply-source address fields are filled by the Hersteller callback, by
        /// BindToViewModel from a stored Hersteller source, or cleared by HerstellerDelete. If any
        /// of them is non-empty, BindToModel adds a Hersteller supply source.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string BezugsquelleBezeichnung
        {
            get => bezugsquelleBezeichnung;
            set {
                if (bezugsquelleBezeichnung != value)
                {
                    bezugsquelleBezeichnung = value;
                    RaisePropertyChanged(nameof(BezugsquelleBezeichnung));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string BezugsquelleZusatzbezeichnung
        {
            get => bezugsquelleZusatzbezeichnung;
            set {
                if (bezugsquelleZusatzbezeichnung != value)
                {
                    bezugsquelleZusatzbezeichnung = value;
                    RaisePropertyChanged(nameof(BezugsquelleZusatzbezeichnung));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string BezugsquelleStrasse
        {
            get => bezugsquelleStrasse;
            set {
                if (bezugsquelleStrasse != value)
                {
                    bezugsquelleStrasse = value;
                    RaisePropertyChanged(nameof(BezugsquelleStrasse));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string BezugsquelleHausnummer
        {
            get => bezugsquelleHausnummer;
            set {
                if (bezugsquelleHausnummer != value)
                {
                    bezugsquelleHausnummer = value;
                    RaisePropertyChanged(nameof(BezugsquelleHausnummer));
                }
            }
        }

        /// <summary>
        /// Written either by the postcode mapper's callback from a selected entry, or directly with
        /// the manufacturer's raw Plz when no catalog entry matches.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string BezugsQuellePLZ
        {
            get => bezugsQuellePLZ;
            set {
                if (bezugsQuellePLZ != value)
                {
                    bezugsQuellePLZ = value;
                    RaisePropertyChanged(nameof(BezugsQuellePLZ));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string BezugsQuelleOrt
        {
            get => bezugsQuelleOrt;
            set {
                if (bezugsQuelleOrt != value)
                {
                    bezugsQuelleOrt = value;
                    RaisePropertyChanged(nameof(BezugsQuelleOrt));
                }
            }
        }
        /// <summary>
        /// Copied into whichever BezugsQuelle BindToModel creates, in all three branches.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsBezugsQuelleInverkehrbringer
        {
            get => isBezugsQuelleInverkehrbringer;
            set {
                if (isBezugsQuelleInverkehrbringer != value)
                {
                    isBezugsQuelleInverkehrbringer = value;
                    RaisePropertyChanged(nameof(IsBezugsQuelleInverkehrbringer));
                }
            }
        }

        /// <summary>
        /// Copies the record into the fields. The base call sits in the middle: the order around it
        /// matters for HasBetriebGkz5 and GegenZweitprobeArt.
        /// </summary>
        public override void BindToViewModel(LmProbenahme lmProbenahme) {
            // Stored first, because the segment-4 rule and the "selbst" branch of BindToModel read
            // this record.
            currentLmProbenahme = lmProbenahme;

            CurrentAccount = lmProbenahme.Account;
            Bezeichnung = lmProbenahme.Bezeichnung;

            IsAnzahlCa = lmProbenahme.IsAnzahlCa;
            Anzahl = lmProbenahme.Anzahl;
            Menge = lmProbenahme.Menge;
            EANCode = lmProbenahme.EANCode;
            NachprobeZuNummer = lmProbenahme.NachprobeZuNummer;

            EntnahmeBetrieb = lmProbenahme.Betrieb;

            ExterneProbenKennung = lmProbenahme.ExterneProbenKennung;
            Haltbarkeit = lmProbenahme.Haltbarkeit;
            Bemerkung = lmProbenahme.Bemerkung;
            HerstellungsDatum = lmProbenahme.HerstellungsDatum;
            LieferDatum = lmProbenahme.LieferDatum;
            GzpEntsiegelungsDatum = lmProbenahme.GzpEntsiegelungsDatum;


            // Goes through the Probenart setter, which splits the entry into IsPlanprobe or
            // IsProbenartSonstiges plus the stored selection.
            Probenart = lmProbenahme.Probenart;

            // Requires lmProbenahme.Betrieb to be non-null. Entries are appended to the current
            // list rather than replacing it.
            if (lmProbenahme.Betrieb.BetriebsKontrollBereicheList != null) {
                if (lmProbenahme.Betrieb.BetriebsKontrollBereicheList.Count > 0) {
                    foreach (var betriebsAbteilung in lmProbenahme.Betrieb.BetriebsKontrollBereicheList) {
                        BetriebsAbteilungList.Add(betriebsAbteilung);
                    }
                }

                // The catalog view for the sampling spot is on exactly when the Betrieb has at
                // least one control area. A null list turns it off.
                IsEntnahmeCatalogEnabled = lmProbenahme.Betrieb.BetriebsKontrollBereicheList.Count > 0;
            }
            else {
                IsEntnahmeCatalogEnabled = false;
            }


            // Every Hersteller-kind source with an address overwrites the fields, so with several
            // such sources the last one wins. Sources of other kinds are ignored here.
            if (lmProbenahme.BezugsQuellen != null && lmProbenahme.BezugsQuellen.Count >= 1) {
                foreach (var b in lmProbenahme.BezugsQuellen) {
                    if (b.Quelle != null && b.BezugsQuellenArt != null && b.BezugsQuellenArt.Code == "Hersteller") {
                        // Set before selecting the manufacturer so the change callback keeps the
                        // stored address instead of copying the catalog's.
                        keepHerstellerDataManuell = true;
                        // Matches the manufacturer by catalog Code against the stored
                        // BetriebExternalId. BindToModel writes that Code into this field.
                        HerstellerCatMapper.SafeSetValue(cat => cat.FirstOrDefault(h => h.Code == b.BetriebExternalId));
                        BezugsquelleBezeichnung = b.Quelle.Bezeichnung;
                        BezugsquelleZusatzbezeichnung = b.Quelle.ZusatzBezeichnung;
                        BezugsquelleStrasse = b.Quelle.Strasse;
                        BezugsquelleHausnummer = b.Quelle.Hausnummer;
                        BezugsQuellePLZ = b.Quelle.Postleitzahl;
                        BezugsQuelleOrt = b.Quelle.Ort;
                        this.IsBezugsQuelleInverkehrbringer = b.IsInverkehrbringer;
                    }
                }
            }

            // Runs before HasBetriebGkz5 is computed, and before GegenZweitprobeArt is applied, so
            // that setter sees whatever gzpCheckState is left afterwards.
            base.BindToViewModel(lmProbenahme);


            // EntnahmeBetrieb was set from the record above, so this reads the record's Betrieb.
            // Gkz8 "12345" gives true, while "1234" or null give false.
            this.HasBetriebGkz5 = EntnahmeBetrieb.Gkz8 != null && EntnahmeBetrieb.Gkz8.Length == 5;
            if (HasBetriebGkz5) {
                // Keeps only Gemeinde entries whose Code starts with the Gkz8: with Gkz8 "12345",
                // code "12345678" passes and "12346000" does not. The lambda reads EntnahmeBetrieb
                // whenever the filter is evaluated, not just once.
                GemeindeCatMapper1.UpdateFilter(cat => cat.Code != null && cat.Code.StartsWith(EntnahmeBetrieb.Gkz8));
            }

            // Applied last so its flag changes are not followed by any further reset in this
            // method.
            GegenZweitprobeArt = lmProbenahme.GegenZweitprobeArt;
        }

        /// <summary>
        /// Writes the fields back into the record, replaces its supply sources, computes
        /// EntnahmeortGKZ, calls the base class and finally reports segment 4 as used.
        /// </summary>
        public override void BindToModel(LmProbenahme lmProbenahme) {
            lmProbenahme.Account = CurrentAccount;
            // The number is assembled from the current segments at save time.
            lmProbenahme.Nummer = ProbeNummer;
            lmProbenahme.DateOfStartTime = EntnahmeDatum;
            lmProbenahme.TimeOfStartTime = EntnahmeUhrzeit;
            lmProbenahme.Bezeichnung = Bezeichnung;

            lmProbenahme.IsAnzahlCa = IsAnzahlCa;
            lmProbenahme.Anzahl = Anzahl;
            lmProbenahme.Menge = Menge;
            lmProbenahme.EANCode = EANCode;
            lmProbenahme.NachprobeZuNummer = NachprobeZuNummer;
            lmProbenahme.Betrieb = EntnahmeBetrieb;

            lmProbenahme.ExterneProbenKennung = ExterneProbenKennung;
            lmProbenahme.Haltbarkeit = Haltbarkeit;
            lmProbenahme.Bemerkung = Bemerkung;
            lmProbenahme.HerstellungsDatum = HerstellungsDatum;
            lmProbenahme.LieferDatum = LieferDatum;
            lmProbenahme.GzpEntsiegelungsDatum = GzpEntsiegelungsDatum;


            lmProbenahme.Probenart = Probenart;

            // MHD_Zusatz wins over Verbrauchsdatum. If both are empty, the Haltbarkeit copied
            // above stays and Haltbarkeitsart is left unchanged.
            if (!string.IsNullOrEmpty(MHD_Zusatz)) {
                lmProbenahme.Haltbarkeit = MHD_Zusatz;
                lmProbenahme.Haltbarkeitsart = catalogEntryRepository.FindByExternalId<HaltbarkeitsArtenCatalogEntry>(1);
            }
            else if (!string.IsNullOrEmpty(Verbrauchsdatum)) {
                lmProbenahme.Haltbarkeit = Verbrauchsdatum;
                lmProbenahme.Haltbarkeitsart = catalogEntryRepository.FindByExternalId<HaltbarkeitsArtenCatalogEntry>(2);
            }

            // Always set to the entry with ExternalId 1351001, whether or not ExterneProbenKennung
            // is filled.
            lmProbenahme.ExterneProbenkennungsArt =
                    catalogEntryRepository.FindByExternalId<ExterneProbenkennungsArtenCatalogEntry>(1351001);

            // Catalog spot and free text are mutually exclusive: whichever is stored, the other is
            // set to null.
            if (DomainModel.EntnahmeAbteilung != null)
            {
                // Es wurde eine Entnahmeabteilung zugeordnet -> Katalog
                lmProbenahme.Entnahmeplatz = DomainModel.EntnahmeAbteilung.EntnahmeplatzCatalogEntry;
                lmProbenahme.EntnahmeplatzBemerkung = null;
            }
            else
            {
                // Es wurde kein Katalogeintrag erstellt -> Freier Eintrag
                lmProbenahme.EntnahmeplatzBemerkung = EntnahmeplatzText;
                lmProbenahme.Entnahmeplatz = null;
            }

            // Any supply sources already on the record are dropped. At most one new entry is
            // added, and none if no branch matches.
            lmProbenahme.BezugsQuellen = new List<BezugsQuelle>();

            // For "sieheEANcode" the source carries only its kind and the Inverkehrbringer flag,
            // with no address.
            if (BezugsquelleCatMapper.SelectedEntry != null && BezugsquelleCatMapper.SelectedEntry.Code == "sieheEANcode")
            {
                lmProbenahme.BezugsQuellen.Add(new BezugsQuelle
                {
                    BezugsQuellenArt = BezugsquelleCatMapper.SelectedEntry,
                    IsInverkehrbringer = IsBezugsQuelleInverkehrbringer,
                });
            }
            else if (BezugsquelleCatMapper.SelectedEntry != null && BezugsquelleCatMapper.SelectedEntry.Code == "selbst")
            {
                // For "selbst" the address comes from the Betrieb of the record bound in
                // BindToViewModel, not from the address fields.
                lmProbenahme.BezugsQuellen.Add(new BezugsQuelle
                {
                    Quelle = new CommonAddress
                    {
                        Bezeichnung = currentLmProbenahme.Betrieb.Bezeichnung,
                        ZusatzBezeichnung = currentLmProbenahme.Betrieb.Zusatzbezeichnung,
                        Strasse = currentLmProbenahme.Betrieb.Strasse,
                        Hausnummer = currentLmProbenahme.Betrieb.Hausnummer,
                        Postleitzahl = currentLmProbenahme.Betrieb.Plz,
                        Ort = currentLmProbenahme.Betrieb.Ort,
                        Email = currentLmProbenahme.Betrieb.Email
                    },
                    BezugsQuellenArt = BezugsquelleCatMapper.SelectedEntry,
                    IsInverkehrbringer = IsBezugsQuelleInverkehrbringer,
                });
            }

            else if (!string.IsNullOrEmpty(BezugsquelleBezeichnung) || !string.IsNullOrEmpty(BezugsquelleZusatzbezeichnung) || !string.IsNullOrEmpty(BezugsquelleStrasse) || !string.IsNullOrEmpty(BezugsquelleHausnummer) || !string.IsNullOrEmpty(BezugsQuellePLZ) || !string.IsNullOrEmpty(BezugsQuelleOrt))
            {
                // Reached when any of the six address fields is non-empty. The kind is the
                // "Hersteller" catalog entry, which BindToViewModel checks for when reading back.
                // The email comes from the selected manufacturer, or else from the record's
                // Betrieb assigned above.
                lmProbenahme.BezugsQuellen.Add(new BezugsQuelle
                {
                    Quelle = new CommonAddress()
                    {
                        Bezeichnung = BezugsquelleBezeichnung,
                        ZusatzBezeichnung = BezugsquelleZusatzbezeichnung,
                        Strasse = BezugsquelleStrasse,
                        Hausnummer = BezugsquelleHausnummer,
                        Postleitzahl = BezugsQuellePLZ,
                        Ort = BezugsQuelleOrt,
                        Email = HerstellerCatMapper.SelectedEntry != null ? HerstellerCatMapper.SelectedEntry.Email : lmProbenahme.Betrieb.Email,
                    },
                    BezugsQuellenArt = catalogEntryRepository.FindByCode<BezugsquellenArtenCatalogEntry>("Hersteller"),
                    IsInverkehrbringer = IsBezugsQuelleInverkehrbringer,
                    BetriebExternalId = HerstellerCatMapper.SelectedEntry != null ? HerstellerCatMapper.SelectedEntry.Code : null
                });
            }

            // Gkz8 is read only when a Gemeinde is selected. The ExternalId is used only for a
            // five-character Gkz8; every other case stores -1.
            if (GemeindeCatMapper1.SelectedEntry != null && EntnahmeBetrieb.Gkz8 != null && EntnahmeBetrieb.Gkz8.Length == 5)
            {
                EntnahmeortGKZ = GemeindeCatMapper1.SelectedEntry.ExternalId;
            }
            else
            {
                EntnahmeortGKZ = -1;
            }

            // The Labor is always set to the entry with code "142262".
            lmProbenahme.Labor = catalogEntryRepository.FindByCode<UntersuchungsAemterCatalogEntry>("142262");

            // The properties set above, including EntnahmeortGKZ, already hold their new values
            // when the base class runs.
            base.BindToModel(lmProbenahme);

            // Written after the base call, so this value is what the record ends up holding.
            lmProbenahme.GegenZweitprobeArt = GegenZweitprobeArt;

            try {
                // Convert.ToInt32 turns "007" into 7 and a null string into 0. An empty or
                // non-numeric segment such as "12a" throws FormatException, which is logged, and
                // the save still completes.
                numberProvider.DeclareUsedNumber(Convert.ToInt32(ProbeNummerSegment4));
            }
            catch (Exception e) {
                logger.Error(e);
            }
        }

        /// <summary>
        /// Defaults for a new record. CurrentAccount and its Behoerde must be non-null when this
        /// runs.
        /// </summary>
        public override void InitialValues() {
            ADVKennung = CurrentAccount.Behoerde.ADVKennung;
            // The default country is the entry with code "01202", if the catalog has one;
            // otherwise null is handed to the mapper.
            LandCatMapper.SafeSetValue(cat => cat.FirstOrDefault(la => string.Equals(la.Code, "01202")));

            // The new number needs the account segments, which NeueNummer assigns itself.
            NeueNummer();
            AktuelleUhrzeit();
            // The default Probenart code "010210" is the same code the Probenart property treats
            // as Planprobe.
            ProbenartenCatMapper.SafeSetValue(cat => cat.FirstOrDefault(pa => string.Equals(pa.Code, "010210")));
            IsAnzahlCa = false;
        }

        /// <summary>
        /// The base runs first. Then the copy's stored number is cleared, so the duplicate check in
        /// ValidateProbeSegment4 no longer exempts the number taken over from the original.
        /// </summary>
        public override void PrepareCopyValues() {
            base.PrepareCopyValues();

            currentLmProbenahme.Nummer = "";

            NeueNummer();
            AktuelleUhrzeit();
        }

        /// <summary>
        /// Draws the next free number for the current district, year and staff segments and puts it
        /// into segment 4.
        /// </summary>
        private void NeueNummer() {
            // Cleared first, so if no number is available, segment 4 stays empty and the segment-4
            // rule reports a missing number.
            ProbeNummerSegment4 = "";

            // A two-digit year; the year 2007, for example, gives "07".
            ProbeNummerSegment2 = $"{DateTime.Now:yy}";
            AssignAccountDataToProbenummer();

            // The doubled braces leave a literal "{0}" for the number provider to fill. Segments
            // "AB", "12" and "07" give "AB-12-07-{0}".
            var suffix = $"{probeNummerSegment1}-{probeNummerSegment2}-{probeNummerSegment3}-{{0}}";

            var numberPart = 0;

            // On failure numberPart is ignored and segment 4 stays "".
            if (numberProvider.TryGetNextNumber(out numberPart, suffix)) {
                ProbeNummerSegment4 = numberPart.ToString();
            }
        }

        /// <summary>
        /// Copies only what exists: a missing account, Behoerde or Personal leaves the matching
        /// segment unchanged.
        /// </summary>
        private void AssignAccountDataToProbenummer() {
            if (CurrentAccount != null) {
                if (CurrentAccount.Behoerde != null) {
                    ProbeNummerSegment1 = CurrentAccount.Behoerde.KreisKennung;
                }

                if (CurrentAccount.Personal != null) {
                    ProbeNummerSegment3 = CurrentAccount.Personal.Nummer;
                }
            }
        }

        /// <summary>
        /// After the account changes, segments 1 and 3 are reassigned. A change is then raised
        /// under ProbeNummerSegment4, the name under which the rule that checks segments 1 and 3 is
        /// registered.
        /// </summary>
        protected override void HandleAccountChanged(Account account) {
            AssignAccountDataToProbenummer();

            RaisePropertyChanged(nameof(ProbeNummerSegment4));
        }

        ///<summary>
        ///Füllt die Felder Entnahmedatum und Entnahmezeit mit aktuellen Zeiten aus
        ///</summary>
        private void AktuelleUhrzeit() {
            // Two separate reads of DateTime.Now; BindToModel uses the first as the date and the
            // second as the time.
            EntnahmeDatum = DateTime.Now;
            EntnahmeUhrzeit = DateTime.Now;
        }
        /// <summary>
        /// Wird aufgerufen, nachdem der Betrieb in der Suche gefunden oder geändert wurde
        /// </summary>
        /// <param name="modifiedBetrieb"></param>
        public void HandleBetriebModified(Domain.Betrieb modifiedBetrieb) {
            // Setting the property notifies only if the Betrieb instance changed.
            EntnahmeBetrieb = modifiedBetrieb;

            // Requires modifiedBetrieb to be non-null. The catalog view is only switched on here,
            // never off, so a null or empty list leaves the previous state.
            if (BetriebsAbteilungList != null && modifiedBetrieb.BetriebsKontrollBereicheList != null && modifiedBetrieb.BetriebsKontrollBereicheList.Count > 0)
            {
                foreach (var betriebsAbteilung in modifiedBetrieb.BetriebsKontrollBereicheList)
                {
                    BetriebsAbteilungList.Add(betriebsAbteilung);
                    // Set on each pass of the loop; since it only ever becomes true, repeating it
                    // has no further effect.
                    IsEntnahmeCatalogEnabled = true; //Katalogansicht für Entnahmeplatz aktiv
                }
            }

            // Replaces the list appended to above with a new list holding only this Betrieb's
            // control areas, or an empty list when it has none. The earlier list instance keeps
            // the appended entries.
            BetriebsAbteilungList = new List<BetriebsAbteilung>(modifiedBetrieb.BetriebsKontrollBereicheList ?? Enumerable.Empty<BetriebsAbteilung>());
            // Raised again explicitly, because the setter stays silent when the same Betrieb
            // instance is passed in after being modified.
            RaisePropertyChanged(nameof(EntnahmeBetrieb));
        }
    }
}
