/*
 * Holds the editing state for one hygiene sampling record (HygProbenahme) and moves it between the
 * form and the domain model. For a new record, InitialValues builds a four-part sample number from
 * the account and a number provider, fills in the current time, and applies defaults from a
 * sampling-plan position. BindToViewModel copies a stored record's partial samples into ten fixed
 * rows of properties. The validation rules registered in the constructor check those rows as they
 * are edited and also fill in missing row numbers. BindToModel writes everything back, drops the
 * empty rows, sets the display name and reports the used running number to the provider.
 */
#region Usings

using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;
using NLog;
using System.Collections.Generic;
using MobileClientXT.UI.Shared;
using System;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Foundation.PropterySerialization;
using System.Linq;
using System.ComponentModel.Composition;
using System.Windows;

#endregion

namespace MobileClientXT.Extensions.hygftNI
{
  /// <summary>
  /// Form view model over HygProbenahme. It adds six catalog mappers, a composed sample number, ten
  /// partial-sample rows and many checkbox flags to the base form.
  /// </summary>
  public class DocumentHygProbenahmeNIViewModel : DocumentFormBase<HygProbenahme>
  {
    #region Felder
    /// <summary>
    /// Joins the four number segments with hyphens. Segment 1 is the district code, segment 2 the
    /// personnel number, segment 3 the running number and segment 4 the year string, so "K1", "P2",
    /// "0007" and the year give "K1-P2-0007-" followed by the year.
    /// </summary>
    private const string PROBENUMMER_FORMAT = "{0}-{1}-{2}-{3}";
    /// <summary>
    /// Used only in BindToModel, to log a failure when the running number is reported back.
    /// </summary>
    private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    /// <summary>
    /// Checks whether a sample number is already taken. ValidateProbeNummer skips that check while
    /// this is null.
    /// </summary>
    private INumberValidationService numberValidationService;
    /// <summary>
    /// Supplies the next running number in NeueNummer and is told which number was used in
    /// BindToModel. Unlike the validation service, it is used without a null check.
    /// </summary>
    private INumberProvider numberProvider;

    #endregion

    #region ctor

    public DocumentHygProbenahmeNIViewModel(IDocumentFormBaseView view,
                                            ICatalogEntryRepository catalogEntryRepository,
                                            INumberValidationService numberValidationService, 
                                            INumberProvider numberProvider)
      : base(view, catalogEntryRepository)
    {
      // All three fields of a row share one validator, so editing any of them re-checks the whole
      // row. The row validators for rows 1 to 10 do more than report: they write LfdNr1 or the
      // TeilprobeNNummer properties when a row has content but no number.
      this.DataErrorSupport.AddValidationRule("ProbeNummerSegment3", this.ValidateProbeNummer)
                           .AddValidationRule("BetriebsArt", this.ValidateBetriebsArt)
        .AddValidationRule("LfdNr1", this.ValidateTeilprobenameZeile1)
        .AddValidationRule("Abteilung1", this.ValidateTeilprobenameZeile1)
        .AddValidationRule("Entnahmeort1", this.ValidateTeilprobenameZeile1)
        .AddValidationRule("Teilprobe2Abteilung", this.ValidateTeilprobeZeile2)
        .AddValidationRule("Teilprobe2Entnahmeort", this.ValidateTeilprobeZeile2)
        .AddValidationRule("Teilprobe2Nummer", this.ValidateTeilprobeZeile2)
        .AddValidationRule("Teilprobe3Abteilung", this.ValidateTeilprobeZeile3)
        .AddValidationRule("Teilprobe3Entnahmeort", this.ValidateTeilprobeZeile3)
        .AddValidationRule("Teilprobe3Nummer", this.ValidateTeilprobeZeile3)
        .AddValidationRule("Teilprobe4Abteilung", this.ValidateTeilprobeZeile4)
        .AddValidationRule("Teilprobe4Entnahmeort", this.ValidateTeilprobeZeile4)
        .AddValidationRule("Teilprobe4Nummer", this.ValidateTeilprobeZeile4)
        .AddValidationRule("Teilprobe5Abteilung", this.ValidateTeilprobeZeile5)
        .AddValidationRule("Teilprobe5Entnahmeort", this.ValidateTeilprobeZeile5)
        .AddValidationRule("Teilprobe5Nummer", this.ValidateTeilprobeZeile5)
        .AddValidationRule("Teilprobe6Abteilung", this.ValidateTeilprobeZeile6)
        .AddValidationRule("Teilprobe6Entnahmeort", this.ValidateTeilprobeZeile6)
        .AddValidationRule("Teilprobe6Nummer", this.ValidateTeilprobeZeile6)
        .AddValidationRule("Teilprobe7Abteilung", this.ValidateTeilprobeZeile7)
        .AddValidationRule("Teilprobe7Entnahmeort", this.ValidateTeilprobeZeile7)
        .AddValidationRule("Teilprobe7Nummer", this.ValidateTeilprobeZeile7)
        .AddValidationRule("Teilprobe8Abteilung", this.ValidateTeilprobeZeile8)
        .AddValidationRule("Teilprobe8Entnahmeort", this.ValidateTeilprobeZeile8)
        .AddValidationRule("Teilprobe8Nummer", this.ValidateTeilprobeZeile8)
        .AddValidationRule("Teilprobe9Abteilung", this.ValidateTeilprobeZeile9)
        .AddValidationRule("Teilprobe9Entnahmeort", this.ValidateTeilprobeZeile9)
        .AddValidationRule("Teilprobe9Nummer", this.ValidateTeilprobeZeile9)
        .AddValidationRule("Teilprobe10Abteilung", this.ValidateTeilprobeZeile10)
        .AddValidationRule("Teilprobe10Entnahmeort", this.ValidateTeilprobeZeile10)
        .AddValidationRule("Teilprobe10Nummer", this.ValidateTeilprobeZeile10);
      // The three material checkboxes start enabled. EnabledMaterial narrows them only when a
      // sampling plan lists materials.
      isTupferMaterialEnabled = true;
      isSchwaemmeMaterialEnabled = true;
      isStanzprobeMaterialEnabled = true;
      // Starting as "empty" keeps ValidateBetriebsArt silent until text has been typed into the
      // operation-type box.
      this.isBetriebsArtAcEmpty = true;

      this.numberValidationService = numberValidationService;
      this.numberProvider = numberProvider;

      // This mapper writes to this view model's HygMaterial, not to the domain model. After each
      // selection it raises MaterialTierartSelected so the combined material and animal label
      // refreshes.
      this.MaterialCatMapper = new VmCatalogMapper<HygMaterialCatalogEntry, DocumentHygProbenahmeNIViewModel>(catalogEntryRepository, vm => vm.HygMaterial, afterSelectedAction: e => this.RaisePropertyChanged("MaterialTierartSelected"));

      // The custom validation returns DefaultValidationMessageText when nothing is selected and ""
      // otherwise. The lambda refers to ProbenArtCatMapper itself, which works because it only
      // runs after the assignment has finished and the initializer has set the message text.
      this.ProbenArtCatMapper =
        new VmCatalogMapper<HygProbenartenCatalogEntry, HygProbenahme>(catalogEntryRepository,
                                                                       probenahme => probenahme.Probenart,
                                                                       customValidation: entry => (entry == null ? this.ProbenArtCatMapper.DefaultValidationMessageText : "")) {
                                                                         ForceSelectionInListMode = true,
                                                                         DefaultValidationMessageText = "Eine Probenart muss ausgewählt werden."
                                                                       };

      // Like the material mapper, this one targets a view-model property and refreshes the
      // combined label after every selection.
      this.TierArtCatMapper = new VmCatalogMapper<HygTierartCatalogEntry, DocumentHygProbenahmeNIViewModel>(catalogEntryRepository, vm => vm.HygTierArt, afterSelectedAction: entry => this.RaisePropertyChanged("MaterialTierartSelected"));
      // The selection is kept in HygPSchwerpunkte. BindToModel turns it into the model's
      // one-element Schwerpunkte list.
      this.SchwerpunkteCatMapper = new VmCatalogMapper<HygPSchwerpunkteCatalogEntry, DocumentHygProbenahmeNIViewModel>(catalogEntryRepository, vm => vm.HygPSchwerpunkte);

      // Bound to the model's Labor. ProcessProbenplan can preselect an entry by the plan's lab ADV
      // code.
      this.UntersuchungsamtCatMapper =
        new VmCatalogMapper<UntersuchungsAemterCatalogEntry, HygProbenahme>(
          catalogEntryRepository,
          probenahme => probenahme.Labor) {
            SelectFromList = true,
            DefaultValidationMessageText = "Ein Untersuchungsamt muss ausgewählt werden."
          };

      // Writes the selected shipping method straight to the model's VersandArt.
      this.VersandartenCatMapper = new VmCatalogMapper<VersandartenCatalogEntry, HygProbenahme>(catalogEntryRepository, probenahme => probenahme.VersandArt);

      // Hands every mapper to the base form. All six are registered here, whether they target the
      // view model or the domain model.
      this.RegisterCatalogMapper(this.MaterialCatMapper);
      this.RegisterCatalogMapper(this.ProbenArtCatMapper);
      this.RegisterCatalogMapper(this.TierArtCatMapper);
      this.RegisterCatalogMapper(this.SchwerpunkteCatMapper);
      this.RegisterCatalogMapper(this.UntersuchungsamtCatMapper);
      this.RegisterCatalogMapper(this.VersandartenCatMapper);
    }

    #endregion

    #region properties

    #region CatalogMapper

    /// <summary>
    /// Gets the material cat mapper.
    /// </summary>
    /// <value>
    /// The material cat mapper.
    /// </value>
    public VmCatalogMapper<HygMaterialCatalogEntry, DocumentHygProbenahmeNIViewModel> MaterialCatMapper { get; private set; }

    /// <summary>
    /// Gets the probe art cat mapper.
    /// </summary>
    /// <value>
    /// The probe art cat mapper.
    /// </value>
    public VmCatalogMapper<HygProbenartenCatalogEntry, HygProbenahme> ProbenArtCatMapper { get; private set; }

    /// <summary>
    /// Gets the tier art cat mapper.
    /// </summary>
    /// <value>
    /// The tier art cat mapper.
    /// </value>
    public VmCatalogMapper<HygTierartCatalogEntry, DocumentHygProbenahmeNIViewModel> TierArtCatMapper { get; private set; }

    /// <summary>
    /// Gets the schwerpunkte cat mapper.
    /// </summary>
    /// <value>
    /// The schwerpunkte cat mapper.
    /// </value>
    public VmCatalogMapper<HygPSchwerpunkteCatalogEntry, DocumentHygProbenahmeNIViewModel> SchwerpunkteCatMapper { get; private set; }

    /// <summary>
    /// Gets the versandarten cat mapper.
    /// </summary>
    /// <value>
    /// The versandarten cat mapper.
    /// </value>
    public VmCatalogMapper<VersandartenCatalogEntry, HygProbenahme> VersandartenCatMapper { get; private set; }

    /// <summary>
    /// Gets the untersuchungsamt cat mapper.
    /// </summary>
    /// <value>
    /// The untersuchungsamt cat mapper.
    /// </value>
    public VmCatalogMapper<UntersuchungsAemterCatalogEntry, HygProbenahme> UntersuchungsamtCatMapper { get; private set; }

