/*
 * Holds the private state of a view model that derives from DocumentLmProbenahmeBase; this part
 * declares only fields, with no methods or properties. The fields are grouped by name prefix into
 * sample number, manufacturer, supplier, sampling place and time, labelling, enclosures,
 * temperature, quantity and responsible-person data. Most have no initializer, so reference fields
 * start null, bool fields false and numeric fields zero. A few strings start as string.Empty
 * instead. The nullable date, decimal and double fields can hold null, which is a separate state
 * from zero.
 */
using System;
using System.Collections.Generic;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Foundation;
using MobileClientXT.ExtensionInterface.Shared;

namespace MobileClientXT.Extensions.lmpftNW
{
    public partial class DocumentLmProbenahmeNWViewModel : DocumentLmProbenahmeBase
    {
        /// <summary>
        /// A composite format string with one placeholder, so string.Format with it returns just
        /// the argument's text, for example 4711 gives "4711".
        /// </summary>
        private const string NW_PROBENUMMER_FORMAT = "{0}";
        /// <summary>
        /// This service field and the provider field below have no initializer here, so they are
        /// null until something assigns them.
        /// </summary>
        private INumberValidationService numberValidationService;
        private INumberProvider numberProvider;
        private bool isEntnahmeortCatalogEntryEmpty;

        /// <summary>
        /// Nullable, so a missing delivery date is null rather than a sentinel such as
        /// DateTime.MinValue; the same holds for herstellungsDatum.
        /// </summary>
        private DateTime? lieferDatum;
        private DateTime? herstellungsDatum;
        private GzpCatalogEntry selectedGzpCatalogEntry;
        private string entnahmeplatzText;
        /// <summary>
        /// This text field and lieferDatumText are separate from the nullable DateTime fields
        /// above, so the text and the parsed value can differ.
        /// </summary>
        private string herstellungsDatumText;
        private string lieferDatumText;
        private IEnumerable<EntnahmeplatzCatalogEntry> entnahmeplatzCatalog;
        private bool keepHerstellerDataManuell;
        private bool keepLieferantDataManuell;
        /// <summary>
        /// Boolean and bool name the same type, System.Boolean, so the mixed spellings in this
        /// class make no difference.
        /// </summary>
        private Boolean isAngebotsformAnbruch;
        private Boolean isStrVG;
        private Boolean isVorlTabakG;
        private Boolean isLFGB51;
        private Boolean isWeinuev;

        private string probeNummerSegment2;
        /// <summary>
        /// A MemoryStream keeps its entire buffer in memory and implements IDisposable.
        /// </summary>
        private System.IO.MemoryStream probeNummerData;

        #region Herstellung.

        private bool isHerstellerSelbstHergestellt;
        private bool isHerstellerNichtErmittelbar;
        private bool isLieferantWieHersteller;
        private bool isLieferantNichtErmittelbar;
        private bool isMhdDatum;
        private bool isVerbrauchsDatum;
        private HaltbarkeitsArtenCatalogEntry selectedHaltbarkeitsArtenCatalogEntry;
        private bool isAuszeichnungSchild;
        private bool isAuszeichnungEtikett;
        private bool isAuszeichnungOrgVerpackung;
        private bool isAuszeichnungPreistafel;
        private bool isAuszeichnungSpeisekarte;
        private bool isAuszeichnungMuendlicheAngabe;
        private bool isAuszeichnungSonstiges;
        private AuszeichnungenCatalogEntry selectedAuszeichnungenCatalogEntry;
        #endregion
        #region Entnahme.
        private bool isEntnahmeortVerkaufsraum;
        private bool isEntnahmeortHerstellungsraum;
        private bool isEntnahmeortBedientheke;
        private bool isEntnahmeortLagerraum;
        private bool isEntnahmeortOeffentlicherPlatz;
        private bool isEntnahmeortSonstiges;
        private EntnahmeplatzCatalogEntry selectedEntnahmeplatzCatalogEntry;
        /// <summary>
        /// Not nullable, so until assigned this field and entnahmeUhrzeit hold default(DateTime),
        /// which equals DateTime.MinValue.
        /// </summary>
        private DateTime entnahmeDatum;
        private DateTime entnahmeUhrzeit;
        /// <summary>
        /// Initialized to string.Empty, as loggerNummer, nachprobeZuNummer and externeProbenKennung
        /// also are, so these start non-null, unlike most other string fields here.
        /// </summary>
        private string losNr = string.Empty;
        private string chargenNr = string.Empty;
        private bool selbstbedienungJa;
        private string internerBearbeitungsvermerk;
        private bool isDurchPost;
        private bool isDurchAmt;
        private bool isDurchKurier;
        private bool isGekuehltGefroren;
        private bool isNichtGekuehlt;
        private string loggerNummer = string.Empty;
        private bool isGebuehrenpflichtig;
        #endregion
        private string nachprobeZuNummer = string.Empty;
        private bool isSonderkennung;
        private string sonderkennung;
        private string projektnummer;
        private string bezeichnung;
        private string externeProbenKennung = string.Empty;
        private Boolean isWarencode;
        private string verbrauchsTemperatur;
        private string haltbarkeit;
        private string eANCode;
        private bool isAuszeichnungFertigpackung;
        private bool isAuszeichnungBegleitpapiere;
        private bool isSieheAnlage1;
        private bool isKeineWeiterenKenntlichmachungen;
        private bool isNichtGeprueft;
        private bool isVorOrtGeprueft;
        private bool isAnlage1;
        private bool isAnlage2;
        private bool isFoto;
        private bool isKonformitaetserklaerung;
        private bool isKonformitaetserklaerungNachgereicht;
        private bool isAnlageSonstiges;
        private string anlageSonstiges;
        /// <summary>
        /// Declared as decimal?, so it holds a number or null, while kernTemperatur below is plain
        /// text.
        /// </summary>
        private decimal? lagerTemperatur;
        private string kernTemperatur;
        private bool isLagerTemperatur;
        private bool isKernTemperatur;
        private bool isVorratsmenge;
        private string vorratsmenge;
        private bool isHergestelltAm;
        private bool isGeliefertAm;
        private string bemerkung;
        private bool hasBetriebGkz5;
        /// <summary>
        /// Declared as a string, whereas entnahmeortGKZ below is a long, which starts at 0.
        /// </summary>
        private string entnahmebetriebGKZ;
        private long entnahmeortGKZ;
        private bool isBetriebGkz8;
        private Betrieb entnahmeBetrieb;
        private DateTime? gzpEntsiegelungsDatum;
        private bool isKategorieErzeuger;
        private bool isKategorieHersteller;
        private bool isKategorieImporteur;
        private bool isKategorieEinzelHaendler;
        private bool isKategorieDienstleistung;
        private bool isKategorieDirektVermarktung;

