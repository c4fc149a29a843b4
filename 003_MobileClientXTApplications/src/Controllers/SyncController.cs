/*
 * Drives the synchronization dialog: it lists the configured sync modes, gets credentials in
 * server mode, and runs a general-settings job on its own BackgroundWorker. Once the license
 * checks pass, it runs a chain of sync jobs one at a time on a second, shared worker. Run must be
 * called before ShowSyncDialog, because Run creates the view model and the worker, and closing the
 * dialog drops the view model again. syncJobs and infoList are filled in the same order and
 * currentSyncJobIndex points into both; after each job the controller either advances the index or
 * reruns the same job, until RunJob runs out of jobs and FinishSync stores the sync date. isActive
 * blocks both dialog commands while anything runs, and CanContinue turns failed results into
 * messages and a continue, retry or stop decision.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using System.Waf.Applications;

using MobileClientXT.Applications.EventArguments;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.Services.ProcessService;
using MobileClientXT.Applications.Services.SyncJobs;
using MobileClientXT.Applications.Services.SyncJobs.Import;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.Views;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.RemoteServices;

namespace MobileClientXT.Applications.Controllers
{
    [Export]
    public class SyncController : ControllerBase.BaseController
    {
        #region private fields ======================================================================
        /// <summary>
        /// Created in Run and set to null when the dialog reports IsClosed; IsDialogOpen reports
        /// this field, and most methods here dereference it without a check.
        /// </summary>
        private SyncViewModel syncViewModel;
        private readonly ShellViewModel shellViewModel;

        private readonly IProcessService processService = null;

        /// <summary>
        /// Bound to Sync/CanSync and Cancel/CanCancel; UpdateCommands must be called whenever
        /// isActive or activeSyncMode changes so the dialog re-queries them.
        /// </summary>
        private readonly DelegateCommand syncCommand;
        private readonly DelegateCommand cancelCommand;
        public event EventHandler<SyncEventArgs> SyncStateChangedEvent;

        /// <summary>
        /// One worker is reused for every job in the chain; RunJob starts it only when it is not
        /// busy.
        /// </summary>
        private BackgroundWorker syncJobWorker;
        /// <summary>
        /// Index into both syncJobs and infoList. It is only advanced in SyncJobWorkerCompleted,
        /// and only when the finished job is not to be retried.
        /// </summary>
        private int currentSyncJobIndex;

        private AbstractSyncJob activeSyncJob;

        private UsernameToken usernameToken;
        private bool isSessionPassword;
        /// <summary>
        /// Captured once in Run; CheckSyncContinue uses it to ask before the job at index 2 runs
        /// when there are open Taetigkeiten.
        /// </summary>
        private bool wasUnlicensed;
        private SyncMode activeSyncMode;
        /// <summary>
        /// Reset to GetInitialSyncDate() in StartSyncJobs and used as a "nothing recorded yet"
        /// marker. It then collects the earliest ExecutionTime reported by a completed job.
        /// </summary>
        private DateTime minSyncDate;

        private readonly ICollection<SyncDescriptorViewType> infoList;
        private readonly List<AbstractSyncJob> syncJobs;
        /// <summary>
        /// True from the start of the license job until FinishSync or a stop; while true both
        /// CanSync and CanCancel return false.
        /// </summary>
        private bool isActive;
        /// <summary>
        /// Chosen in SyncViaServer; DoWork then syncs from the initial sync date instead of the
        /// last sync date.
        /// </summary>
        private bool fullSync;

        /// <summary>
        /// Concrete job types found by reflection once in the constructor; GetActiveSyncJobs
        /// instantiates them per run.
        /// </summary>
        private List<Type> registeredSyncJobs;
        #endregion private fields ===================================================================

        #region constructor and destructor ==========================================================
        /// <summary>
        /// Localized texts for this controller are looked up by key through i18N.Loc.
        /// </summary>
        private MobileClientXT.Applications.Services.I18N i18N = new MobileClientXT.Applications.Services.I18N("MobileClientXT.Applications:Loc.SyncControllerRes");

        /// <summary>
        ///   Defines an instance of the <see cref="SyncController"/> class.
        /// </summary>
        /// <param name="container">The Composition container.</param>
        /// <param name="shellViewModel">The ShellViewModel.</param>
        [ImportingConstructor]
        public SyncController(CompositionContainer container, ShellViewModel shellViewModel, IProcessService processController) : base(container)
        {
            this.shellViewModel = shellViewModel;
            processService = processController;

            syncCommand = new DelegateCommand(Sync, CanSync);
            cancelCommand = new DelegateCommand(Cancel, CanCancel);

            syncJobs = new List<AbstractSyncJob>();
            infoList = new ObservableCollection<SyncDescriptorViewType>();

            // Takes every non-abstract subclass of AbstractSyncJob in the executing assembly,
            // skipping types whose namespace is null or empty. The scan runs once per controller
            // instance, so job types are fixed for its lifetime.
            registeredSyncJobs = Assembly.GetExecutingAssembly().GetTypes().Where(type => !String.IsNullOrEmpty(type.Namespace) &&
                    type.IsSubclassOf(typeof(AbstractSyncJob)) && !type.IsAbstract).ToList();
        }
        public IProductLineActivationService ProductLineActivationService { get; set; }
        #endregion constructor and destructor =======================================================

        #region Controller Methodes =================================================================
        /// <summary>
        ///   Initializes the controller.
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        ///   Runs the controller.
        /// </summary>
        public void Run()
        {
            // The view comes from the composition container and the view model gets the two
            // commands; the property-changed subscription keeps activeSyncMode in sync with the
            // user's mode choice.
            syncViewModel = new SyncViewModel(Container.GetExportedValue<ISyncView>()) { SyncCommand = syncCommand, CancelCommand = cancelCommand };
            syncViewModel.PropertyChanged += SyncViewModelPropertyChanged;

            // LastSync is shown only when the program is licensed and FbGlobal.Current is not
            // None; otherwise it keeps the view model's default.
            if (!ConfigurationService.IsProgramUnlicensed() && FbGlobal.Current != FbGlobal.MobilFachbereich.None)
            {
                syncViewModel.LastSync = ConfigurationService.GetLastSyncDate();
            }

            wasUnlicensed = ConfigurationService.IsProgramUnlicensed();

            //BackgroundWorker
            syncJobWorker = new BackgroundWorker { WorkerReportsProgress = true };
            // DoWork runs on a thread-pool thread, while ProgressChanged and RunWorkerCompleted
            // are raised back on the thread that started the worker, which is where infoList rows
            // are updated.
            syncJobWorker.DoWork += SyncJobWorkerDoWork;
            syncJobWorker.ProgressChanged += SyncJobWorkerProgressChanged;
            syncJobWorker.RunWorkerCompleted += SyncJobWorkerCompleted;
        }

        protected virtual void OnRaiseSyncStateChangedEvent(SyncEventArgs e)
        {
            // Copying the delegate to a local keeps a handler that unsubscribes between the null
            // check and the call from causing a null invocation.
            var raiseEvent = SyncStateChangedEvent;
            if (raiseEvent != null)
            {
                raiseEvent.Invoke(this, e);
            }
        }
        #endregion Controller Methodes ==============================================================

        #region Event Handling ======================================================================
        /// <summary>Handles the PropertyChanged event of the SyncViewModel.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void SyncViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Choosing a mode in the dialog updates activeSyncMode and re-evaluates CanSync, which
            // needs a mode above SyncMode.Invalid.
            if (String.Equals(e.PropertyName, "ActiveSyncModeDescriptor"))
            {
                activeSyncMode = syncViewModel.ActiveSyncModeDescriptor.SyncMode;
                UpdateCommands();
            }
            else if (String.Equals(e.PropertyName, "IsClosed") && syncViewModel.IsClosed)
            {
                // On close, the licensed Betriebs-sync state and the selected mode are written to
                // the user settings and stored. The view model is then dropped, so Run must create
                // a new one before the dialog is shown again.
                ConfigurationService.GetUserSettings().LastBetriebsSync = ConfigurationService.GetLicenseInfo().LicensedBetriebsSync;
                if (syncViewModel.ActiveSyncModeDescriptor != null)
                {
                    ConfigurationService.GetUserSettings().LastActiveSyncMode = syncViewModel.ActiveSyncModeDescriptor.SyncMode;
                }
                ConfigurationService.StoreUserSettings();
                syncViewModel = null;
            }
        }

        /// <summary>
        /// Offers Server first and then File, each only if configured. It preselects the requested
        /// mode, or else the first entry; with neither configured the list is empty and no
        /// descriptor is selected.
        /// </summary>
        private void InitializeSyncModeList(SyncMode syncMode)
        {
            var syncModeList = new List<SyncModeDescriptor>();
            var syncSettings = ConfigurationService.GetUserSettings().SyncSettings;

            if (syncSettings.IsServerModeConfigured)
            {
                syncModeList.Add(new SyncModeDescriptor(SyncMode.Server, i18N.Loc("ServerSync")));
            }

            if (syncSettings.IsFileModeConfigured)
            {
                syncModeList.Add(new SyncModeDescriptor(SyncMode.File, i18N.Loc("FileSync")));
            }

            syncViewModel.SyncModeDescriptorList = syncModeList;
            syncViewModel.ActiveSyncModeDescriptor = syncModeList.Find(val => val.SyncMode == syncMode);

            if (syncViewModel.ActiveSyncModeDescriptor == null && syncModeList.Count > 0)
            {
                // Example: the requested mode is File but only Server is configured, so Find
                // returns null and Server is selected instead.
                syncViewModel.ActiveSyncModeDescriptor = syncModeList[0];
            }
        }
        #endregion Event Handling ===================================================================

        #region public Methods ======================================================================
        /// <summary>
        /// Shows the sync dialog
        /// </summary>
        /// <param name="syncMode">the synchronization mode</param>
        /// <param name="immediateSync">determines wether the synchronization was supposed to start immediately(on initial startup)</param>
        /// <returns>
        /// the DialogResult
        /// </returns>
        public bool ShowSyncDialog(SyncMode? syncMode = null, bool immediateSync = false)
        {
            // An explicit mode wins; otherwise the mode last stored when the dialog closed is
            // used.
            activeSyncMode = syncMode ?? ConfigurationService.GetUserSettings().LastActiveSyncMode;

            InitializeSyncModeList(activeSyncMode);

            if (immediateSync)
            {
                // Immediate start begins the license job before the modal dialog opens; the chain
                // then continues through the worker callbacks while the dialog is shown.
                StartSync(ParseSyncJobString(CommonUtils.CommandLine_DefaultSyncJobs));
            }

            // Modal; the return value is whatever the view model's ShowDialog reports.
            return syncViewModel.ShowDialog(shellViewModel.View);
        }
        #endregion public Methods ====================================================================

        #region Action Methodes =====================================================================
        /// <summary>
        ///   Cancels the sync.
        /// </summary>
        private void Cancel()
        {
            // Only reachable while nothing runs, since CanCancel is false when isActive is set.
            CloseSyncDialog();
        }
        public bool RequestPassword()
        {
            var syncSettings = ConfigurationService.GetUserSettings().SyncSettings;

            var passwordInputViewModel = ViewFactoryService.CreateViewWithViewModel<PasswordInputViewModel>();

            passwordInputViewModel.UserName = string.Format("{0}{1}{2}", syncSettings.RemoteDomain,
                                                            (syncSettings.RemoteAuthenticationSystem == RemoteAuthenticationSystem.ActiveDirectory ? "\\" : "/"),
                                                            syncSettings.RemoteUsername);
            passwordInputViewModel.ShowDialog(shellViewModel.View);

            if (passwordInputViewModel.IsOk)
            {
                usernameToken = new UsernameToken
                    {
                        UserName = passwordInputViewModel.UserName,
                        Password = passwordInputViewModel.Password
                    };
                isSessionPassword = passwordInputViewModel.IsSessionPassword;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Synchronisierungs-Fortschrittsbalken aktualisieren (Hauptthread)
        /// </summary>
        private void SyncJobWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Updates the row of the job that is currently running; progress reports whose
            // UserState is not a SyncDescriptorViewType are ignored.
            var syncJobInfo = infoList.ElementAt(currentSyncJobIndex);
            var userState = e.UserState as SyncDescriptorViewType;

            if (userState != null)
            {
                syncJobInfo.Activity = userState.Activity;
                syncJobInfo.Count = userState.Count;
                syncJobInfo.TotalTasks = userState.TotalTasks;
                syncJobInfo.CurrentTaskIndex = userState.CurrentTaskIndex;
            }
        }
        /// <summary>
        /// Synchronisierungsjob ausführen (eigener Thread)
        /// </summary>
        private void SyncJobWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Runs off the UI thread and marks the current row active before the job starts.
            var syncJobInfo = infoList.ElementAt(currentSyncJobIndex);
            syncJobInfo.IsActive = true;
            try
            {
                //eigentlicher Synchronisierungsjob
                e.Result = activeSyncJob.DoSyncJob(sender as BackgroundWorker, fullSync ? ConfigurationService.GetInitialSyncDate() : ConfigurationService.GetLastSyncDate());
            }
            catch (Exception ex)
            {
                // Any exception becomes a FatalErrorSyncJobResult, so the completion handler
                // always gets a result that CanContinue can report and stop on.
                e.Result = new FatalErrorSyncJobResult { CustomFaultMessage = ex.Message };
                logger.Error(ex);
            }
        }
        /// <summary>
        /// Synchronisierungsjob abgeschlossen (Hauptthread)
        /// </summary>
        private void SyncJobWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            const bool isRetryOrSkipPossible = true; // damit das Bit (false) im Code unten nur manuell geändert werden muß
            // bContinue starts true, so whether the chain goes on is decided by CanContinue.
            var bContinue = true;

            var result = e.Result as SyncJobResult;
            var syncJobInfo = infoList.ElementAt(currentSyncJobIndex);
            syncJobInfo.IsActive = false;
            // A row counts as successful only for a non-null result with IsSuccessful;
            // SyncStateChangedEvent is raised only in that case, carrying the row's descriptor
            // type.
            syncJobInfo.IsSuccesful = result != null && result.IsSuccessful;
            syncJobInfo.IsJobCompleted = true;
            if (result != null && result.IsSuccessful)
            {
                syncJobInfo.Activity = i18N.Loc("SyncSuccess");
                OnRaiseSyncStateChangedEvent(new SyncEventArgs(syncJobInfo.SyncDescriptorType));
            }
            else
            {
                syncJobInfo.Activity = i18N.Loc("SyncFail");
            }

            bool canRetry;
            // With isRetryOrSkipPossible true, a Skip choice is offered for web faults unless the
            // result is an InterfaceErrorSyncJobResult.
            if (bContinue && CanContinue(result, out canRetry, isRetryOrSkipPossible))
            {
                if (!canRetry)
                { // nur wenn nicht die Aktivität erneut laufen soll, einen hinzählen
                    // On retry the index stays put, so RunJob below starts the same job again. On
                    // continue or skip it advances, and a failed but skipped job turns
                    // IsSyncSuccessful false through the &=.
                    currentSyncJobIndex++;
                    syncViewModel.IsSyncSuccessful &= result.IsSuccessful;
                }

                if (result.ExecutionTime.HasValue)
                {
                    // Keeps the earliest ExecutionTime. Example: with the marker still set, a job
                    // reporting 10:05 sets 10:05; a later job reporting 10:02 lowers it to 10:02,
                    // and a job without an ExecutionTime leaves it unchanged.
                    if (minSyncDate.CompareTo(ConfigurationService.GetInitialSyncDate()) == 0)
                        minSyncDate = result.ExecutionTime.Value;
                    else
                        minSyncDate = new DateTime(Math.Min(minSyncDate.Ticks, result.ExecutionTime.Value.Ticks));
                }

                // After the last job, the earliest execution time becomes the last sync date, or
                // null if no job reported one. RunJob then finds no job left and calls
                // FinishSync(true), which sets the date again with DateTime.Now and "FINAL_SYNC".
                if (syncJobs.Count == currentSyncJobIndex)
                {
                    ConfigurationService.SetLastSyncDate(minSyncDate.CompareTo(ConfigurationService.GetInitialSyncDate()) == 0 ? null : (DateTime?)minSyncDate);
                }
                RunJob(currentSyncJobIndex);
            }
            else
            {
                // CanContinue said stop, or there was no result, so the chain ends without
                // advancing and without storing a sync date.
                syncViewModel.IsSyncSuccessful = false;
                FinishSync(setLastSyncDate: false);
            }
        }

        /// <summary>
        /// Ends a run in every path: it releases the commands, runs the process service's
        /// processing and statistics, refreshes LastSync and the app title, and restores the power
        /// state set by KeepSystemAwake.
        /// </summary>
        private void FinishSync(bool setLastSyncDate = false)
        {
            isActive = false;
            if (setLastSyncDate)
                ConfigurationService.SetLastSyncDate(DateTime.Now, "FINAL_SYNC");
            UpdateCommands();

            processService.ProcessTaetigkeiten();
            processService.UpdateStatistics();
            syncViewModel.LastSync = ConfigurationService.GetLastSyncDate();

            // AppTitle wegen evtl. Änderung nach erstem Download aktualisieren
            processService.UpdateAppTitleAndCustomerLayout(false);

            CommonUtils.ResumePowerstatus();
        }

        /// <summary>
        /// Returns false for a null result. Web faults may ask the user, file faults with a value
        /// above Undefined stop, fatal errors stop, and any other result continues with canRetry
        /// left false.
        /// </summary>
        private bool CanContinue(SyncJobResult fault, out bool canRetry, bool canSkip = true)
        {
            canRetry = false;
            if (fault == null) return false;

            bool result = true;
            if (fault is WsSyncJobResult)
            {
                switch ((fault as WsSyncJobResult).WSFault)
                {
                    case WSFault.DatasourceReadFault:
                    case WSFault.LicenceFault:
                    case WSFault.FingerprintFault:
                    case WSFault.TokenFault:
                        // These four faults ask the user: the dialog's return decides whether to
                        // go on, and canRetry is true when btnDefaultIsYes comes back false.
                        var sb = i18N.Loc("WebErrorRetry", "\n", WSFaultMessageConverter.GetWSFaultMessage((fault as WsSyncJobResult).WSFault));

                        // A null caption means no Skip button; that holds for interface errors and
                        // whenever the caller passes canSkip false, as the license job does.
                        string btnCaption1 = (fault is InterfaceErrorSyncJobResult) || !canSkip ? null : i18N.Loc("Skip");
                        bool btnDefaultIsYes = false;

                        result = MessageWindowService.ShowQuestionYesNoDefault(i18N.Loc("WebError"), sb, ref btnDefaultIsYes, btnCaption1, true, 20);
                        canRetry = !btnDefaultIsYes;
                        break;

                    default:
                        {
                            // Faults with a value above zero show an error and stop; zero or
                            // negative values fall through and the chain continues.
                            if ((fault as WsSyncJobResult).WSFault > 0) // Man will nur positive SOAP-Fehlercodes anzeigen ...
                            {
                                MessageWindowService.ShowErrorMessage(i18N.Loc("WebError"), WSFaultMessageConverter.GetWSFaultMessage((fault as WsSyncJobResult).WSFault));
                                result = false;
                            }
                            break;
                        }
                }

                // Kennwort bei jedem WS-Fehler verwerfen, außer es ist ein Sitzungskennwort; bei „falscher Benutzername/Kennwort-Kombination“ immer
                if (!isSessionPassword || (fault as WsSyncJobResult).WSFault == WSFault.UserFault)
                {
                    // The cached token is dropped after any web fault unless it is a session
                    // password, and always for UserFault, so the next server sync prompts again.
                    usernameToken = null;
                }
            }

            // A file fault above Undefined stops the chain; fault.CustomFaultMessage is shown as
            // the detail.
            if (fault is FileSyncJobResult && (fault as FileSyncJobResult).FileSyncFault > FileSyncFault.Undefined)
            {
                //der Pfad oder der Dateiname sind falsch eingegeben
                MessageWindowService.ShowErrorMessage(i18N.Loc("FileError"), fault.CustomFaultMessage);
                result = false;
            }

            // Exceptions caught in either DoWork handler arrive here and always stop the chain.
            if (fault is FatalErrorSyncJobResult)
            {
                //Ein unerwarteter Fehler ist aufgetreten
                MessageWindowService.ShowErrorMessage(i18N.Loc("SyncError"), fault.CustomFaultMessage);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Both checks fire only when the job at index 2 is about to start. Declining either
        /// question finishes without a sync date, closes the dialog and returns false, so RunJob
        /// starts nothing.
        /// </summary>
        private bool CheckSyncContinue(int jobIndex)
        {
            if (CommonUtils.CommandLine_RemotingTestParams != null && CommonUtils.CommandLine_RemotingTestParams.Any()
                && jobIndex == 2)
            {
                // Lists each test parameter as "Item1 --> Item2" on its own indented line before
                // asking whether to sync.
                var sb = "Diese Nachricht wird nur angezeigt, wenn Mobil mit Testparametern gestartet wurde." +
                         "\nParameter:" + CommonUtils.CommandLine_RemotingTestParams.Aggregate(string.Empty, (current, par) => current +
                            "\n" +
                            "              " + par.Item1 + " --> " +
                             par.Item2) + "\n\nSoll die Synchronisation nun durchgeführt werden?";

                if (!MessageWindowService.ShowQuestionYesNo("Synchronisation durchführen?", sb))
                {
                    FinishSync(setLastSyncDate: false);
                    CloseSyncDialog();
                    return false;
                }

            }

            // Counts open Taetigkeiten for a client that was unlicensed at Run and asks before the
            // sync goes on.
            if (wasUnlicensed && jobIndex == 2 && processService.CountOpenTaetigkeiten() > 0)
            {
                if (!MessageWindowService.ShowQuestionYesNo(i18N.Loc("SyncWarnTitle"), i18N.Loc("SyncWarnMessage", "\n", processService.CountOpenTaetigkeiten())))
                {
                    //Synchronisierung wird nicht durchgeführt
                    FinishSync(setLastSyncDate: false);
                    CloseSyncDialog();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Startet die Synchronisierung des eigentlichen Jobs im Hintergrund
        /// </summary>
        /// <param name="jobIndex"></param>
        private void RunJob(int jobIndex)
        {
            // A declined check has already finished the run and closed the dialog.
            if (!CheckSyncContinue(jobIndex))
                return;

            // An index past the end finishes the run and stores the sync date; the same happens if
            // the worker is still busy.
            if (syncJobs.Count > jobIndex && !syncJobWorker.IsBusy)
            {
                activeSyncJob = syncJobs.ElementAt(jobIndex);
                syncJobWorker.RunWorkerAsync();
            }
            else
            {
                FinishSync(setLastSyncDate: true);
            }
        }
        /// <summary>
        /// Parses a string in the format "Value1;Value2;Value3..." to a syncJob list
        /// </summary>
        /// <param name="runSyncJobs"></param>
        /// <returns></returns>
        private List<SyncDescriptorType> ParseSyncJobString(string runSyncJobs)
        {
            // Example: "A;B;x" yields the values that Enum.TryParse accepts, skipping x. Parsing
            // is case-sensitive and also accepts numeric strings.
            var runJobs = new List<SyncDescriptorType>();
            if (!string.IsNullOrEmpty(runSyncJobs))
            {
                var runJobArr = runSyncJobs.Split(new[] { ';' });
                foreach (var runJob in runJobArr)
                {
                    SyncDescriptorType val;
                    if (Enum.TryParse(runJob, out val)) runJobs.Add(val);
                }
            }
            // An empty result becomes null, which IsJobRunnable treats as "run every job".
            return runJobs.Count > 0 ? runJobs : null;
        }
        /// <summary>
        ///   Syncs this instance.
        /// </summary>
        private void Sync()
        {
            // The Sync button and immediate start both use the same command-line job filter.
            StartSync(ParseSyncJobString(CommonUtils.CommandLine_DefaultSyncJobs));
        }

        /// <summary>
        /// Entry point for a run; the license job row is added after clearing, and StartSyncJobs
        /// clears the rows again before adding the real jobs.
        /// </summary>
        public void StartSync(List<SyncDescriptorType> runJobs = null)
        {
            //Low-Level-API-Aufruf SetThreadExecutionState(ES_CONTINUOUS | ES_SYSTEM_REQUIRED), using PInvoke
            CommonUtils.KeepSystemAwake();
            // Clearing the same collections that the view model shows, then handing them over
            // again, keeps the rows bound to this run.
            infoList.Clear();
            syncJobs.Clear();
            syncViewModel.InfoList = infoList;

            switch (activeSyncMode)
            {
                case SyncMode.Server:
                    // The token is passed as null here and set later in RunLicenseSyncJob, after
                    // GetUsernameToken has run in server mode.
                    RunLicenseSyncJob(new SyncJobImportGeneralSettingsWs(Container, ConfigurationService.GetUserSettings().SyncSettings, ConfigurationService.GetUserSettings(), null), true, runJobs);
                    break;
                case SyncMode.File:
                    RunLicenseSyncJob(new SyncJobImportGeneralSettingsFile(Container, ConfigurationService.GetUserSettings().SyncSettings, ConfigurationService.GetUserSettings(), null), false, runJobs);
                    break;
            }
        }

        private void StartSyncJobs(List<SyncDescriptorType> runJobs = null)
        {
            CommonUtils.KeepSystemAwake();
            // Resets the earliest-execution-time marker before the chain starts.
            minSyncDate = ConfigurationService.GetInitialSyncDate();
            infoList.Clear();
            syncJobs.Clear();
            syncViewModel.InfoList = infoList;

            switch (activeSyncMode)
            {
                case SyncMode.Server:
                    SyncViaServer(runJobs);
                    break;
                case SyncMode.File:
                    SyncViaFileSystem(runJobs);
                    break;
            }
        }

        /// <summary>
        /// Returns false only when a password prompt is needed and cancelled; the power state is
        /// then restored, because no run follows.
        /// </summary>
        private bool GetUsernameToken()
        {
            var result = true;
            var syncSettings = ConfigurationService.GetUserSettings().SyncSettings;

            var username = $"{syncSettings.RemoteDomain}{(syncSettings.RemoteAuthenticationSystem == RemoteAuthenticationSystem.ActiveDirectory ? "\\" : "/")}{syncSettings.RemoteUsername}";
            // A cached token for a different name is dropped, so the prompt reappears.
            if (usernameToken != null && !String.Equals(usernameToken.UserName, username))
            {
                // Bei Änderung des Usernamens (in den Einstellungen) muss das Passwort neu eingegeben werden
                usernameToken = null;
            }

            if (usernameToken == null)
            {
                if (!RequestPassword())
                {
                    CommonUtils.ResumePowerstatus();
                    result = false;
                }
            }
            else
            {
                // A reused token is treated as a session password from here on, so CanContinue
                // does not discard it after a web fault.
                isSessionPassword = true;
            }
            return result;
        }

        /// <summary>
        /// Runs the general-settings job on its own worker from the initial sync date. It validates
        /// the license and, through the product-line activation callback, starts the job chain.
        /// Failures may retry the same worker; otherwise the commands are released.
        /// </summary>
        private void RunLicenseSyncJob(AbstractSyncJob worker, bool isServerMode, List<SyncDescriptorType> runJobs = null)
        {
            if (worker != null)
            {
                if (isServerMode && !GetUsernameToken())
                {
                    return;
                }

                // File mode has no token here, so the log shows "File Sync" instead of a user
                // name.
                logger.Info("Synchronisation durch User {0} gestartet", usernameToken != null ? usernameToken.UserName : "File Sync");
                worker.SetUsernameToken(usernameToken);
                // The license job's row is the only row at this point, which is why the handlers
                // below address infoList.FirstOrDefault().
                infoList.Add(worker.GetSyncJobInfo());

                isActive = true;
                UpdateCommands();

                var bw = new BackgroundWorker { WorkerReportsProgress = true };
                bw.DoWork += (sender, args) =>
                {
                    // Start Validate và ProductLineActivation
                    infoList.FirstOrDefault().IsActive = true;
                    try
                    {
                        // Always synced from the initial sync date, regardless of fullSync.
                        args.Result = worker.DoSyncJob(sender as BackgroundWorker, ConfigurationService.GetInitialSyncDate());
                    }
                    catch (Exception ex)
                    {
                        args.Result = new FatalErrorSyncJobResult { CustomFaultMessage = ex.Message };
                        logger.Error(ex);
                    }
                };
                bw.RunWorkerCompleted += delegate (object sender, RunWorkerCompletedEventArgs args)
                {
                    var result = args.Result as SyncJobResult;

                    infoList.FirstOrDefault().IsActive = false;

                    // Stays false unless the job chain starts or a retry is issued; in every other
                    // case the commands are released at the end.
                    var bContinue = false;

                    //job(s) successful, so proceed with next step
                    #region Result Successfull
                    if (result.IsSuccessful)
                    {
                        //Warnings after validation: License expires, ...
                        if (!String.IsNullOrEmpty(result.WarningMessage))
                        {
                            MessageWindowService.ShowWarningMessage(i18N.Loc("LicWarnTitle"), i18N.Loc("LicWarnMessage", "\n", result.WarningMessage));
                        }

                        // Reloads and validates the license after the job. Only licOk with
                        // FachbereichSettings present can lead on to the job chain.
                        var validationResult = ConfigurationService.LoadAndValidateLicense();
                        if (validationResult == LicenseValidationResult.licOk && ConfigurationService.GetLicenseInfo().FachbereichSettings != null)
                        {
                            // Fachbereiche finden, aber Fachbereich muss noch manuell zugeordnet werden
                            if (ConfigurationService.GetLicenseInfo().FachbereichSettings.Count() > 1 &&
                                ProductLineActivationService.GetCurrentFachbereichForUser() == FbGlobal.MobilFachbereich.None)
                            {
                                if (!isSessionPassword) usernameToken = null;

                                MessageWindowService.ShowInfoMessage(i18N.Loc("FachBereichZuordTitle"), i18N.Loc("FachBereichZuordMessage"));

                                isActive = false;
                                UpdateCommands();
                                CloseSyncDialog();
                            }
                            else
                            {
                                bContinue = true;
                                // The chain is started from the callback passed to the activation
                                // service, so whether and when StartSyncJobs runs depends on that
                                // service.
                                ProductLineActivationService.ActivatedPermittedProductLine(p => StartSyncJobs(runJobs), null);
                            }
                        }
                        else
                        {
                            if (!isSessionPassword) usernameToken = null;

                            var detail = "";
                            // Only expired and invalid-content results get extra detail; other
                            // failures show the general message with an empty detail.
                            switch (validationResult)
                            {
                                case LicenseValidationResult.licExpired:
                                    detail = i18N.Loc("LizenzabrufAbgelaufen");
                                    break;
                                case LicenseValidationResult.licInvalidContent:
                                    detail = i18N.Loc("LizenzabrufInhalt", "\n");
                                    break;
                            }
                            MessageWindowService.ShowErrorMessage(i18N.Loc("LizenzabrufTitle"), i18N.Loc("LizenzabrufMessage", "\n", detail));
                        }
                    }
                    #endregion Result Successfull
                    else
                    {
                        bool canRetry;
                        // With canSkip false no Skip button is offered, and any true from
                        // CanContinue reruns the same worker, regardless of canRetry.
                        if (CanContinue(result, out canRetry, false))
                        {
                            var w = sender as BackgroundWorker;
                            bContinue = true;
                            //retry -> nochmal ausführen
                            w.RunWorkerAsync();
                        }
                    }

                    if (!bContinue)
                    {
                        isActive = false;
                        UpdateCommands();
                    }
                };
                bw.RunWorkerAsync();
            }
        }

        private void SyncViaServer(List<SyncDescriptorType> runJobs = null)
        {
            // && binds tighter than ||, so this is a full sync when the user asked for one, or
            // when the last stored Betriebs-sync was Active and the license now reports Undefined.
            fullSync = syncViewModel.IsFullSync || ConfigurationService.GetUserSettings().LastBetriebsSync == LicensedBetriebsSync.Active &&
                ConfigurationService.GetLicenseInfo().LicensedBetriebsSync == LicensedBetriebsSync.Undefined;

            isActive = true;
            UpdateCommands();

            // These two fixed jobs always take indices 0 and 1, so in server mode index 2 is the
            // first export job, where CheckSyncContinue asks its questions.
            syncJobs.Add(new SyncJobCheckServerInterfaces(Container, ConfigurationService.GetUserSettings().SyncSettings, ConfigurationService.GetUserSettings(), usernameToken));
            syncJobs.Add(new SyncJobImportPluginsWs(Container, ConfigurationService.GetUserSettings().SyncSettings, ConfigurationService.GetUserSettings(), usernameToken));

            var jobs = GetActiveSyncJobs<AbstractWsExportSyncJob>(runJobs);
            var importJobs = GetActiveSyncJobs<AbstractWsImportSyncJob>(runJobs);

            // Export jobs run before import jobs; each group is ordered by ExecutionOrder.
            syncJobs.AddRange(jobs);
            syncJobs.AddRange(importJobs);

            // One row per job, in the same order, keeps currentSyncJobIndex valid for both lists.
            syncJobs.ForEach(job => infoList.Add(job.GetSyncJobInfo()));

            currentSyncJobIndex = 0;

            // Starts optimistic; a skipped or failed job clears it in the completion handler.
            syncViewModel.IsSyncSuccessful = true;
            RunJob(currentSyncJobIndex);
        }

        private void SyncViaFileSystem(List<SyncDescriptorType> runJobs = null)
        {
            isActive = true;
            UpdateCommands();

            // File mode has no fixed leading jobs, so index 2 here is the third export or import
            // job.
            var jobs = GetActiveSyncJobs<AbstractFileExportSyncJob>(runJobs);
            var importJobs = GetActiveSyncJobs<AbstractFileImportSyncJob>(runJobs);

            syncJobs.AddRange(jobs);
            syncJobs.AddRange(importJobs);

            syncJobs.ForEach(job => infoList.Add(job.GetSyncJobInfo()));

            currentSyncJobIndex = 0;

            syncViewModel.IsSyncSuccessful = true;
            RunJob(currentSyncJobIndex);
        }

        private List<TSyncJobType> GetActiveSyncJobs<TSyncJobType>(List<SyncDescriptorType> runJobs = null) where TSyncJobType : AbstractSyncJob
        {
            var allJobs = new List<TSyncJobType>();
            // Every registered type below TSyncJobType is instantiated before filtering, each with
            // the current settings and token.
            foreach (var type in registeredSyncJobs.Where(t => t.IsSubclassOf(typeof(TSyncJobType))))
            {
                // Each job type needs a public constructor taking the container, sync settings,
                // user settings and token in this order, or CreateInstance throws.
                var instance = Activator.CreateInstance(type, Container, ConfigurationService.GetUserSettings().SyncSettings, ConfigurationService.GetUserSettings(), usernameToken);
                allJobs.Add((dynamic)instance); //dynamic, since compiler doesnt find cast from T to TSync, because compiler isnt aware that T is a subclassOf TSync
            }

            // A job survives only if it accepts the current configuration and Fachbereich and
            // passes the command-line filter; OrderBy keeps discovery order for equal
            // ExecutionOrder values.
            return allJobs.Where(sj => sj.CanRunSyncJob(ConfigurationService, FbGlobal.Current) &&
                                       IsJobRunnable(runJobs, sj.GetSyncJobInfo().SyncDescriptorType))
                         .OrderBy(sj => sj.ExecutionOrder)
                         .ToList();
        }

        private bool IsJobRunnable(List<SyncDescriptorType> runJobs, SyncDescriptorType job)
        {
            if (runJobs == null) return true;
            return runJobs.Contains(job);
        }

        private bool CanSync()
        {
            // Requires an idle controller and a chosen mode above SyncMode.Invalid.
            return !isActive && activeSyncMode > SyncMode.Invalid;
        }

        private bool CanCancel()
        {
            return !isActive;
        }

        private void CloseSyncDialog()
        {
            // Closing raises IsClosed, which stores settings and drops the view model in the
            // property-changed handler.
            syncViewModel.Close();
        }

        private void UpdateCommands()
        {
            // Makes bound controls re-query CanSync and CanCancel after isActive or the mode
            // changed.
            syncCommand.RaiseCanExecuteChanged();
            cancelCommand.RaiseCanExecuteChanged();
        }
        #endregion Action Methodes ==================================================================

        /// <summary>
        /// Is Sync-Dialog open?
        /// </summary>
        public bool IsDialogOpen()
        {
            // Null before Run and again after the dialog reports IsClosed.
            return (syncViewModel != null);
        }
    }
}