    #endregion

    #region Validation
    /// <summary>
    /// Returns "" when valid. Otherwise it returns the collected messages joined by new lines, for
    /// example both the missing-number and the too-long-district-code text when segment 3 is empty
    /// and segment 1 is "ABCDE". A duplicate number returns its own single message at once.
    /// </summary>
    private string ValidateProbeNummer(object objectInstance, string memberName)
    {
      var resultList = new List<string>();
      // Segment 3 is the running number. An empty value is reported, and the length limit applies
      // only to a non-empty value after trimming.
      if (String.IsNullOrEmpty(this.probeNummerSegment3)) {
        resultList.Add("Eine Probenummer wird benötigt.");
      }
      else if (this.probeNummerSegment3.Trim().Length > 4) {
        resultList.Add("Die Probenummer darf maximal 4 Zeichen lang sein.");
      }

      // The duplicate lookup runs only when the composed number differs, ignoring case, from the
      // number already stored on the model. An existing record that keeps its own number therefore
      // never matches itself.
      if (this.numberValidationService != null) {
        // Wurde beim Bearbeiten einer Taetiigkeit die Nummer geändert?
        if (!ProbeNummer.Equals(this.DomainModel.Nummer, StringComparison.CurrentCultureIgnoreCase)) {
          if (this.numberValidationService.ProbenummerExists(this.ProbeNummer)) {
            // Returning here drops any segment 3 messages already collected and skips the checks
            // on segments 1 and 2.
            return "Die Probenummer wurde bereits vergeben.";
          }
        }
      }

      // Segments 1 and 2 come from the account settings through NeueNummer, so their messages
      // point to the settings pages rather than to this form.
      if (String.IsNullOrEmpty(this.probeNummerSegment1)) {
        resultList.Add("Ein Kreiskennzeichen wird benötigt. Eingabe unter Einstellungen - Behördenangaben - Stadt/Kreis-Kennung");
      }
      else if (this.probeNummerSegment1.Trim().Length > 4) {
        resultList.Add("Das Kreiskennzeichen darf maximal 4 Zeichen lang sein. Eingabe unter Einstellungen - Behördenangaben - Stadt/Kreis-Kennung");
      }

      if (String.IsNullOrEmpty(this.probeNummerSegment2)) {
        resultList.Add("Eine Personalnummer wird benötigt. Eingabe unter Einstellungen - Personalangaben - Nummer/Kürzel");
      }
      else if (this.probeNummerSegment2.Trim().Length > 4) {
        resultList.Add("Die Personalnummer darf maximal 4 Zeichen lang sein. Eingabe unter Einstellungen - Personalangaben - Nummer/Kürzel");
      }

      // Aggregate appends Environment.NewLine after each message, and TrimEnd('\n') then removes
      // only trailing '\n' characters. An empty list yields "", which counts as valid.
      return resultList.Aggregate("", (current, msg) => current + msg + Environment.NewLine).TrimEnd('\n');
    }

    /// <summary>
    /// A null BetriebsArt is accepted while the box is empty. It is an error only once text has
    /// been entered that did not resolve to an entry.
    /// </summary>
    private string ValidateBetriebsArt(object objectInstance, string memberName)
    {
      if (this.DomainModel.BetriebsArt == null && !this.IsBetriebsArtAcEmpty) {
        return "Eine ungültige Betriebsart wurde eingetragen";
      }
      return "";
    }

    /// <summary>
    /// Row 1 is mandatory: at least one of number, department or sampling location must be set.
    /// </summary>
    private string ValidateTeilprobenameZeile1(object objectInstance, string memberName)
    {

      if (this.LfdNr1 == null
          && this.Abteilung1 == null
          && String.IsNullOrEmpty(this.Entnahmeort1)) {
        return "Eine Teilprobenahme muss erfasst werden";
      }

      // When row 1 has a department or location but no number, the number is set to 1 and the row
      // counts as valid. The LfdNr1 setter then raises change notifications for the other row-1
      // fields.
      if (this.LfdNr1 == null) {
        if (this.Abteilung1 != null || !String.IsNullOrEmpty(this.Entnahmeort1)) {
          this.LfdNr1 = 1;
          return "";
        }
      }
      return "";
    }

    /// <summary>
    /// Rows 2 to 10 are optional. A row is checked only when it has a department or a location, and
    /// a row holding just a number is never checked. A missing number is derived from the previous
    /// row's number plus one, for example LfdNr1 = 1 gives 2. It is an error only when the previous
    /// row has no number either.
    /// </summary>
    private string ValidateTeilprobeZeile2(object objectInstance, string memberName)
    {
      if (this.Teilprobe2Abteilung != null || ((!String.IsNullOrEmpty(this.Teilprobe2Entnahmeort)))) {
        if (Teilprobe2Nummer == null) {
          if (this.LfdNr1 != null) {
            this.Teilprobe2Nummer = LfdNr1 + 1;
          }
          else {
            return "Zu jeder Teilprobe muss eine Probennummer angegeben werden";
          }
        }
      }
      return "";
    }

    private string ValidateTeilprobeZeile3(object objectInstance, string memberName)
    {
      // Chains on row 2. If rows 1 to 3 are filled and only LfdNr1 = 1 is set, rows 2 and 3
      // receive 2 and 3 once their validators run in that order.
      if (this.Teilprobe3Abteilung != null || ((!String.IsNullOrEmpty(this.Teilprobe3Entnahmeort)))) {
        if (Teilprobe3Nummer == null) {
          if (this.Teilprobe2Nummer != null) {
            this.Teilprobe3Nummer = Teilprobe2Nummer + 1;
          }
          else {
            return "Zu jeder Teilprobe muss eine Probennummer angegeben werden";
          }
        }
      }
      return "";
    }

    private string ValidateTeilprobeZeile4(object objectInstance, string memberName)
    {
      // Row 4 takes Teilprobe3Nummer + 1. If row 3's number is still empty when this runs, the
      // error stays until row 4 is validated again.
      if (this.Teilprobe4Abteilung != null || ((!String.IsNullOrEmpty(this.Teilprobe4Entnahmeort)))) {
        if (Teilprobe4Nummer == null) {
          if (this.Teilprobe3Nummer != null) {
            this.Teilprobe4Nummer = Teilprobe3Nummer + 1;
          }
          else {
            return "Zu jeder Teilprobe muss eine Probennummer angegeben werden";
          }
        }
      }
      return "";
    }

    private string ValidateTeilprobeZeile5(object objectInstance, string memberName)
    {
      // Row 5 follows row 4 in the same way. A manually typed number on this row is never
      // overwritten.
      if (this.Teilprobe5Abteilung != null || ((!String.IsNullOrEmpty(this.Teilprobe5Entnahmeort)))) {
        if (Teilprobe5Nummer == null) {
          if (this.Teilprobe4Nummer != null) {
            this.Teilprobe5Nummer = Teilprobe4Nummer + 1;
          }
          else {
            return "Zu jeder Teilprobe muss eine Probennummer angegeben werden";
          }
        }
      }
      return "";
    }

    private string ValidateTeilprobeZeile6(object objectInstance, string memberName)
    {
      // Row 6 follows row 5. Because the numbers chain, a gap such as an empty row 5 number blocks
      // automatic numbering from here on.
      if (this.Teilprobe6Abteilung != null || ((!String.IsNullOrEmpty(this.Teilprobe6Entnahmeort)))) {
        if (Teilprobe6Nummer == null) {
          if (this.Teilprobe5Nummer != null) {
            this.Teilprobe6Nummer = Teilprobe5Nummer + 1;
          }
          else {
            return "Zu jeder Teilprobe muss eine Probennummer angegeben werden";
          }
        }
      }
      return "";
    }

    private string ValidateTeilprobeZeile7(object objectInstance, string memberName)
    {
      // Row 7 follows row 6 in the same way.
      if (this.Teilprobe7Abteilung != null || ((!String.IsNullOrEmpty(this.Teilprobe7Entnahmeort)))) {
        if (Teilprobe7Nummer == null) {
          if (this.Teilprobe6Nummer != null) {
            this.Teilprobe7Nummer = Teilprobe6Nummer + 1;
          }
          else {
            return "Zu jeder Teilprobe muss eine Probennummer angegeben werden";
          }
        }
      }
      return "";
    }

    private string ValidateTeilprobeZeile8(object objectInstance, string memberName)
    {
      // Row 8 follows row 7 in the same way.
      if (this.Teilprobe8Abteilung != null || ((!String.IsNullOrEmpty(this.Teilprobe8Entnahmeort)))) {
        if (Teilprobe8Nummer == null) {
          if (this.Teilprobe7Nummer != null) {
            this.Teilprobe8Nummer = Teilprobe7Nummer + 1;
          }
          else {
            return "Zu jeder Teilprobe muss eine Probennummer angegeben werden";
          }
        }
      }
      return "";
    }

    private string ValidateTeilprobeZeile9(object objectInstance, string memberName)
    {
      // Row 9 follows row 8 in the same way.
      if (this.Teilprobe9Abteilung != null || ((!String.IsNullOrEmpty(this.Teilprobe9Entnahmeort)))) {
        if (Teilprobe9Nummer == null) {
          if (this.Teilprobe8Nummer != null) {
            this.Teilprobe9Nummer = Teilprobe8Nummer + 1;
          }
          else {
            return "Zu jeder Teilprobe muss eine Probennummer angegeben werden";
          }
        }
      }
      return "";
    }

    private string ValidateTeilprobeZeile10(object objectInstance, string memberName)
    {
      // The last row, 10, follows row 9. There is no row beyond it, matching the ten slots that
      // BindToModel builds.
      if (this.Teilprobe10Abteilung != null || ((!String.IsNullOrEmpty(this.Teilprobe10Entnahmeort)))) {
        if (Teilprobe10Nummer == null) {
          if (this.Teilprobe9Nummer != null) {
            this.Teilprobe10Nummer = Teilprobe9Nummer + 1;
          }
          else {
            return "Zu jeder Teilprobe muss eine Probennummer angegeben werden";
          }
        }
      }
      return "";
    }
    #endregion

    /// <summary>
    /// Computed on every read from the four segments, so nothing is cached. Only the segment 3
    /// setter raises a change for this name.
    /// </summary>
    public string ProbeNummer
    {
      get
      {
        return String.Format(PROBENUMMER_FORMAT, this.ProbeNummerSegment1, this.ProbeNummerSegment2, this.probeNummerSegment3, this.ProbeNummerSegment4);
      }
    }

