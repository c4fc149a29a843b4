/*
 * Coordinates the main shell window: it hands the shell its menu and note commands, loads the
 * license, switches the active product line with its database, extensions and reports, and runs
 * the recurring checks for mandatory synchronization, updates and certificate expiry. After
 * construction, Initialize must run before Run; Run validates the license, performs the first
 * product-line switch with the database step done synchronously, and then shows the shell. A
 * product-line switch does the database change in a task and finishes in a continuation on the UI
 * context, which refreshes dependent controllers, background checks and user settings; a failure
 * there ends the process. The start-screen events set flags that the command predicates read, so
 * UpdateCommands is called after each change. The controller also registers itself with the sync
 * controller as its product-line activation service, so a synchronization can trigger switches
 * back through this class.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Timers;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using Microsoft.Win32;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.Services.Extensions;
using MobileClientXT.Applications.Services.ProcessService;
using MobileClientXT.Applications.Services.Plugins;
using MobileClientXT.Applications.Services.Reporting;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.Controllers.BetriebControllers;
using MobileClientXT.Applications.Controllers.Rechtsnormen;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Domain.Settings;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Domain.Sync;
using NLog;
using WPFLocalizeExtension.Engine;
using WPFLocalizeExtension.Extensions;
using MobileClientXT.UI.Shared.UIElements;
using MobileClientXT.ExtensionInterface.EventArguments;

namespace MobileClientXT.Applications.Controllers
{
    /// <summary>
    /// Built by MEF through the importing constructor. As the IProductLineActivationService it
    /// gives the sync controller a way to ask for a product line to be activated again.
    /// </summary>
    [Export]
    public class ApplicationController : Controller, IProductLineActivationService
    {
        /// <summary>
        /// Resource dictionary for every LocTextExtension and i18N lookup in this class. Keys built
        /// at runtime, such as "{id}_Name", "{product line}_HELP_FILE_NAME" or "UpdatesFehler_404",
        /// must exist in it.
        /// </summary>
        protected const string DICTIONARY = "MobileClientXT.Applications:Loc.ApplicationControllerRes";
        private static Logger logger = LogManager.GetCurrentClassLogger();
        protected I18N i18N = new I18N(DICTIONARY);
        private readonly ProcessNavigatorController processNavigatorController;

        private readonly ShellViewModel shellViewModel;
        private readonly ProcessNavigatorViewModel processNavigatorViewModel;

        private readonly ConfigurationController configurationController;
        private readonly TextBausteineController textBausteineController;
        private readonly SyncController syncController;
        private readonly CompositionContainer container;
        private readonly IExtensionManager extensionManager;
        private readonly IReportManager reportManager;
        private readonly IPluginManager pluginManager;
        private readonly RechtsnormenController rechtsnormenController;

        /// <summary>
        /// Held as the concrete type because SetOpenCommand, CanOpenBetriebsCentral, Reset and its
        /// view model are used directly.
        /// </summary>
        private readonly BetriebCentralController betriebCentralController;
        /// <summary>
        /// Created once in the constructor and reused each time the product-line choice opens. Its
        /// AvailableProductLines list is refilled whenever a license is loaded.
        /// </summary>
        private readonly ProductLineSwitchViewModel productLineSwitchViewModel;

        private readonly DelegateCommand exitCommand;
        private readonly DelegateCommand showGeoServicesCommand;
        private readonly DelegateCommand showAppConfigurationCommand;
        private readonly DelegateCommand showBuisnessInfoPaneCommand;
        private readonly DelegateCommand showRechtsnormenCommand;
        private readonly DelegateCommand showSyncDialogCommand;
        private readonly DelegateCommand showHelpCommand;
        private readonly DelegateCommand checkUpdaterCommand;
        private readonly DelegateCommand openProductLineChoiceCommand;

        private readonly DelegateCommand saveNotizenCommand;
        private readonly DelegateCommand addNotizCommand;
        private readonly DelegateCommand pasteToNotizCommand;
        private readonly DelegateCommand copyToClipboardCommand;
        private readonly DelegateCommand deleteNotizCommand;

        private readonly IConfigurationService configurationService;
        /// <summary>
        /// A second IConfigurationService import. It is used for license info, the notes, the
        /// text-block switch and the on-screen keyboard settings, while configurationService serves
        /// the other reads.
        /// </summary>
        private readonly IConfigurationService licenseService;
        private readonly ISystemDialogService systemDialogService;
        private readonly IMessageWindowService messageWindowService;
        private readonly IViewFactoryService viewFactoryService;
        private readonly IProcessService processService;


        private bool allowExitApp = true;
        /// <summary>
        /// Set in Run from the validated license. While it is true, CanShowSyncDialog is false and
        /// CheckForUpdates returns at once.
        /// </summary>
        private bool isDemoVersion;
        /// <summary>
        /// Day on which the hourly checks last ran. Starting at MinValue lets the first timer tick
        /// pass the once-per-day gate.
        /// </summary>
        private DateTime lastAliveTimeEvent = DateTime.MinValue;
        private bool isGeoServiceEnabled;

        /// <summary>
        /// Product line whose database switch was last started. SwitchToProductLine takes the full
        /// path only when the requested line differs from it, and ReSwitchProductLine clears it to
        /// force that path.
        /// </summary>
        private FbGlobal.MobilFachbereich lastInitiatedFachbereich;

        /// <summary>
        /// Starts true. LeaveStartScreen clears it and EnterStartScreen sets it again, so
        /// synchronization is offered only while the start screen is shown.
        /// </summary>
        private bool isSyncEnabled = true;
        private bool isConfigurationEnabled = true;
        /// <summary>
        /// Gated by the start screen in the same way, for the product-line choice and the per-line
        /// switch commands.
        /// </summary>
        private bool isSwitchProductLineEnabled = true;
        /// <summary>
        /// Drives checkUpdaterCommand. It is set when a check reports available updates or an error
        /// code, and cleared before each check that follows a switch, for exit codes 203 and 9, and
        /// after code 2.
        /// </summary>
        private bool showUpdateAvailableInfo;

        /// <summary>
        /// The IBetriebCentralService argument must be a BetriebCentralController: the as-cast
        /// yields null otherwise, and SetOpenCommand is called on the result right away.
        /// </summary>
        [ImportingConstructor]
        public ApplicationController(CompositionContainer container, ShellViewModel shellViewModel, ProcessNavigatorController processNavigatorController, ProcessNavigatorViewModel processNavigatorViewModel, ConfigurationController configurationController, IProcessService processController, IConfigurationService configurationService, TextBausteineController textBausteineController, IConfigurationService licenseService, SyncController syncController, ISystemDialogService systemDialogService, IMessageWindowService messageWindowService, IExtensionManager extensionManager, IReportManager reportManager, IViewFactoryService viewFactoryService, IBetriebCentralService betriebCentralController, IPluginManager pluginManager, RechtsnormenController rechtsnormenController)
        {
            this.shellViewModel = shellViewModel;
            this.configurationController = configurationController;
            this.processNavigatorController = processNavigatorController;
            this.processNavigatorViewModel = processNavigatorViewModel;
            processService = processController;
            this.syncController = syncController;
            // Gives the sync controller a reference back to this controller, so a sync that
            // changes the product line can ask for the switch here.
            this.syncController.ProductLineActivationService = this;
            this.container = container;
            this.extensionManager = extensionManager;
            this.reportManager = reportManager;
            this.pluginManager = pluginManager;
            this.textBausteineController = textBausteineController;
            this.rechtsnormenController = rechtsnormenController;
            this.configurationService = configurationService;
            // Subscribed before Run calls LoadAndValidateLicense, so that first load reaches the
            // handler that fills the product-line list and the text-block settings.
            this.configurationService.LicenseLoaded += ConfigurationServiceOnLicenseLoaded;
            this.systemDialogService = systemDialogService;
            this.messageWindowService = messageWindowService;
            this.licenseService = licenseService;
            this.viewFactoryService = viewFactoryService;

            // Initializes commands.
            exitCommand = new DelegateCommand(Close, CanExit);
            showGeoServicesCommand = new DelegateCommand(Close, CanShowGeoServices);
            showBuisnessInfoPaneCommand = new DelegateCommand(ShowBusinessInfoPane, CanShowBuisnessInfoPane);
            showRechtsnormenCommand = new DelegateCommand(ShowRechtsnormen);
            showAppConfigurationCommand = new DelegateCommand(ShowAppConfiguration, CanShowAppConfiguration);
            showSyncDialogCommand = new DelegateCommand(ShowSyncDialog, CanShowSyncDialog);
            showHelpCommand = new DelegateCommand(ShowHelp);
            checkUpdaterCommand = new DelegateCommand(CheckUpdater, CanCheckUpdater);
            openProductLineChoiceCommand = new DelegateCommand(OpenProductLineChoice, CanOpenProductLineChoice);

            saveNotizenCommand = new DelegateCommand(SaveNotizen, CanShowNotizen);
            addNotizCommand = new DelegateCommand(AddNotiz);
            deleteNotizCommand = new DelegateCommand(DeleteNotiz);
            pasteToNotizCommand = new DelegateCommand(PasteToNotiz);
            copyToClipboardCommand = new DelegateCommand(CopyToClipboard);

            // The view and its view model are created once here, not each time the choice is
            // opened.
            productLineSwitchViewModel = viewFactoryService.CreateViewWithViewModel<ProductLineSwitchViewModel>();

            this.betriebCentralController = betriebCentralController as BetriebCentralController;
            // Hack bis alles per MEF gelöst ist
            this.betriebCentralController.SetOpenCommand(showBuisnessInfoPaneCommand);

            // The static SystemEvents subscription only logs suspend and resume.
            SystemEvents.PowerModeChanged += SystemEvents_PowerModeChanged;

            // Registers the detected display type in the MEF container during construction.
            ScreenInfo();
            // Every localized lookup uses the culture stored in the user settings. A culture name
            // that .NET does not know makes CultureInfo throw, and construction fails.
            LocalizeDictionary.Instance.Culture = new CultureInfo(configurationService.GetUserSettings().Culture);
        }
        /// <summary>
        /// Initialisiert ApplicationController und alle untergeordneten Controller.
        /// </summary>
        public void Initialize()
        {
            // The shell receives its commands only here, so Initialize must run before any shell
            // button is used.
            shellViewModel.ExitCommand = exitCommand;
            shellViewModel.ShowGeoServicesCommand = showGeoServicesCommand;
            shellViewModel.ShowAppConfigurationCommand = showAppConfigurationCommand;
            shellViewModel.ShowBuisnessInfoPaneCommand = showBuisnessInfoPaneCommand;
            shellViewModel.ShowRechtsnormenCommand = showRechtsnormenCommand;
            shellViewModel.ShowSyncDialogCommand = showSyncDialogCommand;
            shellViewModel.ShowHelpCommand = showHelpCommand;
            shellViewModel.CheckUpdaterCommand = checkUpdaterCommand;
            shellViewModel.SaveNotizenCommand = saveNotizenCommand;
            shellViewModel.CopyToClipboardCommand = copyToClipboardCommand;
            shellViewModel.AddNotizCommand = addNotizCommand;
            shellViewModel.DeleteCommand = deleteNotizCommand;
            shellViewModel.PasteCommand = pasteToNotizCommand;
            shellViewModel.OpenProductLineChoiceCommand = openProductLineChoiceCommand;

            shellViewModel.CurrentProcessView = null;

            // Each stored clipboard text becomes one editable note. SaveNotizen later writes the
            // list back in its current order.
            var texts = configurationService.GetUserSettings().ClipboardTexts.Select(m => new NotizViewType { Text = m }).ToList();
            shellViewModel.Notizen = new ObservableCollection<NotizViewType>(texts);
            shellViewModel.IsShowClipboard = configurationService.GetUserSettings().IsClipboardEnabled;

            processNavigatorController.Initialize();

            // The handler is attached before configurationController.Initialize runs, so a
            // ConfigurationChangedEvent raised during that call is handled here too.
            configurationController.ConfigurationChangedEvent += OnConfigurationChanged;
            configurationController.Initialize();
            // Applies the on-screen keyboard settings once at startup. OnConfigurationChanged
            // applies them again after each change.
            SetupTouchKeyboardHelper();
        }

        private void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            // StatusChange is ignored on purpose. Any other mode is logged as a warning.
            switch (e.Mode)
            {
                case PowerModes.Resume:
                    logger.Info("Das System wurde reaktiviert");
                    break;
                case PowerModes.Suspend:
                    logger.Info("Das System wurde in Standby oder Hibernate versetzt.");
                    break;
                case PowerModes.StatusChange:
                    break;
                default:
                    logger.Warn("SystemEvent - Unbekannt! : " + e.Mode);
                    break;
            }
        }

        private bool CanExit()
        {
            return allowExitApp;
        }

        private bool CanShowGeoServices()
        {
            return isGeoServiceEnabled;
        }
        private bool CanShowAppConfiguration()
        {
            return isConfigurationEnabled;
        }
        private void ShowAppConfiguration()
        {
            // The overlay dims the shell until ShowConfigurationDialog returns, then it is faded
            // out again.
            shellViewModel.FadeInOverlay();

            configurationController.Run();
            configurationController.ShowConfigurationDialog();

            shellViewModel.FadeOutOverlay();
        }

        private bool CanShowBuisnessInfoPane()
        {
            return betriebCentralController.CanOpenBetriebsCentral();
        }
        private void ShowBusinessInfoPane()
        {
            // The pane receives the shell's modal presenter before Run and before its view is
            // placed into the shell.
            betriebCentralController.BetriebCentralViewModel.ModalContentPresenter = shellViewModel.GetModalContentPresenter();

            betriebCentralController.Run();
            ShowModalContent(betriebCentralController.BetriebCentralViewModel);
        }

        private void ShowRechtsnormen()
        {
            rechtsnormenController.ShowRechtsnormen(null);
        }

        /// <summary>
        /// Opens the sync dialog and handles the case where the sync switched the product line. It
        /// runs when the user starts it, before an update, and from the mandatory-sync check, which
        /// passes the last active sync mode.
        /// </summary>
        private void InternalShowSyncDialog(bool allowImmediateSync=true, SyncMode? syncMode = null)
        {
            // A request while the dialog is already open does nothing, not even the command
            // refresh at the end.
            if (!syncController.IsDialogOpen())
            {
                // Compares by enum order: only license types ranked above Demo may synchronize.
                // All others get an error message instead.
                if (licenseService.GetLicenseInfo().LicenseType > LicenseType.Demo)
                {
                    shellViewModel.FadeInOverlay();
                    syncController.Run();

                    bool productLineSwitched = false;
                    // A sync mode given on the command line wins over the syncMode argument, but
                    // only when its text parses as a SyncMode name. In that branch the dialog
                    // result is not kept, so productLineSwitched stays false.
                    if (CommonUtils.CommandLine_ImmediateSync != null && allowImmediateSync)
                    {
                        SyncMode outSyncMode;
                        if (Enum.TryParse(CommonUtils.CommandLine_ImmediateSync, out outSyncMode))
                        {
                            syncController.ShowSyncDialog(outSyncMode, true);
                        }
                    }
                    else if (syncMode != null && allowImmediateSync)
                    {
                        // Immediate sync in the mode passed by the caller. The result tells
                        // whether the sync changed the product line.
                        productLineSwitched = syncController.ShowSyncDialog(syncMode, true);
                    }
                    else
                    {
                        // The dialog opens without a preset mode and without immediate sync.
                        productLineSwitched = syncController.ShowSyncDialog(null, false);
                    }

                    shellViewModel.FadeOutOverlay();

                    // After a sync that changed the product line, the new line's plugins,
                    // extensions and reports are loaded. If an extension version mismatch is
                    // found, the application restarts instead and LoadReports is skipped.
                    if (productLineSwitched)
                    {
                        // reload plugins, if sync switched productline
                        shellViewModel.ShowProductLineChangingIndicator(i18N.Loc("InitPlugins"));
                        pluginManager.SetupPluginCache(false);

                        if (LoadExtensions())
                        {
                            CommonUtils.RestartMe(null, 1);
                            return;
                        }

                        LoadReports();
                        shellViewModel.CloseProductLineChangingIndicator();
                    }

                }
                else
                {
                    messageWindowService.ShowErrorMessage(new LocTextExtension(DICTIONARY, "SynchronisationDeaktiviert_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "SynchronisationDeaktiviert").ResolveValue());
                }
                // Runs after each attempt, including the license error, so the navigator's
                // commands reflect the new state.
                processNavigatorController.UpdateCommands();
            }
        }

        /// <summary>
        /// Public entry for the command and for GetSyncBeforeUpdate. It allows a sync mode from the
        /// command line to trigger an immediate sync.
        /// </summary>
        public void ShowSyncDialog()
        {
            InternalShowSyncDialog();
        }

        public bool CanShowSyncDialog()
        {
            // Example: a non-demo license on the start screen with only file mode configured gives
            // true. Leaving the start screen makes it false until EnterStartScreen runs.
            var result = !isDemoVersion && isSyncEnabled && (configurationService.GetUserSettings().SyncSettings.IsServerModeConfigured || configurationService.GetUserSettings().SyncSettings.IsFileModeConfigured);
            return result;
        }

        /// <summary>
        /// Reapplies the settings that can change while running: UI scale, on-screen keyboard,
        /// clipboard pane visibility, then refreshes the command states in both the navigator and
        /// the shell.
        /// </summary>
        public void OnConfigurationChanged(object sender, EventArgs e)
        {
            shellViewModel.ScaleUIByFactor(configurationService.GetUserSettings().UIScaleFactor);
            SetupTouchKeyboardHelper();
            processNavigatorController.UpdateCommands();

            shellViewModel.IsShowClipboard = configurationService.GetUserSettings().IsClipboardEnabled;

            UpdateCommands();
        }

        private void ConfigurationServiceOnLicenseLoaded(object sender, EventArgs eventArgs)
        {
            // The switch button is shown when the license lists no product lines at all, or more
            // than one. With exactly one line there is nothing to choose.
            shellViewModel.IsProductLineSwitchVisible = (configurationService.GetLicenseInfo().FachbereichSettings == null || configurationService.GetLicenseInfo().FachbereichSettings.Count() > 1);
            if (configurationService.GetLicenseInfo() != null && configurationService.GetLicenseInfo().FachbereichSettings != null)
            {
                // Builds one entry per licensed product line: a localized name and description
                // looked up by the line's id, the internal enum value, and a command that switches
                // to it. For an id "X" the keys are "X_Name" and "X_Description".
                var vms =
                    configurationService.GetLicenseInfo()
                        .FachbereichSettings.Select(
                            fbs =>
                                new Tuple<string, string, FbGlobal.MobilFachbereich, ICommand>(
                                    new LocTextExtension(DICTIONARY, String.Format("{0}_Name", fbs.GetId())).ResolveValue(),
                                    new LocTextExtension(DICTIONARY, String.Format("{0}_Description", fbs.GetId())).ResolveValue(),
                                    fbs.GetInternalFachbereich(),
                                    new DelegateCommand(SwitchProductLine, CanSwitchProductLine))
                    ).ToList();
                productLineSwitchViewModel.AvailableProductLines = vms;
            }

            // Runs on every license load. SetupTextBlockService removes its handlers before adding
            // them, so repeated loads never attach them twice.
            SetupTextBlockService();
        }

        /// <summary>
        /// Prüft die letzte Fachbereich-Eingabe und liefert entweder den letzten Wert zurück, auf welchen der Benutzer zugriff hat, oder den Default-Wert ( also null )
        /// </summary>
        /// <returns></returns>
        public FbGlobal.MobilFachbereich GetCurrentFachbereichForUser()
        {
            // Zero serves as "no product line" throughout the switch logic.
            var lastSelectedProductLine = (FbGlobal.MobilFachbereich)0;
            if (configurationService.GetUserSettings() != null)
            {
                lastSelectedProductLine = configurationService.GetUserSettings().SelectedProductLine;
            }

            // Example: with licensed lines A and B and B stored as the last selection, B is
            // returned. With C stored, or with no list at all, 0 is returned.
            var activeFbForUser = (configurationService.GetLicenseInfo().FachbereichSettings == null ||
                                            configurationService.GetLicenseInfo().FachbereichSettings.All(
                                                fb => fb.GetInternalFachbereich() != lastSelectedProductLine))
                                            ? ((FbGlobal.MobilFachbereich)0) : lastSelectedProductLine;

            // zur Sicherheit, falls nur ein fb vorhanden ist, geben wir ihn automatisch zurück
            if (configurationService.GetLicenseInfo().FachbereichSettings != null && configurationService.GetLicenseInfo().FachbereichSettings.Count() == 1)
            {
                // With exactly one licensed line, that line is returned whatever was stored, so a
                // single-line license never ends up at 0.
                activeFbForUser = configurationService.GetLicenseInfo().FachbereichSettings.FirstOrDefault().GetInternalFachbereich();
            }


            return activeFbForUser;
        }
        private bool CanSwitchProductLine(object plId)
        {
            // Customer-portal accounts may never switch. All others may switch only while the
            // start screen is shown. The parameter is not used.
            var result = isSwitchProductLineEnabled && (configurationService.GetLicenseInfo().LicenseType != LicenseType.Kundenportalkonto);
            return result;
        }
        private void OpenProductLineChoice()
        {
            productLineSwitchViewModel.ModalContentPresenter = shellViewModel.GetModalContentPresenter();
            ShowModalContent(productLineSwitchViewModel);
        }

        private void ShowModalContent(IModalContentViewModel modalContentViewModel)
        {
            // BeforeShow runs before the view is placed. The view model must derive from
            // ViewModel, or the cast gives null and reading View throws.
            modalContentViewModel.BeforeShow();
            shellViewModel.ModalContent = (modalContentViewModel as ViewModel).View;
            shellViewModel.ShowModalContent();
        }

        private bool CanOpenProductLineChoice()
        {
            // Same rule as CanSwitchProductLine, applied to opening the choice itself.
            return isSwitchProductLineEnabled && (configurationService.GetLicenseInfo().LicenseType != LicenseType.Kundenportalkonto);
        }

        public void ReSwitchProductLine()
        {
            // Clearing the remembered line makes SwitchToProductLine see a change, so the same
            // line goes through the full database switch and re-initialization again.
            var lastSelectedFachbereich = lastInitiatedFachbereich;
            lastInitiatedFachbereich = (FbGlobal.MobilFachbereich)0;

            SwitchProductLine(lastSelectedFachbereich);
        }

        private void SwitchProductLine(object plId)
        {
            // The command parameter must box a value of the enum or of its underlying type; any
            // other type throws InvalidCastException when unboxed.
            SwitchToProductLine((FbGlobal.MobilFachbereich)plId);
        }

        /// <summary>
        /// Activates a product line. A new nonzero line gets a database switch in a task, with all
        /// re-initialization in a continuation on the UI context. An unchanged line or 0 only gets
        /// the general follow-up tasks. afterSuccessfulSwitchAction runs last, with
        /// switchActionParam.
        /// </summary>
        private void SwitchToProductLine(FbGlobal.MobilFachbereich fbId, Action<object> afterSuccessfulSwitchAction = null, object switchActionParam = null, bool isProgramStart = false, bool updateExtensionAndReports = true)
        {
            // Set before anything else, even for 0 or an unchanged line, so code reached from
            // here, such as ShowHelp's file key, sees the new value.
            FbGlobal.Current = fbId;

            // Example: switching from A to B runs the database task, while A to A or any request
            // for 0 takes the short path in the else branch.
            if (fbId != 0 && lastInitiatedFachbereich != fbId)
            {
                if (!isProgramStart)
                {
                    // At program start the shell is not shown yet, so no indicator is displayed.
                    shellViewModel.ShowProductLineChangingIndicator(null);
                }
                
                // Recorded before the task runs, so a repeated request for the same line while the
                // task is still running takes the short path.
                lastInitiatedFachbereich = fbId;

                var dbList = container.GetExportedValue<IDataBaseProfileManager>();
                var ormapping = container.GetExportedValue<IORMappingService>();

                // Captured on the calling thread for the continuation's UI work.
                // FromCurrentSynchronizationContext throws InvalidOperationException when the
                // calling thread has no synchronization context, so the method must be called from
                // the UI thread.
                TaskScheduler uiContext = TaskScheduler.FromCurrentSynchronizationContext();

                // The task looks up the database profile by the enum's name and has the profile
                // manager switch to it, using the user database directory and the encryption
                // override from the user settings.
                Task t = new Task((param) =>
                {
                    var p = (param as Tuple<FbGlobal.MobilFachbereich, IDataBaseProfileManager, IORMappingService>);
                    
                    var profile = dbList.GetProfileById(p.Item1.ToString());
                    p.Item2.SwitchTo(profile, configurationService.GetUserSettings().UserDbDirectory, configurationService.GetUserSettings().IsUserDbEncryptionDisableOverride);
                }   , new Tuple<FbGlobal.MobilFachbereich, IDataBaseProfileManager, IORMappingService>(fbId, dbList, ormapping));

                t.ContinueWith(task =>
                {
                    if (task.IsFaulted && task.Exception != null)
                    {
                        // A MigrationFailedException among the inner exceptions gets a specific
                        // message. Its detail text depends on whether the database error begins
                        // with the CreateFile I/O text, which means the file could not be opened.
                        var ex = task.Exception.InnerExceptions.FirstOrDefault(m => m is MigrationFailedException) as MigrationFailedException;

                        if (ex != null)
                        {
                            messageWindowService.ShowErrorMessage(i18N.Loc("DatenbankupdateGescheitert_Title"), i18N.Loc("DatenbankupdateGescheitertError", "\n", ex.DbException != null && ex.DbException.Message.StartsWith("I/O error during \"CreateFile (open)\" operation for file") ? "Die Datenbank konnte nicht geöffnet werden." : "Die Tabellenstruktur konnte nicht angepasst werden.", LicenseSettings.SupportAddress));
                            if (ex.DbException != null)
                            {
                                logger.Error("Db-Exception " + ex.DbException.Message, ex.DbException);
                            }
                        }
                        else
                        {
                            // Any other failure shows the aggregate exception's own message.
                            messageWindowService.ShowErrorMessage("Fehler", task.Exception.Message);
                        }


                        // Every inner exception is logged with its stack trace before the process
                        // ends with exit code -1.
                        foreach (var ex2 in task.Exception.InnerExceptions)
                        {
                            logger.Error("Error Executing DB Migration Task: " + ex2.Message + " " + ex2.StackTrace);
                        }

                        // wir zeigen eine Fehlermeldung an, daher ist hier das shutdown in Ordnung
                        Environment.Exit(-1);
                        return;
                    }
                    else
                    {
                        // The order matters: dependent controllers come first, then statistics and
                        // help files, then the background timer and the sync and update checks.
                        // The general tasks and the pane reset follow, and the caller's action
                        // runs only once the line is fully active.
                        try
                        {
                            processNavigatorController.InitializeDependantControllers();
                            processService.UpdateStatistics();

                            processNavigatorController.LoadVademekumAndHelpfiles();

                            ActivateBackgroundTasks();
                            CheckForMandatorySynchronization();

                            // Cleared so the update command stays disabled until the new check
                            // reports back.
                            showUpdateAvailableInfo = false;
                            CheckForUpdates();

                            ExecuteGeneralTasksAfterProductLineSwitch(fbId, updateExtensionAndReports);
                            
                            // Resets the business info pane so it reflects data from the newly
                            // active database.
                            betriebCentralController.Reset(true);

                            shellViewModel.CloseProductLineChangingIndicator();

                            // Hier muss nach der Umschaltung das weitere passieren
                            if (afterSuccessfulSwitchAction != null) afterSuccessfulSwitchAction(switchActionParam);
                        }
                        catch (Exception ex)
                        {
                            // Any failure while initializing the new line shows a message and ends
                            // the process, because the application cannot continue half-switched.
                            logger.Info("20150701142422");
                            logger.Error(ex);

                            messageWindowService.ShowErrorMessage(new LocTextExtension(DICTIONARY, "FehlerInitalisierungFb_Title").ResolveValue(),
                                new LocTextExtension(DICTIONARY, "FehlerInitalisierungFb").ResolveValue() + "\n" +
                                ex.Message);

                            // wir zeigen eine Fehlermeldung an, daher ist hier das shutdown in Ordnung
                            Environment.Exit(-1);
                        }
                    }
                }, uiContext);

                // At startup the database switch runs through the UI scheduler on the calling
                // thread, so it completes before Run goes on. Later switches start the task and
                // return at once.
                if (isProgramStart)
                {
                    t.RunSynchronously(uiContext);
                }
                else
                {
                    t.Start();
                }
            }
            else
            {
                // No database switch here, but extensions, reports and settings are still
                // refreshed. The caller's action runs only for a nonzero line.
                ExecuteGeneralTasksAfterProductLineSwitch(fbId, updateExtensionAndReports);
                if (afterSuccessfulSwitchAction != null && fbId != 0)
                {
                    // Hier muss nach der Umschaltung das weitere passieren
                    afterSuccessfulSwitchAction(switchActionParam);
                }
            }
        }

        /// <summary>
        /// Follow-up work shared by both switch paths. When extensions are requested and
        /// LoadExtensions reports a version mismatch, the application restarts and everything else
        /// is skipped.
        /// </summary>
        private void ExecuteGeneralTasksAfterProductLineSwitch(FbGlobal.MobilFachbereich fbId, bool updateExtensionsAndReports)
        {                
            if (updateExtensionsAndReports && LoadExtensions())
            {
                CommonUtils.RestartMe(null, 1);
            }
            else
            {
                if (updateExtensionsAndReports)
                {
                    LoadReports();
                }
        
                // ProductName und Image-Logo neu laden
                processService.UpdateAppTitleAndCustomerLayout(true, null);
        
                // wg. Folgeprozessen Commands updaten
                processNavigatorController.UpdateCommands();
                // Lets the update command re-read showUpdateAvailableInfo after the switch.
                checkUpdaterCommand.RaiseCanExecuteChanged();
        
                //Damit die User Settings richtig gelesen werden wird erste das Reset ausgelöst
                configurationService.ResetUserSettings();
                // Storing SelectedProductLine is what lets GetCurrentFachbereichForUser pick this
                // line at the next start.
                var userSettings = configurationService.GetUserSettings();
                userSettings.SelectedProductLine = fbId;
                configurationService.StoreUserSettings(userSettings);
        
                // Settings laden wenn DB umgeschalten wird
                processService.ProcessSettings();
                UpdateCommands();
        
                // Brings the shell window forward after the switch.
                BringToFront();
            }
        }

        /// <summary>
        /// Returns true only when an extension assembly version mismatch was caught, which tells
        /// callers to restart. Any other exception from RegisterExtensions propagates.
        /// </summary>
        private bool LoadExtensions()
        {
            logger.Info(">>> Start Loading Extensions..");
            int numberOfExtensions = 0;

            try
            {
                numberOfExtensions = extensionManager.RegisterExtensions();
            }
            catch (ExtensionAssemblyVersionMismatchException ex)
            {
                // A file lock from the old assembly is still present, inform the user that the newer assembly version will only ge applied after a restart
                var msg = i18N.Loc("PluginUpdateRestartMessage", ex.Id, ex.NewAssemblyVersion, ex.AlreadyLoadedAssemblyVersion);
                logger.Info(msg);
                messageWindowService.ShowInfoMessage(i18N.Loc("PluginUpdateRestartTitle"), msg);
                return true;                
            }

            // Logs the manager's type and how many extensions it registered.
            logger.Info(">>> {0} registered {1} extensions", extensionManager.GetType().FullName, numberOfExtensions);
            return false;
        }

        private void LoadReports()
        {
            logger.Info(">>> Start Loading Reports..");
            reportManager.RegisterReports();
        }

        /// <summary>
        /// Executes some actions and shows the shell window.
        /// </summary>
        public void Run(Action beforeShowShellWindow)
        {
            // Sets up the plugin cache first, before the license check and the first switch.
            pluginManager.SetupPluginCache(true);

            // Da der Datenbank-Key nun dynamisch mittels HW-Fingerprint erzeugt wird, muss die Lizenz vor
            // dem DB-Switch geladen werden. Das Sync-Modul lädt ebenfalls die Lizenz, daher bleibt das einmalige
            // Lesen der Datanbank-Settings bis zur Implementeirung einer Abhängigkeitenverwaltung unter
            // den (MEF-Import-)Services erhalten.
            if (configurationService.LoadAndValidateLicense() == LicenseValidationResult.licOk)
            {
                isDemoVersion = configurationService.GetLicenseInfo().LicenseType == LicenseType.Demo;
                // The program-start flag runs the database switch synchronously and shows no
                // changing indicator.
                SwitchToProductLine(GetCurrentFachbereichForUser(), null, null, true);
            }
            else
            {
                // ProductName und Image-Logo neu laden
                processService.UpdateAppTitleAndCustomerLayout(true, null);
            }

            // The start-screen events drive the sync and switch flags through EnterStartScreen and
            // LeaveStartScreen.
            container.GetExportedValue<ProcessNavigatorController>().EnterStartScreenEvent += EnterStartScreen;
            container.GetExportedValue<ProcessNavigatorController>().LeaveStartScreenEvent += LeaveStartScreen;
            // Checks the sync certificate at startup, so a missing or expiring certificate is
            // reported before the shell shows.
            FindSelectedCertificate();

            shellViewModel.Show();

            if (beforeShowShellWindow != null)
            {
                // The caller's hook runs after Show and before the window is brought to the front.
                beforeShowShellWindow();
            }

            BringToFront();
        }

        private void SetupTouchKeyboardHelper()
        {
            // Applied to static helper state, so the settings affect all text inputs at once.
            TouchKeyboardHelper.IsOnScreenKeyboard = licenseService.GetUserSettings().IsOnScreenKeyboardEnabled;
            TouchKeyboardHelper.OnScreenKeyboardPath = licenseService.GetUserSettings().OnScreenKeyboardPath;
        }

        private void SetupTextBlockService()
        {
            // Enables or disables text blocks globally, according to the license.
            TextBlockService.IsTextBlockEnabled = licenseService.GetLicenseInfo().TextbausteineShowEnabled;
            TextBlockService.StartTextBlockEvent -= Global_TextBlox;
            TextBlockService.StartTextBlockEvent += Global_TextBlox;

            textBausteineController.TextChangedEvent -= Global_TextSet;
            textBausteineController.TextChangedEvent += Global_TextSet;
        }

        private void ActivateBackgroundTasks(bool enable = true)
        {
            // The interval is in milliseconds, so this is one hour. Each call creates another
            // timer, but all of them share lastAliveTimeEvent, so the checks still run at most
            // once per day. With enable false the timer is created but stays off.
            var aliveTimer = new Timer(3600000); //1 Stunde
            aliveTimer.Elapsed += AliveTimerEvent;
            aliveTimer.Enabled = enable;
        }

        private void AliveTimerEvent(object sender, ElapsedEventArgs e)
        {
            // Das Problem ist hier wenn der Rechner im Standby war
            // dann soll der Sync natürlich SOFORT beim Arbeitpsatzstart erscheinen
            // daher maximal einmal am Tag 
            if (DateTime.Today == lastAliveTimeEvent)
            {
                return;
            }

            lastAliveTimeEvent = DateTime.Today;

            // System.Timers.Timer raises Elapsed on a thread-pool thread, so the checks, which can
            // show dialogs, are moved to the UI dispatcher. Invoke blocks the timer thread until
            // they finish, and their exceptions are only logged.
            Application.Current.Dispatcher.Invoke(() =>
                                                {
                                                    try
                                                    {
                                                        CheckForMandatorySynchronization();
                                                        CheckForUpdates();
                                                        FindSelectedCertificate();
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        logger.Error("AliveTimerEvent: " + ex);
                                                    }
                                                }, DispatcherPriority.Background);
        }

        private void EnterStartScreen(object sender, EventArgs eventArgs)
        {
            // Back on the start screen, switching and syncing are allowed again, and the current
            // process is reset to None.
            isSwitchProductLineEnabled = true;
            isSyncEnabled = true;
            UpdateCommands();

            MobilProcessService.SetProcess(MobilProcessService.MobilProcess.None, false);
        }

        private void LeaveStartScreen(object sender, EventArgs e)
        {
            // While a process is open, neither synchronization nor a product-line switch is
            // allowed.
            isSwitchProductLineEnabled = false;
            isSyncEnabled = false;
            UpdateCommands();
        }

        private void Global_TextSet(object sender, TextEventArgs e)
        {
            // A TextBox sender receives the chosen text only when arguments are present. A
            // PredefinedTextBox is continued with the arguments even when they are null.
            var tb = sender as TextBox;
            if (tb != null)
            {
                if (e != null)
                {
                    tb.Text = e.Text;
                }
            }

            var tbp = sender as PredefinedTextBox;
            if (tbp != null)
            {
                tbp.Continue(e);
            }
        }

        private void Global_TextBlox(object sender, TextEventArgs e)
        {
            // The text-block dialog opens only for TextBox senders that come with arguments.
            var tb = sender as TextBox;
            if (tb != null && e != null && textBausteineController != null)
            {
                textBausteineController.ShowTextBlockDialog(sender, e);
            }
        }

        private void CheckForUpdates()
        {
            // Demo licenses never check for updates.
            if (isDemoVersion)
            {
                return;
            }

            try
            {
                // The updater reports back through OnUpdaterProcessCompleted with its exit code.
                // Exceptions from starting the check are only logged.
                var updater = new UpdateService { OnUpdateCheckCompleted = OnUpdaterProcessCompleted };
                updater.CheckForUpdates();
            }
            catch (Exception ex)
            {
                logger.Info("20150701142447");
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Interprets the updater's exit code. Zero or less means updates are available, and the
        /// value, together with ForceUpdateInterval, decides whether to ask or to force. A positive
        /// value is either 203 or 9, or an error code kept for CheckUpdater.
        /// </summary>
        private void OnUpdaterProcessCompleted(int exitCode)
        {
            logger.Info("Updatevorgang --> {0}", exitCode);

            // Die aktuellen-Umgebungswerte löschen damit keine verkehrten Werte gelesen werden:
            try
            {
                var aktuellefileInfo = new FileInfo(configurationService.GetUserSettingsFileName(true));
                if (aktuellefileInfo.Exists)
                {
                    // If the user settings file was written within the last five seconds, the
                    // cached settings are dropped so the next read comes from the file.
                    if (aktuellefileInfo.LastWriteTime > DateTime.Now.Subtract(new TimeSpan(0, 0, 0, 5)))
                    {
                        configurationService.ResetUserSettings();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Info("20150701142429");
                logger.Error(ex);
            }

            if (exitCode <= 0)
            {
                // Updates sind verfügbar
                showUpdateAvailableInfo = true;

                var update = false;
                // A negative ForceUpdateInterval means updates are never forced; the user just
                // gets a yes/no question.
                if (configurationService.GetLicenseInfo().ForceUpdateInterval < 0)
                {
                    update = messageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "UpdatesVerfuegbar_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "UpdatesVerfuegbar").ResolveValue());
                }
                else if (exitCode == int.MinValue || configurationService.GetLicenseInfo().ForceUpdateInterval + exitCode < 0)
                {
                    // Forced when exitCode is int.MinValue or when interval plus exitCode falls
                    // below zero. Example: interval 7 and exitCode -8 give -1, so the update
                    // starts after an info message, with no choice.
                    messageWindowService.ShowInfoMessage(new LocTextExtension(DICTIONARY, "UpdatesVerfuegbar_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "UpdatesVerfuegbar_Force").ResolveValue());
                    update = true;
                }
                else
                {
                    LocTextExtension updateQuestion = null;
                    if (exitCode == 0 && UpdateService.IsClickOnceAnwendung())
                    {
                        updateQuestion = new LocTextExtension(DICTIONARY, "UpdatesVerfuegbar_ClickOnce");
                    }
                    else
                    {
                        // The message shows how many remain before an update is forced. Example:
                        // interval 7 and exitCode -3 show "4". exitCode 0 in a ClickOnce
                        // application uses its own question instead.
                        updateQuestion = new LocTextExtension(DICTIONARY, "UpdatesVerfuegbar_Info")
                        {
                            FormatSegment1 = (configurationService.GetLicenseInfo().ForceUpdateInterval + exitCode).ToString(CultureInfo.InvariantCulture)
                        };
                    }
                    update = messageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "UpdatesVerfuegbar_Title").ResolveValue(), updateQuestion.ResolveValue());
                }

                // When accepted, a sync is offered first, then the update starts; any failure is
                // only logged.
                if (update)
                {
                    //Sync (wenn vorhanden und kein offline arbeiten zugelassen) vor Update
                    try
                    {
                        GetSyncBeforeUpdate();

                        logger.Info("Update");
                        var updater = new UpdateService();
                        updater.StartUpdate(true, () => messageWindowService.ShowInfoMessage(new LocTextExtension(DICTIONARY, "UpdatesBereit_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "UpdatesBereitNeustart").ResolveValue()));
                    }
                    catch (Exception ex)
                    {
                        logger.Info("20150701142440");
                        logger.Error(ex);
                    }
                }
                else
                {
                    // When declined, UpdateResult is 0, so CheckUpdater later offers the plain
                    // update question again.
                    shellViewModel.UpdateResult = 0;
                }
            }
            else
            {
                // For 203 and 9 there is nothing to show. Any other positive code is stored in
                // UpdateResult and enables the command, which then shows a message specific to
                // that code.
                if (exitCode == 203 || exitCode == 9) //Es ist eine neue Update-EXE enthalten. Diese wird automatisch aktualisert
                {
                    shellViewModel.UpdateResult = 0;
                    showUpdateAvailableInfo = false;
                }
                else
                {
                    showUpdateAvailableInfo = true;
                    shellViewModel.UpdateResult = exitCode;
                }
            }

            // Refreshes command states so the update command follows showUpdateAvailableInfo.
            UpdateCommands();

            CommonUtils.GetHardwareFingerprint(false);
        }

        private void GetSyncBeforeUpdate()
        {
            // A sync is offered only when open Taetigkeiten exist and synchronization is possible.
            // If the user declines, the update still goes ahead.
            var result = processService.CountOpenTaetigkeiten(null);
            if (result > 0)
            {
                if (CanShowSyncDialog())
                {
                    if (messageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "UpdatesVerfuegbar_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "UpdatesVerfuegbarSyncFirst") { FormatSegment1 = result.ToString() }.ResolveValue()))
                    {
                        logger.Info("Syncing before Update");
                        ShowSyncDialog();
                    }
                }
            }
        }

        private bool CanCheckUpdater()
        {
            return showUpdateAvailableInfo;
        }
        private void CheckUpdater()
        {
            try
            {
                // A positive UpdateResult is the error code of the last check, and each known code
                // has its own message. Answering No cancels. Code 2 only informs, hides the
                // command and never updates. Unknown codes use the same "_1" text as 403.
                if (shellViewModel.UpdateResult > 0)
                {
                    switch (shellViewModel.UpdateResult)
                    {
                        case 404:
                            if (!messageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "UpdatesFehler_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "UpdatesFehler_404").ResolveValue()))
                            {
                                return;
                            }
                            break;
                        case 401:
                            if (!messageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "UpdatesFehler_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "UpdatesFehler_401").ResolveValue()))
                            {
                                return;
                            }
                            break;
                        case 400:
                            if (!messageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "UpdatesFehler_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "UpdatesFehler_400").ResolveValue()))
                            {
                                return;
                            }
                            break;
                        case 2:
                            messageWindowService.ShowInfoMessage(new LocTextExtension(DICTIONARY, "UpdatesFehler_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "UpdatesFehler_2").ResolveValue());
                            showUpdateAvailableInfo = false;
                            UpdateCommands();
                            return;
                        case 403:
                            if (!messageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "UpdatesFehler_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "UpdatesFehler_1").ResolveValue()))
                            {
                                return;
                            }
                            break;
                        case 500:
                            if (!messageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "UpdatesFehler_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "UpdatesFehler_500").ResolveValue()))
                            {
                                return;
                            }
                            break;
                        default:
                            if (!messageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "UpdatesFehler_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "UpdatesFehler_1").ResolveValue()))
                            {
                                return;
                            }
                            break;
                    }
                }
                else
                {
                    // With no error code stored, the plain "updates available" question is asked.
                    if (!messageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "UpdatesVerfuegbar_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "UpdatesVerfuegbar").ResolveValue()))
                    {
                        return;
                    }
                }
                //Sync (wenn vorhanden und kein offline arbeiten zugelassen) vor Update
                GetSyncBeforeUpdate();

                // Logged separately from the update started in OnUpdaterProcessCompleted.
                logger.Info("Update (2)");
                var updater = new UpdateService();
                updater.StartUpdate(true, null);
            }
            catch (Exception ex)
            {
                logger.Info("20150701142453");
                logger.Error(ex);
            }
        }

        private bool CanShowNotizen()
        {
            // Gates only the save command. Adding, pasting, copying and deleting notes have no
            // predicate.
            return configurationService.GetUserSettings().IsClipboardEnabled;
        }

        private void SaveNotizen()
        {
            // Replaces the stored list with the notes in their current order, so deleted notes
            // disappear from the settings.
            licenseService.GetUserSettings().ClipboardTexts = shellViewModel.Notizen.Select(t => t.Text).ToArray();
            licenseService.StoreUserSettings(null);
        }
        private void PasteToNotiz(object obj)
        {
            var t = obj as NotizViewType;
            if (t != null)
            {
                var clipBoardText = Clipboard.GetText();
                // Text copied from a note starts with a 15-character marker, and pasting removes
                // exactly those 15 characters, so a note copied and pasted back keeps its text.
                // Other clipboard text is pasted unchanged.
                t.Text = clipBoardText.StartsWith("#M#o#b#i#l#X#T#") ? clipBoardText.Substring(15) : clipBoardText;
            }
        }
        private void CopyToClipboard(object obj)
        {
            var t = obj as NotizViewType;
            if (t == null || String.IsNullOrEmpty(t.Text))
            {
                return;
            }

            // Empty notes and non-note parameters are not copied, so the clipboard keeps its
            // previous content.
            Clipboard.SetText("#M#o#b#i#l#X#T#" + t.Text);
        }
        private void DeleteNotiz(object obj)
        {
            // Does nothing when the parameter is not a note in the list.
            shellViewModel.Notizen.Remove(obj as NotizViewType);
        }
        private void AddNotiz(object obj)
        {
            // The new note is appended to the list, then filled from the clipboard when it holds
            // text, and stays empty otherwise.
            var newNotizVm = new NotizViewType();
            shellViewModel.Notizen.Add(newNotizVm);
            if (Clipboard.ContainsText())
            {
                PasteToNotiz(newNotizVm);
            }
        }

        private void FindSelectedCertificate()
        {
            // When no certificate is configured for sync, nothing is checked.
            if (configurationService.GetUserSettings().SyncSettings.CertificateDescriptor == null || String.IsNullOrEmpty(configurationService.GetUserSettings().SyncSettings.CertificateDescriptor.SerialNumber))
            {
                return;
            }

            X509Certificate2 cert = null;
            // Opens the current user's personal store. OpenExistingOnly prevents the store from
            // being created.
            var certStore = new X509Store(StoreLocation.CurrentUser);
            certStore.Open(OpenFlags.OpenExistingOnly);
            if (certStore.Certificates != null)
            {
                // With validOnly set to true, only certificates that pass validation match, so an
                // expired or otherwise invalid selected certificate is reported as missing.
                X509Certificate2Collection certCol = certStore.Certificates.Find(X509FindType.FindBySerialNumber, configurationService.GetUserSettings().SyncSettings.CertificateDescriptor.SerialNumber, true);

                if (certCol != null && certCol.Count > 0)
                {
                    // When several certificates match the serial number, the first one is used.
                    cert = certCol[0];
                }
            }
            certStore.Close();

            if (cert == null)
            {
                logger.Info("Das ausgewählte Zertifikat wurde nicht gefunden!");
                messageWindowService.ShowErrorMessage(new LocTextExtension(DICTIONARY, "CertificateMissing_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "CertificateMissing").ResolveValue());
            }
            else
            {
                // 2 Wochen für eine neue Zertifikat-Anfrage aufwenden sowie 1 Monat für die Prüfung
                var notAfter = cert.NotAfter;
                // resultDays counts the days from NotAfter to today plus one month. Example: if
                // that date lies 2 days after NotAfter, the result is 2 and a warning appears; 3
                // to 22 give no warning. From 23, expiry is about a week away or already past, and
                // every check warns.
                var resultDays = DateTime.Today.AddMonths(1).Subtract(notAfter).Days;
                // es ist negativ, wenn die Tage vom Gültigkeitsdatum subtrahiert wird, und Positiv wenn es nach dem Ablaufdatum ist
                if ((resultDays >= 0 && resultDays <= 2) || resultDays >= 23)
                {
                    // The date is formatted with the current culture's day and month names.
                    var loc = new LocTextExtension(DICTIONARY, "CertificateExpires") { FormatSegment1 = String.Format("{0:dddd, d. MMMM yyyy}", notAfter) };
                    messageWindowService.ShowErrorMessage(new LocTextExtension(DICTIONARY, "CertificateExpires_Title").ResolveValue(), loc.ResolveValue());
                }
            }
        }

        private void CheckForMandatorySynchronization()
        {
            // A negative interval turns mandatory sync off. A recent synchronization also skips
            // the reminder.
            if (configurationService.GetLicenseInfo().SynchronizationInterval < 0 || configurationService.IsSynchronizedRecently())
            {
                return;
            }

            var loc = new LocTextExtension(DICTIONARY, "SynchronisationMandatory") { FormatSegment1 = configurationService.GetLicenseInfo().SynchronizationInterval.ToString(CultureInfo.InvariantCulture) };
            messageWindowService.ShowInfoMessage(new LocTextExtension(DICTIONARY, "SynchronisationMandatory_Title").ResolveValue(), loc.ResolveValue());

            // After the reminder, the dialog opens with the last active sync mode and immediate
            // sync allowed. This runs after every product-line switch and during the daily timer
            // checks.
            InternalShowSyncDialog(allowImmediateSync:true, syncMode: configurationService.GetUserSettings().LastActiveSyncMode);
        }

        private void ScreenInfo()
        {
            // Stays "No Information" when no tablet devices exist or when enumerating them fails.
            // The last matching device decides, and a Stylus check after Touch wins for the same
            // device.
            string screenInfo = "No Information";
            try
            {
                foreach (System.Windows.Input.TabletDevice tabletDevice in System.Windows.Input.Tablet.TabletDevices)
                {
                    if (tabletDevice.Type == System.Windows.Input.TabletDeviceType.Touch)
                    {
                        screenInfo = "Is TouchScreen";
                    }

                    if (tabletDevice.Type == System.Windows.Input.TabletDeviceType.Stylus)
                    {
                        screenInfo = "Is StylusScreen";
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Info("20150701142517");
                logger.Error(ex);
            }

            // Published under the contract name "DisplayInformation", so other parts can import it
            // from the container.
            AttributedModelServices.ComposeExportedValue(container, "DisplayInformation", screenInfo);
        }

        private void Close()
        {
            shellViewModel.Close();
        }
        
        private void ShowHelp()
        {
            // The help file name is localized per product line through FbGlobal.Current.
            var localFileName = new LocTextExtension(DICTIONARY, String.Format("{0}_HELP_FILE_NAME", FbGlobal.Current)).ResolveValue();
            var localFilePath = new LocTextExtension(DICTIONARY, "HELP_FOLDER_NAME").ResolveValue();

            string helpPath = Path.Combine(CommonUtils.GetCommonDirectory(true), localFileName);

            // Looks in the common directory first, then falls back to the help folder under the
            // application directory.
            if (!File.Exists(helpPath))
            {
                helpPath = Path.Combine(CommonUtils.GetApplicationDirectory(), localFilePath, localFileName);
            }

            CommonUtils.OpenFileFromShell(helpPath);
        }

        private void UpdateCommands()
        {
            // Makes every bound control re-query CanExecute after a flag or setting changes.
            exitCommand.RaiseCanExecuteChanged();
            showGeoServicesCommand.RaiseCanExecuteChanged();
            showBuisnessInfoPaneCommand.RaiseCanExecuteChanged();
            showAppConfigurationCommand.RaiseCanExecuteChanged();
            showSyncDialogCommand.RaiseCanExecuteChanged();
            showHelpCommand.RaiseCanExecuteChanged();
            checkUpdaterCommand.RaiseCanExecuteChanged();
            openProductLineChoiceCommand.RaiseCanExecuteChanged();

            addNotizCommand.RaiseCanExecuteChanged();
            deleteNotizCommand.RaiseCanExecuteChanged();
            copyToClipboardCommand.RaiseCanExecuteChanged();
            pasteToNotizCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Holt das MainWindow wenn der Prozess im Hintergrund ist
        /// </summary>
        public void BringToFront()
        {
            // Bringt MainWindow wenn nicht im Focus
            shellViewModel.BringToFront();
        }

        /// <summary>
        /// Activates the line the user is permitted to use, as a normal switch (not at program
        /// start) and without reloading extensions or reports. The callback runs in the
        /// continuation after a full switch, or right away on the short path when the line is
        /// nonzero.
        /// </summary>
        public void ActivatedPermittedProductLine(Action<object> afterSuccessfulSwitchAction = null, object switchActionParam = null)
        {
            SwitchToProductLine(GetCurrentFachbereichForUser(), afterSuccessfulSwitchAction, switchActionParam, isProgramStart: false, updateExtensionAndReports: false);
        }
    }
}