        /// <summary>
        /// Each of the six Kategorie flags above has a matching Enabled flag here, and all of them
        /// start false.
        /// </summary>
        private bool isKategorieErzeugerEnabled;
        private bool isKategorieHerstellerEnabled;
        private bool isKategorieImporteurEnabled;
        private bool isKategorieEinzelHaendlerEnabled;
        private bool isKategorieDienstleistungEnabled;
        private bool isKategorieDirektVermarktungEnabled;

        private string herstellerBezeichnung;
        private string herstellerZusatzbezeichnung;
        private string herstellerStrasse;
        private string herstellerHausnummer;
        private string herstellerPLZ;
        private string herstellerOrt;

        private string bezugsquelleGKZ;

        private string lieferantBezeichnung;
        private string lieferantZusatzbezeichnung;
        private string lieferantStrasse;
        private string lieferantHausnummer;
        private string lieferantPLZ;
        private string lieferantOrt;

        private bool isBezugsQuelleInverkehrbringerHersteller;
        private bool isBezugsQuelleInverkehrbringerLieferant;
        private string veterinaerbetriebsNr;
        private string lieferantZulassungsnummer;

        private string aDVKennung;

        /// <summary>
        /// A long catalog id that starts at 0. The GP Gebinde, GP Einheiten and Probenahme Methoden
        /// ids further down work the same way.
        /// </summary>
        private long selectedKuehlungenCatalogEntryId;

        /// <summary>
        /// Declared as bool?, so it has three states: true, false and null. isGPAnzahlCa below is a
        /// plain bool with only two.
        /// </summary>
        private bool? isAnzahlCa;
        /// <summary>
        /// Declared as double?, so an unset count or amount is null, which is a different value
        /// from 0.
        /// </summary>
        private double? anzahl;
        private double? menge;

        private bool isGPAnzahlCa;
        private double? gPAnzahl;
        private double? gPMenge;
        private Boolean isProduktartFilterVisible;
        private bool isUamtCvua;
        private string uamtCvua;
        private bool isUamtSonstiges;
        private long selectedGPGebindeCatalogEntryId;
        private long selectedGPEinheitenCatalogEntryId;
        private long selectedProbenahmeMethodenCatalogEntryId;

        private string manuellerVerantwortlicher;
        private BetriebsPersonal selectedBetriebspersonalEntry;
        /// <summary>
        /// Declared as an IEnumerable of BetriebsPersonal, while selectedBetriebspersonalEntry
        /// holds a single entry of the same type.
        /// </summary>
        private IEnumerable<BetriebsPersonal> vorhBetriebspersonal;
        #region Properties

        /// <summary>
        /// Like every other field in this class, this flag has no initializer and starts false.
        /// </summary>
        private Boolean isPPFilterEnabled;
        #endregion
    }
}
