/*
 * Drives the settings dialog from opening to closing. Run builds a fresh ConfigurationViewModel,
 * fills its catalogs and license flags, and binds every command. ShowConfigurationDialog then
 * copies the stored user and sync settings into it and shows it modally. Ok writes every field
 * back through AssignValue, stores the settings, saves or removes the crest image and raises
 * ConfigurationChangedEvent; Cancel only closes. Picking a culture switches the UI language at
 * once, and closing restores the earlier culture unless Ok ran. Because closing sets the view
 * model to null, the background workers for the connection test and the GTIN address check for
 * null before writing results.
 */
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.Views;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Settings;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.RemoteServices;
using MobileClientXT.RemoteServices.EntityAccessService;
using MobileClientXT.RemoteServices.UnifiedExportService;
using MobileClientXT.UI.Shared;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Waf.Applications;
using System.Waf.Foundation;
using System.Windows;
using System.Windows.Media.Imaging;
using WPFLocalizeExtension.Engine;
using WPFLocalizeExtension.Extensions;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Domain.External.Generated;
using System.Data;
using WPFLocalizeExtension.BaseExtensions;

namespace MobileClientXT.Applications.Controllers
{
	/// <summary>
	/// Configuration Controller
	/// </summary>
	[Export]
	public class ConfigurationController : ControllerBase.BaseController
	{
        /// <summary>
        /// Resource assembly and dictionary key prefix that every LocTextExtension and the i18N
        /// helper in this class use to resolve localized texts.
        /// </summary>
        private const string DICTIONARY = "MobileClientXT.Applications:Loc.ConfigurationControllerRes";
        #region private fields
        /// <summary>
        /// Created anew by each Run and set to null by CloseConfigDialog, so it is non-null only
        /// while a dialog built by Run is open or about to be shown.
        /// </summary>
        private ConfigurationViewModel configurationViewModel;
        /// <summary>
        /// UI culture captured when the dialog opens. CloseConfigDialog restores it so that a
        /// culture previewed through SelectedCulture is undone on Cancel; Ok sets it to null so the
        /// new culture stays.
        /// </summary>
        private CultureInfo oldCulture;
        private readonly ShellViewModel shellViewModel;
        private readonly IDataBaseProfileManager dataBaseProfileManager;
        private readonly ISystemDialogService systemDialogService;
        private readonly DelegateCommand okCommand;
        private readonly DelegateCommand cancelCommand;
        private readonly DelegateCommand testConnectionCommand;
        private readonly DelegateCommand browseForPictureDirectoryCommand;
        private readonly DelegateCommand browseForDocumentDirectoryCommand;
        private readonly DelegateCommand browseForFileDirectoryCommand;
        private readonly DelegateCommand browseForImportDirectoryCommand;
        private readonly DelegateCommand browseForExportDirectoryCommand;
        private readonly DelegateCommand browseForPictureAppCommand;
        private readonly DelegateCommand browseForOSKAppCommand;
        private readonly DelegateCommand showSysInfoCommand;
        private readonly DelegateCommand downloadPersonalDataCommand;
        private readonly DelegateCommand resetDatabaseCommand;
        private readonly DelegateCommand changeCrestCommand;
        private readonly DelegateCommand deleteCrestCommand;
        private readonly DelegateCommand qrSetCommand;
        private readonly DelegateCommand sendApplogCommand;
        private readonly DelegateCommand startUpdaterCommand;
        private readonly DelegateCommand activateSupportModeCommand;
        private readonly DelegateCommand executeSqlQueryCommand;
        private readonly DelegateCommand executeSqlScriptCommand;
        private readonly DelegateCommand optimizeDatabaseCommand;
        private readonly DelegateCommand browseForDbDirectoryCommand;
        /// <summary>
        /// Mirrors the view model's IsValid flag through ConfigurationViewModelChanged. It gates
        /// CanOk, and through CanOk also the database relocation.
        /// </summary>
        private bool isValid;
        /// <summary>
        /// True from the start of TestConnection until its completion handler runs;
        /// CanTestConnection returns its negation so only one test runs at a time.
        /// </summary>
        private bool isConnectionTestActive;
        /// <summary>
        /// Full path of the picture application. The view model only shows the file name without
        /// its extension, so the full path is kept here and written back by AssignUserSettings.
        /// </summary>
        private string pictureAppPath;
        /// <summary>
        /// Full path of the on-screen keyboard program, kept the same way as pictureAppPath while
        /// the view model shows only the short name.
        /// </summary>
        private string oskAppPath;
        /// <summary>
        /// Computed once in the constructor and handed to each new view model in Run. Entries are
        /// null for libraries whose DLL is not present.
        /// </summary>
        private readonly List<Tuple<string, string, string, string>> componentInfos;
        protected readonly ICatalogEntryRepository catalogEntryRepository;
        private BackgroundWorker connectionTestWorker;
        /// <summary>
        /// Sync settings built only from the dialog's current values for the connection test. The
        /// worker thread reads them and the completion handler logs the address, so the stored
        /// settings stay untouched by a test.
        /// </summary>
        private SyncSettings tempSettings;
        /// <summary>
        /// Fault written by the connection test worker and read by its completion handler after the
        /// worker finishes.
        /// </summary>
        private WSFault testFault;
        /// <summary>
        /// Filled by BenutzerDataDeserialziedHandler while DownloadPersonalData streams the user
        /// data, then read right after the streaming call returns.
        /// </summary>
        private benutzerType deserializedBenutzerData;
        #endregion
        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationController"/> class
        /// </summary>
        [ImportingConstructor]
        public ConfigurationController(CompositionContainer container, ShellViewModel shellViewModel,
            ISystemDialogService systemDialogService, IDataBaseProfileManager dataBaseProfileManager,
            ICatalogEntryRepository catalogEntryRepository)
            : base(container)
        {
            // The shell view model owns the window used as dialog owner; the profile manager gives
            // access to the database connection service used for size, location, reset, SQL and
            // optimization.
            this.shellViewModel = shellViewModel;
            this.systemDialogService = systemDialogService;
            this.dataBaseProfileManager = dataBaseProfileManager;
            this.catalogEntryRepository = catalogEntryRepository;

            // Only Ok, TestConnection, DownloadPersonalData and StartUpdater get CanExecute
            // predicates; every other command is always enabled.
            okCommand = new DelegateCommand(Ok, CanOk);
            cancelCommand = new DelegateCommand(Cancel);
            testConnectionCommand = new DelegateCommand(TestConnection, CanTestConnection);
            browseForImportDirectoryCommand = new DelegateCommand(BrowseForImportDirectory);
            browseForExportDirectoryCommand = new DelegateCommand(BrowseForExportDirectory);
            browseForPictureDirectoryCommand = new DelegateCommand(BrowseForPictureDirectory);
            browseForDocumentDirectoryCommand = new DelegateCommand(BrowseForDocumentDirectory);
            browseForFileDirectoryCommand = new DelegateCommand(BrowseForFileDirectory);
            browseForPictureAppCommand = new DelegateCommand(BrowseForPictureApp);
            browseForOSKAppCommand = new DelegateCommand(BrowseForOSKApp);
            showSysInfoCommand = new DelegateCommand(ShowSysInfo);
            downloadPersonalDataCommand = new DelegateCommand(DownloadPersonalData, CanDownloadPersonalData);
            resetDatabaseCommand = new DelegateCommand(ResetDatabase);
            changeCrestCommand = new DelegateCommand(ChangeCrest);
            deleteCrestCommand = new DelegateCommand(DeleteCrest);
            qrSetCommand = new DelegateCommand(SetQrCode);
            sendApplogCommand = new DelegateCommand(SendAppLog);
            startUpdaterCommand = new DelegateCommand(StartUpdater, CanStartUpdater);
            activateSupportModeCommand = new DelegateCommand(ActivateSupportMode);
            executeSqlQueryCommand = new DelegateCommand(ExecuteSqlQuery);
            executeSqlScriptCommand = new DelegateCommand(ExecuteSqlScript);
            optimizeDatabaseCommand = new DelegateCommand(OptimizeDatebase);
            browseForDbDirectoryCommand = new DelegateCommand(BrowseForDbDirectoryAndSetEnv);
            // Reads the version resources of these DLLs from the application directory once, so
            // the component list in the about section does not touch the disk on each Run.
            componentInfos = QueryComponentInfos(new[] {
                "fbembed", "CommandLine", "NLog", "IbatisNet.DataMapper", "FluentMigrator.Runner",
                "FirebirdSql.Data.FirebirdClient", "WpfApplicationFramework", "Ionic.Zip", "PdfSharp-WPF",
                "WPFFolderBrowser", "WPFToolkit.Extended", "DevExpress.XtraReports.v14.2", "Artefact",
                "AutoMapper", "EntityFramework", "Microsoft.Windows.Shell", "XDMessaging", "MahApps.Metro",
                "pdfium", "PdfiumViewer", "RefactorThis.GraphDiff", "System.Linq.Dynamic","DocumentFormat.OpenXml"
            });
            // Starts valid so Ok is enabled before the view model first reports IsValid.
            isValid = true;
        }

        /// <summary>
        /// Asks for confirmation, then mails the zipped application log to support through
        /// CreateMailWithAppLog and shows a failure message for any non-zero result.
        /// </summary>
        private void SendAppLog(object obj)
        {
            // FormatSegment1 puts the log file name into the localized confirmation text.
            WPFLocalizeExtension.Extensions.LocTextExtension text = new WPFLocalizeExtension.Extensions.LocTextExtension(ConfigurationController.DICTIONARY, "SendLog");
            text.FormatSegment1 = "app.log";

            // Passing the string "direct" as command parameter skips the yes/no question; any
            // other parameter, including null, shows it first.
            if (obj as String =="direct" || MessageWindowService.ShowQuestionYesNo(new LocTextExtension(ConfigurationController.DICTIONARY, "SendLog_Title").ResolveValue(), text.ResolveValue()))
            {
                // The account from GetFbUserSettings supplies the sender details that
                // CreateMailWithAppLog writes into the body and subject.
                int result = CreateMailWithAppLog(ConfigurationService.GetFbUserSettings().Account,true);
                if (result!=0)
                {
                    WPFLocalizeExtension.Extensions.LocTextExtension tex = new WPFLocalizeExtension.Extensions.LocTextExtension(ConfigurationController.DICTIONARY, "SendLogFail");
                    // A result of 27 chooses the SendLogFail_Admin text instead of the general
                    // SendLogFail text; any other non-zero result keeps the general one.
                    if (result==27)
                    {
                        tex = new WPFLocalizeExtension.Extensions.LocTextExtension(ConfigurationController.DICTIONARY, "SendLogFail_Admin");
                    }
                    tex.FormatSegment1 = "app.log";
                    MessageWindowService.ShowInfoMessage(new LocTextExtension(ConfigurationController.DICTIONARY, "SendLogFail_Title").ResolveValue(), tex.ResolveValue());
                }
            }
        }

        /// <summary>
        /// Enables the updater command only when UpdateService reports that it can check for
        /// updates.
        /// </summary>
        private bool CanStartUpdater()
        {
            return UpdateService.CanCheckForUpdates();
        }

        /// <summary>
        /// Starts the update with true as argument; any exception is logged with its message and
        /// the application keeps running.
        /// </summary>
        private void StartUpdater()
        {
            try
            {
                logger.Info("Closing App for Update Manual");
                var updateService = new UpdateService();
                updateService.StartUpdate(true);
            } catch (Exception e)
            {
                logger.Error("Konnte nicht updaten 20170907102301 Error: {0}", e.Message);
            }
        }

        /// <summary>
        /// Zips the log files, sends them by mail to LicenseSettings.SupportAddress and returns the
        /// SendMail result, where 0 is treated as success. Static, so it can be called without a
        /// controller instance.
        /// </summary>
        public static int CreateMailWithAppLog(Account sender, bool includeFileListing = true)
        {
            // With includeFileListing, CommonUtils.PrintProgramFiles is run for the application
            // directory and for the user settings directory, the latter with "TileCache" passed in
            // its array argument.
            if (includeFileListing)
            {
                CommonUtils.PrintProgramFiles(CommonUtils.GetApplicationDirectory(), 0, null);
                CommonUtils.PrintProgramFiles(CommonUtils.GetUserSettingsDirectory(false), 0, new[] {"TileCache"});
            }
            // The archive is written to applog.zip in the user settings directory; the using block
            // disposes it before the file is attached to the mail.
            using (var za = new ZipArchive(Path.Combine(CommonUtils.GetUserSettingsDirectory(), "applog.zip")))
            {
                za.AddFile(Path.Combine(CommonUtils.GetUserSettingsDirectory(), "app.log"));
                // Adds a second app.log from a log folder under LocalApplicationData, passing
                // "LUI_Log" as the second argument of AddFile.
                za.AddFile((Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "GALSANIALiveUpdate", "logs", "app.log")), "LUI_Log");
            }
            var mail = new MailService();
            mail.AddRecipientTo(LicenseSettings.SupportAddress);
            mail.AddAttachment(Path.Combine(CommonUtils.GetUserSettingsDirectory(), "applog.zip"));

            WPFLocalizeExtension.Extensions.LocTextExtension body = new WPFLocalizeExtension.Extensions.LocTextExtension(ConfigurationController.DICTIONARY, "SendLog_Body");
            WPFLocalizeExtension.Extensions.LocTextExtension subject = new WPFLocalizeExtension.Extensions.LocTextExtension(ConfigurationController.DICTIONARY, "SendLog_Subject");
            // Segment 1 of the body is a line break; segment 2 is filled below only when a sender
            // is known.
            body.FormatSegment1 = "\n";
            // The subject gets an underscore followed by twelve digits: year, month, day, hour and
            // minute of the local time.
            subject.FormatSegment1 = String.Format("_{0:yyyyMMddHHmm}", DateTime.Now);

            // With a null sender the second format segments stay unset, so body and subject carry
            // no personal details.
            if (sender != null)
            {
                // Seven values joined by line breaks, with an empty line between the person (name
                // and position) and the authority (name, street, postcode and town, town, phone).
                body.FormatSegment2 = String.Format("{0}\n{1}\n\n{2}\n{3}\n{4}\n{5}\n{6}",
                    sender.Personal.CompleteName, sender.Personal.Dienststellung,
                    sender.Behoerde.Bezeichnung, sender.Behoerde.StrasseHausnummer, sender.Behoerde.PlzOrt,
                    sender.Behoerde.Ort, sender.Behoerde.Telefon);
                // Appends the sender's full name in parentheses, prefixed by an underscore, to the
                // subject.
                subject.FormatSegment2 = "_("+sender.Personal.CompleteName+")";
            }

            var result = mail.SendMail(subject.ResolveValue(), body.ResolveValue());


            // On success the zip is deleted; on any other result it is left in place and the
            // result code is logged.
            if (result == 0)
            {
                File.Delete(Path.Combine(CommonUtils.GetUserSettingsDirectory(), "applog.zip"));
            }
            else
            {
                ControllerBase.BaseController.logger.Info("Email konnte nicht versendet werden. MApi Error: "+result.ToString());
            }

            return result;
        }

        #endregion

        #region public methods
        /// <summary>
        /// Initialize settings controller
        /// </summary>
        public void Initialize()
        {
            // Raises ConfigurationChangedEvent once so subscribers can apply the current settings
            // at start-up without the dialog being opened.
            OnRaiseConfigurationChangedEvent(new EventArgs());
        }

