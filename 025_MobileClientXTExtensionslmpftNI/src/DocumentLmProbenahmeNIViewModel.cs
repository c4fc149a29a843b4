/*
 * Declares the private backing state of a view model for a sample-taking document that derives
 * from DocumentLmProbenahmeBase. No logic runs here: each field starts at its type's default,
 * except for the constant and the readonly command. The class is declared partial, so any code of
 * the same class can read and write these fields. Other members therefore share them as one
 * mutable state per instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Waf.Applications;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.UI.Shared;
using NLog;

namespace MobileClientXT.Extensions.lmpftNI
{
    public partial class DocumentLmProbenahmeNIViewModel : DocumentLmProbenahmeBase
    {
        /// <summary>
        /// Composite format with four hyphen-joined placeholders; for example,
        /// string.Format(NI_PROBENUMMER_FORMAT, "A", "B", "C", "D") yields "A-B-C-D". A call that
        /// supplies fewer than four arguments throws a FormatException.
        /// </summary>
        private const string NI_PROBENUMMER_FORMAT = "{0}-{1}-{2}-{3}";

        /// <summary>
        /// Interface-typed service fields start as null and must be assigned before any member
        /// dereferences them.
        /// </summary>
        private INumberValidationService numberValidationService;
        private INumberProvider numberProvider;

        private bool isGegenProbe;
        private bool isZweitProbe;

        private bool isGZZurueckgelassen;
        private bool isGZVerzichtet;
        private bool isGZNichtMoeglich;

        /// <summary>
        /// Being readonly, this command can only be assigned in its declaration or a constructor,
        /// so the same instance exists for the view model's whole lifetime.
        /// </summary>
        private readonly DelegateCommand deCommand;

        private GzpCatalogEntry selectedGzpCatalogEntry;

        /// <summary>
        /// Same interface as the unqualified IList used elsewhere; the full namespace is written
        /// out, but the type is identical.
        /// </summary>
        private System.Collections.Generic.IList<BetriebsAbteilung> betriebsAbteilungList;

        private IList<string> spezProbenartColl;

        /// <summary>
        /// The explicit false initializers match the bool default, so these flags are off until
        /// code sets them.
        /// </summary>
        private bool keepHerstellerDataManuell = false;
        private bool keepLieferantDataManuell = false;

        private string entnahmePlatzFreitext;
        private bool isEntnahmeFreitextEnabled;
        private bool isEntnahmeCatalogEntryEmpty;
        private string selectedProArt;

        private bool isBezugsquelleEnabled;
        private bool isBezugsQuelleHersteller;
        private bool isBezugsQuelleImporteur;
        private bool isBezugsQuelleSelbstHergestellt;
        private bool isBezugsQuelleLieferant;

        private Betriebsart selectedBetriebsart;

        /// <summary>
        /// Nullable dates let null mean no date given, distinct from any real DateTime.
        /// </summary>
        private DateTime? gzpEntsiegelungsDatum;

        /// <summary>
        /// An int with no initializer, so it starts at 0 until assigned.
        /// </summary>
        private int gzpCheckState;

        private DateTime? mhdDatum;
        private string mhdDatumText;
        /// <summary>
        /// A MemoryStream keeps its bytes in memory and is IDisposable, so whoever replaces this
        /// field's value decides when the old stream is disposed.
        /// </summary>
        private System.IO.MemoryStream probeNummerData;
        private string probeNummerSegment3;

        private bool isLosNr;
        private bool isChargenNr;

        private string geplanteUntersuchungsZiele;
        private string untersuchungszieleText;

        private string angebotsformAggregate;
        private bool isSelbstHergestelltEnabled;
        /// <summary>
        /// Each selectable catalog is kept as three fields: the full entry list, an
        /// ObservableCollection of selected entries, and a separate aggregate string. An
        /// ObservableCollection raises change notifications on add and remove, which bound views
        /// can observe. Nothing in these declarations keeps the aggregate in step with the
        /// selection.
        /// </summary>
        private List<HierarchicalCatalogEntry> angebotsformList;
        private ObservableCollection<HierarchicalCatalogEntry> selectedAngebotsform;

        private string allergenkennzeichnungAggregate;
        private List<HierarchicalCatalogEntry> allergenkennzeichnungList;
        private ObservableCollection<HierarchicalCatalogEntry> selectedAllergenkennzeichnung;

        private string zusatzstoffAggregate;
        private List<HierarchicalCatalogEntry> zusatzstoffList;
        private ObservableCollection<HierarchicalCatalogEntry> selectedZusatzstoff;

        private string kenntlichmachungAggregate;
        private List<HierarchicalCatalogEntry> kenntlichmachungList;
        private ObservableCollection<HierarchicalCatalogEntry> selectedKenntlichmachung;

        private bool isMhdDatum;
        private bool isVerbrauchsDatum;
        private HaltbarkeitsArtenCatalogEntry selectedHaltbarkeitsArtenCatalogEntry;

        private bool isAuszeichnungOrgVerpackung;
        private bool isAuszeichnungAufdruck;
        private bool isAuszeichnungSchild;
        private bool isAuszeichnungPreistafel;
        private bool isAuszeichnungMuendlicheAngabe;
        private bool isAuszeichnungAngabeFehlt;

        private bool isAuszeichnungSonstiges;
        private IEnumerable<AuszeichnungenCatalogEntry> auszeichnungenCatalog;
        private AuszeichnungenCatalogEntry selectedAuszeichnungenCatalogEntry;

        private bool isProbenahme;

        private bool isProbenannahme;
        private string versionsnummer;

        private string probeNummerSegment1;
        private string probeNummerSegment2;
        private string probeNummerSegment4;

        private bool isNichtGekuehlt;
        private bool isGekuehltGefrorenBei;
        private string gekuehltGefrorenBeiGradC;
        private string projektNr;
        private Betrieb entnahmeBetrieb;
        private string betriebspersonalText;
        private IEnumerable<BetriebsPersonal> vorhBetriebspersonal;
        private BetriebsPersonal selectedBetriebspersonalEntry;
        private string planprobeProgramm;
        private bool isProbenahmeVerdachtAufGesundheitsschaden;
        private string bezeichnung;
        private string zusatzAngaben;
        private string externeProbenKennung;
        private string eANCode;
        private string nachprobeZuNummer;
        private DateTime? haltbarkeitsDatum;
        private string verbrauchsTemperatur;
        private string haltbarkeit;
        private BetriebsPersonal verantwortlicherMitAnrede;
        private string bezugsquelleEMail;
        private string bezugsquelleBezeichnung;
        private string bezugsquelleZusatzbezeichnung;
        private string bezugsquelleStrasse;
        private string bezugsquelleHausnummer;
        private string bezugsQuellePLZ;
        private string bezugsQuelleOrt;
        private bool isBezugsQuelleInverkehrbringer;
        private bool isBezugsQuelleInverkehrbringerHersteller;
        private bool isBezugsQuelleInverkehrbringerLieferant;
        private string lieferantRegistrierNr;
        private string herstellerRegistrierNr;
        private string zulassungsNr;

        private DateTime? lieferDatum;
        private DateTime? herstellungsDatum;
        private DateTime? versandDatum;
        private bool isSBZugaenglich;
        private bool isFuerKaeuferNichtZugaenglich;
        private string tempKuehleinrichtung;

        private bool isAnnahmeverzicht;
        private bool isAnnahmeverweigerung;
        private bool isOhneKuehlung;
        private bool isGekuehlt;
        private bool isGefroren;
        private bool isAmtTiefGefroren;
        private string probeAnAndere;

        private bool isDirektUebergeben;
        private bool isUeberKurierdienst;
        private bool isUeberSonstige;

        private bool isRichtig;
        private bool isNichtRichtig;
        private bool isAnlZusatzstoffe;
        private bool isAnlAllergene;
        private bool isAnlFoto;

        private string bemerkung;

        private string entnahmebetriebGKZ;

        /// <summary>
        /// Yes/no answers are stored as two independent bools, so nothing here stops both from
        /// being true or both false.
        /// </summary>
        private bool warenvorratJa;
        private bool warenvorratNein;

        private bool selbstbedienungJa;
        private bool selbstbedienungNein;

        private string entnahmeplatzSonstiges;
        private bool isLieferdatumCa;
        /// <summary>
        /// Each quantity pairs a nullable double with a nullable "ca." flag. Null means unanswered,
        /// which differs from zero or false.
        /// </summary>
        private bool? isAnzahlCa;
        private double? anzahl;
        private bool? isMengeCa;
        private double? menge;
        private bool? isVorhandeneAnzahlCa;
        private double? vorhandeneAnzahl;
        private bool? isBVMengeCa;
        private double? bVMenge;

        private bool isAusdruck;
        private bool isPost;
        private bool isEmail;
        private bool isFax;
        private bool isUnterschriftVerweigert;

        private string manuellerVerantwortlicher;

        /// <summary>
        /// A long id that defaults to 0 until a catalog entry is chosen.
        /// </summary>
        private long selectedPSchwerpunkteCatalogEntryId;

        /// <summary>
        /// The shipping-method id and its entry are held in separate fields, so code that changes
        /// one must update the other itself.
        /// </summary>
        private long selectedVersandartenCatalogEntryId;

        private VersandartenCatalogEntry selectedVersandartenCatalogEntry;

        /// <summary>
        /// Declares three separate bool fields in one statement, all false by default.
        /// </summary>
        private bool isUZiel1Active, isUZiel2Active, isUZiel3Active;
    }
}
