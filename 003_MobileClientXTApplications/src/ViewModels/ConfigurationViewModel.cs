/*
 * Holds the values that the configuration dialog shows and edits, as bindable properties. Most of
 * them are backed by a private field whose setter stores the new value and raises PropertyChanged
 * only when it differs, so a bound view refreshes just the control that changed. The class does
 * not load, save or apply settings itself: outside code fills the properties, assigns the ICommand
 * properties with the actions behind the dialog's buttons, and reads the values back. Two members
 * are checked through IDataErrorInfo, which forwards to a DataErrorSupport built in the
 * constructor with one rule for ServerAddress and one for BehoerdeADVKennung. A few properties are
 * linked: CrestImage rewrites CrestString, PrintScale refreshes ScaleSize and FullSize,
 * DatabaseLocation feeds DatabaseDir, IsExportOnMobile copies into IsImportFromMobile, and
 * SignatureProviders drives IsSignatureSupportEnabled. ShowDialog, Close and ScaleUIByFactor pass
 * straight through to the view held by the base class as ViewCore.
 */
using MobileClientXT.Applications.Views;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Data;
using MobileClientXT.Domain.Extensions;
using MobileClientXT.Domain.Reports;
using HtmlAgilityPack;
using MobileClientXT.Domain;
using WPFLocalizeExtension.BaseExtensions;
using WPFLocalizeExtension.Extensions;

namespace MobileClientXT.Applications.ViewModels
{
    /// <summary>
    /// Deriving from ViewModel&lt;IConfigurationView&gt; gives access to the dialog view passed to
    /// the constructor as ViewCore. Implementing IDataErrorInfo lets WPF bindings that ask for
    /// error information show the messages of the two rules registered in the constructor next to
    /// their fields. Apart from those two rules, no setter in the class rejects or corrects a
    /// value: text, numbers and flags are stored exactly as they arrive, and any limits on them
    /// must be kept by the code that fills or reads the properties.
    /// </summary>
    public class ConfigurationViewModel : ViewModel<IConfigurationView>, IDataErrorInfo
    {
        #region Fields

        /// <summary>
        /// The command fields are only stored and handed out through their properties. No member of
        /// this class ever calls Execute or CanExecute on them, so what a button does depends
        /// entirely on the command object that outside code assigns, and a button bound to a
        /// property that was never assigned is bound to null.
        /// </summary>
        private ICommand okCommand;
        private ICommand cancelCommand;
        private ICommand testConnectionCommand;
        /// <summary>
        /// Created once in the constructor and never replaced, because the field is readonly. Both
        /// explicit IDataErrorInfo members and the protected DataErrorSupport property therefore
        /// always reach the same instance, which holds the two rules registered there.
        /// </summary>
        private readonly DataErrorSupport dataErrorSupport;
        private IConfigurationView view;
        /// <summary>
        /// Set to true in the constructor. No code in this class computes it from the validation
        /// rules, so it changes only when outside code assigns IsValid, whatever ServerAddress or
        /// BehoerdeADVKennung currently hold.
        /// </summary>
        private bool isValid;

        private ICommand resetDatabaseCommand;

        private ICommand optimizeDatabaseCommand;

        #region Personal settings

        /// <summary>
        /// Kept as display text rather than as a number, so the class never does arithmetic on the
        /// size and any formatting or unit is part of the string that is assigned.
        /// </summary>
        private string databaseSize;

        private string personalNummer;

        private string personalVorname;

        private string personalNachname;

        private string personalDienststellung;

        private string personalTelefon;

        private string personalEmail;

        private string personalInternet;

        private string personalFAX;

        private string behoerdeBezeichnung;

        private string behoerdeStrasse;

        private string behoerdeHausnummer;

        private string behoerdeAdresse2;

        private string behoerdePostleitzahl;

        private string behoerdeOrt;

        private string behoerdeTelefon;

        private string behoerdeFAX;

        private string behoerdeEmail;

        private string behoerdeInternet;

        private string behoerdeADVKennung;

        private string behoerdeKreisKennung;

        private string verwaltungsgericht;

        /// <summary>
        /// The list offered for selection. The entry the user picks is held in
        /// selectedUntersuchungsamt, which is exposed as SelectedUAmtKatalogEntry and not under a
        /// name that matches this field.
        /// </summary>
        private List<UntersuchungsAemterCatalogEntry> untersuchungsamtKatalog;

        private UntersuchungsAemterCatalogEntry selectedUntersuchungsamt;

        private string grussformel;

        private bool isDownloadingPersonalData;

        /// <summary>
        /// Text shown in place of the crest. The CrestImage setter writes it: empty whenever an
        /// image is present, and the localized resource text under key Wappen when the image is
        /// cleared to null.
        /// </summary>
        private string crestString;

        private BitmapSource crestImage;

        /// <summary>
        /// Starts as Visibility.Visible, the enum's zero value, until something is assigned. The
        /// RemoveCrestVisible setter replaces any requested value with Hidden while CrestImage is
        /// null.
        /// </summary>
        private Visibility removeCrestVisible;

        private ICommand removeCrestCommand;

        private ICommand downloadPersonalDataCommand;

        private ICommand changeCrestCommand;

        private bool isSyncSetupVisible;

        private bool isKontrolleEnabled;

        private bool isProbenahmeEnabled;

        private bool isRisikobeurteilungEnabled;

        private bool isPersonalSettingModificationAllowed;

        #region Server setup
        /// <summary>
        /// Read directly by ValidateServerAddress. The rule therefore checks the value that the
        /// setter last stored, not the text that a bound control is still holding before its
        /// binding pushes it.
        /// </summary>
        private string serverAddress;

        private bool isServerAddressEnabled;

        private string proxyAddress;

        /// <summary>
        /// A plain int with no range check, so 0, negative numbers and values above 65535, the
        /// largest TCP port, are all stored as given.
        /// </summary>
        private int proxyPort;

        private string proxyUsername;

        /// <summary>
        /// An index stored exactly as assigned. The class puts no bounds on it, so its meaning
        /// depends on the list of choices that the view binds it against.
        /// </summary>
        private int selectedProxySetting;

        private int sendTimeout;

        private string remoteUsername;

        private string remoteDomain;

        /// <summary>
        /// Exposed under the same spelling, SelecedAuthSystemIndex. A binding path must match that
        /// spelling exactly, or WPF silently binds to nothing.
        /// </summary>
        private int selecedAuthSystemIndex;

        private IEnumerable<CultureInfo> cultureInfoList;

        /// <summary>
        /// CultureInfo does not overload the != operator, so the setter compares references. Two
        /// separately created CultureInfo objects for the same culture therefore count as a change
        /// and raise a notification.
        /// </summary>
        private CultureInfo selectedCulture;

        private IEnumerable<CertificateDescriptor> certificateDescriptorList;

        private CertificateDescriptor selectedCertificateDescriptor;

        private bool isUseClientCert;

        /// <summary>
        /// RetryCount and WaitTimeBeforeRetry are stored without checks. Zero and negative values
        /// are kept, and the unit of the wait time is not defined anywhere in this class.
        /// </summary>
        private int retryCount;

        private int waitTimeBeforeRetry;

        private bool isProvideLocationInfo;

        private bool isInternetDienst;
        private bool isKartenDienst;

        private bool isEmailSofortVersand;

        /// <summary>
        /// The raw stored flag. The IsGtinDienst getter also requires the current FbGlobal area to
        /// be FrmUWB, so this field can hold true while the property reads false.
        /// </summary>
        private bool isGtinDienst;

        /// <summary>
        /// The class only stores this stream and hands it out again. It never disposes it, never
        /// rewinds it and never reads from it itself.
        /// </summary>
        private MemoryStream qrData;

        private ICommand qrSetCommand;

        private string gtinUrl;
        #endregion

        private bool canChangeKontrollBarometerVisibility;

        private bool isKontrollBarometerVisible;

        private bool isBetriebsstaetteHidden;

        private bool isRiskCheckListResultVisible;

        private bool isPrefixFeststellungstext;

        private bool isSingleAssignVerstoss;

        private bool isPresetChecklists;

        private bool isAutoGenerateChecklistDocument;

        private bool isAutoGenerateAttachmentDocument;

        private bool isAutoVerstoss;

        private bool isRechtschreibung;

        private bool isClipboardEnabled;

        private bool isOnScreenKeyboard;

        private string onScreenKeyboardPath;

        #region Kontrolle

        /// <summary>
        /// The unit for the Kontrolle validity span. It pairs with kontrolleValidityValue, which
        /// holds the count; the two are stored and notified independently of each other.
        /// </summary>
        private DeadLineUnit kontrolleValiditySelectedDlu;

        private int kontrolleValidityValue;

        private bool isKontrolleVerstossbehebungVorbelegung;

        private DeadLineUnit kontrolleVerstossbehebungVorbelegungSelectedDlu;

        /// <summary>
        /// A double, unlike the int counts used for the other validity values, so this one can hold
        /// fractional amounts.
        /// </summary>
        private double kontrolleVerstossbehebungVorbelegungValue;

        private int kontrolleCatalogOrder;

        private KontrollartenCatalogEntry selectedKontrollartCatalogEntry;

        private List<KontrollartenCatalogEntry> presetKontrollartKatalog;

        private BehoerdenPersonalCatalogEntry selectedbehoerdenPersonalKatalogEntry;

        private List<BehoerdenPersonalCatalogEntry> behoerdenPersonalKatalog;

        #endregion
        #region Risikobeurteilung

        /// <summary>
        /// Backs the RisikoValiditySelectedDlu property even though the suffix here reads Value;
        /// the notification uses the property's name.
        /// </summary>
        private DeadLineUnit risikoValiditySelectedValue;

        private int risikoValidityValue;
        #endregion
        #region Weitere Tätigkeit

        private DeadLineUnit wtValiditySelectedDlu;

        private int wtValidityValue;

        private bool isWarnSignWeitereTaetigkeit;
        #endregion

        private bool isExportOnMobileEnabled;

        /// <summary>
        /// isExportOnMobile and isImportFromMobile are coupled one way only. Every change of the
        /// export flag is copied into the import flag, but the import flag can still be changed on
        /// its own afterwards.
        /// </summary>
        private bool isExportOnMobile;

        private bool isImportFromMobile;

        private int exportOnMobileInterval;
        #region Kontrolle

        private bool isWarnSignKontrolle;

        #region E-Mail senden
        private bool isKontrolleEmail;

        private bool isKontrolleEmailCC;

        private bool isKontrolleAttachImagesToEmails;

        private bool isKontrolleAttachAllFilesToEmails;

        private string furtherRecipientsKontrolle;

        private string emailSubjectKontrolle;

        private string emailBodyKontrolle;
        #endregion

        private bool isUhrzeitKontrolle;

        private bool isUhrzeitEndeKontrolle;

        private string aktenzeichenMask;

        private bool isStoreReportSettings;

        private bool isAlternativeVerstossAnsicht;

        private int copyCountKontrolle;
        #endregion

        #region Probenahme

        #region Probenahme

        private bool isHygProbenahme;

        private bool isNrkpProbenahme;

        private bool isProbenahmeEmail;

        private bool isProbenahmeEmailCC;

        private bool isProbenahmeAttachImagesToEmails;

        /// <summary>
        /// Backs IsProbenahmeAttachAllFilesToEmails; the word All appears only in the property
        /// name. isNrkpProbenahmeAttachFilesToEmails backs its Nrkp counterpart in the same way.
        /// </summary>
        private bool isProbenahmeAttachFilesToEmails;

        private string furtherRecipientsProbenahme;

        private string emailSubjectProbenahme;

        private string emailBodyProbenahme;
        #endregion

        #region Hyg. Probenahme

        private bool isHygProbenahmeEmail;

        private bool isHygProbenahmeEmailCC;

        private bool isHygProbenahmeAttachImagesToEmails;

        private bool isHygProbenahmeAttachAllFilesToEmails;

        private string furtherRecipientsHygProbenahme;

        private string emailSubjectHygProbenahme;

        private string emailBodyHygProbenahme;
        #endregion
        #region Nrkp Probenahme

        private bool isNrkpProbenahmeEmail;

        private bool isNrkpProbenahmeEmailCC;

        private bool isNrkpProbenahmeAttachImagesToEmails;

        private bool isNrkpProbenahmeAttachFilesToEmails;

        private string furtherRecipientsNrkpProbenahme;

        private string emailSubjectNrkpProbenahme;

        private string emailBodyNrkpProbenahme;
        #endregion
        #region Hersteller

        private bool isHerstellerEmail;

        private bool isHerstellerEmailCC;

        private bool isHerstellerAttachImagesToEmails;

        private bool isHerstellerAttachAllFilesToEmails;

        private bool isHerstellerAttachProbenahmeToEmails;

        private string furtherRecipientsHersteller;

        private string emailSubjectHersteller;

        private string emailBodyHersteller;

        #endregion

        /// <summary>
        /// The four last-number counters are plain ints. Nothing in this class increments them,
        /// compares them with each other or zeroes them, including when the reset flags or dates
        /// change.
        /// </summary>
        private int lastProbeNummer;

        private int lastHygProbeNummer;

        private int lastNrkpProbeNummer;

        private int lastFmProbeNummer;

        private bool isAutoProbenahmeNummer;

        private bool isAutoHygProbenahmeNummer;

        private bool isAutoNrkpProbenahmeNummer;

        private bool isAutoFmProbenahmeNummer;

        private bool isAutoProbenahmeNummerReset;

        private bool isAutoHygProbenahmeNummerReset;

        private bool isAutoNrkpProbenahmeNummerReset;

        private bool isAutoFmProbenahmeNummerReset;

        /// <summary>
        /// The four reset dates hold DateTime.MinValue until they are assigned, or until one of the
        /// reset-flag setters writes January 1 of the next year into them.
        /// </summary>
        private DateTime resetProbeNummerDate;

        private DateTime resetHygProbeNummerDate;

        private DateTime resetNrkpProbeNummerDate;

        private DateTime resetFmProbeNummerDate;

        private bool isViewProbenplanDetail;

        private bool isViewNrkpProbenplanDetail;

        private bool isViewHygProbenplanDetail;

        private int copyCountProbenahme;

        private int copyCountHygProbenahme;

        private int copyCountNrkpProbenahme;

        #region Kontrolle

        private DeadLineUnit probenahmeValiditySelectedDlu;

        private int probenahmeValidityValue;

        private DeadLineUnit hygProbenahmeValiditySelectedDlu;

        private int hygProbenahmeValidityValue;

        private DeadLineUnit nrkpProbenahmeValiditySelectedDlu;

        private int nrkpProbenahmeValidityValue;

        private bool isWarnSignProbenahme;

        private bool isWarnSignHygProbenahme;

        private bool isWarnSignNrkpProbenahme;

        #endregion

        #endregion
        #region Risikobeurteilung

        private bool isRisikobeurteilungEmail;

        private bool isRisikobeurteilungEmailCC;

        private bool isRisikobeurteilungAttachImagesToEmails;

        private bool isRisikobeurteilungAttachAllFilesToEmails;

        private string furtherRecipientsRisikobeurteilung;

        private string emailSubjectRisikobeurteilung;

        private string emailBodyRisikobeurteilung;
        #endregion
        #region Betriebsbesuch

        private bool isBetriebsBesuchEmail;

        private bool isBetriebsBesuchEmailCc;

        private string furtherRecipientsBetriebsbesuch;

        private string emailSubjectBetriebsBesuch;

        private string emailBodyBetriebsBesuch;
        #endregion
        #region Weitere Tätigkeit

        private bool isWeitereTaetigkeitEmail;

        private bool isWeitereTaetigkeitEmailCC;

        private bool isWeitereTaetigkeitAttachImagesToEmails;

        private bool isWeitereTaetigkeitAttachAllFilesToEmails;

        private string furtherRecipientsWeitereTaetigkeit;

        private string emailSubjectWeitereTaetigkeit;

        private string emailBodyWeitereTaetigkeit;
        #endregion
        #endregion

        #region Telemetry settings setup

        /// <summary>
        /// Written through a setter that raises no notification, unlike almost every other property
        /// in the class.
        /// </summary>
        private string clientVersion;

        private string copyright;

        private string userDir;

        private string databaseLocation;

        private ICommand changeDBLocationCommand;

        /// <summary>
        /// Holds only the directory part of the last value that was passed to DatabaseDir, as
        /// returned by Path.GetDirectoryName, never the full file path.
        /// </summary>
        private string databaseDir;

        private bool isDatabaseEncrypted;

        private ICommand configShowSysInfo;

        /// <summary>
        /// Each item is a tuple of four strings. What each position holds is decided by the code
        /// that fills the list; this class only stores and returns it.
        /// </summary>
        private IEnumerable<Tuple<string, string, string, string>> componentInfos;

        private IList<Tuple<ExtensionInfo, string>> extensionInfos;

        private IList<Tuple<ReportInfo, string>> reportInfos;