        /// <summary>
        /// Runs settings controller
        /// </summary>
        public void Run()
        {
            // Resets the cached validity because the new view model starts without having reported
            // IsValid.
            isValid = true;
            // A new view model is created on every Run, so Run must be called before
            // ShowConfigurationDialog, which reads the catalogs set up here.
            configurationViewModel = ViewFactoryService.CreateViewWithViewModel<ConfigurationViewModel>();
            // Feature flags shown by the dialog come partly from the license info and partly from
            // the stored user settings.
            configurationViewModel.IsSyncSetupVisible = ConfigurationService.GetLicenseInfo().AllowSyncSettingsModification;
            configurationViewModel.IsKontrolleEnabled = ConfigurationService.IsKontrolleEnabled();
            configurationViewModel.IsProbenahmeEnabled = ConfigurationService.IsProbenahmeEnabled();
            // Hygiene sampling settings are shown only when that sampling is enabled, the
            // license's Fachbereich settings are LmFachbereichSettings, and their sampling
            // settings are not marked global; the NRKP flag below follows the same three-part
            // rule.
            configurationViewModel.IsHygProbenahme = ConfigurationService.IsHygProbenahmeEnabled() && ConfigurationService.GetLicenseInfo().GetFachbereichSettings() is LmFachbereichSettings && !((LmFachbereichSettings)ConfigurationService.GetLicenseInfo().GetFachbereichSettings()).IsProbenahmeSettingsGlobal;
            configurationViewModel.IsNrkpProbenahme = ConfigurationService.IsNrkpProbenahmeEnabled() && ConfigurationService.GetLicenseInfo().GetFachbereichSettings() is LmFachbereichSettings && !((LmFachbereichSettings)ConfigurationService.GetLicenseInfo().GetFachbereichSettings()).IsProbenahmeSettingsGlobal;
            configurationViewModel.IsRisikobeurteilungEnabled = ConfigurationService.IsRisikoBeurteilungEnabled();
			configurationViewModel.IsPersonalSettingModificationAllowed = ConfigurationService.GetLicenseInfo().AllowPersonalSettingsModification;
			configurationViewModel.IsInternetDienst = ConfigurationService.GetLicenseInfo().InternetServicesEnabled;
			configurationViewModel.IsKartenDienst = ConfigurationService.GetUserSettings().MapServices;
			configurationViewModel.IsEmailSofortVersand = ConfigurationService.GetUserSettings().IsEmailImmediate;
			configurationViewModel.IsGtinDienst = ConfigurationService.GetUserSettings().GtinServices;
			configurationViewModel.IsRechtschreibung = ConfigurationService.GetUserSettings().SpellCheck;
            configurationViewModel.IsOnScreenKeyboard = ConfigurationService.GetUserSettings().IsOnScreenKeyboardEnabled;
            configurationViewModel.IsDisableEncryptionSettings = ConfigurationService.GetLicenseInfo().IsDisableEncryptionSettings;
            configurationViewModel.IsClipboardEnabled = ConfigurationService.GetUserSettings().IsClipboardEnabled;
            configurationViewModel.IsExportOnMobileEnabled = ConfigurationService.GetLicenseInfo().IsExportOnMobileEnabled;
            configurationViewModel.IsTaetigkeitHistorie = ConfigurationService.IsTaetigkeitenHistorieEnabled();

            // Without an active Fachbereich the catalogs are empty lists, so no repository is
            // queried.
            configurationViewModel.PresetKontrollartKatalog = FbGlobal.Current != FbGlobal.MobilFachbereich.None ? catalogEntryRepository.ListAndSortByPosition<KontrollartenCatalogEntry>() : new List<KontrollartenCatalogEntry>();
            // A placeholder with an empty Code is put at index 0. ShowConfigurationDialog falls
            // back to this entry when no stored code matches, and selecting it saves the empty
            // code.
            configurationViewModel.PresetKontrollartKatalog.Insert(0, new KontrollartenCatalogEntry { Name = new LocTextExtension(DICTIONARY, "AutomatischeVorbelegung").ResolveValue(), Code = "" });
            configurationViewModel.UntersuchungsamtKatalog = FbGlobal.Current != FbGlobal.MobilFachbereich.None ? catalogEntryRepository.ListAll<UntersuchungsAemterCatalogEntry>().ToList() : new List<UntersuchungsAemterCatalogEntry>();
            // The inspection office catalog gets the same kind of index-0 placeholder, used as
            // fallback in AssignViewModelPropertiesUserSettings.
            configurationViewModel.UntersuchungsamtKatalog.Insert(0, new UntersuchungsAemterCatalogEntry { ShortName = new LocTextExtension(DICTIONARY, "KeineVorbelegung").ResolveValue(), Code = "" });
            // The staff catalog has no placeholder, so an unmatched ExternalId leaves its
            // selection null.
            configurationViewModel.BehoerdenPersonalKatalog = FbGlobal.Current != FbGlobal.MobilFachbereich.None ? catalogEntryRepository.ListAll<BehoerdenPersonalCatalogEntry>().ToList() : new List<BehoerdenPersonalCatalogEntry>();
            configurationViewModel.OkCommand = okCommand;
            configurationViewModel.CancelCommand = cancelCommand;
            configurationViewModel.TestConnectionCommand = testConnectionCommand;
            configurationViewModel.BrowseForPictureDirectoryCommand = browseForPictureDirectoryCommand;
            configurationViewModel.BrowseForDocumentDirectoryCommand = browseForDocumentDirectoryCommand;
            configurationViewModel.BrowseForFileDirectoryCommand = browseForFileDirectoryCommand;
            configurationViewModel.BrowseForImportDirectoryCommand = browseForImportDirectoryCommand;
            configurationViewModel.BrowseForExportDirectoryCommand = browseForExportDirectoryCommand;
            configurationViewModel.BrowseForPictureAppCommand = browseForPictureAppCommand;
            configurationViewModel.BrowseForOSKAppCommand = browseForOSKAppCommand;
            configurationViewModel.ConfigShowSysInfo = showSysInfoCommand;
            configurationViewModel.DownloadPersonalDataCommand = downloadPersonalDataCommand;
            configurationViewModel.ResetDatabaseCommand = resetDatabaseCommand;
            configurationViewModel.OptimizeDatabaseCommand = optimizeDatabaseCommand;
            configurationViewModel.ChangeCrestCommand = changeCrestCommand;
            configurationViewModel.RemoveCrestCommand = deleteCrestCommand;
            // The remove-crest button starts hidden; DeleteCrest also hides it.
            configurationViewModel.RemoveCrestVisible = Visibility.Hidden;
            configurationViewModel.QrSetCommand = qrSetCommand;
            configurationViewModel.SendAppLogCommand = sendApplogCommand;
            configurationViewModel.StartUpdaterCommand = startUpdaterCommand;
            configurationViewModel.ActivateSupportModeCommand = activateSupportModeCommand;
            configurationViewModel.ExecuteSqlQueryCommand = executeSqlQueryCommand;
            configurationViewModel.ExecuteSqlScriptCommand = executeSqlScriptCommand;
            configurationViewModel.ChangeDbLocationCommand = browseForDbDirectoryCommand;

            // From here on, changes to IsValid, the connection fields and SelectedCulture reach
            // ConfigurationViewModelChanged, including those made while ShowConfigurationDialog
            // fills the view model.
            configurationViewModel.PropertyChanged += ConfigurationViewModelChanged;
            // The full version string is obtained from the composition container under the
            // contract name ApplicationVersionFull.
            configurationViewModel.ClientVersion = Container.GetExportedValue<string>("ApplicationVersionFull");
            // If the database settings cannot be read, DatabaseSize is left unset and the dialog
            // still opens.
            try
            {
                configurationViewModel.DatabaseSize = string.Format("{0} MB", dataBaseProfileManager.GetConnectionService().GetDatabaseSettings().SizeInMegaByte);
            }
            catch { }

            var copyright = new WPFLocalizeExtension.Extensions.LocTextExtension(ConfigurationController.DICTIONARY, "Copyright");
            copyright.FormatSegment1 = DateTime.Now.Year.ToString(CultureInfo.InvariantCulture);
            configurationViewModel.Copyright = copyright.ResolveValue();
            // Only LicenseType.Full is shown as the full version; every other license type is
            // shown as the demo version.
            configurationViewModel.LicenseDescription = (ConfigurationService.GetLicenseInfo().LicenseType == LicenseType.Full) ? new LocTextExtension(DICTIONARY, "Vollversion").ResolveValue() : new LocTextExtension(DICTIONARY, "Demoversion").ResolveValue();
            configurationViewModel.ExtensionInfos = ExtensionManager.ListExtensions();
            configurationViewModel.ReportInfos = ReportManager.ListReports();
            configurationViewModel.UserDir = CommonUtils.GetUserSettingsDirectory();
            // Database location and encryption are read only for a licensed program with an active
            // Fachbereich.
            if (!ConfigurationService.IsProgramUnlicensed() && FbGlobal.Current != FbGlobal.MobilFachbereich.None)
            {
                configurationViewModel.DatabaseLocation = dataBaseProfileManager.GetConnectionService().GetDatabaseSettings().DatabaseLocation;
                configurationViewModel.IsDatabaseEncrypted = dataBaseProfileManager.GetConnectionService().GetDatabaseSettings().IsEncrypted;
            }
            configurationViewModel.ComponentInfos = componentInfos;
            UpdateSupportModeStatus();

            // A fresh Run always leaves the connection test enabled, even if a worker from an
            // earlier dialog is still running.
            isConnectionTestActive = false;
            // Called without a parameter, so the GTIN service address is looked up for "%s" in the
            // background and shown once the worker finishes.
            SetQrCode();
            if (configurationViewModel != null)
            {
                configurationViewModel.ReportInfos = ReportManager.ListReports();
            }
            // Lets every bound command re-query its CanExecute state for the new view model.
            UpdateCommands();
        }

        private Tuple<string, string, string, string> GetInfoFromLibrary(string libName)
        {
            var path = Path.Combine(CommonUtils.GetApplicationDirectory(), libName + ".dll");
            if (File.Exists(path))
            {
                var fvi = FileVersionInfo.GetVersionInfo(path);
                return new Tuple<string, string, string, string>(string.IsNullOrEmpty(fvi.ProductName) ? fvi.InternalName : fvi.ProductName, fvi.LegalCopyright, fvi.FileVersion, fvi.FileDescription);
            }
            return null;
        }

        /// <summary>
        /// Produces one entry per requested name in the given order, including null entries for
        /// missing DLLs. An exception while reading is logged and the list is returned.
        /// </summary>
        private List<Tuple<string, string, string, string>> QueryComponentInfos(params string[] componentNames)
        {
            var result = new List<Tuple<string, string, string, string>>();
            try
            {
                result.AddRange(componentNames.Select(GetInfoFromLibrary));
            }
            catch (Exception exception)
            {
                logger.Error("(20141027110013) " + exception);
            }
            return result;
        }

        /// <summary>
        /// Lists the current user's certificates that Find with FindByTimeValid and validOnly set
        /// to true returns for the present time, each wrapped in a CertificateDescriptor.
        /// </summary>
        private IEnumerable<CertificateDescriptor> GetClientCertificates()
        {
            var list = new List<CertificateDescriptor>();
            // Opened with OpenExistingOnly, so the store is not created if it does not exist.
            var store = new X509Store(StoreLocation.CurrentUser);
            store.Open(OpenFlags.OpenExistingOnly);
            var certCollection = store.Certificates;
            var currentCerts = certCollection.Find(X509FindType.FindByTimeValid, DateTime.Now, true);
            foreach (var cert in currentCerts)
            {
                var certDesc = new CertificateDescriptor();
                certDesc.Issuer = cert.IssuerName.Format(true);
                certDesc.Subject = cert.SubjectName.Format(true);
                certDesc.SerialNumber = cert.SerialNumber;
                // The readable "issued for" and "issued by" names are the CN values of subject and
                // issuer, as extracted by ExtractX500TokenValue.
                certDesc.IssuedFor = ExtractX500TokenValue("CN", cert.Subject);
                certDesc.IssuedBy = ExtractX500TokenValue("CN", cert.Issuer);
                list.Add(certDesc);
            }
            return list;
        }

        /// <summary>
        /// Builds the selectable UI cultures from the resource folders next to the application plus
        /// de-DE, which is always offered, and returns them sorted by display name.
        /// </summary>
        private static IEnumerable<CultureInfo> GetCultures()
        {
            var cultureList = new List<CultureInfo>(CultureInfo.GetCultures(CultureTypes.SpecificCultures));
            var result = new List<CultureInfo>();
            var appDirectory = new DirectoryInfo(CommonUtils.GetApplicationDirectory());
            // Two-letter folders such as "en" match every specific culture whose name starts with
            // them, for example en-US and en-GB; five-character folders such as "fr-FR" match that
            // culture.
            var directories = appDirectory.GetDirectories("??");
            var folders = directories.Select(info => info.Name).ToList();
            directories = appDirectory.GetDirectories("??-??");
            folders.AddRange(directories.Select(info => info.Name));
            folders.Add("de-DE");
            // Check available Cultures
            foreach (var folder in folders)
            {
                foreach (var cultureInfo in cultureList)
                {
                    // The Contains check keeps each culture once even when both a neutral folder
                    // and a specific folder match it.
                    if (cultureInfo.Name.StartsWith(folder) && !result.Contains(cultureInfo))
                    {
                        result.Add(cultureInfo);
                    }
                }
            }
            // Sorting uses CultureInfoComparer, which orders by display name ordinally.
            result.Sort(new CultureInfoComparer());
            return result;
        }

        /// <summary>
        /// Returns the value of the first comma-separated pair that contains searchToken anywhere,
        /// case-insensitively, or an empty string when none does or x500Name is null or empty.
        /// </summary>
        private string ExtractX500TokenValue(string searchToken, string x500Name)
        {
            string result = "";

            if (!String.IsNullOrEmpty(x500Name))
            {
                // Example: "CN=Client01, O=Example" splits into "CN=Client01" and " O=Example";
                // the first contains "CN", so its part after '=' gives "Client01".
                string[] tokenValuePairs = x500Name.Split(',');
                foreach (string tokenValuePair in tokenValuePairs)
                {
                    if ((tokenValuePair.IndexOf(searchToken, StringComparison.OrdinalIgnoreCase)) > -1)
                    {
                        String[] xx = tokenValuePair.Split('=');
                        // A matching pair without '=' ends the search and leaves the empty result.
                        if (xx.Length < 2)
                        {
                            break;
                        }
                        // Only the text between the first and second '=' is returned.
                        result = xx[1];
                        break;
                    }
                }
            }
            return result;
        }
        #endregion

        #region events
        /// <summary>
        /// Notifies when the configuration has changed.
        /// </summary>
        public event EventHandler<EventArgs> ConfigurationChangedEvent;