    /// <summary>
    /// Segments 1, 2 and 4 carry IsExportProperty = false, while segment 3 uses the attribute
    /// without arguments.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public string ProbeNummerSegment1
    {
      get { return this.probeNummerSegment1; }
      set { SetField(ref this.probeNummerSegment1, value, () => ProbeNummerSegment1); }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public string ProbeNummerSegment2
    {
      get { return this.probeNummerSegment2; }
      set { SetField(ref this.probeNummerSegment2, value, () => ProbeNummerSegment2); }
    }

    [SerializeModelProperty]
    public string ProbeNummerSegment3
    {
      get { return this.probeNummerSegment3; }
      // Compares and assigns by hand so that ProbeNummer can be raised as well. That refreshes the
      // composed display, and the rule registered on this name runs the number validation.
      set
      {
        if (this.probeNummerSegment3 != value) {
          this.probeNummerSegment3 = value;
          this.RaisePropertyChanged("ProbeNummerSegment3");
          this.RaisePropertyChanged("ProbeNummer");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public string ProbeNummerSegment4
    {
      get { return this.probeNummerSegment4; }
      set { SetField(ref this.probeNummerSegment4, value, () => ProbeNummerSegment4); }
    }

    /// <summary>
    /// The setter also raises "BetriebsArt", the name under which ValidateBetriebsArt is
    /// registered. That rule reads this flag, so changing the flag refreshes that check.
    /// </summary>
    public bool IsBetriebsArtAcEmpty
    {
      get { return this.isBetriebsArtAcEmpty; }
      set
      {
        SetField(ref this.isBetriebsArtAcEmpty, value, () => IsBetriebsArtAcEmpty);
        this.RaisePropertyChanged("BetriebsArt");
      }
    }

    /// <summary>
    /// Plain auto-properties without change notification. They serve as targets for the material,
    /// animal-type and focus mappers.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public HygMaterialCatalogEntry HygMaterial { get; set; }

    [SerializeModelProperty(IsExportProperty = false)]
    public HygTierartCatalogEntry HygTierArt { get; set; }

    [SerializeModelProperty(IsExportProperty = false)]
    public HygPSchwerpunkteCatalogEntry HygPSchwerpunkte { get; set; }


    /// <summary>
    /// Four plain flags with no notification and no other logic in this class.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsFlaeche1 { get; set; }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsFlaeche2 { get; set; }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsFlaeche3 { get; set; }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsFlaeche4 { get; set; }

    /// <summary>
    /// InitialValues fills this from the account authority's ADV code.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public string ADVAmtskennung
    {
      get { return this.aDVAmtskennung; }
      set { SetField(ref this.aDVAmtskennung, value, () => ADVAmtskennung); }
    }

    /// <summary>
    /// From here on, most flags and texts follow one pattern: assign only when the value differs,
    /// then raise a notification under the property's own name.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public string NachprobeZu
    {
      get { return this.nachprobeZu; }
      set
      {
        if (this.nachprobeZu != value) {
          this.nachprobeZu = value;
          this.RaisePropertyChanged("NachprobeZu");
        }
      }
    }

    /// <summary>
    /// A checkbox flag with no dependencies. The same holds for the other report, cooling and
    /// test-type flags that follow.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsErklaerungErhalten
    {
      get { return this.isErklaerungErhalten; }
      set
      {
        if (this.isErklaerungErhalten != value) {
          this.isErklaerungErhalten = value;
          this.RaisePropertyChanged("IsErklaerungErhalten");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsProbenangabenRichtig
    {
      get { return this.isProbenangabenRichtig; }
      set
      {
        if (this.isProbenangabenRichtig != value) {
          this.isProbenangabenRichtig = value;
          this.RaisePropertyChanged("IsProbenangabenRichtig");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsProbenangabenFalsch
    {
      get { return this.isProbenangabenFalsch; }
      set
      {
        if (this.isProbenangabenFalsch != value) {
          this.isProbenangabenFalsch = value;
          this.RaisePropertyChanged("IsProbenangabenFalsch");
        }
      }
    }

    /// <summary>
    /// The three report-delivery flags (post, e-mail, fax) are independent. Nothing here makes them
    /// exclusive.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsUebermittlungBerichtPost
    {
      get { return this.isUebermittlungBerichtPost; }
      set
      {
        if (this.isUebermittlungBerichtPost != value) {
          this.isUebermittlungBerichtPost = value;
          this.RaisePropertyChanged("IsUebermittlungBerichtPost");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsUebermittlungBerichtEmail
    {
      get { return this.isUebermittlungBerichtEmail; }
      set
      {
        if (this.isUebermittlungBerichtEmail != value) {
          this.isUebermittlungBerichtEmail = value;
          this.RaisePropertyChanged("IsUebermittlungBerichtEmail");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsUebermittlungBerichtFax
    {
      get { return this.isUebermittlungBerichtFax; }
      set
      {
        if (this.isUebermittlungBerichtFax != value) {
          this.isUebermittlungBerichtFax = value;
          this.RaisePropertyChanged("IsUebermittlungBerichtFax");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsUnterschriftNichtGeleistet
    {
      get { return isUnterschriftNichtGeleistet; }
      set
      {
        if (this.isUnterschriftNichtGeleistet != value) {
          this.isUnterschriftNichtGeleistet = value;
          this.RaisePropertyChanged("IsUnterschriftNichtGeleistet");
        }
      }
    }

    /// <summary>
    /// The cooling flags for sampling and for shipping are four separate booleans. No logic links
    /// them.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsGekuehltGefroren
    {
      get { return this.isGekuehltGefroren; }
      set
      {
        if (this.isGekuehltGefroren != value) {
          this.isGekuehltGefroren = value;
          this.RaisePropertyChanged("IsGekuehltGefroren");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsNichtGekuehlt
    {
      get { return this.isNichtGekuehlt; }
      set
      {
        if (this.isNichtGekuehlt != value) {
          this.isNichtGekuehlt = value;
          this.RaisePropertyChanged("IsNichtGekuehlt");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsNichtGekuehltVersand
    {
      get { return this.isNichtGekuehltVersand; }
      set
      {
        if (this.isNichtGekuehltVersand != value) {
          this.isNichtGekuehltVersand = value;
          this.RaisePropertyChanged("IsNichtGekuehltVersand");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsGekuehltGefrorenVersand
    {
      get { return this.isGekuehltGefrorenVersand; }
      set
      {
        if (this.isGekuehltGefrorenVersand != value) {
          this.isGekuehltGefrorenVersand = value;
          this.RaisePropertyChanged("IsGekuehltGefrorenVersand");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsTupferISO
    {
      get { return this.isTupferISO; }
      set
      {
        if (this.isTupferISO != value) {
          this.isTupferISO = value;
          this.RaisePropertyChanged("IsTupferISO");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsTupferASU
    {
      get { return this.isTupferASU; }
      set
      {
        if (this.isTupferASU != value) {
          this.isTupferASU = value;
          this.RaisePropertyChanged("IsTupferASU");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsKontrolleReinigungDesinfektion
    {
      get { return this.isKontrolleReinigungDesinfektion; }
      set
      {
        if (this.isKontrolleReinigungDesinfektion != value) {
          this.isKontrolleReinigungDesinfektion = value;
          this.RaisePropertyChanged("IsKontrolleReinigungDesinfektion");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsProzesskontrolle
    {
      get { return this.isProzesskontrolle; }
      set
      {
        if (this.isProzesskontrolle != value) {
          this.isProzesskontrolle = value;
          this.RaisePropertyChanged("IsProzesskontrolle");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsNachweisViren
    {
      get { return this.isNachweisViren; }
      set
      {
        if (this.isNachweisViren != value) {
          this.isNachweisViren = value;
          this.RaisePropertyChanged("IsNachweisViren");
        }
      }
    }

    /// <summary>
    /// Can be prefilled from the sampling-plan position's project number in ProcessProbenplan.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public string Projektnummer
    {
      get { return this.projektnummer; }
      set
      {
        if (this.projektnummer != value) {
          this.projektnummer = value;
          this.RaisePropertyChanged("Projektnummer");
        }
      }
    }

    /// <summary>
    /// Filled from the operation's staff list in BindToViewModel and offered for choosing the
    /// responsible person. It has no serialization attribute.
    /// </summary>
    public IEnumerable<BetriebsPersonal> VorhBetriebspersonal
    {
      get { return this.vorhBetriebspersonal; }
      set
      {
        if (this.vorhBetriebspersonal != value) {
          this.vorhBetriebspersonal = value;
          this.RaisePropertyChanged("VorhBetriebspersonal");
        }
      }
    }

    /// <summary>
    /// InitialValues preselects the first staff member marked responsible. BindToModel writes the
    /// choice to Verantwortlicher.
    /// </summary>
    public BetriebsPersonal SelectedAnwesendesPersonalEntry
    {
      get { return this.selectedAnwesendesPersonalEntry; }
      set
      {
        if (this.selectedAnwesendesPersonalEntry != value) {
          this.selectedAnwesendesPersonalEntry = value;
          this.RaisePropertyChanged("SelectedAnwesendesPersonalEntry");
        }
      }
    }

		/// <summary>
		/// Used only when no staff member is selected. BindToModel then stores it as the
		/// responsible person's surname.
		/// </summary>
		[SerializeModelProperty(IsExportProperty = false)]
    public string ManuellerVerantwortlicher
    {
      get { return this.manuellerVerantwortlicher; }
      set
      {
        if (this.manuellerVerantwortlicher != value) {
          this.manuellerVerantwortlicher = value;
          this.RaisePropertyChanged("ManuellerVerantwortlicher");
        }
      }
    }

    /// <summary>
    /// Together with IsZweitprobe, decides whether the GZP leave/not-leave options are enabled.
    /// They are enabled if either flag is true and disabled only when both are false.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsGegenprobe
    {
      get { return this.isGegenprobe; }
      set
      {
        if (this.isGegenprobe != value) {
          this.isGegenprobe = value;
          this.RaisePropertyChanged("IsGegenprobe");

          // Reads the backing fields of both flags, so the result reflects the value just
          // assigned. The extra notification repeats the one the enable setter already raises.
          if (this.isZweitprobe == false && this.isGegenprobe == false) {
            this.IsEnableGzpHinterlassenNichtHinterlassen = false;
            this.RaisePropertyChanged("IsEnableGzpHinterlassenNichtHinterlassen");
          }
          else {
            this.IsEnableGzpHinterlassenNichtHinterlassen = true;
            this.RaisePropertyChanged("IsEnableGzpHinterlassenNichtHinterlassen");
          }
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsZweitprobe
    {
      get { return this.isZweitprobe; }
      set
      {
        if (this.isZweitprobe != value) {
          this.isZweitprobe = value;
          this.RaisePropertyChanged("IsZweitprobe");

          // Mirrors the same rule as IsGegenprobe. For example, turning IsZweitprobe off while
          // IsGegenprobe is still on keeps the options enabled.
          if (this.isZweitprobe == false && this.isGegenprobe == false) {
            this.IsEnableGzpHinterlassenNichtHinterlassen = false;
            this.RaisePropertyChanged("IsEnableGzpHinterlassenNichtHinterlassen");
          }
          else {
            this.IsEnableGzpHinterlassenNichtHinterlassen = true;
            this.RaisePropertyChanged("IsEnableGzpHinterlassenNichtHinterlassen");
          }
        }
      }
    }

    /// <summary>
    /// Disabling goes through the IsGzpHinterlassen and IsGzpNichtHinterlassen setters, so their
    /// side effects run: clearing "not left" also clears both acceptance sub-flags. All three names
    /// are raised whenever the value changes.
    /// </summary>
    public bool IsEnableGzpHinterlassenNichtHinterlassen
    {
      get { return this.isEnableGzpHinterlassenNichtHinterlassen; }
      set
      {
        if (this.isEnableGzpHinterlassenNichtHinterlassen != value) {
          this.isEnableGzpHinterlassenNichtHinterlassen = value;
          if (this.isEnableGzpHinterlassenNichtHinterlassen == false) {
            this.IsGzpHinterlassen = false;
            this.IsGzpNichtHinterlassen = false;
          }
          this.RaisePropertyChanged("IsEnableGzpHinterlassenNichtHinterlassen");
          this.RaisePropertyChanged("IsGzpHinterlassen");
          this.RaisePropertyChanged("IsGzpNichtHinterlassen");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsGzpHinterlassen
    {
      get { return this.isGzpHinterlassen; }
      set
      {
        if (this.isGzpHinterlassen != value) {

          // Turning "left" on without a seal date sets it to the model's start date plus one
          // calendar month. AddMonths clamps to the month end, so the 31st followed by a 30-day
          // month gives the 30th. AktuelleUhrzeit sets the date to now for new records, so this
          // default applies only after the date has been cleared.
          if (value) {
            if (this.GzpEntsiegelungsDatum == null) {
              this.GzpEntsiegelungsDatum = this.DomainModel.DateOfStartTime.AddMonths(1);
            }
          }

          this.isGzpHinterlassen = value;
          this.RaisePropertyChanged("IsGzpHinterlassen");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsGzpNichtHinterlassen
    {
      get { return this.isGzpNichtHinterlassen; }
      set
      {
        if (this.isGzpNichtHinterlassen != value) {
          // Clearing "not left" also clears its two acceptance sub-flags through their fields and
          // raises both names. Setting it clears the seal date instead.
          if (!value) {
            this.isGzpAnnahmeverweigerung = false;
            this.isGzpAnnahmeverzicht = false;
            this.RaisePropertyChanged("IsGzpAnnahmeverweigerung");
            this.RaisePropertyChanged("IsGzpAnnahmeverzicht");
          }
          else {
            this.GzpEntsiegelungsDatum = null;
          }
          this.isGzpNichtHinterlassen = value;
          this.RaisePropertyChanged("IsGzpNichtHinterlassen");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsGzpAnnahmeverzicht
    {
      get { return this.isGzpAnnahmeverzicht; }
      set
      {
        if (this.isGzpAnnahmeverzicht != value) {
          this.isGzpAnnahmeverzicht = value;
          this.RaisePropertyChanged("IsGzpAnnahmeverzicht");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsGzpAnnahmeverweigerung
    {
      get { return this.isGzpAnnahmeverweigerung; }
      set
      {
        if (this.isGzpAnnahmeverweigerung != value) {
          this.isGzpAnnahmeverweigerung = value;
          this.RaisePropertyChanged("IsGzpAnnahmeverweigerung");
        }
      }
    }

    /// <summary>
    /// Row 1's number. The setter raises all row-1 names, including Bemerkung1, so every rule
    /// registered on a row-1 field re-runs when any one of them changes.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public Int32? LfdNr1
    {
      get { return this.lfdNr1; }
      set
      {
        if (this.lfdNr1 != value) {
          this.lfdNr1 = value;
          this.RaisePropertyChanged("LfdNr1");
          this.RaisePropertyChanged("Abteilung1");
          this.RaisePropertyChanged("Entnahmeort1");
          this.RaisePropertyChanged("Bemerkung1");
        }
      }
    }

    /// <summary>
    /// Unlike LfdNr1 and Entnahmeort1, this has no serialization attribute. It reaches the model
    /// only through BindToViewModel and BindToModel.
    /// </summary>
    public BetriebsAbteilung Abteilung1
    {
      get { return this.abteilung1; }
      set
      {
        if (this.abteilung1 != value) {
          this.abteilung1 = value;
          this.RaisePropertyChanged("Abteilung1");
          this.RaisePropertyChanged("Entnahmeort1");
          this.RaisePropertyChanged("LfdNr1");
          this.RaisePropertyChanged("Bemerkung1");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public string Entnahmeort1
    {
      get { return this.entnahmeort1; }
      set
      {
        if (this.entnahmeort1 != value) {
          this.entnahmeort1 = value;
          this.RaisePropertyChanged("Entnahmeort1");
          this.RaisePropertyChanged("Abteilung1");
          this.RaisePropertyChanged("LfdNr1");
          this.RaisePropertyChanged("Bemerkung1");
        }
      }
    }

    /// <summary>
    /// Each row 2 to 10 setter raises its row's three names, so ValidateTeilprobeZeileN re-runs for
    /// every field of that row. None of these row properties carries a serialization attribute.
    /// </summary>
    public BetriebsAbteilung Teilprobe2Abteilung
    {
      get { return this.teilprobe2Abteilung; }
      set
      {
        if (this.teilprobe2Abteilung != value) {
          this.teilprobe2Abteilung = value;
          this.RaisePropertyChanged("Teilprobe2Abteilung");
          this.RaisePropertyChanged("Teilprobe2Entnahmeort");
          this.RaisePropertyChanged("Teilprobe2Nummer");
        }
      }
    }

    public string Teilprobe2Entnahmeort
    {
      get { return this.teilprobe2Entnahmeort; }
      set
      {
        if (this.teilprobe2Entnahmeort != value) {
          this.teilprobe2Entnahmeort = value;
          this.RaisePropertyChanged("Teilprobe2Entnahmeort");
          this.RaisePropertyChanged("Teilprobe2Abteilung");
          this.RaisePropertyChanged("Teilprobe2Nummer");
        }
      }
    }

    /// <summary>
    /// Written by the user or by ValidateTeilprobeZeile2 (LfdNr1 + 1). Row 3 numbering reads it.
    /// </summary>
    public Int32? Teilprobe2Nummer
    {
      get { return this.teilprobe2Nummer; }
      set
      {
        if (this.teilprobe2Nummer != value) {
          this.teilprobe2Nummer = value;
          this.RaisePropertyChanged("Teilprobe2Nummer");
          this.RaisePropertyChanged("Teilprobe2Abteilung");
          this.RaisePropertyChanged("Teilprobe2Entnahmeort");
        }
      }
    }

    public BetriebsAbteilung Teilprobe3Abteilung
    {
      get { return this.teilprobe3Abteilung; }
      set
      {
        if (this.teilprobe3Abteilung != value) {
          this.teilprobe3Abteilung = value;
          this.RaisePropertyChanged("Teilprobe3Abteilung");
          this.RaisePropertyChanged("Teilprobe3Entnahmeort");
          this.RaisePropertyChanged("Teilprobe3Nummer");
        }
      }
    }

    public string Teilprobe3Entnahmeort
    {
      get { return this.teilprobe3Entnahmeort; }
      set
      {
        if (this.teilprobe3Entnahmeort != value) {
          this.teilprobe3Entnahmeort = value;
          this.RaisePropertyChanged("Teilprobe3Entnahmeort");
          this.RaisePropertyChanged("Teilprobe3Abteilung");
          this.RaisePropertyChanged("Teilprobe3Nummer");
        }
      }
    }

    /// <summary>
    /// Row 3's number. ValidateTeilprobeZeile4 derives row 4 from it.
    /// </summary>
    public Int32? Teilprobe3Nummer
    {
      get { return this.teilprobe3Nummer; }
      set
      {
        if (this.teilprobe3Nummer != value) {
          this.teilprobe3Nummer = value;
          this.RaisePropertyChanged("Teilprobe3Nummer");
          this.RaisePropertyChanged("Teilprobe3Abteilung");
          this.RaisePropertyChanged("Teilprobe3Entnahmeort");
        }
      }
    }

    public BetriebsAbteilung Teilprobe4Abteilung
    {
      get { return this.teilprobe4Abteilung; }
      set
      {
        if (this.teilprobe4Abteilung != value) {
          this.teilprobe4Abteilung = value;
          this.RaisePropertyChanged("Teilprobe4Abteilung");
          this.RaisePropertyChanged("Teilprobe4Entnahmeort");
          this.RaisePropertyChanged("Teilprobe4Nummer");
        }
      }
    }

    public string Teilprobe4Entnahmeort
    {
      get { return this.teilprobe4Entnahmeort; }
      set
      {
        if (this.teilprobe4Entnahmeort != value) {
          this.teilprobe4Entnahmeort = value;
          this.RaisePropertyChanged("Teilprobe4Entnahmeort");
          this.RaisePropertyChanged("Teilprobe4Abteilung");
          this.RaisePropertyChanged("Teilprobe4Nummer");
        }
      }
    }

    /// <summary>
    /// Row 4's number, the base for row 5 in ValidateTeilprobeZeile5.
    /// </summary>
    public Int32? Teilprobe4Nummer
    {
      get { return this.teilprobe4Nummer; }
      set
      {
        if (this.teilprobe4Nummer != value) {
          this.teilprobe4Nummer = value;
          this.RaisePropertyChanged("Teilprobe4Nummer");
          this.RaisePropertyChanged("Teilprobe4Abteilung");
          this.RaisePropertyChanged("Teilprobe4Entnahmeort");
        }
      }
    }

    public BetriebsAbteilung Teilprobe5Abteilung
    {
      get { return this.teilprobe5Abteilung; }
      set
      {
        if (this.teilprobe5Abteilung != value) {
          this.teilprobe5Abteilung = value;
          this.RaisePropertyChanged("Teilprobe5Abteilung");
          this.RaisePropertyChanged("Teilprobe5Entnahmeort");
          this.RaisePropertyChanged("Teilprobe5Nummer");
        }
      }
    }

    public string Teilprobe5Entnahmeort
    {
      get { return this.teilprobe5Entnahmeort; }
      set
      {
        if (this.teilprobe5Entnahmeort != value) {
          this.teilprobe5Entnahmeort = value;
          this.RaisePropertyChanged("Teilprobe5Entnahmeort");
          this.RaisePropertyChanged("Teilprobe5Abteilung");
          this.RaisePropertyChanged("Teilprobe5Nummer");
        }
      }
    }

    /// <summary>
    /// Row 5's number, the base for row 6.
    /// </summary>
    public Int32? Teilprobe5Nummer
    {
      get { return this.teilprobe5Nummer; }
      set
      {
        if (this.teilprobe5Nummer != value) {
          this.teilprobe5Nummer = value;
          this.RaisePropertyChanged("Teilprobe5Nummer");
          this.RaisePropertyChanged("Teilprobe5Abteilung");
          this.RaisePropertyChanged("Teilprobe5Entnahmeort");
        }
      }
    }

    public BetriebsAbteilung Teilprobe6Abteilung
    {
      get { return this.teilprobe6Abteilung; }
      set
      {
        if (this.teilprobe6Abteilung != value) {
          this.teilprobe6Abteilung = value;
          this.RaisePropertyChanged("Teilprobe6Abteilung");
          this.RaisePropertyChanged("Teilprobe6Entnahmeort");
          this.RaisePropertyChanged("Teilprobe6Nummer");
        }
      }
    }

    public string Teilprobe6Entnahmeort
    {
      get { return this.teilprobe6Entnahmeort; }
      set
      {
        if (this.teilprobe6Entnahmeort != value) {
          this.teilprobe6Entnahmeort = value;
          this.RaisePropertyChanged("Teilprobe6Entnahmeort");
          this.RaisePropertyChanged("Teilprobe6Abteilung");
          this.RaisePropertyChanged("Teilprobe6Nummer");
        }
      }
    }

    /// <summary>
    /// Row 6's number, the base for row 7.
    /// </summary>
    public Int32? Teilprobe6Nummer
    {
      get { return this.teilprobe6Nummer; }
      set
      {
        if (this.teilprobe6Nummer != value) {
          this.teilprobe6Nummer = value;
          this.RaisePropertyChanged("Teilprobe6Nummer");
          this.RaisePropertyChanged("Teilprobe6Abteilung");
          this.RaisePropertyChanged("Teilprobe6Entnahmeort");
        }
      }
    }

    public BetriebsAbteilung Teilprobe7Abteilung
    {
      get { return this.teilprobe7Abteilung; }
      set
      {
        if (this.teilprobe7Abteilung != value) {
          this.teilprobe7Abteilung = value;
          this.RaisePropertyChanged("Teilprobe7Abteilung");
          this.RaisePropertyChanged("Teilprobe7Entnahmeort");
          this.RaisePropertyChanged("Teilprobe7Nummer");
        }
      }
    }

    public string Teilprobe7Entnahmeort
    {
      get { return this.teilprobe7Entnahmeort; }
      set
      {
        if (this.teilprobe7Entnahmeort != value) {
          this.teilprobe7Entnahmeort = value;
          this.RaisePropertyChanged("Teilprobe7Entnahmeort");
          this.RaisePropertyChanged("Teilprobe7Abteilung");
          this.RaisePropertyChanged("Teilprobe7Nummer");
        }
      }
    }

    /// <summary>
    /// Row 7's number, the base for row 8.
    /// </summary>
    public Int32? Teilprobe7Nummer
    {
      get { return this.teilprobe7Nummer; }
      set
      {
        if (this.teilprobe7Nummer != value) {
          this.teilprobe7Nummer = value;
          this.RaisePropertyChanged("Teilprobe7Nummer");
          this.RaisePropertyChanged("Teilprobe7Abteilung");
          this.RaisePropertyChanged("Teilprobe7Entnahmeort");
        }
      }
    }

    public BetriebsAbteilung Teilprobe8Abteilung
    {
      get { return this.teilprobe8Abteilung; }
      set
      {
        if (this.teilprobe8Abteilung != value) {
          this.teilprobe8Abteilung = value;
          this.RaisePropertyChanged("Teilprobe8Abteilung");
          this.RaisePropertyChanged("Teilprobe8Entnahmeort");
          this.RaisePropertyChanged("Teilprobe8Nummer");
        }
      }
    }

    public string Teilprobe8Entnahmeort
    {
      get { return this.teilprobe8Entnahmeort; }
      set
      {
        if (this.teilprobe8Entnahmeort != value) {
          this.teilprobe8Entnahmeort = value;
          this.RaisePropertyChanged("Teilprobe8Entnahmeort");
          this.RaisePropertyChanged("Teilprobe8Abteilung");
          this.RaisePropertyChanged("Teilprobe8Nummer");
        }
      }
    }

    /// <summary>
    /// Row 8's number, the base for row 9.
    /// </summary>
    public Int32? Teilprobe8Nummer
    {
      get { return this.teilprobe8Nummer; }
      set
      {
        if (this.teilprobe8Nummer != value) {
          this.teilprobe8Nummer = value;
          this.RaisePropertyChanged("Teilprobe8Nummer");
          this.RaisePropertyChanged("Teilprobe8Abteilung");
          this.RaisePropertyChanged("Teilprobe8Entnahmeort");
        }
      }
    }

    public BetriebsAbteilung Teilprobe9Abteilung
    {
      get { return this.teilprobe9Abteilung; }
      set
      {
        if (this.teilprobe9Abteilung != value) {
          this.teilprobe9Abteilung = value;
          this.RaisePropertyChanged("Teilprobe9Abteilung");
          this.RaisePropertyChanged("Teilprobe9Entnahmeort");
          this.RaisePropertyChanged("Teilprobe9Nummer");
        }
      }
    }

    public string Teilprobe9Entnahmeort
    {
      get { return this.teilprobe9Entnahmeort; }
      set
      {
        if (this.teilprobe9Entnahmeort != value) {
          this.teilprobe9Entnahmeort = value;
          this.RaisePropertyChanged("Teilprobe9Entnahmeort");
          this.RaisePropertyChanged("Teilprobe9Abteilung");
          this.RaisePropertyChanged("Teilprobe9Nummer");
        }
      }
    }

    /// <summary>
    /// Row 9's number, the base for row 10.
    /// </summary>
    public Int32? Teilprobe9Nummer
    {
      get { return this.teilprobe9Nummer; }
      set
      {
        if (this.teilprobe9Nummer != value) {
          this.teilprobe9Nummer = value;
          this.RaisePropertyChanged("Teilprobe9Nummer");
          this.RaisePropertyChanged("Teilprobe9Abteilung");
          this.RaisePropertyChanged("Teilprobe9Entnahmeort");
        }
      }
    }

    public BetriebsAbteilung Teilprobe10Abteilung
    {
      get { return this.teilprobe10Abteilung; }
      set
      {
        if (this.teilprobe10Abteilung != value) {
          this.teilprobe10Abteilung = value;
          this.RaisePropertyChanged("Teilprobe10Abteilung");
          this.RaisePropertyChanged("Teilprobe10Entnahmeort");
          this.RaisePropertyChanged("Teilprobe10Nummer");
        }
      }
    }

    public string Teilprobe10Entnahmeort
    {
      get { return this.teilprobe10Entnahmeort; }
      set
      {
        if (this.teilprobe10Entnahmeort != value) {
          this.teilprobe10Entnahmeort = value;
          this.RaisePropertyChanged("Teilprobe10Entnahmeort");
          this.RaisePropertyChanged("Teilprobe10Abteilung");
          this.RaisePropertyChanged("Teilprobe10Nummer");
        }
      }
    }

    /// <summary>
    /// Row 10's number. It ends the chain, and BindToModel stores it in slot index 9.
    /// </summary>
    public Int32? Teilprobe10Nummer
    {
      get { return this.teilprobe10Nummer; }
      set
      {
        if (this.teilprobe10Nummer != value) {
          this.teilprobe10Nummer = value;
          this.RaisePropertyChanged("Teilprobe10Nummer");
          this.RaisePropertyChanged("Teilprobe10Abteilung");
          this.RaisePropertyChanged("Teilprobe10Entnahmeort");
        }
      }
    }

    /// <summary>
    /// Unlike the other remarks, this raises all row-1 names, so row-1 validation also re-runs on
    /// remark edits.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public string Bemerkung1
    {
      get { return this.bemerkung1; }
      set
      {
        if (this.bemerkung1 != value) {
          this.bemerkung1 = value;
          this.RaisePropertyChanged("Entnahmeort1");
          this.RaisePropertyChanged("Abteilung1");
          this.RaisePropertyChanged("LfdNr1");
          this.RaisePropertyChanged("Bemerkung1");
        }
      }
    }

    /// <summary>
    /// Remarks 2 to 10 raise only their own name and take no part in row validation.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public string Bemerkung2
    {
      get { return this.bemerkung2; }
      set
      {
        if (this.bemerkung2 != value) {
          this.bemerkung2 = value;
          this.RaisePropertyChanged("Bemerkung2");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public string Bemerkung3
    {
      get { return this.bemerkung3; }
      set
      {
        if (this.bemerkung3 != value) {
          this.bemerkung3 = value;
          this.RaisePropertyChanged("Bemerkung3");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public string Bemerkung4
    {
      get { return this.bemerkung4; }
      set
      {
        if (this.bemerkung4 != value) {
          this.bemerkung4 = value;
          this.RaisePropertyChanged("Bemerkung4");
        }
      }
    }


    [SerializeModelProperty(IsExportProperty = false)]
    public string Bemerkung5
    {
      get { return this.bemerkung5; }
      set
      {
        if (this.bemerkung5 != value) {
          this.bemerkung5 = value;
          this.RaisePropertyChanged("Bemerkung5");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public string Bemerkung6
    {
      get { return this.bemerkung6; }
      set
      {
        if (this.bemerkung6 != value) {
          this.bemerkung6 = value;
          this.RaisePropertyChanged("Bemerkung6");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public string Bemerkung7
    {
      get { return this.bemerkung7; }
      set
      {
        if (this.bemerkung7 != value) {
          this.bemerkung7 = value;
          this.RaisePropertyChanged("Bemerkung7");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public string Bemerkung8
    {
      get { return this.bemerkung8; }
      set
      {
        if (this.bemerkung8 != value) {
          this.bemerkung8 = value;
          this.RaisePropertyChanged("Bemerkung8");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public string Bemerkung9
    {
      get { return this.bemerkung9; }
      set
      {
        if (this.bemerkung9 != value) {
          this.bemerkung9 = value;
          this.RaisePropertyChanged("Bemerkung9");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public string Bemerkung10
    {
      get { return this.bemerkung10; }
      set
      {
        if (this.bemerkung10 != value) {
          this.bemerkung10 = value;
          this.RaisePropertyChanged("Bemerkung10");
        }
      }
    }


    /// <summary>
    /// Set to now by AktuelleUhrzeit and written to the model's DateOfStartTime in BindToModel.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public DateTime EntnahmeDatum
    {
      get { return this.entnahmeDatum; }
      set
      {
        if(this.entnahmeDatum != value) {
          this.entnahmeDatum = value;
          this.RaisePropertyChanged("EntnahmeDatum");
        }
      }
    }

    /// <summary>
    /// Keeps a full DateTime, of which the time part matters. BindToModel writes it to
    /// TimeOfStartTime.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public DateTime EntnahmeUhrzeit
    {
      get { return this.entnahmeUhrzeit; }
      set
      {
        if(this.entnahmeUhrzeit != value) {
          this.entnahmeUhrzeit = value;
          this.RaisePropertyChanged("EntnahmeUhrzeit");
        }
      }
    }

    /// <summary>
    /// Null means no seal date. It is set to now for new records, cleared when "not left" is
    /// chosen, and defaulted when "left" is chosen.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public DateTime? GzpEntsiegelungsDatum
    {
      get { return this.gzpEntsiegelungsDatum; }
      set
      {
        if (this.gzpEntsiegelungsDatum != value) {
          this.gzpEntsiegelungsDatum = value;
          this.RaisePropertyChanged("GzpEntsiegelungsDatum");
        }
      }
    }

    /// <summary>
    /// Assigns without a change notification. ProcessProbenplan sets it to true when the plan
    /// supplies animal types.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsProbePlanprobeTierart
    {
      get { return this.isProbePlanprobeTierart; }
      set
      {
        this.isProbePlanprobeTierart = value;
      }
    }

    /// <summary>
    /// The six animal-type flags start false. EnabledTierarten switches them on by plan code, and
    /// nothing here switches them off again.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsRindTierartEnabled
    {
      get { return this.isRindTierartEnabled; }
      set
      {
        if (this.isRindTierartEnabled != value) {
          this.isRindTierartEnabled = value;
          this.RaisePropertyChanged("IsRindTierartEnabled");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsSchafTierartEnabled
    {
      get { return this.isSchafTierartEnabled; }
      set
      {
        if (this.isSchafTierartEnabled != value) {
          this.isSchafTierartEnabled = value;
          this.RaisePropertyChanged("IsSchafTierartEnabled");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsZiegeTierartEnabled
    {
      get { return this.isZiegeTierartEnabled; }
      set
      {
        if (this.isZiegeTierartEnabled != value) {
          this.isZiegeTierartEnabled = value;
          this.RaisePropertyChanged("IsZiegeTierartEnabled");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsSchweinTierartEnabled
    {
      get { return this.isSchweinTierartEnabled; }
      set
      {
        if (this.isSchweinTierartEnabled != value) {
          this.isSchweinTierartEnabled = value;
          this.RaisePropertyChanged("IsSchweinTierartEnabled");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsPferdTierartEnabled
    {
      get { return this.isPferdTierartEnabled; }
      set
      {
        if (this.isPferdTierartEnabled != value) {
          this.isPferdTierartEnabled = value;
          this.RaisePropertyChanged("IsPferdTierartEnabled");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsWildTierartEnabled
    {
      get { return this.isWildTierartEnabled; }
      set
      {
        if (this.isWildTierartEnabled != value) {
          this.isWildTierartEnabled = value;
          this.RaisePropertyChanged("IsWildTierartEnabled");
        }
      }
    }

    /// <summary>
    /// True by default from the constructor. EnabledMaterial clears it when the plan's materials do
    /// not include the matching code.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsTupferMaterialEnabled
    {
      get { return this.isTupferMaterialEnabled; }
      set
      {
        if (this.isTupferMaterialEnabled != value) {
          this.isTupferMaterialEnabled = value;
          this.RaisePropertyChanged("IsTupferMaterialEnabled");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsSchwaemmeMaterialEnabled
    {
      get { return this.isSchwaemmeMaterialEnabled; }
      set
      {
        if (this.isSchwaemmeMaterialEnabled != value) {
          this.isSchwaemmeMaterialEnabled = value;
          this.RaisePropertyChanged("IsSchwaemmeMaterialEnabled");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsStanzprobeMaterialEnabled
    {
      get { return this.isStanzprobeMaterialEnabled; }
      set
      {
        if (this.isStanzprobeMaterialEnabled != value) {
          this.isStanzprobeMaterialEnabled = value;
          this.RaisePropertyChanged("IsStanzprobeMaterialEnabled");
        }
      }
    }

    /// <summary>
    /// Set by EnabledMaterial for the first plan material whose code is not one of the three fixed
    /// checkboxes.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsMaterialSonstigesVisibile
    {
      get { return this.isMaterialSonstigesVisibile; }
      set
      {
        if (this.isMaterialSonstigesVisibile != value) {
          this.isMaterialSonstigesVisibile = value;
          this.RaisePropertyChanged("IsMaterialSonstigesVisibile");
        }
      }
    }

    /// <summary>
    /// Holds the catalog name that belongs to MaterialSonstigesCode. It has no serialization
    /// attribute, since the code setter rebuilds it.
    /// </summary>
    public string MaterialSonstigesName
    {
      get { return this.materialSonstigesName; }
      set
      {
        if (this.materialSonstigesName != value) {
          this.materialSonstigesName = value;
          this.RaisePropertyChanged("MaterialSonstigesName");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public string MaterialSonstigesCode
    {
      get { return this.materialSonstigesCode; }
      set
      {
        // Assigning the code looks up the material catalog entry and stores its Name in the
        // backing field. No change notification is raised for the code or the name.
        if (this.materialSonstigesCode != value) {
          this.materialSonstigesCode = value;
          this.materialSonstigesName = catalogEntryRepository.FindByCode<HygMaterialCatalogEntry>(this.materialSonstigesCode).Name;
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsMaterialSonstigesChecked
    {
      get { return this.isMaterialSonstigesChecked; }
      set
      {
        if (this.isMaterialSonstigesChecked != value) {
          this.isMaterialSonstigesChecked = value;
          this.RaisePropertyChanged("IsMaterialSonstigesChecked");

          // Checking the box selects the catalog entry for the stored code in the material mapper.
          // Unchecking leaves the current selection as it is.
          if (this.isMaterialSonstigesChecked == true) {
            if (this.materialSonstigesCode != null) {
              this.MaterialCatMapper.SafeSetValue(cat => catalogEntryRepository.FindByCode<HygMaterialCatalogEntry>(this.materialSonstigesCode));
            }
          }
        }
      }
    }

    /// <summary>
    /// Builds the combined label. With nothing selected or with only an animal type it is "". With
    /// only a material it is the material name. With both it is "material name, animal type name".
    /// </summary>
    public String MaterialTierartSelected
    {
      get
      {
        if (this.TierArtCatMapper.SelectedEntry == null) {
          if (this.MaterialCatMapper.SelectedEntry == null) {
            return "";
          }
          else {
            return MaterialCatMapper.SelectedEntry.Name;
          }
        }
        else {
          if (this.MaterialCatMapper.SelectedEntry == null) {
            return "";
          }
          else {
            return MaterialCatMapper.SelectedEntry.Name + ", " + TierArtCatMapper.SelectedEntry.Name;
          }
        }
      }
    }

    #endregion

    public override void BindToViewModel(HygProbenahme hygprobenahme)
    {
      // The base binding runs first, so DomainModel and the mapper bindings are in place before
      // the rows are filled from the model.
      base.BindToViewModel(hygprobenahme);

      // Dereferences Betrieb without a check, so the model must carry an operation.
      this.VorhBetriebspersonal = hygprobenahme.Betrieb.BetriebsPersonalList;


      // Partial samples map by position: index 0 goes to row 1 and index 9 to row 10. Entries past
      // index 9 are not loaded, and rows without an entry keep their current values.
      if (hygprobenahme.Teilprobenahmen != null) {

        if (hygprobenahme.Teilprobenahmen.Count > 0) {
          this.Abteilung1 = hygprobenahme.Teilprobenahmen[0].Abteilung;
          this.LfdNr1 = hygprobenahme.Teilprobenahmen[0].Nummer;
          this.Entnahmeort1 = hygprobenahme.Teilprobenahmen[0].EntnahmeOrt;
        }

        if (hygprobenahme.Teilprobenahmen.Count > 1) {
          this.Teilprobe2Abteilung = hygprobenahme.Teilprobenahmen[1].Abteilung;
          this.Teilprobe2Nummer = hygprobenahme.Teilprobenahmen[1].Nummer;
          this.Teilprobe2Entnahmeort = hygprobenahme.Teilprobenahmen[1].EntnahmeOrt;
        }

        if (hygprobenahme.Teilprobenahmen.Count > 2) {
          this.Teilprobe3Abteilung = hygprobenahme.Teilprobenahmen[2].Abteilung;
          this.Teilprobe3Nummer = hygprobenahme.Teilprobenahmen[2].Nummer;
          this.Teilprobe3Entnahmeort = hygprobenahme.Teilprobenahmen[2].EntnahmeOrt;
        }

        if (hygprobenahme.Teilprobenahmen.Count > 3) {
          this.Teilprobe4Abteilung = hygprobenahme.Teilprobenahmen[3].Abteilung;
          this.Teilprobe4Nummer = hygprobenahme.Teilprobenahmen[3].Nummer;
          this.Teilprobe4Entnahmeort = hygprobenahme.Teilprobenahmen[3].EntnahmeOrt;
        }

        if (hygprobenahme.Teilprobenahmen.Count > 4) {
          this.Teilprobe5Abteilung = hygprobenahme.Teilprobenahmen[4].Abteilung;
          this.Teilprobe5Nummer = hygprobenahme.Teilprobenahmen[4].Nummer;
          this.Teilprobe5Entnahmeort = hygprobenahme.Teilprobenahmen[4].EntnahmeOrt;
        }

        if (hygprobenahme.Teilprobenahmen.Count > 5) {
          this.Teilprobe6Abteilung = hygprobenahme.Teilprobenahmen[5].Abteilung;
          this.Teilprobe6Nummer = hygprobenahme.Teilprobenahmen[5].Nummer;
          this.Teilprobe6Entnahmeort = hygprobenahme.Teilprobenahmen[5].EntnahmeOrt;
        }

        if (hygprobenahme.Teilprobenahmen.Count > 6) {
          this.Teilprobe7Abteilung = hygprobenahme.Teilprobenahmen[6].Abteilung;
          this.Teilprobe7Nummer = hygprobenahme.Teilprobenahmen[6].Nummer;
          this.Teilprobe7Entnahmeort = hygprobenahme.Teilprobenahmen[6].EntnahmeOrt;
        }

        if (hygprobenahme.Teilprobenahmen.Count > 7) {
          this.Teilprobe8Abteilung = hygprobenahme.Teilprobenahmen[7].Abteilung;
          this.Teilprobe8Nummer = hygprobenahme.Teilprobenahmen[7].Nummer;
          this.Teilprobe8Entnahmeort = hygprobenahme.Teilprobenahmen[7].EntnahmeOrt;
        }

        if (hygprobenahme.Teilprobenahmen.Count > 8) {
          this.Teilprobe9Abteilung = hygprobenahme.Teilprobenahmen[8].Abteilung;
          this.Teilprobe9Nummer = hygprobenahme.Teilprobenahmen[8].Nummer;
          this.Teilprobe9Entnahmeort = hygprobenahme.Teilprobenahmen[8].EntnahmeOrt;
        }

        if (hygprobenahme.Teilprobenahmen.Count > 9) {
          this.Teilprobe10Abteilung = hygprobenahme.Teilprobenahmen[9].Abteilung;
          this.Teilprobe10Nummer = hygprobenahme.Teilprobenahmen[9].Nummer;
          this.Teilprobe10Entnahmeort = hygprobenahme.Teilprobenahmen[9].EntnahmeOrt;
        }
      }

      // Only the first focus entry is shown. It is looked up again by code in the hygiene focus
      // catalog so that the mapper holds a catalog entry of its own type.
      if (hygprobenahme.Schwerpunkte != null && hygprobenahme.Schwerpunkte.Count > 0) {
        this.SchwerpunkteCatMapper.SafeSetValue(cat => catalogEntryRepository.FindByCode<HygPSchwerpunkteCatalogEntry>((hygprobenahme.Schwerpunkte[0]).Code));
      }

      // InitialValues and NeueNummer read CurrentAccount, which is taken from the record here.
      this.CurrentAccount = hygprobenahme.Account;
    }

    public override void BindToModel(HygProbenahme hygprobenahme)
    {
      // Copies the view-model-only values first. The mapped catalog values are handled by
      // base.BindToModel further down.
      hygprobenahme.Account = this.CurrentAccount;
      hygprobenahme.DateOfStartTime = EntnahmeDatum;
      hygprobenahme.TimeOfStartTime = EntnahmeUhrzeit;

      hygprobenahme.Nummer = this.ProbeNummer;

      // Replaced on every save with a fresh list that holds the selected focus entry or nothing.
      hygprobenahme.Schwerpunkte = new List<MobileClientXT.Domain.Catalogs.PSchwerpunkteCatalogEntry>();

      if (this.SchwerpunkteCatMapper.SelectedEntry != null) {
        hygprobenahme.Schwerpunkte.Add(this.SchwerpunkteCatMapper.SelectedEntry);
      }      

      hygprobenahme.Verantwortlicher = this.SelectedAnwesendesPersonalEntry;

      // The manual name is stored only when no staff member is selected. Otherwise
      // VerantwortlicherNachname is left unchanged.
      if (hygprobenahme.Verantwortlicher == null) {
        hygprobenahme.VerantwortlicherNachname = this.ManuellerVerantwortlicher;
      }

      // new HygTeilProbenahme[10] gives ten null slots, and the loop replaces each with an empty
      // object so the row copies below can write to every index.
      hygprobenahme.Teilprobenahmen = new List<HygTeilProbenahme>(new HygTeilProbenahme[10]);

      for(int i = 0; i < hygprobenahme.Teilprobenahmen.Count; i++)
      {
        hygprobenahme.Teilprobenahmen[i] = new HygTeilProbenahme();
      }

      // The number is copied only when it is set and not negative. For example, -1 leaves the
      // slot's Nummer at its default.
      if (this.LfdNr1 != null && this.LfdNr1 >= 0) {
        hygprobenahme.Teilprobenahmen[0].Nummer = this.lfdNr1;
      }

      if (this.Abteilung1 != null) {
        hygprobenahme.Teilprobenahmen[0].Abteilung = this.Abteilung1;
      }

      if (!String.IsNullOrEmpty(this.Entnahmeort1)) {
        hygprobenahme.Teilprobenahmen[0].EntnahmeOrt = this.Entnahmeort1;
      }
      if (this.Teilprobe2Nummer != null && this.Teilprobe2Nummer >= 0) {
        hygprobenahme.Teilprobenahmen[1].Nummer = this.Teilprobe2Nummer;
      }

      if (this.Teilprobe2Abteilung != null) {
        hygprobenahme.Teilprobenahmen[1].Abteilung = this.Teilprobe2Abteilung;
      }

      if (!String.IsNullOrEmpty(this.Teilprobe2Entnahmeort)) {
        hygprobenahme.Teilprobenahmen[1].EntnahmeOrt = this.Teilprobe2Entnahmeort;
      }

      if (this.Teilprobe3Nummer != null && this.Teilprobe3Nummer >= 0) {
        hygprobenahme.Teilprobenahmen[2].Nummer = this.Teilprobe3Nummer;
      }

      if (this.Teilprobe3Abteilung != null) {
        hygprobenahme.Teilprobenahmen[2].Abteilung = this.Teilprobe3Abteilung;
      }

      if (!String.IsNullOrEmpty(this.Teilprobe3Entnahmeort)) {
        hygprobenahme.Teilprobenahmen[2].EntnahmeOrt = this.Teilprobe3Entnahmeort;
      }

      if (this.Teilprobe4Nummer != null && this.Teilprobe4Nummer >= 0) {
        hygprobenahme.Teilprobenahmen[3].Nummer = this.Teilprobe4Nummer;
      }

      if (this.Teilprobe4Abteilung != null) {
        hygprobenahme.Teilprobenahmen[3].Abteilung = this.Teilprobe4Abteilung;
      }

      if (!String.IsNullOrEmpty(this.Teilprobe4Entnahmeort)) {
        hygprobenahme.Teilprobenahmen[3].EntnahmeOrt = this.Teilprobe4Entnahmeort;
      }

      if (this.Teilprobe5Nummer != null && this.Teilprobe5Nummer >= 0) {
        hygprobenahme.Teilprobenahmen[4].Nummer = this.Teilprobe5Nummer;
      }

      if (this.Teilprobe5Abteilung != null) {
        hygprobenahme.Teilprobenahmen[4].Abteilung = this.Teilprobe5Abteilung;
      }

      if (!String.IsNullOrEmpty(this.Teilprobe5Entnahmeort)) {
        hygprobenahme.Teilprobenahmen[4].EntnahmeOrt = this.Teilprobe5Entnahmeort;
      }

      if (this.Teilprobe6Nummer != null && this.Teilprobe6Nummer >= 0) {
        hygprobenahme.Teilprobenahmen[5].Nummer = this.Teilprobe6Nummer;
      }

      if (this.Teilprobe6Abteilung != null) {
        hygprobenahme.Teilprobenahmen[5].Abteilung = this.Teilprobe6Abteilung;
      }

      if (!String.IsNullOrEmpty(this.Teilprobe6Entnahmeort)) {
        hygprobenahme.Teilprobenahmen[5].EntnahmeOrt = this.Teilprobe6Entnahmeort;
      }

      if (this.Teilprobe7Nummer!= null && this.Teilprobe7Nummer >= 0) {
        hygprobenahme.Teilprobenahmen[6].Nummer = this.Teilprobe7Nummer;
      }

      if (this.Teilprobe7Abteilung != null) {
        hygprobenahme.Teilprobenahmen[6].Abteilung = this.Teilprobe7Abteilung;
      }

      if (!String.IsNullOrEmpty(this.Teilprobe7Entnahmeort)) {
        hygprobenahme.Teilprobenahmen[6].EntnahmeOrt = this.Teilprobe7Entnahmeort;
      }

      if (this.Teilprobe8Nummer != null && this.Teilprobe8Nummer >= 0) {
        hygprobenahme.Teilprobenahmen[7].Nummer = this.Teilprobe8Nummer;
      }

      if (this.Teilprobe8Abteilung != null) {
        hygprobenahme.Teilprobenahmen[7].Abteilung = this.Teilprobe8Abteilung;
      }

      if (!String.IsNullOrEmpty(this.Teilprobe8Entnahmeort)) {
        hygprobenahme.Teilprobenahmen[7].EntnahmeOrt = this.Teilprobe8Entnahmeort;
      }

      if (this.Teilprobe9Nummer != null && this.Teilprobe9Nummer >= 0) {
        hygprobenahme.Teilprobenahmen[8].Nummer = this.Teilprobe9Nummer;
      }

      if (this.Teilprobe9Abteilung != null) {
        hygprobenahme.Teilprobenahmen[8].Abteilung = this.Teilprobe9Abteilung;
      }

      if (!String.IsNullOrEmpty(this.Teilprobe9Entnahmeort)) {
        hygprobenahme.Teilprobenahmen[8].EntnahmeOrt = this.Teilprobe9Entnahmeort;
      }

      if (this.Teilprobe10Nummer != null && this.Teilprobe10Nummer >= 0) {
        hygprobenahme.Teilprobenahmen[9].Nummer = this.Teilprobe10Nummer;
      }

      if (this.Teilprobe10Abteilung != null) {
        hygprobenahme.Teilprobenahmen[9].Abteilung = this.Teilprobe10Abteilung;
      }

      if (!String.IsNullOrEmpty(this.Teilprobe10Entnahmeort)) {
        hygprobenahme.Teilprobenahmen[9].EntnahmeOrt = this.Teilprobe10Entnahmeort;
      }
      
      // The base binding runs while all ten slots still exist, before the empty ones are pruned.
      base.BindToModel(hygprobenahme);

      // Keeps only slots with a number, department or location, in their original order, so gaps
      // close up. If rows 1 and 3 are filled, the list holds two entries, and row 3 reloads as row
      // 2.
      var neueTeilprobenahmen = new List<HygTeilProbenahme>();
      foreach (var tpn in hygprobenahme.Teilprobenahmen) {
        if (tpn.Nummer != null || tpn.Abteilung != null || !String.IsNullOrEmpty(tpn.EntnahmeOrt)) {
          neueTeilprobenahmen.Add(tpn);
          // Every kept row gets the same animal type and material, taken from the form-level
          // mappers.
          tpn.Tierart = this.TierArtCatMapper.SelectedEntry;
          tpn.Material = this.MaterialCatMapper.SelectedEntry;
        }
      }
      hygprobenahme.Teilprobenahmen = neueTeilprobenahmen;

      // Runs after pruning and after the material assignment, so the name can come from a kept
      // row's material.
      this.SetBezeichnung(hygprobenahme);

      try {
        // Converts the running number segment, so "0007" gives 7. An empty segment makes
        // Convert.ToInt32 throw, and the catch logs the error so saving still goes through.
        this.numberProvider.DeclareUsedNumber(Convert.ToInt32(this.ProbeNummerSegment3));
      }
      catch (Exception ex) {
        logger.Error(ex);
      }
    }

    /// <summary>
    /// Defaults the name to "Hygieneprobe am" plus the start date as dd.MM.yyyy. It is replaced by
    /// the material name of the first row that has a material, and since all kept rows share one
    /// material, that is the form's selected material whenever one is set.
    /// </summary>
    private void SetBezeichnung(HygProbenahme hygprobenahme)
    {
      hygprobenahme.Bezeichnung = String.Format("Hygieneprobe am {0:dd.MM.yyyy}", hygprobenahme.StartTime.Date);

      if (hygprobenahme.Teilprobenahmen != null && hygprobenahme.Teilprobenahmen.Count > 0) {
        HygTeilProbenahme firstValidTeilprobe = (hygprobenahme.Teilprobenahmen.FirstOrDefault(t => t.Material != null));
        if (firstValidTeilprobe != null) {
          hygprobenahme.Bezeichnung = firstValidTeilprobe.Material.Name;
        }
      }
    }

    /// <summary>
    /// Runs for new records and reads CurrentAccount and DomainModel.Betrieb, so both must already
    /// be set. The order matters: the number and timestamps first, then account and operation
    /// defaults, and last the sampling plan, which can override mapper selections.
    /// </summary>
    public override void InitialValues()
    {
      NeueNummer();
      AktuelleUhrzeit();

      this.ADVAmtskennung = CurrentAccount.Behoerde.ADVKennung;

      // Takes effect only if the flag is currently true. On a fresh instance the field is already
      // false, so the setter does nothing.
      this.IsEnableGzpHinterlassenNichtHinterlassen = false;

      // Picks the first staff member marked responsible, or null when the operation has no staff
      // list or nobody is marked.
      this.SelectedAnwesendesPersonalEntry = (this.DomainModel.Betrieb.BetriebsPersonalList == null) ? null : this.DomainModel.Betrieb.BetriebsPersonalList.FirstOrDefault(bp => { return bp.IsVerantwortlicher; });

      this.DomainModel.BetriebsArt = this.DomainModel.Betrieb.HauptBetriebsArt;

      this.ProcessProbenplan();
    }

    /// <summary>
    /// A copied record keeps every field but gets a fresh sample number.
    /// </summary>
    public override void PrepareCopyValues()
    {
      NeueNummer();
    }

    private void ProcessProbenplan() {
      // Does nothing unless the record references a sampling-plan position. The position is then
      // read through GetProbenplanPosition.
      if (this.DomainModel.ProbenplanPosition != null) {

        MobileClientXT.Domain.ProbenplanPositionBase pp = this.DomainModel.GetProbenplanPosition();

        if (pp.ProjektNummer != null) {
          Projektnummer = pp.ProjektNummer;
        }

        // The lab is resolved by its ADV code in the authorities catalog. A code with no match
        // leaves the mapper's result up to SafeSetValue.
        if (pp.LaborAdvKennung != null) {
          UntersuchungsamtCatMapper.SafeSetValue(cat => catalogEntryRepository.FindByCode<UntersuchungsAemterCatalogEntry>(pp.LaborAdvKennung));
        }

        if (pp is MobileClientXT.Domain.HygProbenplanPosition) {

          MobileClientXT.Domain.HygProbenplanPosition hpp = ((MobileClientXT.Domain.HygProbenplanPosition)pp);

          // The "as" cast yields null for a type of sample that is not a hygiene one. The mapper's
          // custom validation then reports that a type must be chosen.
          this.ProbenArtCatMapper.SafeSetValue(cat => hpp.Probenart as HygProbenartenCatalogEntry);

          if (hpp.Schwerpunkte != null && hpp.Schwerpunkte.Count > 0) {
            this.SchwerpunkteCatMapper.SafeSetValue(cat => catalogEntryRepository.FindByCode<HygPSchwerpunkteCatalogEntry>((hpp.Schwerpunkte[0]).Code));
          }

          if (hpp.Materialien != null) {
            // Narrows the material checkboxes to the plan's materials before any preselection.
            this.EnabledMaterial(hpp.Materialien);

            MobileClientXT.Domain.HygMaterial materialVorbelegung = null;

            // With a single material that material is preset. With several, the first marked
            // Vorbelegung is preset, or none if no entry is marked. For example, [A unmarked, B
            // marked] presets B.
            if (hpp.Materialien.Count == 1) {
              materialVorbelegung = hpp.Materialien[0];
            }
            else {
              materialVorbelegung = hpp.Materialien.Find(ma => ma.Vorbelegung == true);
            }

            if (materialVorbelegung != null) {

              // The preset material is re-resolved by code in the material catalog, and its animal
              // type, if any, is enabled and preselected.
              this.MaterialCatMapper.SafeSetValue(cat => catalogEntryRepository.FindByCode<HygMaterialCatalogEntry>(materialVorbelegung.Material.Code));

              if (materialVorbelegung.Tierart != null) {

                this.IsProbePlanprobeTierart = true;

                this.EnabledTierarten(materialVorbelegung.Tierart);
                this.TierArtCatMapper.SafeSetValue(cat => catalogEntryRepository.FindByCode<HygTierartCatalogEntry>(materialVorbelegung.Tierart.Code));
              }
            }

            // With several materials, every animal type named in any of them is enabled, not only
            // the preset one.
            if (hpp.Materialien.Count > 1) {

              this.IsProbePlanprobeTierart = true;

              foreach (MobileClientXT.Domain.HygMaterial materialEntry in hpp.Materialien) {
                if (materialEntry.Tierart != null) {
                  this.EnabledTierarten(materialEntry.Tierart);
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Maps a plan animal-type code to its checkbox flag: "01" Rind, "02" Schwein, "03" Pferd, "04"
    /// Schaf, "05" Ziege, "06" Wild. Other codes are ignored, and flags only ever turn on, so
    /// repeated calls accumulate.
    /// </summary>
    private void EnabledTierarten(HygTierartCatalogEntry tierart) {
      string code = tierart.Code;
      switch (code) {
        case "01":
          this.IsRindTierartEnabled = true;
          break;
        case "02":
          this.IsSchweinTierartEnabled = true;
          break;
        case "03":
          this.IsPferdTierartEnabled = true;
          break;
        case "04":
          this.IsSchafTierartEnabled = true;
          break;
        case "05":
          this.IsZiegeTierartEnabled = true;
          break;
        case "06":
          this.IsWildTierartEnabled = true;
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// A null or empty list leaves all checkboxes as they are. Otherwise the three fixed checkboxes
    /// are turned off and re-enabled by code ("01" Tupfer, "02" Schwämme, "08" Stanzprobe).
    /// </summary>
    private void EnabledMaterial(List<MobileClientXT.Domain.HygMaterial> materialenHygProbenplan) {

      if (materialenHygProbenplan != null && materialenHygProbenplan.Count > 0) {

        this.IsTupferMaterialEnabled = false;
        this.IsSchwaemmeMaterialEnabled = false;
        this.IsStanzprobeMaterialEnabled = false;

        foreach (MobileClientXT.Domain.HygMaterial materialEntry in materialenHygProbenplan) {

          string code = materialEntry.Material.Code;

          switch (code) {
            case "01":
              this.IsTupferMaterialEnabled = true;
              break;
            case "02":
              this.IsSchwaemmeMaterialEnabled = true;
              break;
            case "08":
              this.IsStanzprobeMaterialEnabled = true;
              break;
            default:
              // Only the first unmatched code becomes the "other" material, because later
              // unmatched codes find the option already visible.
              if (!this.IsMaterialSonstigesVisibile) {
                this.IsMaterialSonstigesVisibile = true;
                this.MaterialSonstigesCode = materialEntry.Material.Code;

                // When that is the only plan material, the checked flag is set through its field,
                // with no notification and no mapper call. ProcessProbenplan presets the material
                // in that case anyway, because a single material is always the preset.
                if (materialenHygProbenplan.Count == 1) {
                  this.isMaterialSonstigesChecked = true;
                }     
              }
              break;
          }
        }
      }
    }
    
    private void NeueNummer()
    {
      // Segment 2 keeps its previous value when the account has no personnel data. Segment 4 is
      // the current year as a string.
      this.ProbeNummerSegment1 = CurrentAccount.Behoerde.KreisKennung;
      if (CurrentAccount.Personal != null) {
        this.ProbeNummerSegment2 = CurrentAccount.Personal.Nummer;
      }
      this.ProbeNummerSegment4 = DateTime.Now.Year.ToString();

      int nummer;
      // Builds the full number with "{0}" left in the running-number slot, for example
      // "K1-P2-{0}-" followed by the year, and passes this template to the provider's
      // TryGetNextNumber.
      var format = string.Format(PROBENUMMER_FORMAT, this.probeNummerSegment1, this.probeNummerSegment2, "{0}", this.probeNummerSegment4);
      // A failed lookup leaves segment 3 empty, which ValidateProbeNummer then reports.
      this.ProbeNummerSegment3 = this.numberProvider.TryGetNextNumber(out nummer, format) ? nummer.ToString() : "";
      // When a number was supplied, the segment ends up as the out value padded to four digits,
      // e.g. 7 becomes "0007". Four digits is also the length limit that ValidateProbeNummer enforces.
      if (!String.IsNullOrEmpty(this.ProbeNummerSegment3)) {
        this.ProbeNummerSegment3 = nummer.ToString("0000");
      }
    }

    private void AktuelleUhrzeit()
    {
      // Each DateTime.Now call reads the clock separately, so the three values can differ by a few
      // ticks.
      this.EntnahmeDatum = DateTime.Now;
      this.EntnahmeUhrzeit = DateTime.Now;
      this.GzpEntsiegelungsDatum = DateTime.Now;
    }

    /// <summary>
    /// Replaces the model's sampling operation and raises a change notification under
    /// "EntnahmeBetrieb" for bindings on that name.
    /// </summary>
    public void HandleBetriebModified(Betrieb modifiedBetrieb) {
      this.DomainModel.EntnahmeBetrieb = modifiedBetrieb;
      this.RaisePropertyChanged("EntnahmeBetrieb");
    }

    #region PropertyFields
    /// <summary>
    /// Backing fields for the properties above. They start at their type defaults except for the
    /// four set in the constructor.
    /// </summary>
    private string aDVAmtskennung;
    private bool isBetriebsArtAcEmpty;
    private string nachprobeZu;
    private bool isErklaerungErhalten;
    private bool isProbenangabenRichtig;
    private bool isProbenangabenFalsch;
    private bool isUebermittlungBerichtPost;
    private bool isUebermittlungBerichtEmail;
    private bool isUebermittlungBerichtFax;
    private bool isUnterschriftNichtGeleistet;
    private bool isGekuehltGefroren;
    private bool isNichtGekuehlt;
    private bool isNichtGekuehltVersand;
    private bool isGekuehltGefrorenVersand;
    private bool isTupferISO;
    private bool isTupferASU;
    private bool isKontrolleReinigungDesinfektion;
    private bool isProzesskontrolle;
    private bool isNachweisViren;
    private string probeNummerSegment1;
    private string probeNummerSegment2;
    /// <summary>
    /// Holds the running number as text, usually four digits after NeueNummer. The validators and
    /// BindToModel read the field directly.
    /// </summary>
    private string probeNummerSegment3;
    private string probeNummerSegment4;
    private string projektnummer;
    private IEnumerable<BetriebsPersonal> vorhBetriebspersonal;
    private BetriebsPersonal selectedAnwesendesPersonalEntry;
    private string manuellerVerantwortlicher;
    private bool isGegenprobe;
    private bool isZweitprobe;
    private bool isEnableGzpHinterlassenNichtHinterlassen;
    private bool isGzpHinterlassen;
    private bool isGzpNichtHinterlassen;
    private bool isGzpAnnahmeverzicht;
    private bool isGzpAnnahmeverweigerung;
    /// <summary>
    /// BindToModel reads this field directly rather than through LfdNr1, which gives the same
    /// value.
    /// </summary>
    private Int32? lfdNr1;
    private BetriebsAbteilung abteilung1;
    private string entnahmeort1;
    private BetriebsAbteilung teilprobe2Abteilung;
    private string teilprobe2Entnahmeort;
    private Int32? teilprobe2Nummer;
    private BetriebsAbteilung teilprobe3Abteilung;
    private string teilprobe3Entnahmeort;
    private Int32? teilprobe3Nummer;
    private BetriebsAbteilung teilprobe4Abteilung;
    private string teilprobe4Entnahmeort;
    private Int32? teilprobe4Nummer;
    private BetriebsAbteilung teilprobe5Abteilung;
    private string teilprobe5Entnahmeort;
    private Int32? teilprobe5Nummer;
    private BetriebsAbteilung teilprobe6Abteilung;
    private string teilprobe6Entnahmeort;
    private Int32? teilprobe6Nummer;
    private BetriebsAbteilung teilprobe7Abteilung;
    private string teilprobe7Entnahmeort;
    private Int32? teilprobe7Nummer;
    private BetriebsAbteilung teilprobe8Abteilung;
    private string teilprobe8Entnahmeort;
    private Int32? teilprobe8Nummer;
    private BetriebsAbteilung teilprobe9Abteilung;
    private string teilprobe9Entnahmeort;
    private Int32? teilprobe9Nummer;
    private BetriebsAbteilung teilprobe10Abteilung;
    private string teilprobe10Entnahmeort;
    private Int32? teilprobe10Nummer;
    private string bemerkung1;
    private string bemerkung2;
    private string bemerkung3;
    private string bemerkung4;
    private string bemerkung5;
    private string bemerkung6;
    private string bemerkung7;
    private string bemerkung8;
    private string bemerkung9;
    private string bemerkung10;
    private DateTime entnahmeDatum;
    private DateTime entnahmeUhrzeit;
    /// <summary>
    /// Nullable because "not left" clears it. IsGzpHinterlassen treats null as "no date yet".
    /// </summary>
    private DateTime? gzpEntsiegelungsDatum;
    private bool isProbePlanprobeTierart;
    private bool isRindTierartEnabled;
    private bool isSchafTierartEnabled;
    private bool isZiegeTierartEnabled;
    private bool isSchweinTierartEnabled;
    private bool isPferdTierartEnabled;
    private bool isWildTierartEnabled;
    private bool isTupferMaterialEnabled;
    private bool isSchwaemmeMaterialEnabled;
    private bool isStanzprobeMaterialEnabled;
    private bool isMaterialSonstigesVisibile;
    private string materialSonstigesName;
    /// <summary>
    /// Set once by EnabledMaterial from the plan. IsMaterialSonstigesChecked selects its catalog
    /// entry only while this is not null.
    /// </summary>
    private string materialSonstigesCode;
    private bool isMaterialSonstigesChecked;
    #endregion
  }
}