        #endregion

        #region Documents & Files & Pictures

        private bool isDbEncryptionDisabled;

        private bool testingConnection;

        private string connectionTestResult;

        private ICommand browseForDocumentDirectoryCommand;

        private ICommand browseForFileDirectoryCommand;

        private ICommand browseForPictureDirectoryCommand;

        private ICommand browseForImportDirectoryCommand;

        private ICommand browseForExportDirectoryCommand;

        private ICommand browseForPictureAppCommand;

        private ICommand browseForOSKAppCommand;

        private string pictureDirectory;

        private string pictureAppPath;

        private int pictureQuality;

        private bool isPresetUploadPictures;

        private string picturenameTemplate;

        private string filenameTemplate;

        private string documentDirectory;

        private string fileDirectory;

        private bool isDisableEncryptionSettings;

        private bool isDocumentEncrypt;

        private bool isEnableExternalEditing;

        private bool isPrintPreferred;
        private bool isSavePreferred;
        private bool isEmailPreferred;

        private bool isExtEditPreferred;

        private bool isWindows10;

        private string importDirectory;

        private string exportDirectory;

        private ICommand sendAppLogcommand;
        private ICommand startUpdaterCommand;

        #endregion

        #region Userinterface

        /// <summary>
        /// Zero until it is assigned. With zero, ScaleSize reads true and FullSize reads false
        /// before any real print scale has been loaded.
        /// </summary>
        private int printScale;

        private int uiScale;

        private bool isHighContrastStartPage;

        private int documentZoomLevel;


        #endregion

        #region NET Admin

        private int renderingTier;

        private ICommand activateSupportModeCommand;

        private bool isSupportModeActive;

        private string supportToken;

        private string supportTokenVaildUntil;

        #region sql
        private string sqlScript;

        private ICommand executeSqlQueryCommand;

        private ICommand executeSqlScriptCommand;

        private DataView queryResultDataView;

        #endregion

        #endregion

        #region Signature

        private int copyCountRisikobeurteilung;

        /// <summary>
        /// Starts as null, which IsSignatureSupportEnabled treats the same as an empty list, so
        /// signature support reads as off until a non-empty list is assigned.
        /// </summary>
        private List<Tuple<string, string>> signatureProviders = null;

        private Tuple<string, string> selectedSignatureProvider = null;

        #endregion

        #region QuickFilter Betriebe

        private bool isBackToBetriebsList;

        private bool isTaetigkeitHistorie;

        private bool isTaetigkeitNotTimeline;

        private DeadLineUnit taetigkeitHistorieValiditySelectedDlu;

        private int taetigkeitHistorieValidityValue;

        private bool isTaetigkeitenHistorieFilterBetriebe;

        #endregion

        #endregion

        #region Construction
        /// <summary>
        /// Registers both validation rules before any binding can ask IDataErrorInfo for errors,
        /// and starts IsValid as true without running either rule. The rules are passed as
        /// delegates to instance methods, so they read the fields at the moment they are queried
        /// rather than any values captured here.
        /// </summary>
        public ConfigurationViewModel(IConfigurationView view)
            : base(view)
        {
            // Each AddValidationRule call returns a DataErrorSupport, which lets the two
            // registrations chain. The keys are plain strings that the compiler does not check
            // against property names, so renaming ServerAddress or BehoerdeADVKennung leaves these
            // keys unchanged.
            this.dataErrorSupport = new DataErrorSupport(this)
                                        .AddValidationRule("ServerAddress", ValidateServerAddress)
                                        .AddValidationRule("BehoerdeADVKennung", ValidateBehoerdeADVKennung);

            // Assigns the field directly rather than through IsValid, so no PropertyChanged is
            // raised during construction.
            this.isValid = true;

            this.view = view;
        }
        #endregion

        #region IDataErrorInfo

        /// <summary>
        /// Both IDataErrorInfo members are implemented explicitly. They can only be reached through
        /// an IDataErrorInfo reference, which is how WPF bindings query them, and they do not
        /// appear as public members of this class.
        /// </summary>
        string IDataErrorInfo.Error => this.dataErrorSupport.Error;

        /// <summary>
        /// Forwards the member name unchanged. Which rule runs, and what comes back for a name with
        /// no rule, is decided by the support object.
        /// </summary>
        string IDataErrorInfo.this[string memberName] => this.dataErrorSupport[memberName];

        /// <summary>
        /// Gives derived classes the same readonly instance that the explicit IDataErrorInfo
        /// members use.
        /// </summary>
        protected DataErrorSupport DataErrorSupport => this.dataErrorSupport;

        /// <summary>
        /// Validity is an externally set flag here. It is not updated when either validation rule
        /// starts or stops reporting an error.
        /// </summary>
        public bool IsValid
        {
            get { return this.isValid; }
            set
            {
                if (this.isValid != value)
                {
                    this.isValid = value;
                    this.RaisePropertyChanged("IsValid");
                }
            }
        }

        #endregion

        #region Methods

        #region View methods

        /// <summary>
        /// This method shows the view as dialog window.
        /// </summary>
        /// <param name="owner">The parent window (Owner of the dialog).</param>
        public void ShowDialog(object owner)
        {
            // Passes the owner unchanged to the view; this class does not check it for null or for
            // its type.
            this.ViewCore.ShowDialog(owner);
        }

        /// <summary>
        /// Closes the view.
        /// </summary>
        public void Close()
        {
            // Delegates to the view only. No fields are reset, so reopening the dialog on the same
            // instance shows the values it held when it was closed.
            this.ViewCore.Close();
        }
        #endregion

        #region Commands

        /// <summary>
        /// Gets or sets the command to be invoked when the user clicks the OK button.
        /// </summary>
        public ICommand OkCommand
        {
            get
            {
                return this.okCommand;
            }
            // The setter compares references. Assigning the same command object again raises
            // nothing, while a new command instance always raises, even if it performs the same
            // action. Every other ICommand property in the class behaves the same way.
            set
            {
                if (this.okCommand != value)
                {
                    this.okCommand = value;
                    this.RaisePropertyChanged("OkCommand");
                }
            }
        }