        /// <summary>
        /// Copies the delegate to a local first so that a handler unsubscribing between the null
        /// check and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnRaiseConfigurationChangedEvent(EventArgs e)
        {
            var handler = ConfigurationChangedEvent;
            if (handler != null)
            {
                handler.Invoke(this, e);
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Reacts to view model changes: validity updates the Ok state, the three connection fields
        /// update the download and test commands, and a new culture is applied at once.
        /// </summary>
        void ConfigurationViewModelChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsValid")
            {
                // Caches the flag that CanOk returns before asking the commands to re-query.
                isValid = configurationViewModel.IsValid;
                UpdateCommands();
            }
            else if (e.PropertyName == "RemoteUsername")
            {
                // RemoteUsername, RemoteDomain and ServerAddress feed CanDownloadPersonalData, so
                // its button state has to be refreshed.
                UpdateCommands();
            }
            else if (e.PropertyName == "RemoteDomain")
            {
                UpdateCommands();
            }
            else if (e.PropertyName == "ServerAddress")
            {
                UpdateCommands();
            }
            else if (e.PropertyName == "SelectedCulture")
            {
                // The culture preview takes effect immediately; CloseConfigDialog restores
                // oldCulture unless Ok cleared it.
                ChangeCulture();
            }
        }
        /// <summary>
        /// Shows the configuration dialog.
        /// </summary>
        public void ShowConfigurationDialog()
        {
            // Requires Run to have created the view model. User settings are assigned before sync
            // settings, and the culture to restore is captured afterwards, just before the modal
            // dialog opens.
            AssignViewModelPropertiesUserSettings(ConfigurationService.GetUserSettings());
            AssignViewModelPropertiesSyncSettings(ConfigurationService.GetUserSettings().SyncSettings);
            oldCulture = LocalizeDictionary.Instance.Culture;
            // ShowDialog is modal with the shell's view as owner; Ok and Cancel end it through
            // CloseConfigDialog.
            configurationViewModel.ShowDialog(shellViewModel.View);
        }

        /// <summary>
        /// Copies every stored user setting into the view model: account details, UI and document
        /// options, per-activity email and validity settings, and the crest image.
        /// </summary>
        private void AssignViewModelPropertiesUserSettings(UserSettings userSettings)
        {
            // Personal and authority fields come from the Account of the Fachbereich-specific user
            // settings.
            configurationViewModel.PersonalNummer = userSettings.GetFachbereichUserSettings().Account.Personal.Nummer;
            configurationViewModel.PersonalVorname = userSettings.GetFachbereichUserSettings().Account.Personal.Vorname;
            configurationViewModel.PersonalNachname = userSettings.GetFachbereichUserSettings().Account.Personal.Nachname;
            configurationViewModel.PersonalDienststellung = userSettings.GetFachbereichUserSettings().Account.Personal.Dienststellung;
            configurationViewModel.PersonalTelefon = userSettings.GetFachbereichUserSettings().Account.Personal.Telefon;
            configurationViewModel.PersonalFAX = userSettings.GetFachbereichUserSettings().Account.Personal.Fax;
            configurationViewModel.PersonalEmail = userSettings.GetFachbereichUserSettings().Account.Personal.Email;
            configurationViewModel.PersonalInternet = userSettings.GetFachbereichUserSettings().Account.Personal.Internet;
            // Selects the staff catalog entry whose Code equals the stored ExternalId, or null
            // when none matches.
            configurationViewModel.SelectedbehoerdenPersonalKatalogEntry = configurationViewModel.BehoerdenPersonalKatalog.FirstOrDefault(x => x.Code.Equals(userSettings.GetFachbereichUserSettings().Account.Personal.ExternalId));
            configurationViewModel.BehoerdeBezeichnung = userSettings.GetFachbereichUserSettings().Account.Behoerde.Bezeichnung;
            configurationViewModel.BehoerdeStrasse = userSettings.GetFachbereichUserSettings().Account.Behoerde.Strasse;
            configurationViewModel.BehoerdeHausnummer = userSettings.GetFachbereichUserSettings().Account.Behoerde.Hausnummer;
            configurationViewModel.BehoerdeAdresse2 = userSettings.GetFachbereichUserSettings().Account.Behoerde.ZusatzBezeichnung;
            configurationViewModel.BehoerdePostleitzahl = userSettings.GetFachbereichUserSettings().Account.Behoerde.Postleitzahl;
            configurationViewModel.BehoerdeOrt = userSettings.GetFachbereichUserSettings().Account.Behoerde.Ort;
            configurationViewModel.BehoerdeEmail = userSettings.GetFachbereichUserSettings().Account.Behoerde.Email;
            configurationViewModel.BehoerdeInternet = userSettings.GetFachbereichUserSettings().Account.Behoerde.Internet;
            configurationViewModel.BehoerdeTelefon = userSettings.GetFachbereichUserSettings().Account.Behoerde.Telefon;
            configurationViewModel.BehoerdeFAX = userSettings.GetFachbereichUserSettings().Account.Behoerde.Fax;
            configurationViewModel.BehoerdeADVKennung = userSettings.GetFachbereichUserSettings().Account.Behoerde.ADVKennung;
            configurationViewModel.BehoerdeKreisKennung = userSettings.GetFachbereichUserSettings().Account.Behoerde.KreisKennung;
            configurationViewModel.Verwaltungsgericht = userSettings.GetFachbereichUserSettings().Account.Behoerde.Verwaltungsgericht;
            configurationViewModel.Grussformel = userSettings.GetFachbereichUserSettings().Account.Behoerde.Grussformel;
            // Falls back to the placeholder at index 0 that Run inserted when the stored code
            // matches no entry.
            configurationViewModel.SelectedUAmtKatalogEntry = configurationViewModel.UntersuchungsamtKatalog.FirstOrDefault(x => x.Code.Equals(userSettings.GetFachbereichUserSettings().Account.Behoerde.UntersuchungsamtCode)) ?? configurationViewModel.UntersuchungsamtKatalog[0];

            // Stored as a factor and shown as a percentage: a factor of 1.25 becomes 125.
            configurationViewModel.UIScale = Convert.ToInt32(userSettings.UIScaleFactor * 100.0f);
            configurationViewModel.IsHighContrastStartPage = userSettings.IsHighContrastStartPageEnabled;
            configurationViewModel.DocumentZoomLevel = userSettings.DocumentZoomLevel;
            configurationViewModel.CultureInfoList = GetCultures();
            // Since Run subscribed ConfigurationViewModelChanged, this assignment can reach
            // ChangeCulture if the view model raises SelectedCulture here; ShowConfigurationDialog
            // reads oldCulture only after this method returns.
            configurationViewModel.SelectedCulture = new CultureInfo(userSettings.Culture);
            configurationViewModel.PictureDirectory = userSettings.PictureDirectory;
            configurationViewModel.PictureQuality = userSettings.PictureQuality;
            configurationViewModel.IsPresetUploadPictures = userSettings.IsPresetUploadPictures;
            configurationViewModel.DocumentDirectory = userSettings.DocumentDirectory;
            configurationViewModel.FileDirectory = userSettings.FileDirectory;
            // The full path is kept in the field; the view model gets only the file name without
            // extension.
            pictureAppPath = userSettings.PictureAppPath;
            if (!string.IsNullOrEmpty(pictureAppPath))
            {
                // For "C:\Tools\paint.exe" the last separator is at 8, so start is 9; the last dot
                // is at 14, so length is 14 - 9 = 5 and the name shown is "paint".
                int start = Math.Max(0, pictureAppPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                int length = Math.Min(pictureAppPath.LastIndexOf('.'), pictureAppPath.Length - 1) - start;
                configurationViewModel.PictureAppPath = pictureAppPath.Substring(start, length);
            }
            configurationViewModel.PicturenameTemplate = userSettings.PicturenameTemplate;
            configurationViewModel.FilenameTemplate = userSettings.FilenameTemplate;
            configurationViewModel.IsWindows10 = userSettings.IsWindows10;
            configurationViewModel.IsPrintPreferred = userSettings.IsPrintPrefered;
            configurationViewModel.IsSavePreferred = userSettings.IsSavePrefered;
            configurationViewModel.IsEmailPreferred = userSettings.IsEmailPrefered;
            configurationViewModel.IsExtEditPreferred = userSettings.IsExtEditPrefered;
            configurationViewModel.IsDocumentEncrypt = userSettings.IsDocumentEncrypt;
            configurationViewModel.IsEnableExternalEditing = userSettings.IsEnableExternalEditing;
            configurationViewModel.IsProvideLocationInfo = userSettings.ProvideLocationInfo;
            configurationViewModel.IsKartenDienst = userSettings.MapServices;
            configurationViewModel.IsEmailSofortVersand = userSettings.IsEmailImmediate;
            configurationViewModel.IsGtinDienst = userSettings.GtinServices;
            configurationViewModel.IsRechtschreibung = userSettings.SpellCheck;
            configurationViewModel.IsClipboardEnabled = userSettings.IsClipboardEnabled;
            configurationViewModel.IsOnScreenKeyboard = userSettings.IsOnScreenKeyboardEnabled;
            // The keyboard path gets the same treatment as the picture application path: full path
            // in the field, short name in the view model.
            oskAppPath = userSettings.OnScreenKeyboardPath;
            if (!string.IsNullOrEmpty(oskAppPath))
            {
                int start = Math.Max(0, oskAppPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                int length = Math.Min(oskAppPath.LastIndexOf('.'), oskAppPath.Length - 1) - start;
                configurationViewModel.OnScreenKeyboardPath = oskAppPath.Substring(start, length);
            }
            configurationViewModel.IsBackToBetriebsList = userSettings.IsBackToBetriebsList;
            configurationViewModel.IsExportOnMobile = userSettings.IsExportOnMobile;
            configurationViewModel.IsImportFromMobile = userSettings.IsImportFromMobile;
            // The view model shows the opposite of the stored timeline flag, and
            // AssignUserSettings negates it again when saving.
            configurationViewModel.IsTaetigkeitNotTimeline = !userSettings.IsTaetigkeitTimeline;
            configurationViewModel.IsTaetigkeitenHistorieFilterBetriebe = userSettings.IsTaetigkeitenHistorieFilterBetriebe;
            configurationViewModel.TaetigkeitHistorieValiditySelectedDlu = userSettings.TaetigkeitHistorieValidityUnit;
            configurationViewModel.TaetigkeitHistorieValidityValue = userSettings.TaetigkeitHistorieValidityValue;
            // Providers are listed from the signature device manager; the selection is the one
            // whose Item1 equals the stored ActiveSignatureProvider, or null.
            var signatureDeviceManager = Container.GetExportedValue<ISignatureDeviceManager>();
            configurationViewModel.SignatureProviders = signatureDeviceManager.ListLoadedProviders().ToList();
            configurationViewModel.SelectedSignatureProvider = configurationViewModel.SignatureProviders.FirstOrDefault(sp => sp.Item1 == userSettings.ActiveSignatureProvider);
            // Falls back to the "automatic preset" placeholder at index 0 when the stored
            // Kontrollart code matches no entry.
            configurationViewModel.SelectedKontrollartCatalogEntry = configurationViewModel.PresetKontrollartKatalog.FirstOrDefault(x => x.Code.Equals(userSettings.GetFachbereichUserSettings().PreselectKontrollartCode)) ?? configurationViewModel.PresetKontrollartKatalog[0];
            configurationViewModel.IsBetriebsstaetteHidden = userSettings.IsBetriebsstaetteHidden;
            configurationViewModel.IsPrefixFeststellungstext = userSettings.IsPrefixTextFeststellung;
            configurationViewModel.IsSingleAssignVerstoss = userSettings.IsSingleAssignVerstoss;
            configurationViewModel.KontrolleValiditySelectedDlu = userSettings.KontrolleValidityUnit;
            configurationViewModel.KontrolleValidityValue = userSettings.KontrolleValidityValue;
            configurationViewModel.IsKontrolleVerstossbehebungVorbelegung = userSettings.IsKontrolleVerstossbehebungVorbelegung;
            // The remedy deadline is stored as one DeadLine and shown as separate unit and value
            // fields.
            configurationViewModel.KontrolleVerstossbehebungVorbelegungSelectedDlu = userSettings.KontrolleVerstossbehebungVorbelegung.Unit;
            configurationViewModel.KontrolleVerstossbehebungVorbelegungValue = userSettings.KontrolleVerstossbehebungVorbelegung.Value;
            configurationViewModel.IsWarnSignKontrolle = userSettings.IsWarnSignKontrolle;
            configurationViewModel.IsPresetChecklists = userSettings.IsPresetDefaultsOnChecklist;
            configurationViewModel.IsAutoGenerateChecklistDocument = userSettings.IsAutoGenerateChecklistDocument;
            configurationViewModel.IsAutoGenerateAttachmentDocument = userSettings.IsAutoGenerateAttachmentDocument;
            configurationViewModel.IsAutoVerstoss = userSettings.IsKontrollpunktAutoVerstoss;
            configurationViewModel.CopyCountKontrolle = userSettings.CopyCountKontrolle;
            configurationViewModel.IsKontrolleEmail = userSettings.GetFachbereichUserSettings().IsKontrolleEmail;
            configurationViewModel.IsKontrolleEmailCC = userSettings.GetFachbereichUserSettings().IsKontrolleEmailCC;
            configurationViewModel.IsKontrolleAttachImagesToEmails = userSettings.GetFachbereichUserSettings().IsKontrolleAttachImagesToEmails;
            configurationViewModel.IsKontrolleAttachAllFilesToEmails = userSettings.GetFachbereichUserSettings().IsKontrolleAttachAllFilesToEmails;
            configurationViewModel.FurtherRecipientsKontrolle = userSettings.GetFachbereichUserSettings().FurtherRecipientsKontrolle;
            configurationViewModel.EmailSubjectKontrolle = userSettings.GetFachbereichUserSettings().EmailSubjectKontrolle;
            configurationViewModel.EmailBodyKontrolle = userSettings.GetFachbereichUserSettings().EmailBodyKontrolle;
            configurationViewModel.IsUhrzeitKontrolle = userSettings.IsPresetUhrzeitKontrolle;
			configurationViewModel.IsUhrzeitEndeKontrolle = userSettings.IsPresetUhrzeitEndeKontrolle;
            configurationViewModel.AktenzeichenMask = userSettings.GetFachbereichUserSettings().AktenzeichenMask;
            configurationViewModel.IsStoreReportSettings = userSettings.GetFachbereichUserSettings().IsStoreReportSettings;
            configurationViewModel.IsAlternativeVerstossAnsicht = userSettings.GetFachbereichUserSettings().AlternativeVerstossErfassung;
            configurationViewModel.KontrolleCatalogOrder = userSettings.KontrollpunktCatalogOrder;
            configurationViewModel.LastProbeNummer = userSettings.LastProvidedNumber;
            configurationViewModel.LastHygProbeNummer = userSettings.LastProvidedHygNumber;
            configurationViewModel.LastNrkpProbeNummer = userSettings.LastProvidedNrkpNumber;
            configurationViewModel.IsAutoProbenahmeNummer = userSettings.IsAutoProvideNumber;
            configurationViewModel.LastFmProbeNummer = userSettings.LastProvidedFmNumber;
            configurationViewModel.IsAutoHygProbenahmeNummer = userSettings.IsAutoProvideHygNumber;
            configurationViewModel.IsAutoNrkpProbenahmeNummer = userSettings.IsAutoProvideNrkpNumber;
            configurationViewModel.IsAutoFmProbenahmeNummer = userSettings.IsAutoProvideFmNumber;
            configurationViewModel.IsAutoProbenahmeNummerReset = userSettings.IsAutoResetNumber;
            configurationViewModel.IsAutoHygProbenahmeNummerReset = userSettings.IsAutoResetHygNumber;
            configurationViewModel.IsAutoNrkpProbenahmeNummerReset = userSettings.IsAutoResetNrkpNumber;
            configurationViewModel.IsAutoFmProbenahmeNummerReset = userSettings.IsAutoResetFmNumber;
            configurationViewModel.ResetProbeNummerDate = userSettings.AutoResetNumberDate;
            configurationViewModel.ResetHygProbeNummerDate = userSettings.AutoResetHygNumberDate;
            configurationViewModel.ResetNrkpProbeNummerDate = userSettings.AutoResetNrkpNumberDate;
            configurationViewModel.ResetFmProbeNummerDate = userSettings.AutoResetFmNumberDate;
            configurationViewModel.ProbenahmeValiditySelectedDlu = userSettings.ProbenahmeValidityUnit;
            configurationViewModel.ProbenahmeValidityValue = userSettings.ProbenahmeValidityValue;
            configurationViewModel.HygProbenahmeValiditySelectedDlu = userSettings.HygProbenahmeValidityUnit;
            configurationViewModel.HygProbenahmeValidityValue = userSettings.HygProbenahmeValidityValue;
            configurationViewModel.NrkpProbenahmeValiditySelectedDlu = userSettings.NrkpProbenahmeValidityUnit;
            configurationViewModel.NrkpProbenahmeValidityValue = userSettings.NrkpProbenahmeValidityValue;
            configurationViewModel.IsWarnSignProbenahme = userSettings.IsWarnSignProbenahme;
            configurationViewModel.IsWarnSignHygProbenahme = userSettings.IsWarnSignHygProbenahme;
			configurationViewModel.IsWarnSignNrkpProbenahme = userSettings.IsWarnSignNrkpProbenahme;
            configurationViewModel.CopyCountProbenahme = userSettings.CopyCountProbenahme;
            configurationViewModel.CopyCountHygProbenahme = userSettings.CopyCountHygProbenahme;
            configurationViewModel.CopyCountNrkpProbenahme = userSettings.CopyCountNrkpProbenahme;
            configurationViewModel.IsProbenahmeEmail = userSettings.GetFachbereichUserSettings().IsProbenahmeEmail;
            configurationViewModel.IsProbenahmeEmailCC = userSettings.GetFachbereichUserSettings().IsProbenahmeEmailCC;
            configurationViewModel.IsProbenahmeAttachImagesToEmails = userSettings.GetFachbereichUserSettings().IsProbenahmeAttachImagesToEmails;
            configurationViewModel.IsProbenahmeAttachAllFilesToEmails = userSettings.GetFachbereichUserSettings().IsProbenahmeAttachAllFilesToEmails;
            configurationViewModel.FurtherRecipientsProbenahme = userSettings.GetFachbereichUserSettings().FurtherRecipientsProbenahme;
            configurationViewModel.EmailSubjectProbenahme = userSettings.GetFachbereichUserSettings().EmailSubjectProbenahme;
            configurationViewModel.EmailBodyProbenahme = userSettings.GetFachbereichUserSettings().EmailBodyProbenahme;

            // Hygiene and NRKP email settings exist only on LmFachbereichUserSettings; for other
            // types these view model fields are not assigned here.
            if (userSettings.GetFachbereichUserSettings() is LmFachbereichUserSettings)
            {
                var lmuser = (LmFachbereichUserSettings)userSettings.GetFachbereichUserSettings();
                configurationViewModel.IsHygProbenahmeEmail = lmuser.IsHygProbenahmeEmail;
                configurationViewModel.IsHygProbenahmeEmailCC = lmuser.IsHygProbenahmeEmailCC;
                configurationViewModel.IsHygProbenahmeAttachImagesToEmails = lmuser.IsHygProbenahmeAttachImagesToEmails;
                configurationViewModel.IsHygProbenahmeAttachAllFilesToEmails = lmuser.IsHygProbenahmeAttachAllFilesToEmails;
                configurationViewModel.IsKontrolleAttachImagesToEmails = userSettings.GetFachbereichUserSettings().IsKontrolleAttachImagesToEmails;
                configurationViewModel.IsKontrolleAttachAllFilesToEmails = userSettings.GetFachbereichUserSettings().IsKontrolleAttachAllFilesToEmails;
                configurationViewModel.FurtherRecipientsHygProbenahme = lmuser.FurtherRecipientsHygProbenahme;
                configurationViewModel.EmailSubjectHygProbenahme = lmuser.EmailSubjectHygProbenahme;
                configurationViewModel.EmailBodyHygProbenahme = lmuser.EmailBodyHygProbenahme;
                configurationViewModel.IsNrkpProbenahmeEmail = lmuser.IsNrkpProbenahmeEmail;
                configurationViewModel.IsNrkpProbenahmeEmailCC = lmuser.IsNrkpProbenahmeEmailCC;
                configurationViewModel.IsNrkpProbenahmeAttachImagesToEmails = lmuser.IsNrkpProbenahmeAttachImagesToEmails;
                configurationViewModel.IsNrkpProbenahmeAttachAllFilesToEmails = lmuser.IsNrkpProbenahmeAttachAllFilesToEmails;
                configurationViewModel.FurtherRecipientsNrkpProbenahme = lmuser.FurtherRecipientsNrkpProbenahme;
                configurationViewModel.EmailSubjectNrkpProbenahme = lmuser.EmailSubjectNrkpProbenahme;
                configurationViewModel.EmailBodyNrkpProbenahme = lmuser.EmailBodyNrkpProbenahme;
            }

            configurationViewModel.IsHerstellerEmail = userSettings.GetFachbereichUserSettings().IsHerstellerEmail;
            configurationViewModel.IsHerstellerEmailCC = userSettings.GetFachbereichUserSettings().IsHerstellerEmailCC;
            configurationViewModel.IsHerstellerAttachImagesToEmails = userSettings.GetFachbereichUserSettings().IsHerstellerAttachImagesToEmails;
            configurationViewModel.IsHerstellerAttachAllFilesToEmails = userSettings.GetFachbereichUserSettings().IsHerstellerAttachAllFilesToEmails;
            configurationViewModel.IsHerstellerAttachProbenahmeToEmails = userSettings.GetFachbereichUserSettings().IsHerstellerAttachProbenahmeToEmails;
            configurationViewModel.FurtherRecipientsHersteller = userSettings.GetFachbereichUserSettings().FurtherRecipientsHersteller;
            configurationViewModel.EmailSubjectHersteller = userSettings.GetFachbereichUserSettings().EmailSubjectHersteller;
            configurationViewModel.EmailBodyHersteller = userSettings.GetFachbereichUserSettings().EmailBodyHersteller;
            configurationViewModel.IsViewProbenplanDetail = userSettings.IsViewProbenplanDetail;
            configurationViewModel.IsViewNrkpProbenplanDetail = userSettings.IsViewNrkpProbenplanDetail;
            configurationViewModel.IsViewHygProbenplanDetail = userSettings.IsViewHygProbenplanDetail;
            configurationViewModel.IsKontrollBarometerVisible = userSettings.IsKontrollBarometerVisible;
            // The barometer visibility can be changed only when license info and its Fachbereich
            // settings exist and the barometer calculation is not None.
            configurationViewModel.CanChangeKontrollBarometerVisibility = ConfigurationService.GetLicenseInfo() != null &&
                ConfigurationService.GetLicenseInfo().GetFachbereichSettings() != null && ConfigurationService.GetLicenseInfo().GetFachbereichSettings().KontrollBarometerCalculation != KontrollBarometerCalculation.None;
            configurationViewModel.IsRiskCheckListResultVisible = userSettings.IsRiskCheckListResultVisible;
            configurationViewModel.RisikoValiditySelectedDlu = userSettings.RisikoValidityUnit;
            configurationViewModel.RisikoValidityValue = userSettings.RisikoValidityValue;
            configurationViewModel.CopyCountRisikobeurteilung = userSettings.CopyCountRisikobeurteilung;
            configurationViewModel.CopyCountKontrolle = userSettings.CopyCountKontrolle;
            configurationViewModel.IsRisikobeurteilungEmail = userSettings.GetFachbereichUserSettings().IsRisikobeurteilungEmail;
            configurationViewModel.IsRisikobeurteilungEmailCC = userSettings.GetFachbereichUserSettings().IsRisikobeurteilungEmailCC;
            configurationViewModel.IsRisikobeurteilungAttachImagesToEmails = userSettings.GetFachbereichUserSettings().IsRisikobeurteilungAttachImagesToEmails;
            configurationViewModel.IsRisikobeurteilungAttachAllFilesToEmails = userSettings.GetFachbereichUserSettings().IsRisikobeurteilungAttachAllFilesToEmails;
            configurationViewModel.FurtherRecipientsRisikobeurteilung = userSettings.GetFachbereichUserSettings().FurtherRecipientsRisikobeurteilung;
            configurationViewModel.EmailSubjectRisikobeurteilung = userSettings.GetFachbereichUserSettings().EmailSubjectRisikobeurteilung;
            configurationViewModel.EmailBodyRisikobeurteilung = userSettings.GetFachbereichUserSettings().EmailBodyRisikobeurteilung;
            configurationViewModel.WtValiditySelectedDlu = userSettings.WtValidityUnit;
            configurationViewModel.WtValidityValue = userSettings.WtValidityValue;
            configurationViewModel.IsWarnSignWeitereTaetigkeit = userSettings.IsWarnSignWeitereTaetigkeit;
            configurationViewModel.IsWeitereTaetigkeitEmail = userSettings.GetFachbereichUserSettings().IsWeitereTaetigkeitEmail;
            configurationViewModel.IsWeitereTaetigkeitEmailCC = userSettings.GetFachbereichUserSettings().IsWeitereTaetigkeitEmailCC;
            configurationViewModel.IsWeitereTaetigkeitAttachImagesToEmails = userSettings.GetFachbereichUserSettings().IsWeitereTaetigkeitAttachImagesToEmails;
            configurationViewModel.IsWeitereTaetigkeitAttachAllFilesToEmails = userSettings.GetFachbereichUserSettings().IsWeitereTaetigkeitAttachAllFilesToEmails;
            configurationViewModel.FurtherRecipientsWeitereTaetigkeit = userSettings.GetFachbereichUserSettings().FurtherRecipientsWeitereTaetigkeit;
            configurationViewModel.EmailSubjectWeitereTaetigkeit = userSettings.GetFachbereichUserSettings().EmailSubjectWeitereTaetigkeit;
            configurationViewModel.EmailBodyWeitereTaetigkeit = userSettings.GetFachbereichUserSettings().EmailBodyWeitereTaetigkeit;

            configurationViewModel.IsBetriebsBesuchEmail = userSettings.GetFachbereichUserSettings().IsBetriebsBesuchEmail;
            configurationViewModel.IsBetriebsBesuchEmailCc = userSettings.GetFachbereichUserSettings().IsBetriebsBesuchEmailCc;
            configurationViewModel.FurtherRecipientsBetriebsbesuch = userSettings.GetFachbereichUserSettings().FurtherRecipientsBetriebsBesuch;
            configurationViewModel.EmailSubjectBetriebsBesuch = userSettings.GetFachbereichUserSettings().EmailSubjectBetriebsBesuch;
            configurationViewModel.EmailBodyBetriebsBesuch = userSettings.GetFachbereichUserSettings().EmailBodyBetriebsBesuch;

            // The support token is shown again so ActivateSupportMode can reuse it.
            configurationViewModel.SupportToken = userSettings.LastValidSupportToken;
            configurationViewModel.IsDbEncryptionDisabled = userSettings.IsUserDbEncryptionDisableOverride;
            // A failure while loading the crest is logged and the remaining dialog keeps the
            // values assigned so far.
            try
            {
                configurationViewModel.CrestString = new LocTextExtension(DICTIONARY, "Wappen").ResolveValue();
                string crestFile;
                // The out parameter receives the crest file path, which this method does not use;
                // the image itself goes to the view model.
                configurationViewModel.CrestImage = CommonUtils.GetCrestFile(out crestFile);
            }
            catch
            {
                logger.Error("The crest file could not be found");
            }
        }

        /// <summary>
        /// Copies the stored sync settings into the view model, including proxy, authentication
        /// system, client certificate and import and export folders.
        /// </summary>
        private void AssignViewModelPropertiesSyncSettings(SyncSettings syncSettings)
        {
            // An address supplied by the configuration locks the field and takes precedence over
            // the stored address.
            configurationViewModel.IsServerAddressEnabled = !ConfigurationService.IsServerAddressProvided();
            configurationViewModel.ServerAddress = ConfigurationService.IsServerAddressProvided() ? ConfigurationService.GetProvidedServerAddress() : syncSettings.ServerAddress;
            configurationViewModel.RemoteDomain = syncSettings.RemoteDomain;
            configurationViewModel.RemoteUsername = syncSettings.RemoteUsername;
            configurationViewModel.SendTimeout = syncSettings.SendTimeout;
            // Enum values are shown as list indexes; AssignSyncSettings casts them back, so the
            // order of the dialog's lists must match the enum values.
            configurationViewModel.SelectedProxySetting = (int)syncSettings.ProxyUsageProfile;
            configurationViewModel.ProxyAddress = syncSettings.ProxyServerAddress;
            configurationViewModel.ProxyPort = syncSettings.ProxyPort;
            configurationViewModel.ProxyUsername = syncSettings.ProxyAuthUsername;
            configurationViewModel.ProxyPassword = syncSettings.PlainTextProxyPassword;
            configurationViewModel.SelecedAuthSystemIndex = (int)syncSettings.RemoteAuthenticationSystem;
            // The certificate list is read from the store each time the dialog opens.
            configurationViewModel.CertificateDescriptorList = GetClientCertificates();
            // A stored certificate turns on the client certificate option even when no listed
            // certificate has its serial number; the selection is then left unset.
            if (syncSettings.CertificateDescriptor != null)
            {
                configurationViewModel.IsUseClientCert = true;
                foreach (CertificateDescriptor certDesc in configurationViewModel.CertificateDescriptorList)
                {
                    // Serial numbers are compared case-insensitively, so "0a1b" and "0A1B" match.
                    if (certDesc.SerialNumber.Equals(syncSettings.CertificateDescriptor.SerialNumber, StringComparison.OrdinalIgnoreCase))
                    {
                        configurationViewModel.SelectedCertificateDescriptor = certDesc;
                        break;
                    }
                }
            }
            configurationViewModel.RetryCount = syncSettings.RetryCount;
            configurationViewModel.WaitTimeBeforeRetry = syncSettings.WaitTimeBeforeRetry;
            configurationViewModel.ImportDirectory = syncSettings.ImportDirectory;
            configurationViewModel.ExportDirectory = syncSettings.ExportDirectory;
        }

        /// <summary>
        /// Looks up the GTIN service address on a background thread and shows it as text and QR
        /// data when done. A non-empty string parameter is used as target domain; otherwise the
        /// literal "%s" is passed.
        /// </summary>
        private void SetQrCode(object param=null)
        {
            string targetDomain = param as string;
            var worker = new BackgroundWorker();
            worker.DoWork += GetGtinServiceUrl;
            worker.RunWorkerCompleted += SetQrAndUrl;
            worker.RunWorkerAsync((String.IsNullOrEmpty(targetDomain)) ? "%s" : targetDomain);
        }

        /// <summary>
        /// Runs on the worker thread; its only result is the address returned by the exported
        /// IGtinProvider.
        /// </summary>
        private void GetGtinServiceUrl(object sender, DoWorkEventArgs e)
        {
            var targetDomain = e.Argument as string;
            var serviceUrl = container.GetExportedValue<IGtinProvider>().GetServiceAddress(targetDomain);

            e.Result = serviceUrl;
        }

        /// <summary>
        /// Runs when the worker completes; skips the update when no address came back or when the
        /// dialog was closed in the meantime and the view model is null.
        /// </summary>
        private void SetQrAndUrl(object sender, RunWorkerCompletedEventArgs e)
        {
            var serviceUrl = e.Result as string;
            if (serviceUrl == null || configurationViewModel == null)
            {
                return;
            }

            var gtinUrlText = new WPFLocalizeExtension.Extensions.LocTextExtension(ConfigurationController.DICTIONARY, "GtinUrlText");
            // The localized text gets a line break and then the address.
            gtinUrlText.FormatSegment1 = "\n" + serviceUrl;

            configurationViewModel.GtinUrl = gtinUrlText.ResolveValue();

            // The QR data is the UTF-8 bytes of the bare address, wrapped in a new stream each
            // time.
            configurationViewModel.QrData = new MemoryStream(Encoding.UTF8.GetBytes(serviceUrl));

        }

        /// <summary>
        /// Discards all edits; because oldCulture is still set, CloseConfigDialog restores the
        /// culture that was active before the dialog opened.
        /// </summary>
        private void Cancel()
        {
            CloseConfigDialog();
        }

        /// <summary>
        /// Writes every view model field back into the user settings object in place;
        /// ConfigurationService.StoreUserSettings in Ok persists it afterwards.
        /// </summary>
        private void AssignUserSettings(UserSettings userSettings)
        {
            // Personal and authority fields pass false as last argument, so AssignValue logs that
            // they changed but not their values.
            userSettings.GetFachbereichUserSettings().Account.Personal.Nummer = AssignValue("Personal.Nummer", userSettings.GetFachbereichUserSettings().Account.Personal.Nummer, configurationViewModel.PersonalNummer.TrimmedOrDefault(null), false);
            userSettings.GetFachbereichUserSettings().Account.Personal.Vorname = AssignValue("Personal.Vorname", userSettings.GetFachbereichUserSettings().Account.Personal.Vorname, configurationViewModel.PersonalVorname, false);
            userSettings.GetFachbereichUserSettings().Account.Personal.Nachname = AssignValue("Personal.Nachname", userSettings.GetFachbereichUserSettings().Account.Personal.Nachname, configurationViewModel.PersonalNachname, false);
            // With no staff catalog entry selected, external id, name and short name are all set
            // to null.
            userSettings.GetFachbereichUserSettings().Account.Personal.ExternalId = AssignValue("Personal.ExternalId", userSettings.GetFachbereichUserSettings().Account.Personal.ExternalId, configurationViewModel.SelectedbehoerdenPersonalKatalogEntry != null ? configurationViewModel.SelectedbehoerdenPersonalKatalogEntry.Code : null, false);
            userSettings.GetFachbereichUserSettings().Account.Personal.ExternalName = AssignValue("Personal.ExternalName", userSettings.GetFachbereichUserSettings().Account.Personal.ExternalName, configurationViewModel.SelectedbehoerdenPersonalKatalogEntry != null ? configurationViewModel.SelectedbehoerdenPersonalKatalogEntry.Name : null, false);
            userSettings.GetFachbereichUserSettings().Account.Personal.ExternalShortName = AssignValue("Personal.ExternalShortName", userSettings.GetFachbereichUserSettings().Account.Personal.ExternalShortName, configurationViewModel.SelectedbehoerdenPersonalKatalogEntry != null ? configurationViewModel.SelectedbehoerdenPersonalKatalogEntry.ShortName : null, false);
            userSettings.GetFachbereichUserSettings().Account.Personal.Dienststellung = AssignValue("Personal.Dienststellung", userSettings.GetFachbereichUserSettings().Account.Personal.Dienststellung, configurationViewModel.PersonalDienststellung, false);
            userSettings.GetFachbereichUserSettings().Account.Personal.Email = AssignValue("Personal.Email", userSettings.GetFachbereichUserSettings().Account.Personal.Email, configurationViewModel.PersonalEmail, false);
            userSettings.GetFachbereichUserSettings().Account.Personal.Internet = AssignValue("Personal.Internet", userSettings.GetFachbereichUserSettings().Account.Personal.Internet, configurationViewModel.PersonalInternet, false);
            userSettings.GetFachbereichUserSettings().Account.Personal.Telefon = AssignValue("Personal.Telefon", userSettings.GetFachbereichUserSettings().Account.Personal.Telefon, configurationViewModel.PersonalTelefon, false);
            userSettings.GetFachbereichUserSettings().Account.Personal.Fax = AssignValue("Personal.Fax", userSettings.GetFachbereichUserSettings().Account.Personal.Fax, configurationViewModel.PersonalFAX, false);
            userSettings.GetFachbereichUserSettings().Account.Behoerde.Bezeichnung = AssignValue("Behoerde.Bezeichnung", userSettings.GetFachbereichUserSettings().Account.Behoerde.Bezeichnung, configurationViewModel.BehoerdeBezeichnung, false);
            userSettings.GetFachbereichUserSettings().Account.Behoerde.Strasse = AssignValue("Behoerde.Strasse", userSettings.GetFachbereichUserSettings().Account.Behoerde.Strasse, configurationViewModel.BehoerdeStrasse, false);
            userSettings.GetFachbereichUserSettings().Account.Behoerde.Hausnummer = AssignValue("Behoerde.Hausnummer", userSettings.GetFachbereichUserSettings().Account.Behoerde.Hausnummer, configurationViewModel.BehoerdeHausnummer, false);
            userSettings.GetFachbereichUserSettings().Account.Behoerde.ZusatzBezeichnung = AssignValue("Behoerde.ZusatzBezeichnung", userSettings.GetFachbereichUserSettings().Account.Behoerde.ZusatzBezeichnung, configurationViewModel.BehoerdeAdresse2, false);
            userSettings.GetFachbereichUserSettings().Account.Behoerde.Postleitzahl = AssignValue("Behoerde.Postleitzahl", userSettings.GetFachbereichUserSettings().Account.Behoerde.Postleitzahl, configurationViewModel.BehoerdePostleitzahl, false);
            userSettings.GetFachbereichUserSettings().Account.Behoerde.Ort = AssignValue("Behoerde.Ort", userSettings.GetFachbereichUserSettings().Account.Behoerde.Ort, configurationViewModel.BehoerdeOrt, false);
            userSettings.GetFachbereichUserSettings().Account.Behoerde.Email = AssignValue("Behoerde.Email", userSettings.GetFachbereichUserSettings().Account.Behoerde.Email, configurationViewModel.BehoerdeEmail, false);
            userSettings.GetFachbereichUserSettings().Account.Behoerde.Internet = AssignValue("Behoerde.Internet", userSettings.GetFachbereichUserSettings().Account.Behoerde.Internet, configurationViewModel.BehoerdeInternet, false);
            userSettings.GetFachbereichUserSettings().Account.Behoerde.Telefon = AssignValue("Behoerde.Telefon", userSettings.GetFachbereichUserSettings().Account.Behoerde.Telefon, configurationViewModel.BehoerdeTelefon, false);
            userSettings.GetFachbereichUserSettings().Account.Behoerde.Fax = AssignValue("Behoerde.Fax", userSettings.GetFachbereichUserSettings().Account.Behoerde.Fax, configurationViewModel.BehoerdeFAX, false);
            userSettings.GetFachbereichUserSettings().Account.Behoerde.ADVKennung = AssignValue("Behoerde.ADVKennung", userSettings.GetFachbereichUserSettings().Account.Behoerde.ADVKennung, configurationViewModel.BehoerdeADVKennung, false);
            userSettings.GetFachbereichUserSettings().Account.Behoerde.KreisKennung = AssignValue("Behoerde.KreisKennung", userSettings.GetFachbereichUserSettings().Account.Behoerde.KreisKennung, configurationViewModel.BehoerdeKreisKennung.TrimmedOrDefault(null), false);
            userSettings.GetFachbereichUserSettings().Account.Behoerde.Verwaltungsgericht = AssignValue("Behoerde.Verwaltungsgericht", userSettings.GetFachbereichUserSettings().Account.Behoerde.Verwaltungsgericht, configurationViewModel.Verwaltungsgericht, false);
            userSettings.GetFachbereichUserSettings().Account.Behoerde.Grussformel = AssignValue("Grussformel", userSettings.GetFachbereichUserSettings().Account.Behoerde.Grussformel, configurationViewModel.Grussformel);
            // Saving with the placeholder selected stores its empty code.
            userSettings.GetFachbereichUserSettings().Account.Behoerde.UntersuchungsamtCode = AssignValue("Untersuchungsamt", userSettings.GetFachbereichUserSettings().Account.Behoerde.UntersuchungsamtCode, configurationViewModel.SelectedUAmtKatalogEntry.Code);
            // The percentage is compared against the stored factor times 100 and then divided
            // back: 150 becomes 150, logged if it differs, and is stored as 1.5.
            userSettings.UIScaleFactor = AssignValue("UIScaleFactor", userSettings.UIScaleFactor * 100.0f, configurationViewModel.UIScale);
            userSettings.UIScaleFactor /= 100.0f;
            userSettings.IsHighContrastStartPageEnabled = AssignValue("IsHighContrastStartPageEnabled", userSettings.IsHighContrastStartPageEnabled, configurationViewModel.IsHighContrastStartPage);
            userSettings.DocumentZoomLevel = AssignValue("DocumentZoomLevel", userSettings.DocumentZoomLevel, configurationViewModel.DocumentZoomLevel);
            // The culture is stored by name, for example "de-DE".
            userSettings.Culture = AssignValue("Culture", userSettings.Culture, configurationViewModel.SelectedCulture.Name);
            userSettings.PictureQuality = AssignValue("PictureQuality", userSettings.PictureQuality, configurationViewModel.PictureQuality);
            userSettings.IsPresetUploadPictures = AssignValue("IsPresetUploadPictures", userSettings.IsPresetUploadPictures, configurationViewModel.IsPresetUploadPictures);
            // CheckDirectory returning false keeps the previously stored directory; an empty
            // folder is accepted as is.
            if (CheckDirectory(configurationViewModel.PictureDirectory))
            {
                userSettings.PictureDirectory = AssignValue("PictureDirectory", userSettings.PictureDirectory, configurationViewModel.PictureDirectory);
            }

            if (CheckDirectory(configurationViewModel.FileDirectory))
            {
                userSettings.FileDirectory = AssignValue("FileDirectory", userSettings.FileDirectory, configurationViewModel.FileDirectory);
            }

            if (CheckDirectory(configurationViewModel.DocumentDirectory))
            {
                userSettings.DocumentDirectory = AssignValue("DocumentDirectory", userSettings.DocumentDirectory, configurationViewModel.DocumentDirectory);
            }

            // Clearing the shown application name also clears the full path, so null is saved
            // instead of the old path.
            if (string.IsNullOrEmpty(configurationViewModel.PictureAppPath)) pictureAppPath = null;
            userSettings.PicturenameTemplate = AssignValue("PicturenameTemplate", userSettings.PicturenameTemplate, configurationViewModel.PicturenameTemplate);
            userSettings.FilenameTemplate = AssignValue("FilenameTemplate", userSettings.FilenameTemplate, configurationViewModel.FilenameTemplate);
            userSettings.IsWindows10 = AssignValue("IsWindows10", userSettings.IsWindows10, configurationViewModel.IsWindows10);
            userSettings.PictureAppPath = AssignValue("PictureAppPath", userSettings.PictureAppPath, pictureAppPath);
            userSettings.IsPrintPrefered = AssignValue("IsPrintPrefered", userSettings.IsPrintPrefered, configurationViewModel.IsPrintPreferred);
            userSettings.IsSavePrefered = AssignValue("IsSavePrefered", userSettings.IsSavePrefered, configurationViewModel.IsSavePreferred);
            userSettings.IsEmailPrefered = AssignValue("IsEmailPrefered", userSettings.IsEmailPrefered, configurationViewModel.IsEmailPreferred);
            userSettings.IsExtEditPrefered = AssignValue("IsExtEditPrefered", userSettings.IsExtEditPrefered, configurationViewModel.IsExtEditPreferred);
            userSettings.IsDocumentEncrypt = AssignValue("IsDocumentEncrypt", userSettings.IsDocumentEncrypt, configurationViewModel.IsDocumentEncrypt);
            userSettings.IsEnableExternalEditing = AssignValue("IsEnableExternalEditing", userSettings.IsEnableExternalEditing, configurationViewModel.IsEnableExternalEditing);
            userSettings.ProvideLocationInfo = AssignValue("IsProvideLocationInfo", userSettings.ProvideLocationInfo, configurationViewModel.IsProvideLocationInfo);
            userSettings.MapServices = AssignValue("MapServices", userSettings.MapServices, configurationViewModel.IsKartenDienst);
            userSettings.IsEmailImmediate = AssignValue("IsEmailImmediately", userSettings.IsEmailImmediate, configurationViewModel.IsEmailSofortVersand);
            userSettings.GtinServices = AssignValue("GtinServices", userSettings.GtinServices, configurationViewModel.IsGtinDienst);
            userSettings.SpellCheck = AssignValue("SpellCheck", userSettings.SpellCheck, configurationViewModel.IsRechtschreibung);
            userSettings.IsClipboardEnabled = AssignValue("IsClipboardEnabled", userSettings.IsClipboardEnabled, configurationViewModel.IsClipboardEnabled);
            userSettings.IsOnScreenKeyboardEnabled = AssignValue("OnScreenKeyboard", userSettings.IsOnScreenKeyboardEnabled, configurationViewModel.IsOnScreenKeyboard);
            // The keyboard path is cleared the same way when its shown name is empty.
            if (string.IsNullOrEmpty(configurationViewModel.OnScreenKeyboardPath)) oskAppPath = null;
            userSettings.OnScreenKeyboardPath = AssignValue("OnScreenKeyboardPath", userSettings.OnScreenKeyboardPath, oskAppPath);
            userSettings.IsBackToBetriebsList = AssignValue("IsBackToBetriebsList", userSettings.IsBackToBetriebsList, configurationViewModel.IsBackToBetriebsList);
            var signatureDeviceManager = Container.GetExportedValue<ISignatureDeviceManager>();
            // The signature provider bypasses AssignValue, so its change is not logged, and the
            // device manager switches providers at once, before the settings are stored.
            userSettings.ActiveSignatureProvider = configurationViewModel.SelectedSignatureProvider != null ? configurationViewModel.SelectedSignatureProvider.Item1 : null;
            signatureDeviceManager.SetActiveProvider(userSettings.ActiveSignatureProvider);
            userSettings.IsExportOnMobile = AssignValue("IsExportOnMobile", userSettings.IsExportOnMobile, configurationViewModel.IsExportOnMobile);
            userSettings.IsImportFromMobile = AssignValue("IsImportFromMobile", userSettings.IsImportFromMobile, configurationViewModel.IsImportFromMobile);
            // Negated back from the "not timeline" flag the view model shows.
            userSettings.IsTaetigkeitTimeline = AssignValue("IsTaetigkeitTimeline", userSettings.IsTaetigkeitTimeline, !configurationViewModel.IsTaetigkeitNotTimeline);
            userSettings.IsTaetigkeitenHistorieFilterBetriebe = AssignValue("IsTaetigkeitenHistorieFilterBetriebe", userSettings.IsTaetigkeitenHistorieFilterBetriebe, configurationViewModel.IsTaetigkeitenHistorieFilterBetriebe);
            userSettings.TaetigkeitHistorieValidityUnit = AssignValue("TaetigkeitHistorieValidityUnit", userSettings.TaetigkeitHistorieValidityUnit, configurationViewModel.TaetigkeitHistorieValiditySelectedDlu);
            userSettings.TaetigkeitHistorieValidityValue = AssignValue("TaetigkeitHistorieValidityValue", userSettings.TaetigkeitHistorieValidityValue, configurationViewModel.TaetigkeitHistorieValidityValue);
            userSettings.IsKontrollBarometerVisible = AssignValue("IsKontrollBarometerVisible", userSettings.IsKontrollBarometerVisible, configurationViewModel.IsKontrollBarometerVisible);
            userSettings.IsBetriebsstaetteHidden = AssignValue("IsBetriebsstaetteHidden", userSettings.IsBetriebsstaetteHidden, configurationViewModel.IsBetriebsstaetteHidden);
            userSettings.IsPrefixTextFeststellung = AssignValue("IsPrefixTextFeststellung", userSettings.IsPrefixTextFeststellung, configurationViewModel.IsPrefixFeststellungstext);
            userSettings.IsSingleAssignVerstoss = AssignValue("IsSingleAssignVerstoss", userSettings.IsSingleAssignVerstoss, configurationViewModel.IsSingleAssignVerstoss);
            userSettings.KontrolleValidityUnit = AssignValue("KontrolleValidityUnit", userSettings.KontrolleValidityUnit, configurationViewModel.KontrolleValiditySelectedDlu);
            userSettings.KontrolleValidityValue = AssignValue("KontrolleValidityValue", userSettings.KontrolleValidityValue, configurationViewModel.KontrolleValidityValue);
            userSettings.IsKontrolleVerstossbehebungVorbelegung = AssignValue("IsKontrolleVerstossbehebungVorbelegung", userSettings.IsKontrolleVerstossbehebungVorbelegung, configurationViewModel.IsKontrolleVerstossbehebungVorbelegung);
            // The remedy deadline is rebuilt from the separate unit and value fields.
            userSettings.KontrolleVerstossbehebungVorbelegung = AssignValue("KontrolleVerstossvorbelegungVorbelegung", userSettings.KontrolleVerstossbehebungVorbelegung, new DeadLine { Unit = configurationViewModel.KontrolleVerstossbehebungVorbelegungSelectedDlu, Value = configurationViewModel.KontrolleVerstossbehebungVorbelegungValue });
            userSettings.IsWarnSignKontrolle = AssignValue("IsWarnSignKontrolle", userSettings.IsWarnSignKontrolle, configurationViewModel.IsWarnSignKontrolle);
            userSettings.IsPresetDefaultsOnChecklist = AssignValue("IsPresetDefaultsOnChecklist", userSettings.IsPresetDefaultsOnChecklist, configurationViewModel.IsPresetChecklists);
            userSettings.IsAutoGenerateChecklistDocument = AssignValue("IsAutoGenerateChecklistDocument", userSettings.IsAutoGenerateChecklistDocument, configurationViewModel.IsAutoGenerateChecklistDocument);
            userSettings.IsAutoGenerateAttachmentDocument = AssignValue("IsAutoGenerateAttachmentDocument", userSettings.IsAutoGenerateAttachmentDocument, configurationViewModel.IsAutoGenerateAttachmentDocument);
            userSettings.IsKontrollpunktAutoVerstoss = AssignValue("IsAutoVerstoss", userSettings.IsKontrollpunktAutoVerstoss, configurationViewModel.IsAutoVerstoss);
            userSettings.CopyCountKontrolle = AssignValue("CopyCountKontrolle", userSettings.CopyCountKontrolle, configurationViewModel.CopyCountKontrolle);
            userSettings.GetFachbereichUserSettings().IsKontrolleEmail = AssignValue("IsKontrolleEmail", userSettings.GetFachbereichUserSettings().IsKontrolleEmail, configurationViewModel.IsKontrolleEmail);
            userSettings.GetFachbereichUserSettings().IsKontrolleEmailCC = AssignValue("IsKontrolleEmailCC", userSettings.GetFachbereichUserSettings().IsKontrolleEmailCC, configurationViewModel.IsKontrolleEmailCC);
            userSettings.GetFachbereichUserSettings().IsKontrolleAttachImagesToEmails = AssignValue("IsKontrolleAttachImagesToEmails", userSettings.GetFachbereichUserSettings().IsKontrolleAttachImagesToEmails, configurationViewModel.IsKontrolleAttachImagesToEmails);
            userSettings.GetFachbereichUserSettings().IsKontrolleAttachAllFilesToEmails = AssignValue("IsKontrolleAttachAllFilesToEmails", userSettings.GetFachbereichUserSettings().IsKontrolleAttachAllFilesToEmails, configurationViewModel.IsKontrolleAttachAllFilesToEmails);
            userSettings.GetFachbereichUserSettings().FurtherRecipientsKontrolle = AssignValue("FurtherRecipientsKontrolle", userSettings.GetFachbereichUserSettings().FurtherRecipientsKontrolle, configurationViewModel.FurtherRecipientsKontrolle);
            userSettings.GetFachbereichUserSettings().EmailSubjectKontrolle = AssignValue("EmailSubjectKontrolle", userSettings.GetFachbereichUserSettings().EmailSubjectKontrolle, configurationViewModel.EmailSubjectKontrolle);
            userSettings.GetFachbereichUserSettings().EmailBodyKontrolle = AssignValue("EmailBodyKontrolle", userSettings.GetFachbereichUserSettings().EmailBodyKontrolle, configurationViewModel.EmailBodyKontrolle);
            userSettings.IsPresetUhrzeitKontrolle = AssignValue("IsUhrzeitKontrolle", userSettings.IsPresetUhrzeitKontrolle, configurationViewModel.IsUhrzeitKontrolle);
            // The end time preset is stored as true only when the start time preset is also on.
            userSettings.IsPresetUhrzeitEndeKontrolle = AssignValue("IsUhrzeitEndeKontrolle", userSettings.IsPresetUhrzeitEndeKontrolle, configurationViewModel.IsUhrzeitEndeKontrolle && configurationViewModel.IsUhrzeitKontrolle);

            userSettings.GetFachbereichUserSettings().PreselectKontrollartCode = AssignValue("PresetKontrollartCode", userSettings.GetFachbereichUserSettings().PreselectKontrollartCode, configurationViewModel.SelectedKontrollartCatalogEntry.Code);
            userSettings.GetFachbereichUserSettings().AktenzeichenMask = AssignValue("AktenzeichenMask", userSettings.GetFachbereichUserSettings().AktenzeichenMask, configurationViewModel.AktenzeichenMask);
            userSettings.GetFachbereichUserSettings().IsStoreReportSettings = AssignValue("IsStoreReportSettings", userSettings.GetFachbereichUserSettings().IsStoreReportSettings, configurationViewModel.IsStoreReportSettings);
            userSettings.GetFachbereichUserSettings().AlternativeVerstossErfassung = AssignValue("AlternativeVerstossErfassung", userSettings.GetFachbereichUserSettings().AlternativeVerstossErfassung, configurationViewModel.IsAlternativeVerstossAnsicht);
            userSettings.KontrollpunktCatalogOrder = AssignValue("KontrolleCatalogOrder", userSettings.KontrollpunktCatalogOrder, configurationViewModel.KontrolleCatalogOrder);
            userSettings.LastProvidedNumber = AssignValue("LastProvidedNumber", userSettings.LastProvidedNumber, configurationViewModel.LastProbeNummer);
            userSettings.LastProvidedHygNumber = AssignValue("LastProvidedHygNumber", userSettings.LastProvidedHygNumber, configurationViewModel.LastHygProbeNummer);
            userSettings.LastProvidedNrkpNumber = AssignValue("LastProvidedNrkpNumber", userSettings.LastProvidedNrkpNumber, configurationViewModel.LastNrkpProbeNummer);
            userSettings.LastProvidedFmNumber = AssignValue("LastProvidedFmNumber", userSettings.LastProvidedFmNumber, configurationViewModel.LastFmProbeNummer);
            userSettings.IsAutoProvideNumber = AssignValue("IsAutoProvideNumber", userSettings.IsAutoProvideNumber, configurationViewModel.IsAutoProbenahmeNummer);
            userSettings.IsAutoProvideHygNumber = AssignValue("IsAutoProvideHygNumber", userSettings.IsAutoProvideHygNumber, configurationViewModel.IsAutoHygProbenahmeNummer);
            userSettings.IsAutoProvideNrkpNumber = AssignValue("IsAutoProvideNrkpNumber", userSettings.IsAutoProvideNrkpNumber, configurationViewModel.IsAutoNrkpProbenahmeNummer);
            userSettings.IsAutoProvideFmNumber = AssignValue("IsAutoProvideFmNumber", userSettings.IsAutoProvideFmNumber, configurationViewModel.IsAutoFmProbenahmeNummer);
            userSettings.IsAutoResetNumber = AssignValue("IsAutoResetNumber", userSettings.IsAutoResetNumber, configurationViewModel.IsAutoProbenahmeNummerReset);
            userSettings.IsAutoResetHygNumber = AssignValue("IsAutoResetHygNumber", userSettings.IsAutoResetHygNumber, configurationViewModel.IsAutoHygProbenahmeNummerReset);
            userSettings.IsAutoResetNrkpNumber = AssignValue("IsAutoResetNrkpNumber", userSettings.IsAutoResetNrkpNumber, configurationViewModel.IsAutoNrkpProbenahmeNummerReset);
            userSettings.IsAutoResetFmNumber = AssignValue("IsAutoResetFmNumber", userSettings.IsAutoResetFmNumber, configurationViewModel.IsAutoFmProbenahmeNummerReset);
            userSettings.AutoResetNumberDate = AssignValue("AutoResetNumberDate", userSettings.AutoResetNumberDate, configurationViewModel.ResetProbeNummerDate);
            userSettings.AutoResetHygNumberDate = AssignValue("AutoResetHygNumberDate", userSettings.AutoResetHygNumberDate, configurationViewModel.ResetHygProbeNummerDate);
            userSettings.AutoResetNrkpNumberDate = AssignValue("AutoResetNrkpNumberDate", userSettings.AutoResetNrkpNumberDate, configurationViewModel.ResetNrkpProbeNummerDate);
            userSettings.AutoResetFmNumberDate = AssignValue("AutoResetFmNumberDate", userSettings.AutoResetFmNumberDate, configurationViewModel.ResetFmProbeNummerDate);
            userSettings.ProbenahmeValidityUnit = AssignValue("ProbenahmeValidityUnit", userSettings.ProbenahmeValidityUnit, configurationViewModel.ProbenahmeValiditySelectedDlu);
            userSettings.HygProbenahmeValidityValue = AssignValue("HygProbenahmeValidityValue", userSettings.HygProbenahmeValidityValue, configurationViewModel.HygProbenahmeValidityValue);
            userSettings.HygProbenahmeValidityUnit = AssignValue("HygProbenahmeValidityUnit", userSettings.HygProbenahmeValidityUnit, configurationViewModel.HygProbenahmeValiditySelectedDlu);
            userSettings.NrkpProbenahmeValidityValue = AssignValue("NrkpProbenahmeValidityValue", userSettings.NrkpProbenahmeValidityValue, configurationViewModel.NrkpProbenahmeValidityValue);
            userSettings.NrkpProbenahmeValidityUnit = AssignValue("NrkpProbenahmeValidityUnit", userSettings.NrkpProbenahmeValidityUnit, configurationViewModel.NrkpProbenahmeValiditySelectedDlu);
            userSettings.ProbenahmeValidityValue = AssignValue("ProbenahmeValidityValue", userSettings.ProbenahmeValidityValue, configurationViewModel.ProbenahmeValidityValue);
            userSettings.IsWarnSignProbenahme = AssignValue("IsWarnSignProbenahme", userSettings.IsWarnSignProbenahme, configurationViewModel.IsWarnSignProbenahme);
            userSettings.IsWarnSignHygProbenahme = AssignValue("IsWarnSignHygProbenahme", userSettings.IsWarnSignHygProbenahme, configurationViewModel.IsWarnSignHygProbenahme);
            userSettings.IsWarnSignNrkpProbenahme = AssignValue("IsWarnSignNrkpProbenahme", userSettings.IsWarnSignNrkpProbenahme, configurationViewModel.IsWarnSignNrkpProbenahme);
            userSettings.CopyCountProbenahme = AssignValue("CopyCountProbenahme", userSettings.CopyCountProbenahme, configurationViewModel.CopyCountProbenahme);
            userSettings.CopyCountHygProbenahme = AssignValue("CopyCountHygProbenahme", userSettings.CopyCountHygProbenahme, configurationViewModel.CopyCountHygProbenahme);
            userSettings.CopyCountNrkpProbenahme = AssignValue("CopyCountNrkpProbenahme", userSettings.CopyCountNrkpProbenahme, configurationViewModel.CopyCountNrkpProbenahme);
            userSettings.GetFachbereichUserSettings().IsProbenahmeEmail = AssignValue("IsProbenahmeEmail", userSettings.GetFachbereichUserSettings().IsProbenahmeEmail, configurationViewModel.IsProbenahmeEmail);
            userSettings.GetFachbereichUserSettings().IsProbenahmeEmailCC = AssignValue("IsProbenahmeEmailCC", userSettings.GetFachbereichUserSettings().IsProbenahmeEmailCC, configurationViewModel.IsProbenahmeEmailCC);
            userSettings.GetFachbereichUserSettings().IsProbenahmeAttachImagesToEmails = AssignValue("IsProbenahmeAttachImagesToEmails", userSettings.GetFachbereichUserSettings().IsProbenahmeAttachImagesToEmails, configurationViewModel.IsProbenahmeAttachImagesToEmails);
            userSettings.GetFachbereichUserSettings().IsProbenahmeAttachAllFilesToEmails = AssignValue("IsProbenahmeAttachAllFilesToEmails", userSettings.GetFachbereichUserSettings().IsProbenahmeAttachAllFilesToEmails, configurationViewModel.IsProbenahmeAttachAllFilesToEmails);
            userSettings.GetFachbereichUserSettings().FurtherRecipientsProbenahme = AssignValue("FurtherRecipientsProbenahme", userSettings.GetFachbereichUserSettings().FurtherRecipientsProbenahme, configurationViewModel.FurtherRecipientsProbenahme);
            userSettings.GetFachbereichUserSettings().EmailSubjectProbenahme = AssignValue("EmailSubjectProbenahme", userSettings.GetFachbereichUserSettings().EmailSubjectProbenahme, configurationViewModel.EmailSubjectProbenahme);
            userSettings.GetFachbereichUserSettings().EmailBodyProbenahme = AssignValue("EmailBodyProbenahme", userSettings.GetFachbereichUserSettings().EmailBodyProbenahme, configurationViewModel.EmailBodyProbenahme);

            // The hygiene and NRKP email settings are written only for LM-type user settings,
            // matching the read side in AssignViewModelPropertiesUserSettings.
            if (userSettings.GetFachbereichUserSettings() is LmFachbereichUserSettings)
            {
                var lmuser = (LmFachbereichUserSettings)userSettings.GetFachbereichUserSettings();
                lmuser.IsHygProbenahmeEmail = AssignValue("IsHygProbenahmeEmail", lmuser.IsHygProbenahmeEmail, configurationViewModel.IsHygProbenahmeEmail);
                lmuser.IsHygProbenahmeEmailCC = AssignValue("IsHygProbenahmeEmailCC", lmuser.IsHygProbenahmeEmailCC, configurationViewModel.IsHygProbenahmeEmailCC);
                lmuser.IsHygProbenahmeAttachImagesToEmails = AssignValue("IsHygProbenahmeAttachImagesToEmails", lmuser.IsHygProbenahmeAttachImagesToEmails, configurationViewModel.IsHygProbenahmeAttachImagesToEmails);
                lmuser.IsHygProbenahmeAttachAllFilesToEmails = AssignValue("IsHygProbenahmeAttachAllFilesToEmails", lmuser.IsHygProbenahmeAttachAllFilesToEmails, configurationViewModel.IsHygProbenahmeAttachAllFilesToEmails);
                lmuser.FurtherRecipientsHygProbenahme = AssignValue("FurtherRecipientsHygProbenahme", lmuser.FurtherRecipientsHygProbenahme, configurationViewModel.FurtherRecipientsHygProbenahme);
                lmuser.EmailSubjectHygProbenahme = AssignValue("EmailSubjectHygProbenahme", lmuser.EmailSubjectHygProbenahme, configurationViewModel.EmailSubjectHygProbenahme);
                lmuser.EmailBodyHygProbenahme = AssignValue("EmailBodyHygProbenahme", lmuser.EmailBodyHygProbenahme, configurationViewModel.EmailBodyHygProbenahme);
                lmuser.IsNrkpProbenahmeEmail = AssignValue("IsNrkpProbenahmeEmail", lmuser.IsNrkpProbenahmeEmail, configurationViewModel.IsNrkpProbenahmeEmail);
                lmuser.IsNrkpProbenahmeEmailCC = AssignValue("IsNrkpProbenahmeEmailCC", lmuser.IsNrkpProbenahmeEmailCC, configurationViewModel.IsNrkpProbenahmeEmailCC);
                lmuser.IsNrkpProbenahmeAttachImagesToEmails = AssignValue("IsNrkpProbenahmeAttachImagesToEmails", lmuser.IsNrkpProbenahmeAttachImagesToEmails, configurationViewModel.IsNrkpProbenahmeAttachImagesToEmails);
                lmuser.IsNrkpProbenahmeAttachAllFilesToEmails = AssignValue("IsNrkpProbenahmeAttachAllFilesToEmails", lmuser.IsNrkpProbenahmeAttachAllFilesToEmails, configurationViewModel.IsNrkpProbenahmeAttachAllFilesToEmails);
                lmuser.FurtherRecipientsNrkpProbenahme = AssignValue("FurtherRecipientsNrkpProbenahme", lmuser.FurtherRecipientsNrkpProbenahme, configurationViewModel.FurtherRecipientsNrkpProbenahme);
                lmuser.EmailSubjectNrkpProbenahme = AssignValue("EmailSubjectNrkpProbenahme", lmuser.EmailSubjectNrkpProbenahme, configurationViewModel.EmailSubjectNrkpProbenahme);
                lmuser.EmailBodyNrkpProbenahme = AssignValue("EmailBodyNrkpProbenahme", lmuser.EmailBodyNrkpProbenahme, configurationViewModel.EmailBodyNrkpProbenahme);

            }
            userSettings.GetFachbereichUserSettings().IsHerstellerEmail = AssignValue("IsHerstellerEmail", userSettings.GetFachbereichUserSettings().IsHerstellerEmail, configurationViewModel.IsHerstellerEmail);
            userSettings.GetFachbereichUserSettings().IsHerstellerEmailCC = AssignValue("IsHerstellerEmailCC", userSettings.GetFachbereichUserSettings().IsHerstellerEmailCC, configurationViewModel.IsHerstellerEmailCC);
            userSettings.GetFachbereichUserSettings().IsHerstellerAttachImagesToEmails = AssignValue("IsHerstellerAttachImagesToEmails", userSettings.GetFachbereichUserSettings().IsHerstellerAttachImagesToEmails, configurationViewModel.IsHerstellerAttachImagesToEmails);
            userSettings.GetFachbereichUserSettings().IsHerstellerAttachAllFilesToEmails = AssignValue("IsHerstellerAttachAllFilesToEmails", userSettings.GetFachbereichUserSettings().IsHerstellerAttachAllFilesToEmails, configurationViewModel.IsHerstellerAttachAllFilesToEmails);
            userSettings.GetFachbereichUserSettings().IsHerstellerAttachProbenahmeToEmails = AssignValue("IsHerstellerAttachProbenahmeToEmails", userSettings.GetFachbereichUserSettings().IsHerstellerAttachProbenahmeToEmails, configurationViewModel.IsHerstellerAttachProbenahmeToEmails);
            userSettings.GetFachbereichUserSettings().FurtherRecipientsHersteller = AssignValue("FurtherRecipientsHersteller", userSettings.GetFachbereichUserSettings().FurtherRecipientsHersteller, configurationViewModel.FurtherRecipientsHersteller);
            userSettings.GetFachbereichUserSettings().EmailSubjectHersteller = AssignValue("EmailSubjectHersteller", userSettings.GetFachbereichUserSettings().EmailSubjectHersteller, configurationViewModel.EmailSubjectHersteller);
            userSettings.GetFachbereichUserSettings().EmailBodyHersteller = AssignValue("EmailBodyHersteller", userSettings.GetFachbereichUserSettings().EmailBodyHersteller, configurationViewModel.EmailBodyHersteller);

            userSettings.IsViewProbenplanDetail = AssignValue("IsViewProbenplanDetail", userSettings.IsViewProbenplanDetail, configurationViewModel.IsViewProbenplanDetail);
            userSettings.IsViewNrkpProbenplanDetail = AssignValue("IsViewNrkpProbenplanDetail", userSettings.IsViewNrkpProbenplanDetail, configurationViewModel.IsViewNrkpProbenplanDetail);
            userSettings.IsViewHygProbenplanDetail = AssignValue("IsViewHygProbenplanDetail", userSettings.IsViewHygProbenplanDetail, configurationViewModel.IsViewHygProbenplanDetail);
            userSettings.IsRiskCheckListResultVisible = AssignValue("IsRiskCheckListResultVisible", userSettings.IsRiskCheckListResultVisible, configurationViewModel.IsRiskCheckListResultVisible);
            userSettings.RisikoValidityUnit = AssignValue("RisikoValidityUnit", userSettings.RisikoValidityUnit, configurationViewModel.RisikoValiditySelectedDlu);
            userSettings.RisikoValidityValue = AssignValue("RisikoValitityValue", userSettings.RisikoValidityValue, configurationViewModel.RisikoValidityValue);
            userSettings.CopyCountRisikobeurteilung = AssignValue("CopyCountRisikobeurteilung", userSettings.CopyCountRisikobeurteilung, configurationViewModel.CopyCountRisikobeurteilung);
            userSettings.GetFachbereichUserSettings().IsRisikobeurteilungEmail = AssignValue("IsRisikobeurteilungEmail", userSettings.GetFachbereichUserSettings().IsRisikobeurteilungEmail, configurationViewModel.IsRisikobeurteilungEmail);
            userSettings.GetFachbereichUserSettings().IsRisikobeurteilungEmailCC = AssignValue("IsRisikobeurteilungEmailCC", userSettings.GetFachbereichUserSettings().IsRisikobeurteilungEmailCC, configurationViewModel.IsRisikobeurteilungEmailCC);
            userSettings.GetFachbereichUserSettings().FurtherRecipientsRisikobeurteilung = AssignValue("FurtherRecipientsRisikobeurteilung", userSettings.GetFachbereichUserSettings().FurtherRecipientsRisikobeurteilung, configurationViewModel.FurtherRecipientsRisikobeurteilung);
            userSettings.GetFachbereichUserSettings().IsRisikobeurteilungAttachImagesToEmails = AssignValue("IsRisikobeurteilungAttachImagesToEmails", userSettings.GetFachbereichUserSettings().IsRisikobeurteilungAttachImagesToEmails, configurationViewModel.IsRisikobeurteilungAttachImagesToEmails);
            userSettings.GetFachbereichUserSettings().IsRisikobeurteilungAttachAllFilesToEmails = AssignValue("IsRisikobeurteilungAttachAllFilesToEmails", userSettings.GetFachbereichUserSettings().IsRisikobeurteilungAttachAllFilesToEmails, configurationViewModel.IsRisikobeurteilungAttachAllFilesToEmails);
            userSettings.GetFachbereichUserSettings().EmailSubjectRisikobeurteilung = AssignValue("EmailSubjectRisikobeurteilung", userSettings.GetFachbereichUserSettings().EmailSubjectRisikobeurteilung, configurationViewModel.EmailSubjectRisikobeurteilung);
            userSettings.GetFachbereichUserSettings().EmailBodyRisikobeurteilung = AssignValue("EmailBodyRisikobeurteilung", userSettings.GetFachbereichUserSettings().EmailBodyRisikobeurteilung, configurationViewModel.EmailBodyRisikobeurteilung);
            userSettings.WtValidityUnit = AssignValue("WtValidityUnit", userSettings.WtValidityUnit, configurationViewModel.WtValiditySelectedDlu);
            userSettings.WtValidityValue = AssignValue("WtValidityValue", userSettings.WtValidityValue, configurationViewModel.WtValidityValue);
            userSettings.IsWarnSignWeitereTaetigkeit = AssignValue("IsWarnSignWeitereTaetigkeit", userSettings.IsWarnSignWeitereTaetigkeit, configurationViewModel.IsWarnSignWeitereTaetigkeit);
            userSettings.GetFachbereichUserSettings().IsWeitereTaetigkeitEmail = AssignValue("IsWeitereTaetigkeitEmail", userSettings.GetFachbereichUserSettings().IsWeitereTaetigkeitEmail, configurationViewModel.IsWeitereTaetigkeitEmail);
            userSettings.GetFachbereichUserSettings().IsWeitereTaetigkeitEmailCC = AssignValue("IsWeitereTaetigkeitEmailCC", userSettings.GetFachbereichUserSettings().IsWeitereTaetigkeitEmailCC, configurationViewModel.IsWeitereTaetigkeitEmailCC);
            userSettings.GetFachbereichUserSettings().IsWeitereTaetigkeitAttachImagesToEmails = AssignValue("IsWeitereTaetigkeitAttachImagesToEmails", userSettings.GetFachbereichUserSettings().IsWeitereTaetigkeitAttachImagesToEmails, configurationViewModel.IsWeitereTaetigkeitAttachImagesToEmails);
            userSettings.GetFachbereichUserSettings().IsWeitereTaetigkeitAttachAllFilesToEmails = AssignValue("IsWeitereTaetigkeitAttachAllFilesToEmails", userSettings.GetFachbereichUserSettings().IsWeitereTaetigkeitAttachAllFilesToEmails, configurationViewModel.IsWeitereTaetigkeitAttachAllFilesToEmails);
            userSettings.GetFachbereichUserSettings().FurtherRecipientsWeitereTaetigkeit = AssignValue("FurtherRecipientsWeitereTaetigkeit", userSettings.GetFachbereichUserSettings().FurtherRecipientsWeitereTaetigkeit, configurationViewModel.FurtherRecipientsWeitereTaetigkeit);
            userSettings.GetFachbereichUserSettings().EmailSubjectWeitereTaetigkeit = AssignValue("EmailSubjectWeitereTaetigkeit", userSettings.GetFachbereichUserSettings().EmailSubjectWeitereTaetigkeit, configurationViewModel.EmailSubjectWeitereTaetigkeit);
            userSettings.GetFachbereichUserSettings().EmailBodyWeitereTaetigkeit = AssignValue("EmailBodyWeitereTaetigkeit", userSettings.GetFachbereichUserSettings().EmailBodyWeitereTaetigkeit, configurationViewModel.EmailBodyWeitereTaetigkeit);

            userSettings.GetFachbereichUserSettings().IsBetriebsBesuchEmail = AssignValue("IsBetriebsBesuchEmail", userSettings.GetFachbereichUserSettings().IsBetriebsBesuchEmail,
                configurationViewModel.IsBetriebsBesuchEmail);
            userSettings.GetFachbereichUserSettings().IsBetriebsBesuchEmailCc = AssignValue("IsBetriebsBesuchEmailCc", userSettings.GetFachbereichUserSettings().IsBetriebsBesuchEmailCc,
                configurationViewModel.IsBetriebsBesuchEmailCc);
            userSettings.GetFachbereichUserSettings().FurtherRecipientsBetriebsBesuch = AssignValue("FurtherRecipientsBetriebsbesuch", userSettings.GetFachbereichUserSettings().FurtherRecipientsBetriebsBesuch,
                configurationViewModel.FurtherRecipientsBetriebsbesuch);
            userSettings.GetFachbereichUserSettings().EmailSubjectBetriebsBesuch = AssignValue("EmailSubjectBetriebsBesuch", userSettings.GetFachbereichUserSettings().EmailSubjectBetriebsBesuch,
                configurationViewModel.EmailSubjectBetriebsBesuch);
            userSettings.GetFachbereichUserSettings().EmailBodyBetriebsBesuch = AssignValue("EmailBodyBetriebsBesuch", userSettings.GetFachbereichUserSettings().EmailBodyBetriebsBesuch,
                configurationViewModel.EmailBodyBetriebsBesuch);

            // False keeps the support token value out of the log.
            userSettings.LastValidSupportToken = AssignValue("LastValidSupportToken", userSettings.LastValidSupportToken, configurationViewModel.SupportToken, false);
            userSettings.IsUserDbEncryptionDisableOverride = AssignValue("IsUserDbEncryptionDisableOverride", userSettings.IsUserDbEncryptionDisableOverride, configurationViewModel.IsDbEncryptionDisabled);
        }

        /// <summary>
        /// Always returns source, so callers assign the dialog value. When it differs from target
        /// an info line is logged, with the value unless log is false; a null source makes Equals
        /// throw, which the empty catch absorbs so the value is still returned unlogged.
        /// </summary>
        private T AssignValue<T>(string info, T target, T source, bool log = true)
        {
            try
            {
                if (!source.Equals(target)) logger.Info(string.Format("Konfiguriere {0} {1}", info, log ? "Wert: " + source : "."));
            }
            catch { };
            return source;
        }

        /// <summary>
        /// Returns true for an empty path, an existing folder, or a missing folder the user
        /// confirms in a yes/no message. It returns false when the user declines or any exception
        /// occurs, and callers then keep the old setting.
        /// </summary>
        private bool CheckDirectory(string directory)
        {

            try
            {
                if (string.IsNullOrEmpty(directory)) return true;
                var info = new DirectoryInfo(directory);
                if (!info.Exists)
                {
                    WPFLocalizeExtension.Extensions.LocTextExtension text = new WPFLocalizeExtension.Extensions.LocTextExtension(ConfigurationController.DICTIONARY, "DirectoryError");
                    text.FormatSegment1 = directory;
                    text.FormatSegment2 = "\n";
                    if (MessageWindowService.ShowQuestionYesNo(new LocTextExtension(ConfigurationController.DICTIONARY, "DirectoryError_Title").ResolveValue(), text.ResolveValue()))
                        return true;
                }
                else
                {
                    return true;
                }
            }
            catch
            {
            };
            return false;
        }

        /// <summary>
        /// Writes the dialog's sync fields into the given object. Ok passes the stored settings,
        /// while TestConnection and DownloadPersonalData pass fresh SyncSettings so their trial
        /// values are not stored.
        /// </summary>
        private void AssignSyncSettings(SyncSettings syncSettings)
        {
            // A configured address wins; otherwise the entered address is trimmed, and null
            // becomes an empty string.
            syncSettings.ServerAddress = ConfigurationService.IsServerAddressProvided() ? ConfigurationService.GetProvidedServerAddress() : configurationViewModel.ServerAddress != null ? configurationViewModel.ServerAddress.Trim() : "";
            syncSettings.RemoteDomain = AssignValue("RemoteDomain", syncSettings.RemoteDomain, configurationViewModel.RemoteDomain);
            syncSettings.RemoteUsername = AssignValue("RemoteUsername", syncSettings.RemoteUsername, configurationViewModel.RemoteUsername);
            syncSettings.SendTimeout = configurationViewModel.SendTimeout;
            syncSettings.ProxyUsageProfile = (ProxyUsageProfile)configurationViewModel.SelectedProxySetting;
            syncSettings.ProxyServerAddress = configurationViewModel.ProxyAddress != null ? configurationViewModel.ProxyAddress.Trim() : "";
            syncSettings.ProxyPort = configurationViewModel.ProxyPort;
            // Proxy user and password are kept only for the two WithCredential profiles; for any
            // other profile both are set to null.
            syncSettings.ProxyAuthUsername = syncSettings.ProxyUsageProfile == ProxyUsageProfile.UseUserProxyPresetWithCredential || syncSettings.ProxyUsageProfile == ProxyUsageProfile.UseUserProxyConfigWithCredential ? configurationViewModel.ProxyUsername : null;
            syncSettings.PlainTextProxyPassword = syncSettings.ProxyUsageProfile == ProxyUsageProfile.UseUserProxyPresetWithCredential || syncSettings.ProxyUsageProfile == ProxyUsageProfile.UseUserProxyConfigWithCredential ? configurationViewModel.ProxyPassword : null;
            syncSettings.RemoteAuthenticationSystem = (RemoteAuthenticationSystem)configurationViewModel.SelecedAuthSystemIndex;
            // A certificate is used only when the option is on and one is selected; otherwise any
            // earlier certificate is removed.
            if (configurationViewModel.IsUseClientCert && configurationViewModel.SelectedCertificateDescriptor != null)
            {
                syncSettings.CertificateDescriptor = configurationViewModel.SelectedCertificateDescriptor;
            }
            else
            {
                syncSettings.CertificateDescriptor = null;
            }
            syncSettings.RetryCount = configurationViewModel.RetryCount;
            syncSettings.WaitTimeBeforeRetry = configurationViewModel.WaitTimeBeforeRetry;
            // Import and export folders pass through CheckDirectory like the user folders, so a
            // declined missing folder keeps the old value.
            if (CheckDirectory(configurationViewModel.ImportDirectory))
            {
                syncSettings.ImportDirectory = configurationViewModel.ImportDirectory;
            }
            if (CheckDirectory(configurationViewModel.ExportDirectory))
            {
                syncSettings.ExportDirectory = configurationViewModel.ExportDirectory;
            }
        }

        /// <summary>
        /// Commits the dialog: user settings are assigned before sync settings, both are stored,
        /// then the crest is saved or removed, listeners are notified, and the dialog closes.
        /// </summary>
        private void Ok()
        {
            AssignUserSettings(ConfigurationService.GetUserSettings());
            AssignSyncSettings(ConfigurationService.GetUserSettings().SyncSettings);

            ConfigurationService.StoreUserSettings();
            // A null image, for example after DeleteCrest, removes the crest file.
            if (configurationViewModel.CrestImage == null)
            {
                CommonUtils.RemoveCrestFile();
            }
            else
            {
                string crestFile;
                // The out parameter supplies the path the new image is saved to.
                CommonUtils.GetCrestFile(out crestFile);
                try
                {

                    CommonUtils.SaveBitmapSource(crestFile, configurationViewModel.CrestImage);
                }
                catch
                {
                    // A failed save only shows a message; the settings are already stored and the
                    // dialog still closes.
                    MessageWindowService.ShowInfoMessage(new LocTextExtension(DICTIONARY, "CrestError_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "CrestError").ResolveValue());

                }
            }
            // Listeners are notified after the settings were stored, so they read the new values.
            OnRaiseConfigurationChangedEvent(new EventArgs());
            // Clearing oldCulture keeps the chosen culture when CloseConfigDialog runs.
            oldCulture = null;
            ProcessService.ProcessSettings();
            CloseConfigDialog();
        }

        private bool CanOk()
        {
            return isValid;
        }

        /// <summary>
        /// Runs on the worker thread. It sends a request with an empty UsernameToken and fixed
        /// interface and version arguments to the server in tempSettings, and keeps only the
        /// resulting fault.
        /// </summary>
        private void ConnectionTestWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            logger.Info("Starting Connection Test for server with url:{0}", tempSettings.ServerAddress);
            var entityAccessService = new UnifiedExportService(tempSettings);
            entityAccessService.GetUnifiedExportDownloadToken(new UsernameToken(), "d0101","1.0",null);
            testFault = entityAccessService.Fault;
        }

        private void ConnectionTestWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (configurationViewModel == null)
            {
                return;
            }
            // Because the request carries no credentials, AuthenticationFailed is the answer that
            // counts as OK; every other fault, NoFault included, is reported as "Fehler".
            if (testFault == WSFault.AuthenticationFailed)
            {
                configurationViewModel.ConnectionTestResult = "OK";
                logger.Info("Connection Test for server with url:{0} successfull!", tempSettings.ServerAddress);
            }
            else
            {
                configurationViewModel.ConnectionTestResult = "Fehler";
                logger.Warn("Connection Test for server with url:{0} failed.", tempSettings.ServerAddress);
            }
            // Resetting the flag and refreshing the commands enables the test button again.
            configurationViewModel.IsTestingConnection = false;
            isConnectionTestActive = false;
            UpdateCommands();
        }

        /// <summary>
        /// Tests the values currently entered, not the stored ones. The test command is disabled
        /// until ConnectionTestWorkerCompleted runs.
        /// </summary>
        private void TestConnection()
        {
            tempSettings = new SyncSettings();
            AssignSyncSettings(tempSettings);
            configurationViewModel.ConnectionTestResult = "";
            configurationViewModel.IsTestingConnection = true;
            isConnectionTestActive = true;
            UpdateCommands();
            connectionTestWorker = new BackgroundWorker();
            connectionTestWorker.DoWork += ConnectionTestWorkerDoWork;
            connectionTestWorker.RunWorkerCompleted += ConnectionTestWorkerCompleted;
            connectionTestWorker.RunWorkerAsync();
        }

        private bool CanTestConnection()
        {
            return !isConnectionTestActive;
        }

        /// <summary>
        /// Requires an open dialog with non-empty domain, user name and server address;
        /// ConfigurationViewModelChanged refreshes this whenever one of them changes.
        /// </summary>
        private bool CanDownloadPersonalData()
        {
            return configurationViewModel != null && !string.IsNullOrEmpty(configurationViewModel.RemoteDomain) && !string.IsNullOrEmpty(configurationViewModel.RemoteUsername) && !string.IsNullOrEmpty(configurationViewModel.ServerAddress);
        }

        /// <summary>
        /// Fetches personal and authority data for the entered server account and fills the dialog
        /// fields with it. Nothing is stored until Ok.
        /// </summary>
        private void DownloadPersonalData()
        {
            // Without Fachbereich settings there is no export definition to request, so the user
            // is asked to choose one first.
            if (ConfigurationService.GetLicenseInfo().GetFachbereichSettings() == null)
            {
                MessageWindowService.ShowInfoMessage(new LocTextExtension(DICTIONARY, "FachbereichWaehlen_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "FachbereichWaehlen").ResolveValue());
                return;
            }

            if (MessageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "AngabenAbfragen_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "AngabenAbfragen").ResolveValue()))
            {
                var syncSettings = new SyncSettings();
                // Fresh sync settings from the dialog values are used, so unsaved edits take part
                // in the request.
                AssignSyncSettings(syncSettings);

                var passwordInputViewModel = ViewFactoryService.CreateViewWithViewModel<PasswordInputViewModel>();
                passwordInputViewModel.UserName = String.Format("{0}{1}{2}", syncSettings.RemoteDomain,
                    syncSettings.RemoteAuthenticationSystem == RemoteAuthenticationSystem.ActiveDirectory ? "\\" : "/",
                    syncSettings.RemoteUsername);

                // The password input here is not offered as a session password.
                passwordInputViewModel.IsSessionPasswordCapable = false;
                passwordInputViewModel.ShowDialog(shellViewModel.View);
                // Cancelling the password input ends the method without contacting the server.
                if (passwordInputViewModel.IsOk)
                {
                    var usernameToken = new UsernameToken
                    {
                        UserName = passwordInputViewModel.UserName,
                        Password = passwordInputViewModel.Password
                    };
                    logger.Info("Starting download of userdata {0} from server with url: {1}", passwordInputViewModel.UserName, syncSettings.ServerAddress);
                    var wsFault = WSFault.NoFault;
                    var service = new UnifiedExportService(syncSettings);
                    // The handler is attached only for this call, so deserializedBenutzerData is
                    // filled only by this download.
                    service.EntityDeserializedEvent += BenutzerDataDeserialziedHandler;

                    // The request carries the extra parameter MODUS with the value "1".
                    var additionalParameters = new List<Tuple<string, string>> { new Tuple<string, string>("MODUS", "1") };

                    // Interface identifier, version and base element name all come from the
                    // license's default user data export definition. The call returns after
                    // streaming, so the fault and the data can be read right after it.
                    service.InvokeEntityStreaming<benutzerType>(usernameToken, ConfigurationService.GetLicenseInfo().GetFachbereichSettings().GetDefaultBenutzerdatenServerExportDefintion().InterfaceIdentifier,ConfigurationService.GetLicenseInfo().GetFachbereichSettings().GetDefaultBenutzerdatenServerExportDefintion().Version,ConfigurationService.GetLicenseInfo().GetFachbereichSettings().GetDefaultBenutzerdatenServerExportDefintion().BaseElementName,additionalParameters);

                    service.EntityDeserializedEvent -= BenutzerDataDeserialziedHandler;
                    wsFault = service.Fault;

                    if (wsFault == WSFault.NoFault)
                    {
                        // A successful call that delivered no user entity shows
                        // AngabenAbfragenError1 instead of filling fields.
                        if (deserializedBenutzerData != null)
                        {
                            configurationViewModel.PersonalNummer = deserializedBenutzerData.personalCode;
                            configurationViewModel.PersonalVorname = deserializedBenutzerData.vorname;
                            configurationViewModel.PersonalNachname = deserializedBenutzerData.nachname;
                            configurationViewModel.PersonalDienststellung = deserializedBenutzerData.funktion;
                            configurationViewModel.PersonalTelefon = deserializedBenutzerData.telefon;
                            configurationViewModel.PersonalFAX = deserializedBenutzerData.fax;
                            configurationViewModel.PersonalEmail = deserializedBenutzerData.email;
                            configurationViewModel.PersonalInternet = deserializedBenutzerData.internet;
                            configurationViewModel.BehoerdeBezeichnung = deserializedBenutzerData.behoerde;
                            configurationViewModel.BehoerdeAdresse2 = deserializedBenutzerData.behoerdeZusatz;
                            // Street, house number, postcode and town are overwritten only when
                            // the download contains an address.
                            if (deserializedBenutzerData.adresse != null)
                            {
                                configurationViewModel.BehoerdeStrasse = deserializedBenutzerData.adresse.strasse;
                                configurationViewModel.BehoerdeHausnummer = deserializedBenutzerData.adresse.hausnummer;
                                configurationViewModel.BehoerdePostleitzahl = deserializedBenutzerData.adresse.plz;
                                configurationViewModel.BehoerdeOrt = deserializedBenutzerData.adresse.ort;
                            }
                            configurationViewModel.BehoerdeTelefon = deserializedBenutzerData.behoerdeTelefon;
                            configurationViewModel.BehoerdeFAX = deserializedBenutzerData.behoerdeFax;
                            configurationViewModel.BehoerdeEmail = deserializedBenutzerData.behoerdeEmail;
                            configurationViewModel.BehoerdeInternet = deserializedBenutzerData.behoerdeInternet;
                            configurationViewModel.BehoerdeADVKennung = deserializedBenutzerData.behoerdeAdvCode;
                            // An empty downloaded district code keeps the value already in the
                            // dialog.
                            configurationViewModel.BehoerdeKreisKennung = string.IsNullOrEmpty(deserializedBenutzerData.kreisKennzeichen) ? configurationViewModel.BehoerdeKreisKennung : deserializedBenutzerData.kreisKennzeichen;
                            configurationViewModel.Verwaltungsgericht = "";
                        }
                        else
                        {
                            MessageWindowService.ShowErrorMessage(new LocTextExtension(DICTIONARY, "AngabenAbfragenError_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "AngabenAbfragenError1").ResolveValue());
                        }
                    }
                    else
                    {
                        // Server faults are turned into a user message by WSFaultMessageConverter.
                        MessageWindowService.ShowErrorMessage(new LocTextExtension(DICTIONARY, "AngabenAbfragenError_Title").ResolveValue(), Services.WSFaultMessageConverter.GetWSFaultMessage(wsFault));
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the entity as benutzerType, or null if it is of another type; with several
        /// entities the last one wins.
        /// </summary>
        private void BenutzerDataDeserialziedHandler(object sender, RemoteServices.EventArguments.EntityDeserializedEventArgs e)
        {
            deserializedBenutzerData = e.Entity as benutzerType;
        }

        /// <summary>
        /// Applies the chosen culture to the whole UI at once; Cancel undoes it through oldCulture.
        /// </summary>
        private void ChangeCulture()
        {
            LocalizeDictionary.Instance.Culture = configurationViewModel.SelectedCulture;
        }

        /// <summary>
        /// Loads a crest image from a file the user picks, starting in My Pictures. Images measured
        /// above 1024 are scaled only with consent, and the result is kept in the view model until
        /// Ok saves it.
        /// </summary>
        private void ChangeCrest()
        {
            var fileName = systemDialogService
                .ShowOpenDialog(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), new LocTextExtension(DICTIONARY, "Filter").ResolveValue());
            // A cancelled dialog returns before any image is read.
            if (fileName == null)
            {
                return;
            }

            try
            {
                // The size limit of 1024 applies to the value returned by
                // CommonUtils.GetBitmapFrameMemorySize.
                if (CommonUtils.GetBitmapFrameMemorySize(BitmapFrame.Create(CommonUtils.GetBitmapSource(fileName))) > 1024)
                {
                    if (MessageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "ImageFile2Big_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "ImageFile2Big").ResolveValue()))
                    {
                        // FastResize is given 1024 as target; the image is decoded again from the
                        // file for this.
                        configurationViewModel.CrestImage = CommonUtils.FastResize(BitmapFrame.Create(CommonUtils.GetBitmapSource(fileName)), 1024);
                        MessageWindowService.ShowInfoMessage(new LocTextExtension(DICTIONARY, "ImageResize_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "ImageResize").ResolveValue());
                    }
                    else
                    {
                        // Declining the resize leaves the previous crest image in place.
                        MessageWindowService.ShowInfoMessage(new LocTextExtension(DICTIONARY, "ImageFile2Big_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "ImageFile2Big_Error").ResolveValue());
                    }
                }
                else
                {
                    configurationViewModel.CrestImage = CommonUtils.GetBitmapSource(fileName);
                }
            }
            catch (Exception e)
            {
                WPFLocalizeExtension.Extensions.LocTextExtension text = new WPFLocalizeExtension.Extensions.LocTextExtension(ConfigurationController.DICTIONARY, "ImageFileError");
                text.FormatSegment1 = "\n";
                text.FormatSegment2 = fileName;
                text.FormatSegment3 = e.Message;
                MessageWindowService.ShowErrorMessage(new LocTextExtension(DICTIONARY, "ImageFileError_Title").ResolveValue(), text.ResolveValue());
            }
        }

        /// <summary>
        /// Only clears the view model; Ok then removes the crest file because CrestImage is null.
        /// </summary>
        private void DeleteCrest()
        {
            configurationViewModel.CrestImage = null;
            configurationViewModel.RemoveCrestVisible = Visibility.Hidden;
        }

        /// <summary>
        /// Resets the database after confirmation, but only in a licensed program. The command
        /// parameter "Force" instead hands a command that deletes the database file to
        /// CommonUtils.RestartMe.
        /// </summary>
        private void ResetDatabase(object forceDbRemove)
        {
            if (!ConfigurationService.IsProgramUnlicensed())
            {
                var text = new WPFLocalizeExtension.Extensions.LocTextExtension(ConfigurationController.DICTIONARY, "RevertDatabase");
                text.FormatSegment1 = "\n";
                if (MessageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "RevertDatabase_Title").ResolveValue(), text.ResolveValue()))
                {
                    // Any parameter other than the string "Force" takes the normal reset path.
                    if (string.Equals("Force", forceDbRemove as string))
                    {
                        MessageWindowService.ShowInfoMessage(new LocTextExtension(DICTIONARY, "DatabaseForceRemove_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "DatabaseForceRemove").ResolveValue());
                        // The string handed to RestartMe holds a forced, quiet delete of the
                        // quoted database file and a two-second wait; 1 is its second argument.
                        CommonUtils.RestartMe(String.Format("DEL /F /Q \"{0}\"", configurationViewModel.DatabaseLocation) + "\nTimeout /T 2 /Nobreak ", 1); 
                    }
                    else {
                        // After the reset the activities are processed again and the last sync
                        // date goes back to GetInitialSyncDate's value before the user is told.
                        dataBaseProfileManager.GetConnectionService().ResetDatabase();
                        ProcessService.ProcessTaetigkeiten();
                        ConfigurationService.SetLastSyncDate(ConfigurationService.GetInitialSyncDate());
                        MessageWindowService.ShowInfoMessage(new LocTextExtension(DICTIONARY, "DatabaseReverted_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "DatabaseReverted").ResolveValue());
                    }
                }
                // Runs in the licensed branch whether the user confirmed or declined.
                ProcessService.UpdateAppTitleAndCustomerLayout();
            }
        }
        /// <summary>
        /// After confirmation, starts the optimization of the current database file through
        /// ICleanUpService and shuts the application down.
        /// </summary>
        private void OptimizeDatebase()
        {
            if (MessageWindowService.ShowQuestionYesNo(i18N.Loc("DatabaseOptimize_Title"), i18N.Loc("DatabaseOptimize")))
            {
                Container.GetExportedValue<ICleanUpService>().StartOptimizeDatabase(dataBaseProfileManager.GetConnectionService().GetDatabaseSettings().DatabaseLocation);
                Application.Current.Shutdown();
            }    
        }

        /// <summary>
        /// Helper that resolves texts from the same resource dictionary; used by the database
        /// optimize and relocate steps.
        /// </summary>
        private MobileClientXT.Applications.Services.I18N i18N = new Services.I18N(DICTIONARY);

        /// <summary>
        /// Relocates the user database. An existing custom folder can be reset to the default by
        /// answering yes; otherwise a folder is chosen and checked. The choice is then saved
        /// through Ok and the product line is switched again.
        /// </summary>
        private void BrowseForDbDirectoryAndSetEnv()
        {
            if (MessageWindowService.ShowQuestionYesNo(i18N.Loc("DatabaseRelocate_Title"), i18N.Loc("DatabaseRelocate", "\n")))
            {
                string newDir = ConfigurationService.GetUserSettings().UserDbDirectory;
                // The reset question appears only when a custom folder is set; null stands for the
                // default location.
                if (!string.IsNullOrEmpty(newDir) && MessageWindowService.ShowQuestionYesNo(i18N.Loc("DatabaseRelocate_Title"), i18N.Loc("DatabaseRelocateResetInfo")))
                {
                    newDir = null;
                }
                else
                {
                    // The folder dialog starts at the current database location; this branch also
                    // runs when the user declines the reset.
                    newDir = Container.GetExportedValue<ISystemDialogService>()
                                .ShowFolderBrowseDialog(i18N.Loc("DatabaseRelocate_Title"),dataBaseProfileManager.GetConnectionService().GetDatabaseSettings().DatabaseLocation);

                    // A folder that CommonUtils.CheckAccess rejects aborts the relocation with a
                    // message, and no setting changes.
                    if (!CommonUtils.CheckAccess(newDir, true, true))
                    {
                        MessageWindowService.ShowInfoMessage(i18N.Loc("CannotRelocate_Title"), i18N.Loc("CannotRelocate"));
                        return;
                    }
                }
                // Relocation is saved only when the dialog is valid, because Ok stores every other
                // pending setting too.
                if (CanOk())
                {
                    ConfigurationService.GetUserSettings().UserDbDirectory = newDir;
                    // Ok stores the new folder with all dialog values and closes the dialog before
                    // ReSwitchProductLine runs.
                    Ok();
                    Container.GetExportedValue<ApplicationController>().ReSwitchProductLine();
                }
            }
        }

        /// <summary>
        /// Closes the dialog and drops the view model, so later callbacks such as the workers'
        /// completion handlers see null. A non-null oldCulture, meaning the dialog was not
        /// confirmed, is restored.
        /// </summary>
        private void CloseConfigDialog()
        {
            configurationViewModel.Close();
            configurationViewModel = null;
            if (oldCulture != null)
            {
                LocalizeDictionary.Instance.Culture = oldCulture;
            }
        }

        /// <summary>
        /// Browse for picture directory.
        /// </summary>
        public void BrowseForPictureDirectory()
        {
            // The folder dialog starts in My Pictures; its result replaces the shown picture
            // folder, which CheckDirectory checks on Ok.
            configurationViewModel.PictureDirectory = systemDialogService.ShowFolderBrowseDialog(new LocTextExtension(DICTIONARY, "Picture_Title").ResolveValue(),
                                                       Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));
        }

        private void BrowseForPictureApp()
        {
            // The file dialog starts in the folder of the current application path, or in Program
            // Files when no path is set. Cancelling keeps the current path, and the displayed name
            // is kept.
            var selectedPath = systemDialogService.ShowOpenDialog(string.IsNullOrEmpty(pictureAppPath) ? Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) : Path.GetDirectoryName(pictureAppPath), new LocTextExtension(DICTIONARY, "AppFilter").ResolveValue());

            if (string.IsNullOrEmpty(selectedPath)) return;
            pictureAppPath = selectedPath;

            // Same name extraction as when the dialog opens: only the file name without extension
            // is shown, while the full path stays in pictureAppPath.
            int start = Math.Max(0, pictureAppPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            int length = Math.Min(pictureAppPath.LastIndexOf('.'), pictureAppPath.Length - 1) - start;
            configurationViewModel.PictureAppPath = pictureAppPath.Substring(start, length);
        }

        /// <summary>
        /// Lets the user pick the on-screen keyboard program, starting in its current folder or in
        /// Program Files, and returns without change when nothing was selected.
        /// </summary>
        private void BrowseForOSKApp()
        {
            var selectedPath = systemDialogService.ShowOpenDialog(string.IsNullOrEmpty(oskAppPath) ? Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) : Path.GetDirectoryName(oskAppPath), new LocTextExtension(DICTIONARY, "AppFilter").ResolveValue());

            if (string.IsNullOrEmpty(selectedPath)) return;
            oskAppPath = selectedPath;

            // The shown name is the file name without extension, while oskAppPath keeps the full
            // path for saving.
            int start = Math.Max(0, oskAppPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            int length = Math.Min(oskAppPath.LastIndexOf('.'), oskAppPath.Length - 1) - start;
            configurationViewModel.OnScreenKeyboardPath = oskAppPath.Substring(start, length);
        }

        /// <summary>
        /// Browse for document directory.
        /// </summary>
        public void BrowseForDocumentDirectory()
        {
            // Starts in the Personal folder; the result is checked by CheckDirectory on Ok.
            configurationViewModel.DocumentDirectory = systemDialogService.ShowFolderBrowseDialog(new LocTextExtension(DICTIONARY, "Document_Title").ResolveValue(),
                                                        Environment.GetFolderPath(Environment.SpecialFolder.Personal));
        }

        /// <summary>
        /// Browse for file directory.
        /// </summary>
        public void BrowseForFileDirectory()
        {
            configurationViewModel.FileDirectory = systemDialogService.ShowFolderBrowseDialog(
                new LocTextExtension(DICTIONARY, "File_Title").ResolveValue(),
                Environment.GetFolderPath(Environment.SpecialFolder.Personal));
        }

        /// <summary>
        /// Browse for import directory.
        /// </summary>
        public void BrowseForImportDirectory()
        {
            // Starts at the current import folder; AssignSyncSettings checks the result on Ok.
            configurationViewModel.ImportDirectory = systemDialogService.ShowFolderBrowseDialog(
                                                     new LocTextExtension(DICTIONARY, "Import_Title").ResolveValue(),
                                                     configurationViewModel.ImportDirectory);
        }

        /// <summary>
        /// Browse for export directory.
        /// </summary>
        public void BrowseForExportDirectory()
        {
            configurationViewModel.ExportDirectory = systemDialogService.ShowFolderBrowseDialog(new LocTextExtension(DICTIONARY, "Export_Title").ResolveValue(),
                                                     configurationViewModel.ExportDirectory);
        }

        /// <summary>
        /// Show Sysinfo.
        /// </summary>
        public void ShowSysInfo()
        {
            // Writes name, full name and code base of every assembly loaded in the application
            // domain to the log, then tells the user.
            Logger _log = LogManager.GetCurrentClassLogger();

            var loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var item in loadedAssemblies)
            {
                _log.Info(item.GetName().Name + " in " + item.GetName().FullName + " Path: " + item.GetName().EscapedCodeBase);
            }
            MessageWindowService.ShowInfoMessage(new LocTextExtension(DICTIONARY, "SystemInfo_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "SystemInfo").ResolveValue());
        }
        /// <summary>
        /// Passes the entered token to ConfigurationService and shows the resulting support mode
        /// state.
        /// </summary>
        private void ActivateSupportMode()
        {
            ConfigurationService.ActivateSupportMode(configurationViewModel.SupportToken);
            UpdateSupportModeStatus();
        }

        /// <summary>
        /// Runs the entered SQL as a query in a licensed program. The result tuple carries a
        /// DataSet and an error text; the first table is shown, or the error text when there is no
        /// table.
        /// </summary>
        public void ExecuteSqlQuery()
        {
            if (!ConfigurationService.IsProgramUnlicensed())
            {
                var resultTables = dataBaseProfileManager.GetConnectionService().ExecuteQuery(configurationViewModel.SqlScript);
                if (resultTables.Item1 != null && resultTables.Item1.Tables.Count >= 1)
                {
                    configurationViewModel.QueryResultDataView = resultTables.Item1.Tables[0].DefaultView;
                }
                else
                {
                    configurationViewModel.QueryResultDataView = null;
                    MessageWindowService.ShowErrorMessage(new LocTextExtension(DICTIONARY, "FehlerSqlAbfrage").ResolveValue(), resultTables.Item2);
                }
            }
        }

        /// <summary>
        /// Runs the entered SQL as a script in a licensed program; an empty returned string counts
        /// as success, any other text is shown as the error.
        /// </summary>
        public void ExecuteSqlScript()
        {
            if (!ConfigurationService.IsProgramUnlicensed())
            {
                var result = dataBaseProfileManager.GetConnectionService().ExecuteScript(configurationViewModel.SqlScript);
                if (string.IsNullOrEmpty(result))
                {
                    MessageWindowService.ShowInfoMessage(new LocTextExtension(DICTIONARY, "SqlSkriptAusfuehrung").ResolveValue(), new LocTextExtension(DICTIONARY, "Ok").ResolveValue());
                }
                else
                {
                    MessageWindowService.ShowErrorMessage(new LocTextExtension(DICTIONARY, "FehlerSqlSkript").ResolveValue(), result);
                }
            }
        }
        /// <summary>
        /// Reads the support mode state from ConfigurationService; requires an existing view model.
        /// </summary>
        private void UpdateSupportModeStatus()
        {
            configurationViewModel.IsSupportModeActive = ConfigurationService.IsSupportModeActive();
        }

        /// <summary>
        /// Asks seven commands to re-query CanExecute; the others are not refreshed by this method.
        /// </summary>
        private void UpdateCommands()
        {
            okCommand.RaiseCanExecuteChanged();
            cancelCommand.RaiseCanExecuteChanged();
            testConnectionCommand.RaiseCanExecuteChanged();
            browseForImportDirectoryCommand.RaiseCanExecuteChanged();
            downloadPersonalDataCommand.RaiseCanExecuteChanged();
            changeCrestCommand.RaiseCanExecuteChanged();
            deleteCrestCommand.RaiseCanExecuteChanged();
        }
        #endregion

        /// <summary>
        /// Orders cultures by DisplayName ordinally, comparing character codes, so uppercase
        /// letters come before lowercase and accented letters after unaccented ones.
        /// </summary>
        private class CultureInfoComparer : Comparer<CultureInfo>
        {
            public override int Compare(CultureInfo x, CultureInfo y)
            {
                return string.CompareOrdinal(x.DisplayName, y.DisplayName);
            }
        }

    }
}