        /// <summary>
        /// Gets or sets the command to be invoked when the user clicks the Cancel button.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return this.cancelCommand;
            }
            set
            {
                if (this.cancelCommand != value)
                {
                    this.cancelCommand = value;
                    this.RaisePropertyChanged("CancelCommand");
                }
            }
        }

        /// <summary>
        /// Gets or sets the command to be invoked when the user clicks the 
        /// test connection button.
        /// </summary>
        public ICommand TestConnectionCommand
        {
            get
            {
                return this.testConnectionCommand;
            }
            set
            {
                if (this.testConnectionCommand != value)
                {
                    this.testConnectionCommand = value;
                    this.RaisePropertyChanged("TestConnectionCommand");
                }
            }
        }

        /// <summary>
        /// Gets or sets the command to be invoked when the user clicks the 
        /// reset database button.
        /// </summary>
        public ICommand ResetDatabaseCommand
        {
            get
            {
                return this.resetDatabaseCommand;
            }
            set
            {
                if (this.resetDatabaseCommand != value)
                {
                    this.resetDatabaseCommand = value;
                    this.RaisePropertyChanged("ResetDatabaseCommand");
                }
            }
        }

        /// <summary>
        /// Gets or sets the command to be invoked when the user clicks the Optimize button.
        /// </summary>
        public ICommand OptimizeDatabaseCommand
        {
            get
            {
                return this.optimizeDatabaseCommand;
            }
            set
            {
                if (this.optimizeDatabaseCommand != value)
                {
                    this.optimizeDatabaseCommand = value;
                    this.RaisePropertyChanged("OptimizeDatabaseCommand");
                }
            }
        }

        #endregion

        #region Personal settings

        #region Properties

        /// <summary>
        /// Gets or sets the size of the database.
        /// </summary>
        public string DatabaseSize
        {
            get
            {
                return this.databaseSize;
            }
            set
            {
                // Strings are compared by value, so assigning equal text from a different string
                // instance raises nothing. Null and empty count as different, so changing a null
                // field to an empty string raises one notification.
                if (this.databaseSize != value)
                {
                    this.databaseSize = value;
                    this.RaisePropertyChanged("DatabaseSize");
                }
            }
        }

        /// <summary>
        /// Gets or sets the personal Nummer.
        /// </summary>
        public string PersonalNummer
        {
            // The personal and authority text properties that follow store any text, including
            // null and empty. Only BehoerdeADVKennung has a validation rule attached to it.
            get
            {
                return this.personalNummer;
            }
            set
            {
                if (this.personalNummer != value)
                {
                    this.personalNummer = value;
                    this.RaisePropertyChanged("PersonalNummer");
                }
            }
        }

        /// <summary>
        /// Gets or sets the personal Vorname.
        /// </summary>
        public string PersonalVorname
        {
            get
            {
                return this.personalVorname;
            }
            set
            {
                if (this.personalVorname != value)
                {
                    this.personalVorname = value;
                    this.RaisePropertyChanged("PersonalVorname");
                }
            }
        }

        /// <summary>
        /// Gets or sets the personal Nachname.
        /// </summary>
        public string PersonalNachname
        {
            get
            {
                return this.personalNachname;
            }
            set
            {
                if (this.personalNachname != value)
                {
                    this.personalNachname = value;
                    this.RaisePropertyChanged("PersonalNachname");
                }
            }
        }

        /// <summary>
        /// Gets or sets the personal Dienststellung.
        /// </summary>
        public string PersonalDienststellung
        {
            get
            {
                return this.personalDienststellung;
            }
            set
            {
                if (this.personalDienststellung != value)
                {
                    this.personalDienststellung = value;
                    this.RaisePropertyChanged("PersonalDienststellung");
                }
            }
        }

        /// <summary>
        /// Gets or sets the personal Telefon.
        /// </summary>
        public string PersonalTelefon
        {
            get
            {
                return this.personalTelefon;
            }
            set
            {
                if (this.personalTelefon != value)
                {
                    this.personalTelefon = value;
                    this.RaisePropertyChanged("PersonalTelefon");
                }
            }
        }

        /// <summary>
        /// Gets or sets the personal Email.
        /// </summary>
        public string PersonalEmail
        {
            get
            {
                return this.personalEmail;
            }
            set
            {
                if (this.personalEmail != value)
                {
                    this.personalEmail = value;
                    this.RaisePropertyChanged("PersonalEmail");
                }
            }
        }

        /// <summary>
        /// Gets or sets the personal Internet.
        /// </summary>
        public string PersonalInternet
        {
            get
            {
                return this.personalInternet;
            }
            set
            {
                if (this.personalInternet != value)
                {
                    this.personalInternet = value;
                    this.RaisePropertyChanged("PersonalInternet");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the personal FAX.
        /// </summary>
        public string PersonalFAX
        {
            get
            {
                return this.personalFAX;
            }
            set
            {
                if (this.personalFAX != value)
                {
                    this.personalFAX = value;
                    this.RaisePropertyChanged("PersonalFAX");
                }
            }
        }

        /// <summary>
        /// Gets or sets the behoerde Bezeichnung.
        /// </summary>
        public string BehoerdeBezeichnung
        {
            get
            {
                return this.behoerdeBezeichnung;
            }
            set
            {
                if (this.behoerdeBezeichnung != value)
                {
                    this.behoerdeBezeichnung = value;
                    this.RaisePropertyChanged("BehoerdeBezeichnung");
                }
            }
        }

        /// <summary>
        /// Gets or sets the behoerde Strasse.
        /// </summary>
        public string BehoerdeStrasse
        {
            get
            {
                return this.behoerdeStrasse;
            }
            set
            {
                if (this.behoerdeStrasse != value)
                {
                    this.behoerdeStrasse = value;
                    this.RaisePropertyChanged("BehoerdeStrasse");
                }
            }
        }

        /// <summary>
        /// Gets or sets the behoerde Hausnummer.
        /// </summary>
        public string BehoerdeHausnummer
        {
            get
            {
                return this.behoerdeHausnummer;
            }
            set
            {
                if (this.behoerdeHausnummer != value)
                {
                    this.behoerdeHausnummer = value;
                    this.RaisePropertyChanged("BehoerdeHausnummer");
                }
            }
        }

        /// <summary>
        /// Gets or sets the behoerde Adresse2.
        /// </summary>
        public string BehoerdeAdresse2
        {
            get
            {
                return this.behoerdeAdresse2;
            }
            set
            {
                if (this.behoerdeAdresse2 != value)
                {
                    this.behoerdeAdresse2 = value;
                    this.RaisePropertyChanged("BehoerdeAdresse2");
                }
            }
        }

        /// <summary>
        /// Gets or sets the behoerde Postleitzahl.
        /// </summary>
        public string BehoerdePostleitzahl
        {
            get
            {
                return this.behoerdePostleitzahl;
            }
            set
            {
                if (this.behoerdePostleitzahl != value)
                {
                    this.behoerdePostleitzahl = value;
                    this.RaisePropertyChanged("BehoerdePostleitzahl");
                }
            }
        }

        /// <summary>
        /// Gets or sets the behoerde Ort.
        /// </summary>
        public string BehoerdeOrt
        {
            get
            {
                return this.behoerdeOrt;
            }
            set
            {
                if (this.behoerdeOrt != value)
                {
                    this.behoerdeOrt = value;
                    this.RaisePropertyChanged("BehoerdeOrt");
                }
            }
        }

        /// <summary>
        /// Gets or sets the behoerde Telefon.
        /// </summary>
        public string BehoerdeTelefon
        {
            get
            {
                return this.behoerdeTelefon;
            }
            set
            {
                if (this.behoerdeTelefon != value)
                {
                    this.behoerdeTelefon = value;
                    this.RaisePropertyChanged("BehoerdeTelefon");
                }
            }
        }

        /// <summary>
        /// Gets or sets the behoerde Fax.
        /// </summary>
        public string BehoerdeFAX
        {
            get
            {
                return this.behoerdeFAX;
            }
            set
            {
                if (this.behoerdeFAX != value)
                {
                    this.behoerdeFAX = value;
                    this.RaisePropertyChanged("BehoerdeFAX");
                }
            }
        }

        /// <summary>
        /// Gets or sets the behoerde Email.
        /// </summary>
        public string BehoerdeEmail
        {
            get
            {
                return this.behoerdeEmail;
            }
            set
            {
                if (this.behoerdeEmail != value)
                {
                    this.behoerdeEmail = value;
                    this.RaisePropertyChanged("BehoerdeEmail");
                }
            }
        }

        /// <summary>
        /// Gets or sets the behoerde Internet.
        /// </summary>
        public string BehoerdeInternet
        {
            get
            {
                return this.behoerdeInternet;
            }
            set
            {
                if (this.behoerdeInternet != value)
                {
                    this.behoerdeInternet = value;
                    this.RaisePropertyChanged("BehoerdeInternet");
                }
            }
        }

        /// <summary>
        /// Gets or sets the behoerde A D V Kennung.
        /// </summary>
        public string BehoerdeADVKennung
        {
            get
            {
                return this.behoerdeADVKennung;
            }
            // The rule for this identifier does not block storing. An invalid value is kept in the
            // field and is reported only when a binding queries IDataErrorInfo for
            // BehoerdeADVKennung.
            set
            {
                if (this.behoerdeADVKennung != value)
                {
                    this.behoerdeADVKennung = value;
                    this.RaisePropertyChanged("BehoerdeADVKennung");
                }
            }
        }

        /// <summary>
        /// Gets or sets the behoerde Kreis Kennung.
        /// </summary>
        public string BehoerdeKreisKennung
        {
            get
            {
                return this.behoerdeKreisKennung;
            }
            set
            {
                if (this.behoerdeKreisKennung != value)
                {
                    this.behoerdeKreisKennung = value;
                    this.RaisePropertyChanged("BehoerdeKreisKennung");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Verwaltungsgericht.
        /// </summary>
        public string Verwaltungsgericht
        {
            get
            {
                return this.verwaltungsgericht;
            }
            set
            {
                if (this.verwaltungsgericht != value)
                {
                    this.verwaltungsgericht = value;
                    this.RaisePropertyChanged("Verwaltungsgericht");
                }
            }
        }

        /// <summary>
        /// Gets or sets the collection of bezeichnung for zustaendiges untersuchungsamt.
        /// </summary>
        public List<UntersuchungsAemterCatalogEntry> UntersuchungsamtKatalog
        {
            get
            {
                return this.untersuchungsamtKatalog;
            }
            // List<T> is compared by reference. Adding or removing entries in the list that is
            // already assigned raises no notification; only assigning a different list object
            // refreshes the binding.
            set
            {
                if (this.untersuchungsamtKatalog != value)
                {
                    this.untersuchungsamtKatalog = value;
                    this.RaisePropertyChanged("UntersuchungsamtKatalog");
                }
            }
        }

        /// <summary>
        /// The selection is not checked against UntersuchungsamtKatalog, so an entry that is not in
        /// the current list, or null, can be stored.
        /// </summary>
        public UntersuchungsAemterCatalogEntry SelectedUAmtKatalogEntry
        {
            get
            {
                return this.selectedUntersuchungsamt;
            }
            set
            {
                if (this.selectedUntersuchungsamt != value)
                {
                    this.selectedUntersuchungsamt = value;
                    this.RaisePropertyChanged("SelectedUAmtKatalogEntry");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Grussformel.
        /// </summary>
        public string Grussformel
        {
            get
            {
                return this.grussformel;
            }
            set
            {
                if (this.grussformel != value)
                {
                    this.grussformel = value;
                    this.RaisePropertyChanged("Grussformel");
                }
            }
        }

        /// <summary>
        /// This class never sets the flag itself. It changes only when outside code assigns it, so
        /// a download that fails without clearing it leaves the property true.
        /// </summary>
        public bool IsDownloadingPersonalData
        {
            get
            {
                return this.isDownloadingPersonalData;
            }
            set
            {
                if (this.isDownloadingPersonalData != value)
                {
                    this.isDownloadingPersonalData = value;
                    this.RaisePropertyChanged("IsDownloadingPersonalData");
                }
            }
        }

        /// <summary>
        /// Also written by the CrestImage setter, which raises this property's notification before
        /// its own.
        /// </summary>
        public string CrestString
        {
            get
            {
                return this.crestString;
            }
            set
            {
                if (this.crestString != value)
                {
                    this.crestString = value;
                    this.RaisePropertyChanged("CrestString");
                }
            }
        }

        /// <summary>
        /// Setting the image also decides the placeholder text in CrestString. Because of this,
        /// RemoveCrestVisible, which checks CrestImage, should be set after the image so that it
        /// sees the new one.
        /// </summary>
        public BitmapSource CrestImage
        {
            get
            {
                return this.crestImage;
            }
            set
            {
                // BitmapSource is compared by reference, so a new bitmap with the same pixels
                // still counts as a change and rewrites CrestString.
                if (this.crestImage != value)
                {
                    this.crestImage = value;

                    // For example, assigning a loaded bitmap empties CrestString, and assigning
                    // null puts the localized placeholder text back.
                    if (this.crestImage != null)
                    {
                        this.CrestString = "";
                    }
                    else
                    {
                        // ResolveValue returns the text for the culture that is active right now.
                        // The stored string is a fixed value, so it stays in that language until
                        // CrestImage changes again.
                        this.CrestString = ((BaseLocalizeExtension<string>)new LocTextExtension("MobileClientXT.Applications:Loc.ConfigurationControllerRes", "Wappen")).ResolveValue();
                    }

                    // Raised after CrestString has been updated, so a handler that reacts to
                    // CrestImage already reads the matching text.
                    this.RaisePropertyChanged("CrestImage");
                }
            }
        }

        public Visibility RemoveCrestVisible
        {
            get
            {
                return this.removeCrestVisible;
            }
            set
            {
                // The check compares the requested value, but the stored value can differ. For
                // example, with no image, setting Visible stores Hidden; a later request for
                // Visible again compares Hidden with Visible, reruns the body, stores Hidden and
                // raises once more.
                if (this.removeCrestVisible != value)
                {
                    // While CrestImage is null, any request becomes Hidden. Once an image is
                    // present, the requested value is stored as given.
                    this.removeCrestVisible = this.CrestImage != null ? value : Visibility.Hidden;
                    this.RaisePropertyChanged("RemoveCrestVisible");
                }
            }
        }

        public ICommand RemoveCrestCommand
        {
            get
            {
                return this.removeCrestCommand;
            }
            set
            {
                if (this.removeCrestCommand != value)
                {
                    this.removeCrestCommand = value;
                    this.RaisePropertyChanged("RemoveCrestCommand");
                }
            }
        }

        public ICommand DownloadPersonalDataCommand
        {
            get
            {
                return this.downloadPersonalDataCommand;
            }
            set
            {
                if (this.downloadPersonalDataCommand != value)
                {
                    this.downloadPersonalDataCommand = value;
                    this.RaisePropertyChanged("DownloadPersonalDataCommand");
                }
            }
        }

        public ICommand ChangeCrestCommand
        {
            get
            {
                return this.changeCrestCommand;
            }
            set
            {
                if (this.changeCrestCommand != value)
                {
                    this.changeCrestCommand = value;
                    this.RaisePropertyChanged("ChangeCrestCommand");
                }
            }
        }

        public bool IsSyncSetupVisible
        {
            get
            {
                return this.isSyncSetupVisible;
            }
            set
            {
                if (this.isSyncSetupVisible != value)
                {
                    this.isSyncSetupVisible = value;
                    this.RaisePropertyChanged("IsSyncSetupVisible");
                }
            }
        }

        /// <summary>
        /// The three activity enable flags are stored independently. Nothing here derives them from
        /// other settings or hides the related Kontrolle, Probenahme or Risikobeurteilung
        /// properties when one of them is false.
        /// </summary>
        public bool IsKontrolleEnabled
        {
            get
            {
                return this.isKontrolleEnabled;
            }
            set
            {
                if (this.isKontrolleEnabled != value)
                {
                    this.isKontrolleEnabled = value;
                    this.RaisePropertyChanged("IsKontrolleEnabled");
                }
            }
        }

        public bool IsProbenahmeEnabled
        {
            get
            {
                return this.isProbenahmeEnabled;
            }
            set
            {
                if (this.isProbenahmeEnabled != value)
                {
                    this.isProbenahmeEnabled = value;
                    this.RaisePropertyChanged("IsProbenahmeEnabled");
                }
            }
        }

        public bool IsRisikobeurteilungEnabled
        {
            get
            {
                return this.isRisikobeurteilungEnabled;
            }
            set
            {
                if (this.isRisikobeurteilungEnabled != value)
                {
                    this.isRisikobeurteilungEnabled = value;
                    this.RaisePropertyChanged("IsRisikobeurteilungEnabled");
                }
            }
        }

        /// <summary>
        /// Setting this to false does not make the personal and authority setters refuse changes;
        /// it only changes what a bound view reads.
        /// </summary>
        public bool IsPersonalSettingModificationAllowed
        {
            get
            {
                return this.isPersonalSettingModificationAllowed;
            }
            set
            {
                if (this.isPersonalSettingModificationAllowed != value)
                {
                    this.isPersonalSettingModificationAllowed = value;
                    this.RaisePropertyChanged("IsPersonalSettingModificationAllowed");
                }
            }
        }

        #endregion

        #endregion

        #region Server setup

        public string ServerAddress
        {
            get
            {
                return this.serverAddress;
            }
            // Empty or null text is still stored. ValidateServerAddress then reports it through
            // IDataErrorInfo, but the value remains.
            set
            {
                if (this.serverAddress != value)
                {
                    this.serverAddress = value;
                    this.RaisePropertyChanged("ServerAddress");
                }
            }
        }

        /// <summary>
        /// Independent of the ServerAddress rule: disabling the field does not stop the rule from
        /// reporting an empty address.
        /// </summary>
        public bool IsServerAddressEnabled
        {
            get
            {
                return this.isServerAddressEnabled;
            }
            set
            {
                if (this.isServerAddressEnabled != value)
                {
                    this.isServerAddressEnabled = value;
                    this.RaisePropertyChanged("IsServerAddressEnabled");
                }
            }
        }

        public string ProxyAddress
        {
            get
            {
                return this.proxyAddress;
            }
            set
            {
                if (this.proxyAddress != value)
                {
                    this.proxyAddress = value;
                    this.RaisePropertyChanged("ProxyAddress");
                }
            }
        }

        /// <summary>
        /// Any int is accepted here, with no check against the 0 to 65535 range of TCP ports.
        /// </summary>
        public int ProxyPort
        {
            get
            {
                return this.proxyPort;
            }
            set
            {
                if (this.proxyPort != value)
                {
                    this.proxyPort = value;
                    this.RaisePropertyChanged("ProxyPort");
                }
            }
        }

        public string ProxyUsername
        {
            get
            {
                return this.proxyUsername;
            }
            set
            {
                if (this.proxyUsername != value)
                {
                    this.proxyUsername = value;
                    this.RaisePropertyChanged("ProxyUsername");
                }
            }
        }

        /// <summary>
        /// An auto-property with no change notification. A binding sees a new value only when it
        /// reads the property again, and assigning the same value does nothing observable.
        /// </summary>
        public string ProxyPassword { get; set; }

        /// <summary>
        /// The index is stored without checks and is not related to ProxyAddress, ProxyPort or
        /// ProxyUsername inside this class; those keep their values whatever index is chosen.
        /// </summary>
        public int SelectedProxySetting
        {
            get
            {
                return this.selectedProxySetting;
            }
            set
            {
                if (this.selectedProxySetting != value)
                {
                    this.selectedProxySetting = value;
                    this.RaisePropertyChanged("SelectedProxySetting");
                }
            }
        }

        /// <summary>
        /// Stored as any int, including zero and negatives; the unit is not defined in this class.
        /// </summary>
        public int SendTimeout
        {
            get
            {
                return this.sendTimeout;
            }
            set
            {
                if (this.sendTimeout != value)
                {
                    this.sendTimeout = value;
                    this.RaisePropertyChanged("SendTimeout");
                }
            }
        }

        public string RemoteUsername
        {
            get
            {
                return this.remoteUsername;
            }
            set
            {
                if (this.remoteUsername != value)
                {
                    this.remoteUsername = value;
                    this.RaisePropertyChanged("RemoteUsername");
                }
            }
        }

        public string RemoteDomain
        {
            get
            {
                return this.remoteDomain;
            }
            set
            {
                if (this.remoteDomain != value)
                {
                    this.remoteDomain = value;
                    this.RaisePropertyChanged("RemoteDomain");
                }
            }
        }

        /// <summary>
        /// No range check. Setting an index that the bound list does not contain is allowed here.
        /// </summary>
        public int SelecedAuthSystemIndex
        {
            get
            {
                return this.selecedAuthSystemIndex;
            }
            set
            {
                if (this.selecedAuthSystemIndex != value)
                {
                    this.selecedAuthSystemIndex = value;
                    this.RaisePropertyChanged("SelecedAuthSystemIndex");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Culture Info list of available languages.
        /// </summary>
        /// <value>The Culture Info list.</value>
        public IEnumerable<CultureInfo> CultureInfoList
        {
            get
            {
                return this.cultureInfoList;
            }
            // The enumerable itself is stored, not a copy. If a LINQ query is assigned, it runs
            // again each time the view enumerates it.
            set
            {
                if (this.cultureInfoList != value)
                {
                    this.cultureInfoList = value;
                    this.RaisePropertyChanged("CultureInfoList");
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected Culture Info.
        /// </summary>
        /// <value>The Culture Info.</value>
        public CultureInfo SelectedCulture
        {
            get
            {
                return this.selectedCulture;
            }
            // Selecting a culture here only stores it. The thread's culture and the localization
            // setup are not touched by this setter.
            set
            {
                if (this.selectedCulture != value)
                {
                    this.selectedCulture = value;
                    this.RaisePropertyChanged("SelectedCulture");
                }
            }
        }

        public IEnumerable<CertificateDescriptor> CertificateDescriptorList
        {
            get
            {
                return this.certificateDescriptorList;
            }
            // Compared by reference. The selected descriptor is held separately and is not checked
            // against whatever this list contains.
            set
            {
                if (this.certificateDescriptorList != value)
                {
                    this.certificateDescriptorList = value;
                    this.RaisePropertyChanged("CertificateDescriptorList");
                }
            }
        }

        public CertificateDescriptor SelectedCertificateDescriptor
        {
            get
            {
                return this.selectedCertificateDescriptor;
            }
            set
            {
                if (this.selectedCertificateDescriptor != value)
                {
                    this.selectedCertificateDescriptor = value;
                    this.RaisePropertyChanged("SelectedCertificateDescriptor");
                }
            }
        }

        /// <summary>
        /// Independent of SelectedCertificateDescriptor: the flag can be true while no descriptor
        /// is selected.
        /// </summary>
        public bool IsUseClientCert
        {
            get
            {
                return this.isUseClientCert;
            }
            set
            {
                if (this.isUseClientCert != value)
                {
                    this.isUseClientCert = value;
                    this.RaisePropertyChanged("IsUseClientCert");
                }
            }
        }

        /// <summary>
        /// No lower bound, so zero and negative counts are stored as given.
        /// </summary>
        public int RetryCount
        {
            get
            {
                return this.retryCount;
            }
            set
            {
                if (this.retryCount != value)
                {
                    this.retryCount = value;
                    this.RaisePropertyChanged("RetryCount");
                }
            }
        }

        public int WaitTimeBeforeRetry
        {
            get
            {
                return this.waitTimeBeforeRetry;
            }
            set
            {
                if (this.waitTimeBeforeRetry != value)
                {
                    this.waitTimeBeforeRetry = value;
                    this.RaisePropertyChanged("WaitTimeBeforeRetry");
                }
            }
        }

        public bool IsProvideLocationInfo
        {
            get
            {
                return this.isProvideLocationInfo;
            }
            set
            {
                if (this.isProvideLocationInfo != value)
                {
                    this.isProvideLocationInfo = value;
                    this.RaisePropertyChanged("IsProvideLocationInfo");
                }
            }
        }

        public bool IsInternetDienst
        {
            get
            {
                return this.isInternetDienst;
            }
            set
            {
                if (this.isInternetDienst != value)
                {
                    this.isInternetDienst = value;
                    this.RaisePropertyChanged("IsInternetDienst");
                }
            }
        }
        public bool IsKartenDienst
        {
            get
            {
                return this.isKartenDienst;
            }
            set
            {
                if (this.isKartenDienst != value)
                {
                    this.isKartenDienst = value;
                    this.RaisePropertyChanged("IsKartenDienst");
                }
            }
        }

        public bool IsEmailSofortVersand
        {
            get
            {
                return this.isEmailSofortVersand;
            }
            set
            {
                if (this.isEmailSofortVersand != value)
                {
                    this.isEmailSofortVersand = value;
                    this.RaisePropertyChanged("IsEmailSofortVersand");
                }
            }
        }

        public bool IsGtinDienst
        {
            get
            {
                // Both conditions must hold. For example, with the field true and FbGlobal.Current
                // set to some area other than FrmUWB, the getter returns false; it reads
                // FbGlobal.Current again on every get and raises nothing when that value changes.
                return this.isGtinDienst && FbGlobal.Current == FbGlobal.MobilFachbereich.FrmUWB;
            }
            set
            {
                // The check uses the raw field, not the getter. In another area, setting true
                // therefore stores true and raises a notification even though the property still
                // reads false.
                if (this.isGtinDienst != value)
                {
                    this.isGtinDienst = value;
                    this.RaisePropertyChanged("IsGtinDienst");
                }
            }
        }

        public MemoryStream QrData
        {
            get
            {
                return this.qrData;
            }
            set
            {
                // Reference comparison: writing new bytes into the stream that is already assigned
                // raises nothing; only assigning a different stream object does.
                if (this.qrData != value)
                {
                    this.qrData = value;
                    this.RaisePropertyChanged("QrData");
                }
            }
        }

        public ICommand QrSetCommand
        {
            get
            {
                return this.qrSetCommand;
            }
            set
            {
                if (this.qrSetCommand != value)
                {
                    this.qrSetCommand = value;
                    this.RaisePropertyChanged("QrSetCommand");
                }
            }
        }

        /// <summary>
        /// Stored as plain text with no URL syntax check. It is not tied to IsGtinDienst, so it
        /// keeps its value when the service is off.
        /// </summary>
        public string GtinUrl
        {
            get
            {
                return this.gtinUrl;
            }
            set
            {
                if (this.gtinUrl != value)
                {
                    this.gtinUrl = value;
                    this.RaisePropertyChanged("GtinUrl");
                }
            }
        }

        #endregion

        #region userinterface setup

        /// <summary>
        /// Not linked to IsKontrollBarometerVisible within this class. When this is false, the
        /// visibility flag can still be set from code.
        /// </summary>
        public bool CanChangeKontrollBarometerVisibility
        {
            get
            {
                return this.canChangeKontrollBarometerVisibility;
            }
            set
            {
                if (this.canChangeKontrollBarometerVisibility != value)
                {
                    this.canChangeKontrollBarometerVisibility = value;
                    this.RaisePropertyChanged("CanChangeKontrollBarometerVisibility");
                }
            }
        }

        public bool IsKontrollBarometerVisible
        {
            get
            {
                return this.isKontrollBarometerVisible;
            }
            set
            {
                if (this.isKontrollBarometerVisible != value)
                {
                    this.isKontrollBarometerVisible = value;
                    this.RaisePropertyChanged("IsKontrollBarometerVisible");
                }
            }
        }

        public bool IsBetriebsstaetteHidden
        {
            get
            {
                return this.isBetriebsstaetteHidden;
            }
            set
            {
                if (this.isBetriebsstaetteHidden != value)
                {
                    this.isBetriebsstaetteHidden = value;
                    this.RaisePropertyChanged("IsBetriebsstaetteHidden");
                }
            }
        }

        public bool IsRiskCheckListResultVisible
        {
            get
            {
                return this.isRiskCheckListResultVisible;
            }
            set
            {
                if (this.isRiskCheckListResultVisible != value)
                {
                    this.isRiskCheckListResultVisible = value;
                    this.RaisePropertyChanged("IsRiskCheckListResultVisible");
                }
            }
        }

        public bool IsPrefixFeststellungstext
        {
            get
            {
                return this.isPrefixFeststellungstext;
            }
            set
            {
                if (this.isPrefixFeststellungstext != value)
                {
                    this.isPrefixFeststellungstext = value;
                    this.RaisePropertyChanged("IsPrefixFeststellungstext");
                }
            }
        }

        public string PrefixText
        {
            get
            {
                // A new localize extension is built on every read. The text depends on the culture
                // that is current at that moment, and no notification is raised when the time or
                // the language changes.
                var festgestelltAm = new LocTextExtension("MobileClientXT.Applications:Loc.DocumentKontrolleBaseControllerRes", "FestgestelltAm");
                // The {0:g} format gives the current culture's short date followed by its short
                // time, so the sample shows the moment the property was read, without seconds.
                festgestelltAm.FormatSegment1 = string.Format("{0:g}", DateTime.Now);
                festgestelltAm.FormatSegment2 = " ...";
                // TrimStart removes leading whitespace from the resolved text. The result is then
                // wrapped in double quotes and prefixed with two spaces, so the view shows it as a
                // quoted example.
                return $"  \"{((BaseLocalizeExtension<string>)festgestelltAm).ResolveValue().TrimStart()}\"";
            }
        }

        public bool IsSingleAssignVerstoss
        {
            get
            {
                return this.isSingleAssignVerstoss;
            }
            set
            {
                if (this.isSingleAssignVerstoss != value)
                {
                    this.isSingleAssignVerstoss = value;
                    this.RaisePropertyChanged("IsSingleAssignVerstoss");
                }
            }
        }

        public bool IsPresetChecklists
        {
            get
            {
                return this.isPresetChecklists;
            }
            set
            {
                if (this.isPresetChecklists != value)
                {
                    this.isPresetChecklists = value;
                    this.RaisePropertyChanged("IsPresetChecklists");
                }
            }
        }

        public bool IsAutoGenerateChecklistDocument
        {
            get
            {
                return this.isAutoGenerateChecklistDocument;
            }
            set
            {
                if (this.isAutoGenerateChecklistDocument != value)
                {
                    this.isAutoGenerateChecklistDocument = value;
                    this.RaisePropertyChanged("IsAutoGenerateChecklistDocument");
                }
            }
        }

        public bool IsAutoGenerateAttachmentDocument
        {
            get
            {
                return this.isAutoGenerateAttachmentDocument;
            }
            set
            {
                if (this.isAutoGenerateAttachmentDocument != value)
                {
                    this.isAutoGenerateAttachmentDocument = value;
                    this.RaisePropertyChanged("IsAutoGenerateAttachmentDocument");
                }
            }
        }

        public bool IsAutoVerstoss
        {
            get
            {
                return this.isAutoVerstoss;
            }
            set
            {
                if (this.isAutoVerstoss != value)
                {
                    this.isAutoVerstoss = value;
                    this.RaisePropertyChanged("IsAutoVerstoss");
                }
            }
        }

        public bool IsRechtschreibung
        {
            get
            {
                return this.isRechtschreibung;
            }
            set
            {
                if (this.isRechtschreibung != value)
                {
                    this.isRechtschreibung = value;
                    this.RaisePropertyChanged("IsRechtschreibung");
                }
            }
        }

        public bool IsClipboardEnabled
        {
            get
            {
                return this.isClipboardEnabled;
            }
            set
            {
                if (this.isClipboardEnabled != value)
                {
                    this.isClipboardEnabled = value;
                    this.RaisePropertyChanged("IsClipboardEnabled");
                }
            }
        }

        public bool IsOnScreenKeyboard
        {
            get
            {
                return this.isOnScreenKeyboard;
            }
            set
            {
                if (this.isOnScreenKeyboard != value)
                {
                    this.isOnScreenKeyboard = value;
                    this.RaisePropertyChanged("IsOnScreenKeyboard");
                }
            }
        }

        /// <summary>
        /// The path is stored as given. It is not checked for existence, and IsOnScreenKeyboard can
        /// be true while this is null or empty.
        /// </summary>
        public string OnScreenKeyboardPath
        {
            get
            {
                return this.onScreenKeyboardPath;
            }
            set
            {
                if (this.onScreenKeyboardPath != value)
                {
                    this.onScreenKeyboardPath = value;
                    this.RaisePropertyChanged("OnScreenKeyboardPath");
                }
            }
        }

        #region Kontrolle

        /// <summary>
        /// Forms a validity span together with KontrolleValidityValue, as a unit plus a count.
        /// Changing both raises two notifications, one per property, and the pair is never checked
        /// for consistency.
        /// </summary>
        public DeadLineUnit KontrolleValiditySelectedDlu
        {
            get
            {
                return this.kontrolleValiditySelectedDlu;
            }
            set
            {
                if (this.kontrolleValiditySelectedDlu != value)
                {
                    this.kontrolleValiditySelectedDlu = value;
                    this.RaisePropertyChanged("KontrolleValiditySelectedDlu");
                }
            }
        }

        /// <summary>
        /// An int with no lower bound, so a count of 0 or below is stored as given.
        /// </summary>
        public int KontrolleValidityValue
        {
            get
            {
                return this.kontrolleValidityValue;
            }
            set
            {
                if (this.kontrolleValidityValue != value)
                {
                    this.kontrolleValidityValue = value;
                    this.RaisePropertyChanged("KontrolleValidityValue");
                }
            }
        }

        /// <summary>
        /// Turning this flag off does not clear the preset unit or value below; both are kept and
        /// reappear when it is switched back on.
        /// </summary>
        public bool IsKontrolleVerstossbehebungVorbelegung
        {
            get
            {
                return this.isKontrolleVerstossbehebungVorbelegung;
            }
            set
            {
                if (this.isKontrolleVerstossbehebungVorbelegung != value)
                {
                    this.isKontrolleVerstossbehebungVorbelegung = value;
                    this.RaisePropertyChanged("IsKontrolleVerstossbehebungVorbelegung");
                }
            }
        }

        public DeadLineUnit KontrolleVerstossbehebungVorbelegungSelectedDlu
        {
            get
            {
                return this.kontrolleVerstossbehebungVorbelegungSelectedDlu;
            }
            set
            {
                if (this.kontrolleVerstossbehebungVorbelegungSelectedDlu != value)
                {
                    this.kontrolleVerstossbehebungVorbelegungSelectedDlu = value;
                    this.RaisePropertyChanged("KontrolleVerstossbehebungVorbelegungSelectedDlu");
                }
            }
        }

        public double KontrolleVerstossbehebungVorbelegungValue
        {
            get
            {
                return this.kontrolleVerstossbehebungVorbelegungValue;
            }
            set
            {
                // Double comparison with != treats NaN as unequal to itself. Assigning NaN
                // therefore runs the setter body and raises a notification every time, even when
                // the field already holds NaN.
                if (this.kontrolleVerstossbehebungVorbelegungValue != value)
                {
                    this.kontrolleVerstossbehebungVorbelegungValue = value;
                    this.RaisePropertyChanged("KontrolleVerstossbehebungVorbelegungValue");
                }
            }
        }

        /// <summary>
        /// An int stored without checking it against any list of allowed orders.
        /// </summary>
        public int KontrolleCatalogOrder
        {
            get
            {
                return this.kontrolleCatalogOrder;
            }
            set
            {
                if (this.kontrolleCatalogOrder != value)
                {
                    this.kontrolleCatalogOrder = value;
                    this.RaisePropertyChanged("KontrolleCatalogOrder");
                }
            }
        }

        /// <summary>
        /// Not checked against PresetKontrollartKatalog, so an entry that is not in the current
        /// list, or null, can be stored.
        /// </summary>
        public KontrollartenCatalogEntry SelectedKontrollartCatalogEntry
        {
            get
            {
                return this.selectedKontrollartCatalogEntry;
            }
            set
            {
                if (this.selectedKontrollartCatalogEntry != value)
                {
                    this.selectedKontrollartCatalogEntry = value;
                    this.RaisePropertyChanged("SelectedKontrollartCatalogEntry");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Kontrollart catalog.
        /// </summary>
        public List<KontrollartenCatalogEntry> PresetKontrollartKatalog
        {
            get
            {
                return this.presetKontrollartKatalog;
            }
            set
            {
                // Reference comparison: changes made inside the already assigned list do not
                // notify; assigning a new list does.
                if (this.presetKontrollartKatalog != value)
                {
                    this.presetKontrollartKatalog = value;
                    this.RaisePropertyChanged("PresetKontrollartKatalog");
                }
            }
        }

        /// <summary>
        /// Gets or Sets the SelectedbehoerdenPersonalKatalogEntry.
        /// </summary>
        public BehoerdenPersonalCatalogEntry SelectedbehoerdenPersonalKatalogEntry
        {
            // The lowercase b in the property name is part of its name, and bindings must use
            // SelectedbehoerdenPersonalKatalogEntry exactly as it is spelled.
            get 
            { 
                return this.selectedbehoerdenPersonalKatalogEntry; 
            }
            set 
            {
                if(this.selectedbehoerdenPersonalKatalogEntry != value)
                {
                    this.selectedbehoerdenPersonalKatalogEntry = value;
                    this.RaisePropertyChanged("SelectedbehoerdenPersonalKatalogEntry");
                }
            }
        }

        /// <summary>
        /// Gets or Sets the Behoerden personal catalog.
        /// </summary>
        public List<BehoerdenPersonalCatalogEntry> BehoerdenPersonalKatalog
        {
            get
            {
                return this.behoerdenPersonalKatalog;
            }

            set
            {
                if (this.behoerdenPersonalKatalog != value)
                {
                    this.behoerdenPersonalKatalog = value;
                    this.RaisePropertyChanged("BehoerdenPersonalKatalog");
                }
            }
        }

        #endregion
        #region Risikobeurteilung

        /// <summary>
        /// Backed by risikoValiditySelectedValue, and paired with RisikoValidityValue as a unit
        /// plus a count.
        /// </summary>
        public DeadLineUnit RisikoValiditySelectedDlu
        {
            get
            {
                return this.risikoValiditySelectedValue;
            }
            set
            {
                if (this.risikoValiditySelectedValue != value)
                {
                    this.risikoValiditySelectedValue = value;
                    this.RaisePropertyChanged("RisikoValiditySelectedDlu");
                }
            }
        }

        public int RisikoValidityValue
        {
            get
            {
                return this.risikoValidityValue;
            }
            set
            {
                if (this.risikoValidityValue != value)
                {
                    this.risikoValidityValue = value;
                    this.RaisePropertyChanged("RisikoValidityValue");
                }
            }
        }
        #endregion
        #region Weitere Tätigkeit

        /// <summary>
        /// Unit and count for the Weitere Tätigkeit validity; like the other pairs, they are stored
        /// independently.
        /// </summary>
        public DeadLineUnit WtValiditySelectedDlu
        {
            get
            {
                return this.wtValiditySelectedDlu;
            }
            set
            {
                if (this.wtValiditySelectedDlu != value)
                {
                    this.wtValiditySelectedDlu = value;
                    this.RaisePropertyChanged("WtValiditySelectedDlu");
                }
            }
        }

        public int WtValidityValue
        {
            get
            {
                return this.wtValidityValue;
            }
            set
            {
                if (this.wtValidityValue != value)
                {
                    this.wtValidityValue = value;
                    this.RaisePropertyChanged("WtValidityValue");
                }
            }
        }

        public bool IsWarnSignWeitereTaetigkeit
        {
            get
            {
                return this.isWarnSignWeitereTaetigkeit;
            }
            set
            {
                if (this.isWarnSignWeitereTaetigkeit != value)
                {
                    this.isWarnSignWeitereTaetigkeit = value;
                    this.RaisePropertyChanged("IsWarnSignWeitereTaetigkeit");
                }
            }
        }
        #endregion

        /// <summary>
        /// The IsExportOnMobile setter does not read this flag. Export can therefore be switched
        /// while this one reads false.
        /// </summary>
        public bool IsExportOnMobileEnabled
        {
            get
            {
                return this.isExportOnMobileEnabled;
            }
            set
            {
                if (this.isExportOnMobileEnabled != value)
                {
                    this.isExportOnMobileEnabled = value;
                    this.RaisePropertyChanged("IsExportOnMobileEnabled");
                }
            }
        }

        public bool IsExportOnMobile
        {
            get
            {
                return this.isExportOnMobile;
            }
            set
            {
                if (this.isExportOnMobile != value)
                {
                    this.isExportOnMobile = value;
                    // Mirrors the new value into IsImportFromMobile through its property, which
                    // raises its own notification before this one. For example, with export false
                    // and import true, setting export to true leaves import true with no import
                    // notification, while setting export to false clears import.
                    this.IsImportFromMobile = value;
                    this.RaisePropertyChanged("IsExportOnMobile");
                }
            }
        }

        public bool IsImportFromMobile
        {
            get
            {
                return this.isImportFromMobile;
            }
            set
            {
                if (this.isImportFromMobile != value)
                {
                    this.isImportFromMobile = value;
                    this.RaisePropertyChanged("IsImportFromMobile");
                }
            }
        }

        /// <summary>
        /// Stored as any int with no range check; the unit of the interval is not defined in this
        /// class.
        /// </summary>
        public int ExportOnMobileInterval
        {
            get
            {
                return this.exportOnMobileInterval;
            }
            set
            {
                if (this.exportOnMobileInterval != value)
                {
                    this.exportOnMobileInterval = value;
                    this.RaisePropertyChanged("ExportOnMobileInterval");
                }
            }
        }

        #region Kontrolle

        public bool IsWarnSignKontrolle
        {
            get
            {
                return this.isWarnSignKontrolle;
            }
            set
            {
                if (this.isWarnSignKontrolle != value)
                {
                    this.isWarnSignKontrolle = value;
                    this.RaisePropertyChanged("IsWarnSignKontrolle");
                }
            }
        }

        #region E-Mail senden

        /// <summary>
        /// This block and the matching ones for Probenahme, Hyg. Probenahme, Nrkp Probenahme,
        /// Hersteller, Risikobeurteilung and Weitere Tätigkeit each hold the same set of mail
        /// settings: an on flag, a CC flag, attachment flags, extra recipients, subject and body.
        /// Turning the on flag off leaves the other settings of its group unchanged.
        /// </summary>
        public bool IsKontrolleEmail
        {
            get
            {
                return this.isKontrolleEmail;
            }
            set
            {
                if (this.isKontrolleEmail != value)
                {
                    this.isKontrolleEmail = value;
                    this.RaisePropertyChanged("IsKontrolleEmail");
                }
            }
        }

        public bool IsKontrolleEmailCC
        {
            get
            {
                return this.isKontrolleEmailCC;
            }
            set
            {
                if (this.isKontrolleEmailCC != value)
                {
                    this.isKontrolleEmailCC = value;
                    this.RaisePropertyChanged("IsKontrolleEmailCC");
                }
            }
        }

        public bool IsKontrolleAttachImagesToEmails
        {
            get
            {
                return this.isKontrolleAttachImagesToEmails;
            }
            set
            {
                if (this.isKontrolleAttachImagesToEmails != value)
                {
                    this.isKontrolleAttachImagesToEmails = value;
                    this.RaisePropertyChanged("IsKontrolleAttachImagesToEmails");
                }
            }
        }

        public bool IsKontrolleAttachAllFilesToEmails
        {
            get
            {
                return this.isKontrolleAttachAllFilesToEmails;
            }
            set
            {
                if (this.isKontrolleAttachAllFilesToEmails != value)
                {
                    this.isKontrolleAttachAllFilesToEmails = value;
                    this.RaisePropertyChanged("IsKontrolleAttachAllFilesToEmails");
                }
            }
        }

        /// <summary>
        /// Held as one string; nothing here splits it into addresses or checks their syntax.
        /// </summary>
        public string FurtherRecipientsKontrolle
        {
            get
            {
                return this.furtherRecipientsKontrolle;
            }
            set
            {
                if (this.furtherRecipientsKontrolle != value)
                {
                    this.furtherRecipientsKontrolle = value;
                    this.RaisePropertyChanged("FurtherRecipientsKontrolle");
                }
            }
        }

        /// <summary>
        /// Subject and body are stored verbatim, including null and empty. Nothing in this class
        /// fills in defaults when they are cleared.
        /// </summary>
        public string EmailSubjectKontrolle
        {
            get
            {
                return this.emailSubjectKontrolle;
            }
            set
            {
                if (this.emailSubjectKontrolle != value)
                {
                    this.emailSubjectKontrolle = value;
                    this.RaisePropertyChanged("EmailSubjectKontrolle");
                }
            }
        }

        public string EmailBodyKontrolle
        {
            get
            {
                return this.emailBodyKontrolle;
            }
            set
            {
                if (this.emailBodyKontrolle != value)
                {
                    this.emailBodyKontrolle = value;
                    this.RaisePropertyChanged("EmailBodyKontrolle");
                }
            }
        }

        #endregion

        public bool IsUhrzeitKontrolle
        {
            get
            {
                return this.isUhrzeitKontrolle;
            }
            set
            {
                if (this.isUhrzeitKontrolle != value)
                {
                    this.isUhrzeitKontrolle = value;
                    this.RaisePropertyChanged("IsUhrzeitKontrolle");
                }
            }
        }

        /// <summary>
        /// Independent of IsUhrzeitKontrolle: this class allows the end flag to be on while the
        /// start flag is off.
        /// </summary>
        public bool IsUhrzeitEndeKontrolle
        {
            get
            {
                return this.isUhrzeitEndeKontrolle;
            }
            set
            {
                if (this.isUhrzeitEndeKontrolle != value)
                {
                    this.isUhrzeitEndeKontrolle = value;
                    this.RaisePropertyChanged("IsUhrzeitEndeKontrolle");
                }
            }
        }

        /// <summary>
        /// Stored as given; the mask is not checked for syntax and is not applied to any
        /// Aktenzeichen here.
        /// </summary>
        public string AktenzeichenMask
        {
            get
            {
                return this.aktenzeichenMask;
            }
            set
            {
                if (this.aktenzeichenMask != value)
                {
                    this.aktenzeichenMask = value;
                    this.RaisePropertyChanged("AktenzeichenMask");
                }
            }
        }

        public bool IsStoreReportSettings
        {
            get
            {
                return this.isStoreReportSettings;
            }
            set
            {
                if (this.isStoreReportSettings != value)
                {
                    this.isStoreReportSettings = value;
                    this.RaisePropertyChanged("IsStoreReportSettings");
                }
            }
        }

        public bool IsAlternativeVerstossAnsicht
        {
            get
            {
                return this.isAlternativeVerstossAnsicht;
            }
            set
            {
                if (this.isAlternativeVerstossAnsicht != value)
                {
                    this.isAlternativeVerstossAnsicht = value;
                    this.RaisePropertyChanged("IsAlternativeVerstossAnsicht");
                }
            }
        }

        /// <summary>
        /// Any int is stored, including 0 and negative numbers. The same holds for the other copy
        /// counts in the class.
        /// </summary>
        public int CopyCountKontrolle
        {
            get
            {
                return this.copyCountKontrolle;
            }
            set
            {
                if (this.copyCountKontrolle != value)
                {
                    this.copyCountKontrolle = value;
                    this.RaisePropertyChanged("CopyCountKontrolle");
                }
            }
        }
        #endregion

        #region Probenahme

        #region Probenahme

        /// <summary>
        /// IsHygProbenahme and IsNrkpProbenahme do not switch off the matching mail, numbering,
        /// validity or warning settings; those keep their values while the flag is false.
        /// </summary>
        public bool IsHygProbenahme
        {
            get
            {
                return this.isHygProbenahme;
            }
            set
            {
                if (this.isHygProbenahme != value)
                {
                    this.isHygProbenahme = value;
                    this.RaisePropertyChanged("IsHygProbenahme");
                }
            }
        }

        public bool IsNrkpProbenahme
        {
            get
            {
                return this.isNrkpProbenahme;
            }
            set
            {
                if (this.isNrkpProbenahme != value)
                {
                    this.isNrkpProbenahme = value;
                    this.RaisePropertyChanged("IsNrkpProbenahme");
                }
            }
        }

        public bool IsProbenahmeEmail
        {
            get
            {
                return this.isProbenahmeEmail;
            }
            set
            {
                if (this.isProbenahmeEmail != value)
                {
                    this.isProbenahmeEmail = value;
                    this.RaisePropertyChanged("IsProbenahmeEmail");
                }
            }
        }

        public bool IsProbenahmeEmailCC
        {
            get
            {
                return this.isProbenahmeEmailCC;
            }
            set
            {
                if (this.isProbenahmeEmailCC != value)
                {
                    this.isProbenahmeEmailCC = value;
                    this.RaisePropertyChanged("IsProbenahmeEmailCC");
                }
            }
        }

        public bool IsProbenahmeAttachImagesToEmails
        {
            get
            {
                return this.isProbenahmeAttachImagesToEmails;
            }
            set
            {
                if (this.isProbenahmeAttachImagesToEmails != value)
                {
                    this.isProbenahmeAttachImagesToEmails = value;
                    this.RaisePropertyChanged("IsProbenahmeAttachImagesToEmails");
                }
            }
        }

        /// <summary>
        /// The property name contains All and the backing field does not; the notification uses the
        /// property name, which is what bindings listen for.
        /// </summary>
        public bool IsProbenahmeAttachAllFilesToEmails
        {
            get
            {
                return this.isProbenahmeAttachFilesToEmails;
            }
            set
            {
                if (this.isProbenahmeAttachFilesToEmails != value)
                {
                    this.isProbenahmeAttachFilesToEmails = value;
                    this.RaisePropertyChanged("IsProbenahmeAttachAllFilesToEmails");
                }
            }
        }

        public string FurtherRecipientsProbenahme
        {
            get
            {
                return this.furtherRecipientsProbenahme;
            }
            set
            {
                if (this.furtherRecipientsProbenahme != value)
                {
                    this.furtherRecipientsProbenahme = value;
                    this.RaisePropertyChanged("FurtherRecipientsProbenahme");
                }
            }
        }

        public string EmailSubjectProbenahme
        {
            get
            {
                return this.emailSubjectProbenahme;
            }
            set
            {
                if (this.emailSubjectProbenahme != value)
                {
                    this.emailSubjectProbenahme = value;
                    this.RaisePropertyChanged("EmailSubjectProbenahme");
                }
            }
        }

        public string EmailBodyProbenahme
        {
            get
            {
                return this.emailBodyProbenahme;
            }
            set
            {
                if (this.emailBodyProbenahme != value)
                {
                    this.emailBodyProbenahme = value;
                    this.RaisePropertyChanged("EmailBodyProbenahme");
                }
            }
        }
        #endregion

        #region Hyg. Probenahme

        public bool IsHygProbenahmeEmail
        {
            get
            {
                return this.isHygProbenahmeEmail;
            }
            set
            {
                if (this.isHygProbenahmeEmail != value)
                {
                    this.isHygProbenahmeEmail = value;
                    this.RaisePropertyChanged("IsHygProbenahmeEmail");
                }
            }
        }

        public bool IsHygProbenahmeEmailCC
        {
            get
            {
                return this.isHygProbenahmeEmailCC;
            }
            set
            {
                if (this.isHygProbenahmeEmailCC != value)
                {
                    this.isHygProbenahmeEmailCC = value;
                    this.RaisePropertyChanged("IsHygProbenahmeEmailCC");
                }
            }
        }

        public bool IsHygProbenahmeAttachImagesToEmails
        {
            get
            {
                return this.isHygProbenahmeAttachImagesToEmails;
            }
            set
            {
                if (this.isHygProbenahmeAttachImagesToEmails != value)
                {
                    this.isHygProbenahmeAttachImagesToEmails = value;
                    this.RaisePropertyChanged("IsHygProbenahmeAttachImagesToEmails");
                }
            }
        }

        public bool IsHygProbenahmeAttachAllFilesToEmails
        {
            get
            {
                return this.isHygProbenahmeAttachAllFilesToEmails;
            }
            set
            {
                if (this.isHygProbenahmeAttachAllFilesToEmails != value)
                {
                    this.isHygProbenahmeAttachAllFilesToEmails = value;
                    this.RaisePropertyChanged("IsHygProbenahmeAttachAllFilesToEmails");
                }
            }
        }

        public string FurtherRecipientsHygProbenahme
        {
            get
            {
                return this.furtherRecipientsHygProbenahme;
            }
            set
            {
                if (this.furtherRecipientsHygProbenahme != value)
                {
                    this.furtherRecipientsHygProbenahme = value;
                    this.RaisePropertyChanged("FurtherRecipientsHygProbenahme");
                }
            }
        }

        public string EmailSubjectHygProbenahme
        {
            get
            {
                return this.emailSubjectHygProbenahme;
            }
            set
            {
                if (this.emailSubjectHygProbenahme != value)
                {
                    this.emailSubjectHygProbenahme = value;
                    this.RaisePropertyChanged("EmailSubjectHygProbenahme");
                }
            }
        }

        public string EmailBodyHygProbenahme
        {
            get
            {
                return this.emailBodyHygProbenahme;
            }
            set
            {
                if (this.emailBodyHygProbenahme != value)
                {
                    this.emailBodyHygProbenahme = value;
                    this.RaisePropertyChanged("EmailBodyHygProbenahme");
                }
            }
        }
        #endregion

        #region Nrkp Probenahme

        public bool IsNrkpProbenahmeEmail
        {
            get
            {
                return this.isNrkpProbenahmeEmail;
            }
            set
            {
                if (this.isNrkpProbenahmeEmail != value)
                {
                    this.isNrkpProbenahmeEmail = value;
                    this.RaisePropertyChanged("IsNrkpProbenahmeEmail");
                }
            }
        }

        public bool IsNrkpProbenahmeEmailCC
        {
            get
            {
                return this.isNrkpProbenahmeEmailCC;
            }
            set
            {
                if (this.isNrkpProbenahmeEmailCC != value)
                {
                    this.isNrkpProbenahmeEmailCC = value;
                    this.RaisePropertyChanged("IsNrkpProbenahmeEmailCC");
                }
            }
        }

        public bool IsNrkpProbenahmeAttachImagesToEmails
        {
            get
            {
                return this.isNrkpProbenahmeAttachImagesToEmails;
            }
            set
            {
                if (this.isNrkpProbenahmeAttachImagesToEmails != value)
                {
                    this.isNrkpProbenahmeAttachImagesToEmails = value;
                    this.RaisePropertyChanged("IsNrkpProbenahmeAttachImagesToEmails");
                }
            }
        }

        /// <summary>
        /// Backed by isNrkpProbenahmeAttachFilesToEmails and notified under the property name shown
        /// here.
        /// </summary>
        public bool IsNrkpProbenahmeAttachAllFilesToEmails
        {
            get
            {
                return this.isNrkpProbenahmeAttachFilesToEmails;
            }
            set
            {
                if (this.isNrkpProbenahmeAttachFilesToEmails != value)
                {
                    this.isNrkpProbenahmeAttachFilesToEmails = value;
                    this.RaisePropertyChanged("IsNrkpProbenahmeAttachAllFilesToEmails");
                }
            }
        }

        public string FurtherRecipientsNrkpProbenahme
        {
            get
            {
                return this.furtherRecipientsNrkpProbenahme;
            }
            set
            {
                if (this.furtherRecipientsNrkpProbenahme != value)
                {
                    this.furtherRecipientsNrkpProbenahme = value;
                    this.RaisePropertyChanged("FurtherRecipientsNrkpProbenahme");
                }
            }
        }

        public string EmailSubjectNrkpProbenahme
        {
            get
            {
                return this.emailSubjectNrkpProbenahme;
            }
            set
            {
                if (this.emailSubjectNrkpProbenahme != value)
                {
                    this.emailSubjectNrkpProbenahme = value;
                    this.RaisePropertyChanged("EmailSubjectNrkpProbenahme");
                }
            }
        }

        public string EmailBodyNrkpProbenahme
        {
            get
            {
                return this.emailBodyNrkpProbenahme;
            }
            set
            {
                if (this.emailBodyNrkpProbenahme != value)
                {
                    this.emailBodyNrkpProbenahme = value;
                    this.RaisePropertyChanged("EmailBodyNrkpProbenahme");
                }
            }
        }
        #endregion

        #region Hersteller

        /// <summary>
        /// The Hersteller group is the only one with an extra flag for attaching the Probenahme,
        /// IsHerstellerAttachProbenahmeToEmails.
        /// </summary>
        public bool IsHerstellerEmail
        {
            get
            {
                return this.isHerstellerEmail;
            }
            set
            {
                if (this.isHerstellerEmail != value)
                {
                    this.isHerstellerEmail = value;
                    this.RaisePropertyChanged("IsHerstellerEmail");
                }
            }
        }

        public bool IsHerstellerEmailCC
        {
            get
            {
                return this.isHerstellerEmailCC;
            }
            set
            {
                if (this.isHerstellerEmailCC != value)
                {
                    this.isHerstellerEmailCC = value;
                    this.RaisePropertyChanged("IsHerstellerEmailCC");
                }
            }
        }

        public bool IsHerstellerAttachImagesToEmails
        {
            get
            {
                return this.isHerstellerAttachImagesToEmails;
            }
            set
            {
                if (this.isHerstellerAttachImagesToEmails != value)
                {
                    this.isHerstellerAttachImagesToEmails = value;
                    this.RaisePropertyChanged("IsHerstellerAttachImagesToEmails");
                }
            }
        }

        public bool IsHerstellerAttachAllFilesToEmails
        {
            get
            {
                return this.isHerstellerAttachAllFilesToEmails;
            }
            set
            {
                if (this.isHerstellerAttachAllFilesToEmails != value)
                {
                    this.isHerstellerAttachAllFilesToEmails = value;
                    this.RaisePropertyChanged("IsHerstellerAttachAllFilesToEmails");
                }
            }
        }

        public bool IsHerstellerAttachProbenahmeToEmails
        {
            get
            {
                return this.isHerstellerAttachProbenahmeToEmails;
            }
            set
            {
                if (this.isHerstellerAttachProbenahmeToEmails != value)
                {
                    this.isHerstellerAttachProbenahmeToEmails = value;
                    this.RaisePropertyChanged("IsHerstellerAttachProbenahmeToEmails");
                }
            }
        }

        public string FurtherRecipientsHersteller
        {
            get
            {
                return this.furtherRecipientsHersteller;
            }
            set
            {
                if (this.furtherRecipientsHersteller != value)
                {
                    this.furtherRecipientsHersteller = value;
                    this.RaisePropertyChanged("FurtherRecipientsHersteller");
                }
            }
        }

        public string EmailSubjectHersteller
        {
            get
            {
                return this.emailSubjectHersteller;
            }
            set
            {
                if (this.emailSubjectHersteller != value)
                {
                    this.emailSubjectHersteller = value;
                    this.RaisePropertyChanged("EmailSubjectHersteller");
                }
            }
        }

        public string EmailBodyHersteller
        {
            get
            {
                return this.emailBodyHersteller;
            }
            set
            {
                if (this.emailBodyHersteller != value)
                {
                    this.emailBodyHersteller = value;
                    this.RaisePropertyChanged("EmailBodyHersteller");
                }
            }
        }
        #endregion

        public int LastProbeNummer
        {
            get
            {
                return this.lastProbeNummer;
            }
            set
            {
                if (this.lastProbeNummer != value)
                {
                    this.lastProbeNummer = value;
                    this.RaisePropertyChanged("LastProbeNummer");
                }
            }
        }

        public int LastHygProbeNummer
        {
            get
            {
                return this.lastHygProbeNummer;
            }
            set
            {
                if (this.lastHygProbeNummer != value)
                {
                    this.lastHygProbeNummer = value;
                    this.RaisePropertyChanged("LastHygProbeNummer");
                }
            }
        }

        public int LastNrkpProbeNummer
        {
            get
            {
                return this.lastNrkpProbeNummer;
            }
            set
            {
                if (this.lastNrkpProbeNummer != value)
                {
                    this.lastNrkpProbeNummer = value;
                    this.RaisePropertyChanged("LastNrkpProbeNummer");
                }
            }
        }

        public int LastFmProbeNummer
        {
            get
            {
                return this.lastFmProbeNummer;
            }
            set
            {
                if (this.lastFmProbeNummer != value)
                {
                    this.lastFmProbeNummer = value;
                    this.RaisePropertyChanged("LastFmProbeNummer");
                }
            }
        }

        /// <summary>
        /// Read by the IsAutoProbenahmeNummerReset setter. A change of that reset flag writes
        /// ResetProbeNummerDate only while this flag is true.
        /// </summary>
        public bool IsAutoProbenahmeNummer
        {
            get
            {
                return this.isAutoProbenahmeNummer;
            }
            set
            {
                if (this.isAutoProbenahmeNummer != value)
                {
                    this.isAutoProbenahmeNummer = value;
                    this.RaisePropertyChanged("IsAutoProbenahmeNummer");
                }
            }
        }

        public bool IsAutoHygProbenahmeNummer
        {
            get
            {
                return this.isAutoHygProbenahmeNummer;
            }
            set
            {
                if (this.isAutoHygProbenahmeNummer != value)
                {
                    this.isAutoHygProbenahmeNummer = value;
                    this.RaisePropertyChanged("IsAutoHygProbenahmeNummer");
                }
            }
        }

        public bool IsAutoNrkpProbenahmeNummer
        {
            get
            {
                return this.isAutoNrkpProbenahmeNummer;
            }
            set
            {
                if (this.isAutoNrkpProbenahmeNummer != value)
                {
                    this.isAutoNrkpProbenahmeNummer = value;
                    this.RaisePropertyChanged("IsAutoNrkpProbenahmeNummer");
                }
            }
        }

        /// <summary>
        /// Unlike the other three auto-number flags, this one is not read by its reset setter. The
        /// Fm reset date depends only on the reset flag itself.
        /// </summary>
        public bool IsAutoFmProbenahmeNummer
        {
            get
            {
                return this.isAutoFmProbenahmeNummer;
            }
            set
            {
                if (this.isAutoFmProbenahmeNummer != value)
                {
                    this.isAutoFmProbenahmeNummer = value;
                    this.RaisePropertyChanged("IsAutoFmProbenahmeNummer");
                }
            }
        }

        public bool IsAutoProbenahmeNummerReset
        {
            get
            {
                return this.isAutoProbenahmeNummerReset;
            }
            set
            {
                if (this.isAutoProbenahmeNummerReset != value)
                {
                    this.isAutoProbenahmeNummerReset = value;
                    this.RaisePropertyChanged("IsAutoProbenahmeNummerReset");
                    // The test uses the current auto-numbering field, not the new reset value, so
                    // switching the reset off also writes the date. For example, with auto
                    // numbering on and today in year Y, switching the reset either way sets
                    // ResetProbeNummerDate to January 1 of Y+1; with auto numbering off, neither
                    // switch touches the date.
                    if (this.isAutoProbenahmeNummer)
                    {
                        // DateTime.Today reads the local clock and has no time part. A second
                        // switch in the same year computes an equal date, so the date setter
                        // raises nothing. The date is written after the reset flag's notification,
                        // so handlers of that notification still read the old date.
                        this.ResetProbeNummerDate = new DateTime(DateTime.Today.Year + 1, 1, 1);
                    }
                }
            }
        }

        public bool IsAutoHygProbenahmeNummerReset
        {
            get
            {
                return this.isAutoHygProbenahmeNummerReset;
            }
            set
            {
                if (this.isAutoHygProbenahmeNummerReset != value)
                {
                    this.isAutoHygProbenahmeNummerReset = value;
                    this.RaisePropertyChanged("IsAutoHygProbenahmeNummerReset");
                    // Same rule for the Hyg numbers: the date is written on any change of this
                    // reset flag while IsAutoHygProbenahmeNummer is true, and left alone
                    // otherwise.
                    if (this.isAutoHygProbenahmeNummer)
                    {
                        this.ResetHygProbeNummerDate = new DateTime(DateTime.Today.Year + 1, 1, 1);
                    }
                }
            }
        }

        public bool IsAutoNrkpProbenahmeNummerReset
        {
            get
            {
                return this.isAutoNrkpProbenahmeNummerReset;
            }
            set
            {
                if (this.isAutoNrkpProbenahmeNummerReset != value)
                {
                    this.isAutoNrkpProbenahmeNummerReset = value;
                    this.RaisePropertyChanged("IsAutoNrkpProbenahmeNummerReset");
                    // Same rule for the Nrkp numbers: any change of this reset flag moves the date
                    // to January 1 of next year while IsAutoNrkpProbenahmeNummer is true.
                    if (this.isAutoNrkpProbenahmeNummer)
                    {
                        this.ResetNrkpProbeNummerDate = new DateTime(DateTime.Today.Year + 1, 1, 1);
                    }
                }
            }
        }

        public bool IsAutoFmProbenahmeNummerReset
        {
            get
            {
                return this.isAutoFmProbenahmeNummerReset;
            }
            set
            {
                if (this.isAutoFmProbenahmeNummerReset != value)
                {
                    this.isAutoFmProbenahmeNummerReset = value;
                    this.RaisePropertyChanged("IsAutoFmProbenahmeNummerReset");
                    // Here the test is on the new reset value itself. Switching the reset on sets
                    // ResetFmProbeNummerDate to January 1 of next year; switching it off leaves
                    // the date unchanged, whatever IsAutoFmProbenahmeNummer holds.
                    if (this.isAutoFmProbenahmeNummerReset)
                    {
                        this.ResetFmProbeNummerDate = new DateTime(DateTime.Today.Year + 1, 1, 1);
                    }
                }
            }
        }

        public DateTime ResetProbeNummerDate
        {
            get
            {
                return this.resetProbeNummerDate;
            }
            set
            {
                // Can also be assigned directly, in which case any date, past ones included, is
                // stored. DateTime equality compares ticks only, so the same moment with a
                // different Kind raises nothing.
                if (this.resetProbeNummerDate != value)
                {
                    this.resetProbeNummerDate = value;
                    this.RaisePropertyChanged("ResetProbeNummerDate");
                }
            }
        }

        public DateTime ResetHygProbeNummerDate
        {
            get
            {
                return this.resetHygProbeNummerDate;
            }
            set
            {
                if (this.resetHygProbeNummerDate != value)
                {
                    this.resetHygProbeNummerDate = value;
                    this.RaisePropertyChanged("ResetHygProbeNummerDate");
                }
            }
        }

        public DateTime ResetNrkpProbeNummerDate
        {
            get
            {
                return this.resetNrkpProbeNummerDate;
            }
            set
            {
                if (this.resetNrkpProbeNummerDate != value)
                {
                    this.resetNrkpProbeNummerDate = value;
                    this.RaisePropertyChanged("ResetNrkpProbeNummerDate");
                }
            }
        }

        public DateTime ResetFmProbeNummerDate
        {
            get
            {
                return this.resetFmProbeNummerDate;
            }
            set
            {
                if (this.resetFmProbeNummerDate != value)
                {
                    this.resetFmProbeNummerDate = value;
                    this.RaisePropertyChanged("ResetFmProbeNummerDate");
                }
            }
        }

        /// <summary>
        /// The three detail-view flags are separate bools that do not depend on IsHygProbenahme or
        /// IsNrkpProbenahme.
        /// </summary>
        public bool IsViewProbenplanDetail
        {
            get
            {
                return this.isViewProbenplanDetail;
            }
            set
            {
                if (this.isViewProbenplanDetail != value)
                {
                    this.isViewProbenplanDetail = value;
                    this.RaisePropertyChanged("IsViewProbenplanDetail");
                }
            }
        }

        public bool IsViewNrkpProbenplanDetail
        {
            get
            {
                return this.isViewNrkpProbenplanDetail;
            }
            set
            {
                if (this.isViewNrkpProbenplanDetail != value)
                {
                    this.isViewNrkpProbenplanDetail = value;
                    this.RaisePropertyChanged("IsViewNrkpProbenplanDetail");
                }
            }
        }

        public bool IsViewHygProbenplanDetail
        {
            get
            {
                return this.isViewHygProbenplanDetail;
            }
            set
            {
                if (this.isViewHygProbenplanDetail != value)
                {
                    this.isViewHygProbenplanDetail = value;
                    this.RaisePropertyChanged("IsViewHygProbenplanDetail");
                }
            }
        }

        /// <summary>
        /// Each copy count stands on its own; setting one does not adjust the others.
        /// </summary>
        public int CopyCountProbenahme
        {
            get
            {
                return this.copyCountProbenahme;
            }
            set
            {
                if (this.copyCountProbenahme != value)
                {
                    this.copyCountProbenahme = value;
                    this.RaisePropertyChanged("CopyCountProbenahme");
                }
            }
        }

        public int CopyCountHygProbenahme
        {
            get
            {
                return this.copyCountHygProbenahme;
            }
            set
            {
                if (this.copyCountHygProbenahme != value)
                {
                    this.copyCountHygProbenahme = value;
                    this.RaisePropertyChanged("CopyCountHygProbenahme");
                }
            }
        }

        public int CopyCountNrkpProbenahme
        {
            get
            {
                return this.copyCountNrkpProbenahme;
            }
            set
            {
                if (this.copyCountNrkpProbenahme != value)
                {
                    this.copyCountNrkpProbenahme = value;
                    this.RaisePropertyChanged("CopyCountNrkpProbenahme");
                }
            }
        }

        #region Probenahme
        /// <summary>
        /// Unit and count for the general Probenahme validity, followed by the Hyg and Nrkp pairs;
        /// each of the six values notifies separately.
        /// </summary>
        public DeadLineUnit ProbenahmeValiditySelectedDlu
        {
            get
            {
                return this.probenahmeValiditySelectedDlu;
            }
            set
            {
                if (this.probenahmeValiditySelectedDlu != value)
                {
                    this.probenahmeValiditySelectedDlu = value;
                    this.RaisePropertyChanged("ProbenahmeValiditySelectedDlu");
                }
            }
        }

        public int ProbenahmeValidityValue
        {
            get
            {
                return this.probenahmeValidityValue;
            }
            set
            {
                if (this.probenahmeValidityValue != value)
                {
                    this.probenahmeValidityValue = value;
                    this.RaisePropertyChanged("ProbenahmeValidityValue");
                }
            }
        }

        public DeadLineUnit HygProbenahmeValiditySelectedDlu
        {
            get
            {
                return this.hygProbenahmeValiditySelectedDlu;
            }
            set
            {
                if (this.hygProbenahmeValiditySelectedDlu != value)
                {
                    this.hygProbenahmeValiditySelectedDlu = value;
                    this.RaisePropertyChanged("HygProbenahmeValiditySelectedDlu");
                }
            }
        }

        public int HygProbenahmeValidityValue
        {
            get
            {
                return this.hygProbenahmeValidityValue;
            }
            set
            {
                if (this.hygProbenahmeValidityValue != value)
                {
                    this.hygProbenahmeValidityValue = value;
                    this.RaisePropertyChanged("HygProbenahmeValidityValue");
                }
            }
        }

        public DeadLineUnit NrkpProbenahmeValiditySelectedDlu
        {
            get
            {
                return this.nrkpProbenahmeValiditySelectedDlu;
            }
            set
            {
                if (this.nrkpProbenahmeValiditySelectedDlu != value)
                {
                    this.nrkpProbenahmeValiditySelectedDlu = value;
                    this.RaisePropertyChanged("NrkpProbenahmeValiditySelectedDlu");
                }
            }
        }

        public int NrkpProbenahmeValidityValue
        {
            get
            {
                return this.nrkpProbenahmeValidityValue;
            }
            set
            {
                if (this.nrkpProbenahmeValidityValue != value)
                {
                    this.nrkpProbenahmeValidityValue = value;
                    this.RaisePropertyChanged("NrkpProbenahmeValidityValue");
                }
            }
        }

        /// <summary>
        /// The three warning flags are independent of the validity pairs above; turning a flag off
        /// keeps its unit and count.
        /// </summary>
        public bool IsWarnSignProbenahme
        {
            get
            {
                return this.isWarnSignProbenahme;
            }
            set
            {
                if (this.isWarnSignProbenahme != value)
                {
                    this.isWarnSignProbenahme = value;
                    this.RaisePropertyChanged("IsWarnSignProbenahme");
                }
            }
        }

        public bool IsWarnSignHygProbenahme
        {
            get
            {
                return this.isWarnSignHygProbenahme;
            }
            set
            {
                if (this.isWarnSignHygProbenahme != value)
                {
                    this.isWarnSignHygProbenahme = value;
                    this.RaisePropertyChanged("IsWarnSignHygProbenahme");
                }
            }
        }

        public bool IsWarnSignNrkpProbenahme
        {
            get
            {
                return this.isWarnSignNrkpProbenahme;
            }
            set
            {
                if (this.isWarnSignNrkpProbenahme != value)
                {
                    this.isWarnSignNrkpProbenahme = value;
                    this.RaisePropertyChanged("IsWarnSignNrkpProbenahme");
                }
            }
        }
        #endregion

        #endregion
        #region Risikobeurteilung

        /// <summary>
        /// Risikobeurteilung has the same mail settings as the other groups, and they are
        /// independent of IsRisikobeurteilungEnabled.
        /// </summary>
        public bool IsRisikobeurteilungEmail
        {
            get
            {
                return this.isRisikobeurteilungEmail;
            }
            set
            {
                if (this.isRisikobeurteilungEmail != value)
                {
                    this.isRisikobeurteilungEmail = value;
                    this.RaisePropertyChanged("IsRisikobeurteilungEmail");
                }
            }
        }

        public bool IsRisikobeurteilungEmailCC
        {
            get
            {
                return this.isRisikobeurteilungEmailCC;
            }
            set
            {
                if (this.isRisikobeurteilungEmailCC != value)
                {
                    this.isRisikobeurteilungEmailCC = value;
                    this.RaisePropertyChanged("IsRisikobeurteilungEmailCC");
                }
            }
        }

        public bool IsRisikobeurteilungAttachImagesToEmails
        {
            get
            {
                return this.isRisikobeurteilungAttachImagesToEmails;
            }
            set
            {
                if (this.isRisikobeurteilungAttachImagesToEmails != value)
                {
                    this.isRisikobeurteilungAttachImagesToEmails = value;
                    this.RaisePropertyChanged("IsRisikobeurteilungAttachImagesToEmails");
                }
            }
        }

        public bool IsRisikobeurteilungAttachAllFilesToEmails
        {
            get
            {
                return this.isRisikobeurteilungAttachAllFilesToEmails;
            }
            set
            {
                if (this.isRisikobeurteilungAttachAllFilesToEmails != value)
                {
                    this.isRisikobeurteilungAttachAllFilesToEmails = value;
                    this.RaisePropertyChanged("IsRisikobeurteilungAttachAllFilesToEmails");
                }
            }
        }

        public string FurtherRecipientsRisikobeurteilung
        {
            get
            {
                return this.furtherRecipientsRisikobeurteilung;
            }
            set
            {
                if (this.furtherRecipientsRisikobeurteilung != value)
                {
                    this.furtherRecipientsRisikobeurteilung = value;
                    this.RaisePropertyChanged("FurtherRecipientsRisikobeurteilung");
                }
            }
        }

        public string EmailSubjectRisikobeurteilung
        {
            get
            {
                return this.emailSubjectRisikobeurteilung;
            }
            set
            {
                if (this.emailSubjectRisikobeurteilung != value)
                {
                    this.emailSubjectRisikobeurteilung = value;
                    this.RaisePropertyChanged("EmailSubjectRisikobeurteilung");
                }
            }
        }

        public string EmailBodyRisikobeurteilung
        {
            get
            {
                return this.emailBodyRisikobeurteilung;
            }
            set
            {
                if (this.emailBodyRisikobeurteilung != value)
                {
                    this.emailBodyRisikobeurteilung = value;
                    this.RaisePropertyChanged("EmailBodyRisikobeurteilung");
                }
            }
        }
        #endregion
        #region Betriebsbesuch

        /// <summary>
        /// Unlike the other mail groups, Betriebsbesuch has no attachment flags.
        /// </summary>
        public bool IsBetriebsBesuchEmail
        {
            get
            {
                return this.isBetriebsBesuchEmail;
            }
            set
            {
                if (this.isBetriebsBesuchEmail != value)
                {
                    this.isBetriebsBesuchEmail = value;
                    this.RaisePropertyChanged("IsBetriebsBesuchEmail");
                }
            }
        }

        /// <summary>
        /// The property name ends in Cc rather than CC, and bindings must use this exact spelling.
        /// </summary>
        public bool IsBetriebsBesuchEmailCc
        {
            get
            {
                return this.isBetriebsBesuchEmailCc;
            }
            set
            {
                if (this.isBetriebsBesuchEmailCc != value)
                {
                    this.isBetriebsBesuchEmailCc = value;
                    this.RaisePropertyChanged("IsBetriebsBesuchEmailCc");
                }
            }
        }

        public string FurtherRecipientsBetriebsbesuch
        {
            get
            {
                return this.furtherRecipientsBetriebsbesuch;
            }
            set
            {
                if (this.furtherRecipientsBetriebsbesuch != value)
                {
                    this.furtherRecipientsBetriebsbesuch = value;
                    this.RaisePropertyChanged("FurtherRecipientsBetriebsbesuch");
                }
            }
        }

        public string EmailSubjectBetriebsBesuch
        {
            get
            {
                return this.emailSubjectBetriebsBesuch;
            }
            set
            {
                if (this.emailSubjectBetriebsBesuch != value)
                {
                    this.emailSubjectBetriebsBesuch = value;
                    this.RaisePropertyChanged("EmailSubjectBetriebsBesuch");
                }
            }
        }

        public string EmailBodyBetriebsBesuch
        {
            get
            {
                return this.emailBodyBetriebsBesuch;
            }
            set
            {
                if (this.emailBodyBetriebsBesuch != value)
                {
                    this.emailBodyBetriebsBesuch = value;
                    this.RaisePropertyChanged("EmailBodyBetriebsBesuch");
                }
            }
        }
        #endregion
        #region Weitere Tätigkeit

        /// <summary>
        /// Weitere Tätigkeit mail settings, kept apart from its validity pair and its warning flag.
        /// </summary>
        public bool IsWeitereTaetigkeitEmail
        {
            get
            {
                return this.isWeitereTaetigkeitEmail;
            }
            set
            {
                if (this.isWeitereTaetigkeitEmail != value)
                {
                    this.isWeitereTaetigkeitEmail = value;
                    this.RaisePropertyChanged("IsWeitereTaetigkeitEmail");
                }
            }
        }

        public bool IsWeitereTaetigkeitEmailCC
        {
            get
            {
                return this.isWeitereTaetigkeitEmailCC;
            }
            set
            {
                if (this.isWeitereTaetigkeitEmailCC != value)
                {
                    this.isWeitereTaetigkeitEmailCC = value;
                    this.RaisePropertyChanged("IsWeitereTaetigkeitEmailCC");
                }
            }
        }

        public bool IsWeitereTaetigkeitAttachImagesToEmails
        {
            get
            {
                return this.isWeitereTaetigkeitAttachImagesToEmails;
            }
            set
            {
                if (this.isWeitereTaetigkeitAttachImagesToEmails != value)
                {
                    this.isWeitereTaetigkeitAttachImagesToEmails = value;
                    this.RaisePropertyChanged("IsWeitereTaetigkeitAttachImagesToEmails");
                }
            }
        }

        public bool IsWeitereTaetigkeitAttachAllFilesToEmails
        {
            get
            {
                return this.isWeitereTaetigkeitAttachAllFilesToEmails;
            }
            set
            {
                if (this.isWeitereTaetigkeitAttachAllFilesToEmails != value)
                {
                    this.isWeitereTaetigkeitAttachAllFilesToEmails = value;
                    this.RaisePropertyChanged("IsWeitereTaetigkeitAttachAllFilesToEmails");
                }
            }
        }

        public string FurtherRecipientsWeitereTaetigkeit
        {
            get
            {
                return this.furtherRecipientsWeitereTaetigkeit;
            }
            set
            {
                if (this.furtherRecipientsWeitereTaetigkeit != value)
                {
                    this.furtherRecipientsWeitereTaetigkeit = value;
                    this.RaisePropertyChanged("FurtherRecipientsWeitereTaetigkeit");
                }
            }
        }

        public string EmailSubjectWeitereTaetigkeit
        {
            get
            {
                return this.emailSubjectWeitereTaetigkeit;
            }
            set
            {
                if (this.emailSubjectWeitereTaetigkeit != value)
                {
                    this.emailSubjectWeitereTaetigkeit = value;
                    this.RaisePropertyChanged("EmailSubjectWeitereTaetigkeit");
                }
            }
        }

        public string EmailBodyWeitereTaetigkeit
        {
            get
            {
                return this.emailBodyWeitereTaetigkeit;
            }
            set
            {
                if (this.emailBodyWeitereTaetigkeit != value)
                {
                    this.emailBodyWeitereTaetigkeit = value;
                    this.RaisePropertyChanged("EmailBodyWeitereTaetigkeit");
                }
            }
        }
        #endregion
        #endregion

        #region Telemetry settings setup

        /// <summary>
        /// RenderCapability.Tier keeps the rendering tier in its high word, so shifting right by 16
        /// gives 0, 1 or 2; for example, 0x00020000 &gt;&gt; 16 is 2. The value is read again from
        /// WPF on each get and raises no notification.
        /// </summary>
        public int RenderingTier => RenderCapability.Tier >> 16;

        /// <summary>
        /// An auto-property without notification; the view sees whatever value is present when it
        /// reads the property.
        /// </summary>
        public string LicenseDescription { get; set; }

        public string ClientVersion
        {
            get
            {
                return this.clientVersion;
            }
            set
            {
                // Stores without comparing and without raising PropertyChanged, so a binding reads
                // whatever value is present when it evaluates.
                this.clientVersion = value;
            }
        }

        public string Copyright
        {
            get
            {
                return this.copyright;
            }
            set
            {
                if (this.copyright != value)
                {
                    this.copyright = value;
                    this.RaisePropertyChanged("Copyright");
                }
            }
        }

        public string UserDir
        {
            get
            {
                return this.userDir;
            }
            set
            {
                if (this.userDir != value)
                {
                    this.userDir = value;
                    this.RaisePropertyChanged("UserDir");
                }
            }
        }

        public string DatabaseLocation
        {
            get
            {
                return this.databaseLocation;
            }
            set
            {
                if (this.databaseLocation != value)
                {
                    this.databaseLocation = value;
                    this.RaisePropertyChanged("DatabaseLocation");
                    // Passes the full location to DatabaseDir, whose setter keeps only the
                    // directory part; for example, C:\Data\client.db gives a DatabaseDir of
                    // C:\Data. A root path such as C:\ gives null, because it has no parent
                    // directory.
                    this.DatabaseDir = this.databaseLocation;
                }
            }
        }

        public ICommand ChangeDbLocationCommand
        {
            get
            {
                return this.changeDBLocationCommand;
            }
            set
            {
                if (this.changeDBLocationCommand != value)
                {
                    this.changeDBLocationCommand = value;
                    this.RaisePropertyChanged("ChangeDbLocationCommand");
                }
            }
        }

        public string DatabaseDir
        {
            get
            {
                return this.databaseDir;
            }
            set
            {
                // The incoming value is compared with the stored directory, and the two differ
                // whenever a file path is passed. Each such assignment therefore runs the body and
                // raises a notification, even when the resulting directory is unchanged.
                if (this.databaseDir != value)
                {
                    // Path.GetDirectoryName treats the last segment as a file name. For example,
                    // C:\Data without a trailing separator yields C:\, while null yields null.
                    this.databaseDir = Path.GetDirectoryName(value);
                    this.RaisePropertyChanged("DatabaseDir");
                }
            }
        }

        public bool IsDatabaseEncrypted
        {
            get
            {
                return this.isDatabaseEncrypted;
            }
            set
            {
                // Independent of IsDbEncryptionDisabled; this class never derives one flag from
                // the other.
                if (this.isDatabaseEncrypted != value)
                {
                    this.isDatabaseEncrypted = value;
                    this.RaisePropertyChanged("IsDatabaseEncrypted");
                }
            }
        }

        /// <summary>
        /// Despite its name, this is a command slot like the others and is only stored and handed
        /// out.
        /// </summary>
        public ICommand ConfigShowSysInfo
        {
            get
            {
                return this.configShowSysInfo;
            }
            set
            {
                if (this.configShowSysInfo != value)
                {
                    this.configShowSysInfo = value;
                    this.RaisePropertyChanged("ConfigShowSysInfo");
                }
            }
        }

        public IEnumerable<Tuple<string, string, string, string>> ComponentInfos
        {
            get { return this.componentInfos; }
            set
            {
                if (this.componentInfos != value)
                {
                    this.componentInfos = value;
                    this.RaisePropertyChanged("ComponentInfos");
                }
            }
        }

        /// <summary>
        /// IList is compared by reference. Items added to the list that is already assigned raise
        /// no PropertyChanged here; whether the view sees them depends on the list type that is
        /// assigned.
        /// </summary>
        public IList<Tuple<ExtensionInfo, string>> ExtensionInfos
        {
            get { return this.extensionInfos; }
            set
            {
                if (this.extensionInfos != value)
                {
                    this.extensionInfos = value;
                    this.RaisePropertyChanged("ExtensionInfos");
                }
            }
        }

        /// <summary>
        /// Same reference-based rule as ExtensionInfos; each tuple pairs a ReportInfo with a string
        /// filled in by the code that builds the list.
        /// </summary>
        public IList<Tuple<ReportInfo, string>> ReportInfos
        {
            get { return this.reportInfos; }
            set
            {
                if (this.reportInfos != value)
                {
                    this.reportInfos = value;
                    this.RaisePropertyChanged("ReportInfos");
                }
            }
        }
        #endregion

        #region Documents & Files & Pictures

        #region Properties
        /// <summary>
        /// A stored flag only; it is not computed from IsDatabaseEncrypted or
        /// IsDisableEncryptionSettings.
        /// </summary>
        public bool IsDbEncryptionDisabled
        {
            get
            {
                return this.isDbEncryptionDisabled;
            }
            set
            {
                if (this.isDbEncryptionDisabled != value)
                {
                    this.isDbEncryptionDisabled = value;
                    this.RaisePropertyChanged("IsDbEncryptionDisabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value as to whether a test connection to a database is being carried 
        /// out or not.
        /// </summary>
        public bool IsTestingConnection
        {
            get
            {
                return this.testingConnection;
            }
            set
            {
                // Set by outside code. The flag does not disable TestConnectionCommand or clear
                // ConnectionTestResult within this class.
                if (this.testingConnection != value)
                {
                    this.testingConnection = value;
                    this.RaisePropertyChanged("IsTestingConnection");
                }
            }
        }

        /// <summary>
        /// Gets or sets the test connection result string.
        /// </summary>
        /// <value>The string containing the test connection result.</value>
        public string ConnectionTestResult
        {
            get
            {
                return this.connectionTestResult;
            }
            set
            {
                // Keeps the last result text until something assigns a new one; starting a new
                // test does not clear it here.
                if (this.connectionTestResult != value)
                {
                    this.connectionTestResult = value;
                    this.RaisePropertyChanged("ConnectionTestResult");
                }
            }
        }

        #region Commands
        /// <summary>
        /// Gets or sets the browse for folder command.
        /// </summary>
        /// <value>The browse document directory command.</value>
        public ICommand BrowseForDocumentDirectoryCommand
        {
            // The browse commands are only held here. Which directory property receives the chosen
            // path is decided by the command assigned.
            get { return this.browseForDocumentDirectoryCommand; }
            set
            {
                if (this.browseForDocumentDirectoryCommand != value)
                {
                    this.browseForDocumentDirectoryCommand = value;
                    this.RaisePropertyChanged("BrowseForDocumentDirectoryCommand");
                }
            }
        }

        /// <summary>
        /// Gets or sets the browse for folder command.
        /// </summary>
        /// <value>The browse file directory command.</value>
        public ICommand BrowseForFileDirectoryCommand
        {
            get { return this.browseForFileDirectoryCommand; }
            set
            {
                if (this.browseForFileDirectoryCommand != value)
                {
                    this.browseForFileDirectoryCommand = value;
                    this.RaisePropertyChanged("BrowseForFileDirectoryCommand");
                }
            }
        }

        /// <summary>
        /// Gets or sets the browse for folder command.
        /// </summary>
        /// <value>The browse picture directory command.</value>
        public ICommand BrowseForPictureDirectoryCommand
        {
            get { return this.browseForPictureDirectoryCommand; }
            set
            {
                if (this.browseForPictureDirectoryCommand != value)
                {
                    this.browseForPictureDirectoryCommand = value;
                    this.RaisePropertyChanged("BrowseForPictureDirectoryCommand");
                }
            }
        }

        /// <summary>
        /// Gets or sets the browse for folder command.
        /// </summary>
        /// <value>The browse import directory command.</value>
        public ICommand BrowseForImportDirectoryCommand
        {
            get { return this.browseForImportDirectoryCommand; }
            set
            {
                if (this.browseForImportDirectoryCommand != value)
                {
                    this.browseForImportDirectoryCommand = value;
                    this.RaisePropertyChanged("BrowseForImportDirectoryCommand");
                }
            }
        }

        /// <summary>
        /// Gets or sets the browse for folder command.
        /// </summary>
        /// <value>The browse export directory command.</value>
        public ICommand BrowseForExportDirectoryCommand
        {
            get { return this.browseForExportDirectoryCommand; }
            set
            {
                if (this.browseForExportDirectoryCommand != value)
                {
                    this.browseForExportDirectoryCommand = value;
                    this.RaisePropertyChanged("BrowseForExportDirectoryCommand");
                }
            }
        }

        /// <summary>
        /// Gets or sets the browse for picture app command.
        /// </summary>
        /// <value>The browse picture app command.</value>
        public ICommand BrowseForPictureAppCommand
        {
            get { return this.browseForPictureAppCommand; }
            set
            {
                if (this.browseForPictureAppCommand != value)
                {
                    this.browseForPictureAppCommand = value;
                    this.RaisePropertyChanged("BrowseForPictureAppCommand");
                }
            }
        }

        /// <summary>
        /// Gets or sets the browse for osk command.
        /// </summary>
        /// <value>The browse osk command.</value>
        public ICommand BrowseForOSKAppCommand
        {
            get { return this.browseForOSKAppCommand; }
            set
            {
                if (this.browseForOSKAppCommand != value)
                {
                    this.browseForOSKAppCommand = value;
                    this.RaisePropertyChanged("BrowseForOSKAppCommand");
                }
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets the local folder for pictures.
        /// </summary>
        /// <value>The folder path.</value>
        public string PictureDirectory
        {
            get
            {
                return this.pictureDirectory;
            }
            set
            {
                // Directory paths are stored as given, with no check that they exist and no
                // normalization of trailing separators.
                if (this.pictureDirectory != value)
                {
                    this.pictureDirectory = value;
                    this.RaisePropertyChanged("PictureDirectory");
                }
            }
        }

        /// <summary>
        /// Gets or sets the path of the external application for picture editing.
        /// </summary>
        /// <value>The picture editing app path.</value>
        public string PictureAppPath
        {
            get
            {
                return this.pictureAppPath;
            }
            // Stored as given; the file is not checked for existence here.
            set
            {
                if (this.pictureAppPath != value)
                {
                    this.pictureAppPath = value;
                    this.RaisePropertyChanged("PictureAppPath");
                }
            }
        }

        /// <summary>
        /// Gets or sets the picture quality.
        /// </summary>
        /// <value>The quality.</value>
        public int PictureQuality
        {
            get
            {
                return this.pictureQuality;
            }
            set
            {
                // Any int is stored; no range is enforced here.
                if (this.pictureQuality != value)
                {
                    this.pictureQuality = value;
                    this.RaisePropertyChanged("PictureQuality");
                }
            }
        }

        public bool IsPresetUploadPictures
        {
            get
            {
                return this.isPresetUploadPictures;
            }
            set
            {
                if (this.isPresetUploadPictures != value)
                {
                    this.isPresetUploadPictures = value;
                    this.RaisePropertyChanged("IsPresetUploadPictures");
                }
            }
        }

        public string PicturenameTemplate
        {
            get
            {
                return this.picturenameTemplate;
            }
            set
            {
                // Template text is stored verbatim; nothing here checks it for characters that are
                // not allowed in file names.
                if (this.picturenameTemplate != value)
                {
                    this.picturenameTemplate = value;
                    this.RaisePropertyChanged("PicturenameTemplate");
                }
            }
        }

        public string FilenameTemplate
        {
            get
            {
                return this.filenameTemplate;
            }
            set
            {
                if (this.filenameTemplate != value)
                {
                    this.filenameTemplate = value;
                    this.RaisePropertyChanged("FilenameTemplate");
                }
            }
        }

        /// <summary>
        /// Gets or sets the local folder for Documents.
        /// </summary>
        /// <value>The folder path.</value>
        public string DocumentDirectory
        {
            get
            {
                return this.documentDirectory;
            }
            set
            {
                if (this.documentDirectory != value)
                {
                    this.documentDirectory = value;
                    this.RaisePropertyChanged("DocumentDirectory");
                }
            }
        }

        /// <summary>
        /// Gets or sets the local folder for Files.
        /// </summary>
        /// <value>The folder path.</value>
        public string FileDirectory
        {
            get
            {
                return this.fileDirectory;
            }
            set
            {
                if (this.fileDirectory != value)
                {
                    this.fileDirectory = value;
                    this.RaisePropertyChanged("FileDirectory");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the document encryption settings could be changed.
        /// </summary>
        /// <value><c>True</c> if the settings could not changed and <c>false</c> otherwise.</value>
        public bool IsDisableEncryptionSettings
        {
            get
            {
                return this.isDisableEncryptionSettings;
            }
            // Does not stop IsDocumentEncrypt from being set; it only reaches the view through its
            // binding.
            set
            {
                if (this.isDisableEncryptionSettings != value)
                {
                    this.isDisableEncryptionSettings = value;
                    this.RaisePropertyChanged("IsDisableEncryptionSettings");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether save the document on disk encrypted or not.
        /// </summary>
        /// <value><c>True</c> if save the document encrypted and <c>false</c> otherwise.</value>
        public bool IsDocumentEncrypt
        {
            get
            {
                return this.isDocumentEncrypt;
            }
            set
            {
                if (this.isDocumentEncrypt != value)
                {
                    this.isDocumentEncrypt = value;
                    this.RaisePropertyChanged("IsDocumentEncrypt");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether external editing is enabled or not.
        /// </summary>
        /// <value><c>True</c> if external editing is enabled and <c>false</c> otherwise.</value>
        public bool IsEnableExternalEditing
        {
            get
            {
                return this.isEnableExternalEditing;
            }
            set
            {
                if (this.isEnableExternalEditing != value)
                {
                    this.isEnableExternalEditing = value;
                    this.RaisePropertyChanged("IsEnableExternalEditing");
                }
            }
        }

        /// <summary>
        /// The four preferred-action flags are separate bools. Setting one to true does not clear
        /// the others here, so more than one can be true at the same time.
        /// </summary>
        public bool IsPrintPreferred
        {
            get
            {
                return this.isPrintPreferred;
            }
            set
            {
                if (this.isPrintPreferred != value)
                {
                    this.isPrintPreferred = value;
                    this.RaisePropertyChanged("IsPrintPreferred");
                }
            }
        }

        public bool IsSavePreferred
        {
            get
            {
                return this.isSavePreferred;
            }
            set
            {
                if (this.isSavePreferred != value)
                {
                    this.isSavePreferred = value;
                    this.RaisePropertyChanged("IsSavePreferred");
                }
            }
        }

        public bool IsEmailPreferred
        {
            get
            {
                return this.isEmailPreferred;
            }
            set
            {
                if (this.isEmailPreferred != value)
                {
                    this.isEmailPreferred = value;
                    this.RaisePropertyChanged("IsEmailPreferred");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether external edit is selected .
        /// </summary>
        /// <value><c>True</c> if external editing is selected and <c>false</c> otherwise.</value>
        public bool IsExtEditPreferred
        {
            get
            {
                return this.isExtEditPreferred;
            }
            set
            {
                if (this.isExtEditPreferred != value)
                {
                    this.isExtEditPreferred = value;
                    this.RaisePropertyChanged("IsExtEditPreferred");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is Windows10 or not.
        /// </summary>
        /// <value><c>True</c> if windows10 and <c>false</c> otherwise.</value>
        public bool IsWindows10
        {
            // A stored flag that is not detected here, unlike CanChosePictures, which reads the
            // operating system version itself.
            get
            {
                return this.isWindows10;
            }
            set
            {
                if (this.isWindows10 != value)
                {
                    this.isWindows10 = value;
                    this.RaisePropertyChanged("IsWindows10");
                }
            }
        }

        public bool CanChosePictures
        {
            get
            {
                // Read on every get, with no notification. On Win32NT, a version of 6.2.9200 or
                // higher gives false; for example, 6.1 gives true. Any non-NT platform also gives
                // true.
                var osVersion = Environment.OSVersion;
                return !(osVersion.Platform == PlatformID.Win32NT && osVersion.Version >= new Version(6, 2, 9200, 0)); // Win8 and higher
            }
        }

        /// <summary>
        /// Gets or sets the import folder.
        /// </summary>
        /// <value>The folder path.</value>
        public string ImportDirectory
        {
            get
            {
                return this.importDirectory;
            }
            set
            {
                if (this.importDirectory != value)
                {
                    this.importDirectory = value;
                    this.RaisePropertyChanged("ImportDirectory");
                }
            }
        }

        /// <summary>
        /// Gets or sets the export folder.
        /// </summary>
        /// <value>The folder path.</value>
        public string ExportDirectory
        {
            get
            {
                return this.exportDirectory;
            }
            set
            {
                if (this.exportDirectory != value)
                {
                    this.exportDirectory = value;
                    this.RaisePropertyChanged("ExportDirectory");
                }
            }
        }

        /// <summary>
        /// Gets or sets the send app log command.
        /// </summary>
        /// <value>The send app log command.</value>
        public ICommand SendAppLogCommand
        {
            get { return this.sendAppLogcommand; }
            set
            {
                if (this.sendAppLogcommand != value)
                {
                    this.sendAppLogcommand = value;
                    this.RaisePropertyChanged("SendAppLogCommand");
                }
            }
        }

        public ICommand StartUpdaterCommand
        {
            get { return this.startUpdaterCommand; }
            set
            {
                if (this.startUpdaterCommand != value)
                {
                    this.startUpdaterCommand = value;
                    this.RaisePropertyChanged("StartUpdaterCommand");
                }
            }
        }
        #endregion

        #endregion

        #region Userinterface

        /// <summary>
        /// Exactly one of ScaleSize and FullSize is true for any PrintScale. For example, 100 gives
        /// FullSize, while 80, 120 or the initial 0 give ScaleSize.
        /// </summary>
        public bool ScaleSize
        {
            get { return this.PrintScale != 100; }
        }

        public bool FullSize
        {
            get { return this.PrintScale == 100; }
        }

        /// <summary>
        /// Gets or sets the percentage factor the Report is resized for printing.
        /// </summary>
        /// <value>The printscale.</value>
        public int PrintScale
        {
            get { return this.printScale; }
            set
            {
                if (this.printScale != value)
                {
                    this.printScale = value;

                    // All three names are raised because ScaleSize and FullSize have no setters
                    // and are derived from PrintScale. Without the two extra calls, a view bound
                    // to them would keep showing the old state.
                    this.RaisePropertyChanged("PrintScale");
                    this.RaisePropertyChanged("ScaleSize");
                    this.RaisePropertyChanged("FullSize");
                }
            }
        }

        /// <summary>
        /// Gets or sets the percentage factor used for UI resizing.
        /// </summary>
        /// <value>The UI scale.</value>
        public int UIScale
        {
            get
            {
                return this.uiScale;
            }
            set
            {
                // Only stored. Applying a scale goes through ScaleUIByFactor, which this setter
                // does not call, so the two are not kept in step here.
                if (this.uiScale != value)
                {
                    this.uiScale = value;
                    this.RaisePropertyChanged("UIScale");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the StartPage is shown in high contrast or not.
        /// </summary>
        /// <value><c>True</c> if the StartPage is shown in high contrast and <c>false</c> otherwise.</value>
        public bool IsHighContrastStartPage
        {
            get
            {
                return this.isHighContrastStartPage;
            }
            set
            {
                if (this.isHighContrastStartPage != value)
                {
                    this.isHighContrastStartPage = value;
                    this.RaisePropertyChanged("IsHighContrastStartPage");
                }
            }
        }

        /// <summary>
        /// Gets or sets the percentage factor for displaying a document.
        /// </summary>
        /// <value>The zoomlevel.</value>
        public int DocumentZoomLevel
        {
            get
            {
                return this.documentZoomLevel;
            }
            set
            {
                if (this.documentZoomLevel != value)
                {
                    this.documentZoomLevel = value;
                    this.RaisePropertyChanged("DocumentZoomLevel");
                }
            }
        }

        /// <summary>
        /// Passes the factor unchanged to the view. UIScale is not updated, and zero or negative
        /// factors are not checked here.
        /// </summary>
        public void ScaleUIByFactor(float factor)
        {
            this.ViewCore.ScaleUIByFactor(factor);
        }

        #endregion

        #region NET Admin

        /// <summary>
        /// Gets or sets the command to be invoked when the user activates the support mode.
        /// </summary>
        public ICommand ActivateSupportModeCommand
        {
            get
            {
                return this.activateSupportModeCommand;
            }
            set
            {
                if (this.activateSupportModeCommand != value)
                {
                    this.activateSupportModeCommand = value;
                    this.RaisePropertyChanged("ActivateSupportModeCommand");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value as to whether the support mode is active or not.
        /// </summary>
        public bool IsSupportModeActive
        {
            get
            {
                return this.isSupportModeActive;
            }
            set
            {
                // A stored flag; SupportToken and SupportTokenVaildUntil are not cleared when it
                // turns false.
                if (this.isSupportModeActive != value)
                {
                    this.isSupportModeActive = value;
                    this.RaisePropertyChanged("IsSupportModeActive");
                }
            }
        }

        public string SupportToken
        {
            get
            {
                return this.supportToken;
            }
            set
            {
                if (this.supportToken != value)
                {
                    this.supportToken = value;
                    this.RaisePropertyChanged("SupportToken");
                }
            }
        }

        /// <summary>
        /// Held as text rather than as a DateTime, so no expiry comparison happens in this class;
        /// the property name keeps the spelling Vaild.
        /// </summary>
        public string SupportTokenVaildUntil
        {
            get
            {
                return this.supportTokenVaildUntil;
            }
            set
            {
                if (this.supportTokenVaildUntil != value)
                {
                    this.supportTokenVaildUntil = value;
                    this.RaisePropertyChanged("SupportTokenVaildUntil");
                }
            }
        }

        #region sql

        public string SqlScript
        {
            get
            {
                return this.sqlScript;
            }
            set
            {
                // Holding the script does not run it. Running goes through whatever
                // ExecuteSqlQueryCommand or ExecuteSqlScriptCommand has been assigned.
                if (this.sqlScript != value)
                {
                    this.sqlScript = value;
                    this.RaisePropertyChanged("SqlScript");
                }
            }
        }

        public ICommand ExecuteSqlQueryCommand
        {
            get
            {
                return this.executeSqlQueryCommand;
            }
            set
            {
                if (this.executeSqlQueryCommand != value)
                {
                    this.executeSqlQueryCommand = value;
                    this.RaisePropertyChanged("ExecuteSqlQueryCommand");
                }
            }
        }

        public ICommand ExecuteSqlScriptCommand
        {
            get
            {
                return this.executeSqlScriptCommand;
            }
            set
            {
                if (this.executeSqlScriptCommand != value)
                {
                    this.executeSqlScriptCommand = value;
                    this.RaisePropertyChanged("ExecuteSqlScriptCommand");
                }
            }
        }

        public DataView QueryResultDataView
        {
            get
            {
                return this.queryResultDataView;
            }
            set
            {
                // Compared by reference. Reassigning the same DataView after its table is refilled
                // raises nothing here, although a DataView reports its own row changes to bound
                // grids through ListChanged.
                if (this.queryResultDataView != value)
                {
                    this.queryResultDataView = value;
                    this.RaisePropertyChanged("QueryResultDataView");
                }
            }
        }

        #endregion

        #endregion

        #region Signature

        /// <summary>
        /// A copy count kept in the Signature region; it is independent of the signature provider
        /// settings.
        /// </summary>
        public int CopyCountRisikobeurteilung
        {
            get
            {
                return this.copyCountRisikobeurteilung;
            }
            set
            {
                if (this.copyCountRisikobeurteilung != value)
                {
                    this.copyCountRisikobeurteilung = value;
                    this.RaisePropertyChanged("CopyCountRisikobeurteilung");
                }
            }
        }

        public List<Tuple<string, string>> SignatureProviders
        {
            get { return this.signatureProviders; }
            set
            {
                if (this.signatureProviders != value)
                {
                    this.signatureProviders = value;
                    this.RaisePropertyChanged("SignatureProviders");
                    // Also raises IsSignatureSupportEnabled, which has no setter and is computed
                    // from this list. For example, assigning an empty list turns it false and a
                    // list with one provider turns it true. Adding to the same list later changes
                    // the result without any notification.
                    this.RaisePropertyChanged("IsSignatureSupportEnabled");
                }
            }
        }

        public Tuple<string, string> SelectedSignatureProvider
        {
            get { return this.selectedSignatureProvider; }
            set
            {
                // Tuple does not overload !=, so a new tuple with the same two strings counts as a
                // change. The selection is not checked against SignatureProviders.
                if (this.selectedSignatureProvider != value)
                {
                    this.selectedSignatureProvider = value;
                    this.RaisePropertyChanged("SelectedSignatureProvider");
                }
            }
        }

        public bool IsSignatureSupportEnabled
        {
            get
            {
                // Both null and an empty list give false; Count is read again on each get.
                return this.signatureProviders != null && this.signatureProviders.Count > 0;
            }
        }

        #endregion

        #region QuickFilter Betriebe

        public bool IsBackToBetriebsList
        {
            get
            {
                return this.isBackToBetriebsList;
            }
            set
            {
                if (this.isBackToBetriebsList != value)
                {
                    this.isBackToBetriebsList = value;
                    this.RaisePropertyChanged("IsBackToBetriebsList");
                }
            }
        }

        /// <summary>
        /// IsTaetigkeitHistorie and IsTaetigkeitNotTimeline are separate flags; neither changes the
        /// other or the history validity pair.
        /// </summary>
        public bool IsTaetigkeitHistorie
        {
            get
            {
                return this.isTaetigkeitHistorie;
            }
            set
            {
                if (this.isTaetigkeitHistorie != value)
                {
                    this.isTaetigkeitHistorie = value;
                    this.RaisePropertyChanged("IsTaetigkeitHistorie");
                }
            }
        }

        public bool IsTaetigkeitNotTimeline
        {
            get
            {
                return this.isTaetigkeitNotTimeline;
            }
            set
            {
                if (this.isTaetigkeitNotTimeline != value)
                {
                    this.isTaetigkeitNotTimeline = value;
                    this.RaisePropertyChanged("IsTaetigkeitNotTimeline");
                }
            }
        }

        /// <summary>
        /// Unit and count for the activity history span, stored independently like the other
        /// validity pairs.
        /// </summary>
        public DeadLineUnit TaetigkeitHistorieValiditySelectedDlu
        {
            get
            {
                return this.taetigkeitHistorieValiditySelectedDlu;
            }
            set
            {
                if (this.taetigkeitHistorieValiditySelectedDlu != value)
                {
                    this.taetigkeitHistorieValiditySelectedDlu = value;
                    this.RaisePropertyChanged("TaetigkeitHistorieValiditySelectedDlu");
                }
            }
        }

        public int TaetigkeitHistorieValidityValue
        {
            get
            {
                return this.taetigkeitHistorieValidityValue;
            }
            set
            {
                if (this.taetigkeitHistorieValidityValue != value)
                {
                    this.taetigkeitHistorieValidityValue = value;
                    this.RaisePropertyChanged("TaetigkeitHistorieValidityValue");
                }
            }
        }

        /// <summary>
        /// Independent of IsTaetigkeitHistorie; this filter flag keeps its value when the history
        /// flag is off.
        /// </summary>
        public bool IsTaetigkeitenHistorieFilterBetriebe
        {
            get
            {
                return this.isTaetigkeitenHistorieFilterBetriebe;
            }
            set
            {
                if (this.isTaetigkeitenHistorieFilterBetriebe != value)
                {
                    this.isTaetigkeitenHistorieFilterBetriebe = value;
                    this.RaisePropertyChanged("IsTaetigkeitenHistorieFilterBetriebe");
                }
            }
        }

        #endregion

        #region Private

        #region Validation
        /// <summary>
        /// Validation method for ServerAddress.
        /// </summary>
        /// <param name="objectInstance">Dirty? Yes, but needed to have the same signature as the other validation methods.</param>
        /// <param name="memberName">Dirty? Yes, but needed to have the same signature as the other validation methods.</param>
        /// <returns>Error message or an empty string in case of success.</returns>
        private string ValidateServerAddress(object objectInstance, string memberName)
        {
            // Reads the field and ignores both parameters. Null and empty fail, while
            // whitespace-only text such as a single space passes, because IsNullOrEmpty does not
            // trim.
            if (string.IsNullOrEmpty(this.serverAddress))
            {
                return "Eine Server Adresse wird benötigt.";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Validation method for BehoerdeADVKennung.
        /// </summary>
        /// <param name="objectInstance">Dirty? Yes, but needed to have the same signature as the other validation methods.</param>
        /// <param name="memberName">Dirty? Yes, but needed to have the same signature as the other validation methods.</param>
        /// <returns>Error message or an empty string in case of success.</returns>
        private string ValidateBehoerdeADVKennung(object objectInstance, string memberName)
        {
            // Only the out target of TryParse; the parsed number is not used afterwards.
            int zahl = 0;
            // Length is checked before content, so lengths 1 to 5 get this message even when the
            // text is not numeric. For example, abc and 12345 both end here.
            if (!string.IsNullOrEmpty(this.behoerdeADVKennung) && this.behoerdeADVKennung.Length < 6)
            {
                return "Die ADV Kennung muss genau 6 Zeichen lang sein.";
            }
            else if (!string.IsNullOrEmpty(this.behoerdeADVKennung) && !int.TryParse(this.behoerdeADVKennung, out zahl))
            {
                // Reached for values of six or more characters. int.TryParse with default settings
                // accepts a leading sign and surrounding whitespace, so -12345 passes; 12a456
                // fails, and so does ten nines, which is too large for an int.
                return "Die ADV Kennung muss numerisch sein.";
            }
            else
            {
                // Also reached for null and empty values, so a blank identifier is accepted. Any
                // value of six or more characters that int.TryParse accepts ends here as well, for
                // example 1234567.
                return "";
            }
        }
        #endregion

        #endregion
        #endregion
    }
}
