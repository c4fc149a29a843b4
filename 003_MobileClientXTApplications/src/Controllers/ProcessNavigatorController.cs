/*
 * Drives the application's start screen. It builds the commands behind each start-screen button,
 * hands them to the navigator view model, and launches the chosen workflow inside the shell's
 * process area. Every launch follows the same sequence: set IsProcessActive, call UpdateCommands
 * so the commands re-evaluate and LeaveStartScreenEvent fires, collapse the shell navigation, show
 * the process container view, then start the main process controller, the visit controller, the
 * further-activity documentation controller, or a controller returned by GetDependantController.
 * When any of these reports completion, HandleAfterCurrentMainProcessExitEvent clears the flag,
 * restores the navigation and calls UpdateCommands again, which raises EnterStartScreenEvent. The
 * class also rebuilds the shell's Vademekum and help document lists after binary documents are
 * synchronized, and writes a chosen document to a cache file before opening it through the shell.
 */
using MobileClientXT.Applications.Controllers.BetriebsBesuchControllers;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.Controllers.KontrolleControllers;
using MobileClientXT.Applications.Controllers.MainProcess;
using MobileClientXT.Applications.Controllers.ProbenahmeControllers;
using MobileClientXT.Applications.Controllers.RiskAssessmentControllers;
using MobileClientXT.Applications.Controllers.TaetigkeitHistorieControllers;
using MobileClientXT.Applications.Controllers.WeiteretaetigkeitenControllers;
using MobileClientXT.Applications.EventArguments;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Waf.Applications;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WPFLocalizeExtension.Extensions;

namespace MobileClientXT.Applications.Controllers
{
    /// <summary>
    /// Exported to MEF, so the composition container builds it through the importing constructor
    /// below.
    /// </summary>
    [Export]
    public class ProcessNavigatorController : BaseController
    {
        private readonly ProcessNavigatorViewModel processNavigatorViewModel;
        private readonly MainProcessController mainProcessController;
        /// <summary>
        /// Resolved from the container in the constructor rather than passed in. Its
        /// AfterProcessFinishedEvent is wired only in Initialize.
        /// </summary>
        private readonly BetriebsBesuchControllers.ManageBetriebsBesuchController manageBetriebsBesuchController;
        /// <summary>
        /// There is one command per start-screen button. All sixteen are created in the
        /// constructor, handed to the view model in Initialize and re-evaluated together in
        /// UpdateCommands.
        /// </summary>
        private readonly DelegateCommand startProcessDocumentActivityForBuisnessCommand;
        private readonly DelegateCommand searchBetriebCommand;
        private readonly DelegateCommand startProcessSelectProbenplanPositionCommand;
        private readonly DelegateCommand startProcessSelectNrkpProbenplanPositionCommand;
        private readonly DelegateCommand startProcessSelectHygProbenplanPositionCommand;
        private readonly DelegateCommand startProcessManageBetriebsBesuchCommand;
        private readonly DelegateCommand startProcessDocumentWeitereTaetigkeitCommand;
        private readonly DelegateCommand viewTransmittedProbenahmenCommand;
        private readonly DelegateCommand viewOpenProbenahmenCommand;
        private readonly DelegateCommand startProcessEditKontrolleCommand;
        private readonly DelegateCommand startProcessViewTransmittedKontrollenCommand;
        private readonly DelegateCommand startProcessEditRiskAssessmentCommand;
        private readonly DelegateCommand startProcessViewTransmittedRiskAssessmentCommand;
        private readonly DelegateCommand startProcessEditWeitereTaetigkeitCommand;
        private readonly DelegateCommand startProcessViewTransmittedWeitereTaetigkeitCommand;
        private readonly DelegateCommand startProcessListTaetigkeitHistorieCommand;
        /// <summary>
        /// Kept between calls so that GetDependantController can pass the earlier value back into
        /// CreateSingleton for the risk-assessment key.
        /// </summary>
        private RiskAssessmentControllers.ManageRiskAssessmentController manageRiskAssessmentController;
        /// <summary>
        /// Set only by InitializeDependantControllers. StartProcessDocumentWeitereTaetigkeit
        /// dereferences it, so that method must have run before the further-activity command
        /// executes.
        /// </summary>
        private WeiteretaetigkeitenControllers.DocumentWeitereTaetigkeitBaseController documentWeitereTaetigkeitController;
        /// <summary>
        /// These four factories are created once in the constructor and asked for a controller on
        /// each GetDependantController or InitializeDependantControllers call.
        /// </summary>
        private ProbenahmeControllerFactory probenahmeControllerFactory;
        private KontrolleControllerFactory kontrolleControllerFactory;
        private WeitereTaetigkeitControllerFactory weitereTaetigkeitControllerFactory;
        private TaetigkeitHistorieControllerFactory taetigkeitHistorieControllerFactory;
        /// <summary>
        /// True from the moment any workflow starts until HandleAfterCurrentMainProcessExitEvent
        /// runs. IsProcessStartAllowed returns false while it is set, and UpdateCommands uses it to
        /// choose between the leave and enter start-screen events.
        /// </summary>
        private bool IsProcessActive;
        private readonly IAttachedFileRepository attachedFileRepository;
        private readonly ShellViewModel shellViewModel;

        /// <summary>
        /// The view model is observed through a weak listener. The sync and configuration
        /// controllers get ordinary event subscriptions, so those two controllers keep a reference
        /// to this one.
        /// </summary>
        [ImportingConstructor]
        public ProcessNavigatorController(CompositionContainer container, ProcessNavigatorViewModel processNavigatorViewModel, MainProcessController mainProcessController, IAttachedFileRepository attachedFileRepository, SyncController syncController, ShellViewModel shellViewModel, ConfigurationController configurationController)
            : base(container)
        {
            this.processNavigatorViewModel = processNavigatorViewModel;
            base.AddWeakEventListener(this.processNavigatorViewModel, HandleViewModelPropertyChanged);
            
            this.attachedFileRepository = attachedFileRepository;
            this.shellViewModel = shellViewModel;
            // Most commands pair an execute method with its own can-execute check, which usually
            // goes through IsProcessStartAllowed.
            startProcessDocumentActivityForBuisnessCommand = new DelegateCommand(StartProcessDocumentActivityForBuisness, CanStartProcessDocumentActivityForBuisness);
            searchBetriebCommand = new DelegateCommand(StartProcessDocumentActivityForBuisnessAndSearch, CanStartProcessDocumentActivityForBuisnessAndSearch);
            startProcessSelectProbenplanPositionCommand = new DelegateCommand(StartProcessSelectProbenplanPosition, CanStartProcessSelectProbenplanPosition);
            // The Nrkp and Hyg plan commands use the parameterized DelegateCommand form, but both
            // their handlers ignore the parameter.
            startProcessSelectNrkpProbenplanPositionCommand = new DelegateCommand(StartProcessSelectNrkpProbenplanPosition, CanStartProcessSelectNrkpProbenplanPosition);
            startProcessSelectHygProbenplanPositionCommand = new DelegateCommand(StartProcessSelectHygProbenplanPosition, CanStartProcessSelectHygProbenplanPosition);
            startProcessManageBetriebsBesuchCommand = new DelegateCommand(StartProcessManageBetriebsBesuch, CanStartProcessManageBetriebsBesuch);
            startProcessDocumentWeitereTaetigkeitCommand = new DelegateCommand(StartProcessDocumentWeitereTaetigkeit, CanStartProcessDocumentWeitereTaetigkeit);
            // For the two sample commands the parameter matters: it is the key handed to
            // GetDependantController.
            viewTransmittedProbenahmenCommand = new DelegateCommand(ViewTransmittedProbenahmen, CanViewTransmittedProbenahmen);
            viewOpenProbenahmenCommand = new DelegateCommand(ViewOpenProbenahmen, CanViewOpenProbenahmen);
            startProcessEditKontrolleCommand = new DelegateCommand(StartProcessEditKontrolle, CanStartProcessEditKontrolle);
            startProcessViewTransmittedKontrollenCommand = new DelegateCommand(StartProcessViewTransmittedKontrollen, CanStartProcessViewTransmittedKontrollen);
            startProcessEditRiskAssessmentCommand = new DelegateCommand(StartProcessEditRiskAssessment, CanStartProcessEditRiskAssessment);
            startProcessViewTransmittedRiskAssessmentCommand = new DelegateCommand(StartProcessViewTransmittedRiskAssessments, CanStartProcessViewTransmittedRiskAssessments);
            // These three commands are gated only by configuration flags. IsProcessActive, the
            // sync state and the license do not enable or disable them.
            startProcessEditWeitereTaetigkeitCommand = new DelegateCommand(StartProcessEditWeitereTaetigkeit, () => ConfigurationService.IsWeitereTaetigkeitEnabled());
            startProcessViewTransmittedWeitereTaetigkeitCommand = new DelegateCommand(StartProcessViewTransmittedWeitereTaetigkeit, () => ConfigurationService.IsWeitereTaetigkeitEnabled());
            startProcessListTaetigkeitHistorieCommand = new DelegateCommand(StartProcessListTaetigkeitHistorie, () => ConfigurationService.IsTaetigkeitenHistorieEnabled());
            this.mainProcessController = mainProcessController;
            manageBetriebsBesuchController = container.GetExportedValue<ManageBetriebsBesuchController>();
            // Sync notifications feed the document lists, and configuration changes refresh the
            // logo.
            syncController.SyncStateChangedEvent += SyncControllerOnSyncStateChangedEvent;
            configurationController.ConfigurationChangedEvent += ConfigurationControllerOnConfigurationChangedEvent;
            probenahmeControllerFactory = new ProbenahmeControllerFactory();
            kontrolleControllerFactory = new KontrolleControllerFactory();
            weitereTaetigkeitControllerFactory = new WeitereTaetigkeitControllerFactory();
            taetigkeitHistorieControllerFactory = new TaetigkeitHistorieControllerFactory();
        }

        /// <summary>
        /// Only BetriebSearchText changes are acted on. Re-raising CanExecuteChanged lets the
        /// search button enable once text is typed and disable again when it is cleared, because
        /// the search command's check requires non-empty text.
        /// </summary>
        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == "BetriebSearchText")
                searchBetriebCommand.RaiseCanExecuteChanged();
        }

        // Update the logo when the configuration changed event is called.
        private void ConfigurationControllerOnConfigurationChangedEvent(object sender, EventArgs eventArgs)
        {
            if (processNavigatorViewModel != null)
            {
                // Update the logo
                string longString;
                // The out string from GetCrestFile is not used here. A null frame leaves the
                // current logo unchanged.
                BitmapFrame crestFile = CommonUtils.GetCrestFile(out longString);
                if (crestFile != null)
                {
                    processNavigatorViewModel.LogoImageLeft = crestFile;
                }
            }
        }

        /// <summary>
        /// Must run before the start screen is used. Until it runs, the view model holds none of
        /// the commands and nothing listens for the end of a main or visit process. It also places
        /// the navigator view in the shell and initializes the main process controller.
        /// </summary>
        public void Initialize()
        {
            ShellViewModel.ProcessNavigatorView = processNavigatorViewModel.View;
            processNavigatorViewModel.StartProcessDocumentActiviyForBuisnessCommand = startProcessDocumentActivityForBuisnessCommand;
            processNavigatorViewModel.SearchBetriebeCommand = searchBetriebCommand;
            processNavigatorViewModel.StartProcessSelectProbenplanPositionCommand = startProcessSelectProbenplanPositionCommand;
            processNavigatorViewModel.StartProcessSelectNrkpProbenplanCommand = startProcessSelectNrkpProbenplanPositionCommand;
            processNavigatorViewModel.StartProcessSelectHygProbenplanCommand = startProcessSelectHygProbenplanPositionCommand;
            processNavigatorViewModel.StartProcessManageBetriebsBesuchCommand = startProcessManageBetriebsBesuchCommand;
            processNavigatorViewModel.StartProcessDocumentWeitereTaetigkeitCommand = startProcessDocumentWeitereTaetigkeitCommand;
            processNavigatorViewModel.ViewTransmittedProbenahmenCommand = viewTransmittedProbenahmenCommand;
            processNavigatorViewModel.ViewOpenProbenahmenCommand = viewOpenProbenahmenCommand;
            processNavigatorViewModel.StartProcessEditKontrolleCommand = startProcessEditKontrolleCommand;
            processNavigatorViewModel.StartProcessViewTransmittedKontrolleCommand = startProcessViewTransmittedKontrollenCommand;
            processNavigatorViewModel.StartProcessEditRiskAssessmentCommand = startProcessEditRiskAssessmentCommand;
            processNavigatorViewModel.StartProcessViewTransmittedRiskAssessmentCommand = startProcessViewTransmittedRiskAssessmentCommand;
            processNavigatorViewModel.StartProcessEditWeitereTaetigkeitenCommand = startProcessEditWeitereTaetigkeitCommand;
            processNavigatorViewModel.StartProcessViewTransmittedWeitereTaetigkeitenCommand = startProcessViewTransmittedWeitereTaetigkeitCommand;
            processNavigatorViewModel.StartProcessListTaetigkeitHistorieCommand = startProcessListTaetigkeitHistorieCommand;
            mainProcessController.Initialize();
            // Both long-running controllers report completion to the same handler, which returns
            // the UI to the start screen.
            mainProcessController.AfterProcessFinishedEvent += HandleAfterCurrentMainProcessExitEvent;
            manageBetriebsBesuchController.AfterProcessFinishedEvent += HandleAfterCurrentMainProcessExitEvent;
            IsProcessActive = false;
        }

        /// <summary>
        /// Maps a string key to a management controller. An unrecognized key leaves the result
        /// null, so nothing is registered and null is returned. Each non-null result gets
        /// HandleAfterCurrentMainProcessExitEvent added as its finish handler, so leaving that
        /// controller brings the start screen back.
        /// </summary>
        public BaseController GetDependantController(string type)
        {
            BaseController baseController = null;

            switch (type)
            {
                // Passes a null type for the current Fachbereich's samples. The two cases below
                // pass HygProbenahme or NrkpProbenahme to the same factory method.
                case "ManageCurrentFbProbe":
                    baseController = probenahmeControllerFactory.GetManageProbenahmeController(container, null);
                    break;
                    
                case "ManageHygProbe":
                    baseController = probenahmeControllerFactory.GetManageProbenahmeController(container, typeof(HygProbenahme));
                    break;
                case "ManageNrkpProbe":
                    baseController = probenahmeControllerFactory.GetManageProbenahmeController(container, typeof(NrkpProbenahme));
                    break;

                case "ManageCurrentFbKontrolle":
                    baseController = kontrolleControllerFactory.GetManageKontrolleController(Container);
                    break;

                case "ManageRiskAssessment":
                    // Unlike the other cases, which ask a factory on every call, this one stores
                    // the result in a field and hands the stored value back to CreateSingleton
                    // next time.
                    manageRiskAssessmentController = CreateSingleton(manageRiskAssessmentController, null);
                    baseController = manageRiskAssessmentController;
                    break;

                case "ManageWeitereTaetigkeit":
                    baseController = weitereTaetigkeitControllerFactory.GetManageWeiterTaetigkeitController(container);
                    break;

                case "ListTaetigkeitHistorie":
                    baseController = taetigkeitHistorieControllerFactory.GetListTaetigkeitHistorieController((container));
                    break;
            }

            // Register for the after process event
            if (baseController != null)
                baseController.SafeAddAfterProcessFinishedHandler(HandleAfterCurrentMainProcessExitEvent);

            return baseController;
        }

        /// <summary>
        /// Must be called before StartProcessDocumentWeitereTaetigkeit. Marks the controller as the
        /// first step of its process with abort handling enabled, then attaches two exits to the
        /// start screen: a finish-page action labelled with the localized back-to-main-menu text,
        /// and an AfterLeaveAction. Both exits call HandleAfterCurrentMainProcessExitEvent with
        /// null sender and arguments, which that handler never reads.
        /// </summary>
        public void InitializeDependantControllers()
        {
            // Create and initialize the document controller
            documentWeitereTaetigkeitController = weitereTaetigkeitControllerFactory.GetDocumentWeitereTaetigkeitController(container);
            documentWeitereTaetigkeitController.DocumentWeitereTaetigkeitControllerState.IsInitialProcessStep = true;
            documentWeitereTaetigkeitController.DocumentWeitereTaetigkeitControllerState.HandleAbortProcess = true;
            documentWeitereTaetigkeitController.AddFinishPageFurtherAction(
                new Action(() => HandleAfterCurrentMainProcessExitEvent(null, null)),
                new LocTextExtension("MobileClientXT.Applications:Loc.ProcessDocumentActivityForBuisnessControllerRes", "NAV_BACK_TO_MAINMENU").ResolveValue());
            documentWeitereTaetigkeitController.AfterLeaveAction = new Action(() => HandleAfterCurrentMainProcessExitEvent(null, null));
        }

        /// <summary>
        /// Refreshes the view model's visibility flags from configuration, re-raises
        /// CanExecuteChanged on all sixteen commands, fires the leave or enter event according to
        /// IsProcessActive, and applies the high-contrast setting. Start methods call it right
        /// after setting IsProcessActive, so gated buttons turn disabled before the process view
        /// appears.
        /// </summary>
        public void UpdateCommands()
        {
            // An unlicensed program or a Fachbereich of None gives false here, whatever the
            // feature flags below say.
            processNavigatorViewModel.CanStartProcesses = !ConfigurationService.IsProgramUnlicensed() && FbGlobal.Current != FbGlobal.MobilFachbereich.None;
            processNavigatorViewModel.IsKontrollen = ConfigurationService.IsKontrolleEnabled();
            processNavigatorViewModel.IsProbenahmen = ConfigurationService.IsProbenahmeEnabled();
            processNavigatorViewModel.IsRisikobeurteilungen = ConfigurationService.IsRisikoBeurteilungEnabled();
            processNavigatorViewModel.IsWeitereTaetigkeitenActive = ConfigurationService.IsWeitereTaetigkeitEnabled();
            processNavigatorViewModel.IsNrkpProbenplanEnabled = ConfigurationService.IsNrkpProbenplanEnabled();
            processNavigatorViewModel.IsHygProbenplanEnabled = ConfigurationService.IsHygProbenplanEnabled();
            // This must come after the flags above and after any change of IsProcessActive, since
            // the can-execute checks read those values when the view re-queries them.
            startProcessDocumentActivityForBuisnessCommand.RaiseCanExecuteChanged();
            startProcessSelectProbenplanPositionCommand.RaiseCanExecuteChanged();
            startProcessManageBetriebsBesuchCommand.RaiseCanExecuteChanged();
            startProcessDocumentWeitereTaetigkeitCommand.RaiseCanExecuteChanged();
            startProcessSelectNrkpProbenplanPositionCommand.RaiseCanExecuteChanged();
            startProcessSelectHygProbenplanPositionCommand.RaiseCanExecuteChanged();
            searchBetriebCommand.RaiseCanExecuteChanged();
            viewTransmittedProbenahmenCommand.RaiseCanExecuteChanged();
            viewOpenProbenahmenCommand.RaiseCanExecuteChanged();
            startProcessEditKontrolleCommand.RaiseCanExecuteChanged();
            startProcessViewTransmittedKontrollenCommand.RaiseCanExecuteChanged();
            startProcessEditRiskAssessmentCommand.RaiseCanExecuteChanged();
            startProcessViewTransmittedRiskAssessmentCommand.RaiseCanExecuteChanged();
            startProcessEditWeitereTaetigkeitCommand.RaiseCanExecuteChanged();
            startProcessViewTransmittedWeitereTaetigkeitCommand.RaiseCanExecuteChanged();
            startProcessListTaetigkeitHistorieCommand.RaiseCanExecuteChanged();

            if (processNavigatorViewModel != null)
            {
                //Update the login
                processNavigatorViewModel.IsTaetigkeit = !string.IsNullOrEmpty(ConfigurationService.GetFbUserSettings().Account.Personal.Nachname);
                // When the license has no Fachbereich settings, the Hyg, Nrkp and history flags
                // keep whatever values they had before.
                if (ConfigurationService.GetLicenseInfo().GetFachbereichSettings() != null)
                {
                    processNavigatorViewModel.IsHygProbenahmen = ConfigurationService.IsHygProbenahmeEnabled();
                    processNavigatorViewModel.IsNrkpProbenahmen = ConfigurationService.IsNrkpProbenahmeEnabled();
                    processNavigatorViewModel.IsTaetigkeitHistorie = ConfigurationService.IsTaetigkeitenHistorieEnabled();
                }
            }
            // Every call fires one of the two events. Calling UpdateCommands repeatedly on the
            // start screen therefore raises EnterStartScreenEvent each time.
            if (IsProcessActive)
            {
                RaiseLeaveStartScreenEvent(this, null);
            }
            else
            {
                RaiseEnterStartScreenEvent(this, null);
            }
            processNavigatorViewModel.EnableHighContrast(ConfigurationService.GetUserSettings().IsHighContrastStartPageEnabled);
        }

        /// <summary>
        /// All four checks must pass. For example, with a recent sync, a valid license and a
        /// Fachbereich chosen, the result is true until a workflow starts; while IsProcessActive is
        /// true it is false regardless. A sync that is not recent blocks every command gated here.
        /// </summary>
        private bool IsProcessStartAllowed()
        {
            return !IsProcessActive && ConfigurationService.IsSynchronizedRecently() && !ConfigurationService.IsProgramUnlicensed() && FbGlobal.Current != FbGlobal.MobilFachbereich.None;
        }

        // Implementation of main process

        private bool CanStartProcessDocumentActivityForBuisness()
        {
            // Check prerequisites for main process
            return IsProcessStartAllowed();
        }

        /// <summary>
        /// Passes null to StartMainProcessWithBetriebSelect, whereas the search variant below
        /// passes the typed text.
        /// </summary>
        private void StartProcessDocumentActivityForBuisness()
        {
            IsProcessActive = true;
            UpdateCommands();
            ShellViewModel.CollapseNavigation();
            ShellViewModel.CurrentProcessView = ProcessContainerViewModel.View;
            mainProcessController.StartMainProcessWithBetriebSelect(null);
        }

        /// <summary>
        /// The view model null check precedes reading BetriebSearchText, so an empty or missing
        /// text keeps the search command disabled.
        /// </summary>
        private bool CanStartProcessDocumentActivityForBuisnessAndSearch()
        {
            // Check prerequisites for main process
            return IsProcessStartAllowed() && processNavigatorViewModel != null && !string.IsNullOrEmpty(processNavigatorViewModel.BetriebSearchText);
        }

        /// <summary>
        /// Hands the current search text to the main process's business selection. The command is
        /// only enabled while that text is non-empty.
        /// </summary>
        private void StartProcessDocumentActivityForBuisnessAndSearch()
        {
            IsProcessActive = true;
            UpdateCommands();
            ShellViewModel.CollapseNavigation();
            ShellViewModel.CurrentProcessView = ProcessContainerViewModel.View;
            mainProcessController.StartMainProcessWithBetriebSelect(processNavigatorViewModel.BetriebSearchText);
        }

        /// <summary>
        /// Requires the general sample-plan flag in addition to the shared start gate.
        /// </summary>
        private bool CanStartProcessSelectProbenplanPosition()
        {
            return IsProcessStartAllowed() && ConfigurationService.IsProbenplanEnabled();
        }

        /// <summary>
        /// Passes null as the position type, where the Nrkp and Hyg variants below pass
        /// NrkpProbenplanPosition and HygProbenplanPosition.
        /// </summary>
        private void StartProcessSelectProbenplanPosition()
        {
            IsProcessActive = true;
            UpdateCommands();
            ShellViewModel.CollapseNavigation();
            ShellViewModel.CurrentProcessView = ProcessContainerViewModel.View;
            mainProcessController.StartMainProcessWithProbenplanSelect(null);
        }

        /// <summary>
        /// The parameter is ignored. Enabling depends on the shared start gate and the Nrkp plan
        /// flag.
        /// </summary>
        private bool CanStartProcessSelectNrkpProbenplanPosition(object arg)
        {
            return IsProcessStartAllowed() && ConfigurationService.IsNrkpProbenplanEnabled();
        }

        private void StartProcessSelectNrkpProbenplanPosition(object obj)
        {
            IsProcessActive = true;
            UpdateCommands();
            ShellViewModel.CollapseNavigation();
            ShellViewModel.CurrentProcessView = ProcessContainerViewModel.View;
            mainProcessController.StartMainProcessWithProbenplanSelect(typeof (NrkpProbenplanPosition));
        }

        /// <summary>
        /// The parameter is ignored. Enabling depends on the shared start gate and the Hyg plan
        /// flag.
        /// </summary>
        private bool CanStartProcessSelectHygProbenplanPosition(object arg)
        {
            return IsProcessStartAllowed() && ConfigurationService.IsHygProbenplanEnabled();
        }

        private void StartProcessSelectHygProbenplanPosition(object obj)
        {
            IsProcessActive = true;
            UpdateCommands();
            ShellViewModel.CollapseNavigation();
            ShellViewModel.CurrentProcessView = ProcessContainerViewModel.View;
            mainProcessController.StartMainProcessWithProbenplanSelect(typeof(HygProbenplanPosition));
        }
        
        /// <summary>
        /// Uses only the shared start gate, with no feature flag.
        /// </summary>
        private bool CanStartProcessManageBetriebsBesuch()
        {
            return IsProcessStartAllowed();
        }

        /// <summary>
        /// The visit controller's finish event was wired in Initialize, so the UI returns to the
        /// start screen only if Initialize has run.
        /// </summary>
        private void StartProcessManageBetriebsBesuch()
        {
            IsProcessActive = true;
            UpdateCommands();
            ShellViewModel.CollapseNavigation();
            ShellViewModel.CurrentProcessView = ProcessContainerViewModel.View;
            manageBetriebsBesuchController.Run();
        }

        // Implementation of weitere Taetigkeit

        private bool CanStartProcessDocumentWeitereTaetigkeit()
        {
            return IsProcessStartAllowed() && ConfigurationService.IsWeitereTaetigkeitEnabled();
        }

        /// <summary>
        /// Relies on the controller set up by InitializeDependantControllers. The process ends
        /// through the finish-page action or AfterLeaveAction registered there.
        /// </summary>
        private void StartProcessDocumentWeitereTaetigkeit()
        {
            IsProcessActive = true;
            UpdateCommands();
            ShellViewModel.CollapseNavigation();
            ShellViewModel.CurrentProcessView = ProcessContainerViewModel.View;
            documentWeitereTaetigkeitController.StartDocumentationNew(new DocumenationWeitereTaetigkeitNewOptions());
        }

        // Implementation of Probenahme verwalten und angenommene Probenahmen anschauen

        private bool CanViewOpenProbenahmen(object param)
        {
            return ConfigurationService.IsProbenahmeEnabled();
        }
        /// <summary>
        /// The command parameter must be one of GetDependantController's sample keys
        /// (ManageCurrentFbProbe, ManageHygProbe or ManageNrkpProbe), and the resulting controller
        /// opens in the edit perspective. The matching check reads only the sample flag, not
        /// IsProcessStartAllowed.
        /// </summary>
        private void ViewOpenProbenahmen(object param)
        {
            IsProcessActive = true;
            UpdateCommands();
            ShellViewModel.CollapseNavigation();
            ShellViewModel.CurrentProcessView = ProcessContainerViewModel.View;
            (GetDependantController(param as string) as IManagementControllerBaseFunctions).Run(ManagementPerspective.mpEdit, TransitionDirection.tdInitial);
        }

        private bool CanViewTransmittedProbenahmen(object param)
        {
            return ConfigurationService.IsProbenahmeEnabled();
        }
        /// <summary>
        /// Uses the same key handling as ViewOpenProbenahmen but opens the controller in the
        /// transmitted perspective.
        /// </summary>
        private void ViewTransmittedProbenahmen(object param)
        {
            IsProcessActive = true;
            UpdateCommands();
            ShellViewModel.CollapseNavigation();
            ShellViewModel.CurrentProcessView = ProcessContainerViewModel.View;
            (GetDependantController(param as string) as IManagementControllerBaseFunctions).Run(ManagementPerspective.mpTransmitted, TransitionDirection.tdInitial);
        }

        // Implementation of Kontrolle erfassen und angenommene Kontrollen anschauen

        private bool CanStartProcessEditKontrolle()
        {
            return ConfigurationService.IsKontrolleEnabled();
        }
        /// <summary>
        /// Always uses the current Fachbereich's inspection controller, in the edit perspective.
        /// The check above reads only the inspection flag.
        /// </summary>
        private void StartProcessEditKontrolle()
        {
            IsProcessActive = true;
            UpdateCommands();
            ShellViewModel.CollapseNavigation();
            ShellViewModel.CurrentProcessView = ProcessContainerViewModel.View;
            (GetDependantController("ManageCurrentFbKontrolle") as IManagementControllerBaseFunctions).Run(ManagementPerspective.mpEdit, TransitionDirection.tdInitial);
        }

        private bool CanStartProcessViewTransmittedKontrollen()
        {
            return ConfigurationService.IsKontrolleEnabled();
        }
        /// <summary>
        /// Same controller key as the edit command, opened in the transmitted perspective.
        /// </summary>
        private void StartProcessViewTransmittedKontrollen()
        {
            IsProcessActive = true;
            UpdateCommands();
            ShellViewModel.CollapseNavigation();
            ShellViewModel.CurrentProcessView = ProcessContainerViewModel.View;
            (GetDependantController("ManageCurrentFbKontrolle") as IManagementControllerBaseFunctions).Run(ManagementPerspective.mpTransmitted, TransitionDirection.tdInitial);
        }

        // Implementation of RiskAssessment erfassen und angenommene RiskAssessments anschauen

        private bool CanStartProcessEditRiskAssessment()
        {
            return ConfigurationService.IsRisikoBeurteilungEnabled();
        }
        /// <summary>
        /// Goes through the field-backed CreateSingleton case of GetDependantController rather than
        /// a factory. Enabling reads only the risk-assessment flag.
        /// </summary>
        private void StartProcessEditRiskAssessment()
        {
            IsProcessActive = true;
            UpdateCommands();
            ShellViewModel.CollapseNavigation();
            ShellViewModel.CurrentProcessView = ProcessContainerViewModel.View;
            (GetDependantController("ManageRiskAssessment") as IManagementControllerBaseFunctions).Run(ManagementPerspective.mpEdit, TransitionDirection.tdInitial);
        }

        private bool CanStartProcessViewTransmittedRiskAssessments()
        {
            return ConfigurationService.IsRisikoBeurteilungEnabled();
        }

        /// <summary>
        /// Same key as the edit command, opened in the transmitted perspective.
        /// </summary>
        private void StartProcessViewTransmittedRiskAssessments()
        {
            IsProcessActive = true;
            UpdateCommands();
            ShellViewModel.CollapseNavigation();
            ShellViewModel.CurrentProcessView = ProcessContainerViewModel.View;
            (GetDependantController("ManageRiskAssessment") as IManagementControllerBaseFunctions).Run(ManagementPerspective.mpTransmitted, TransitionDirection.tdInitial);
        }

        // Implementation of Weitere Taetigkeit verwalten und angenommene Weitere Taetigkeiten anschauen

        private void StartProcessEditWeitereTaetigkeit()
        {
            IsProcessActive = true;
            UpdateCommands();
            ShellViewModel.CollapseNavigation();
            ShellViewModel.CurrentProcessView = ProcessContainerViewModel.View;
            (GetDependantController("ManageWeitereTaetigkeit") as IManagementControllerBaseFunctions).Run(ManagementPerspective.mpEdit, TransitionDirection.tdInitial);
        }

        /// <summary>
        /// Shares the ManageWeitereTaetigkeit key with the edit command and differs only in the
        /// transmitted perspective.
        /// </summary>
        private void StartProcessViewTransmittedWeitereTaetigkeit()
        {
            IsProcessActive = true;
            UpdateCommands();
            ShellViewModel.CollapseNavigation();
            ShellViewModel.CurrentProcessView = ProcessContainerViewModel.View;
            (GetDependantController("ManageWeitereTaetigkeit") as IManagementControllerBaseFunctions).Run(ManagementPerspective.mpTransmitted, TransitionDirection.tdInitial);
        }

        // Implementation of Taetigkeitshistorie anschauen

        private void StartProcessListTaetigkeitHistorie()
        {
            // The history controller is cast to its concrete type rather than the management
            // interface, and its Run takes no perspective.
            IsProcessActive = true;
            UpdateCommands();
            ShellViewModel.CollapseNavigation();
            ShellViewModel.CurrentProcessView = ProcessContainerViewModel.View;
            (GetDependantController("ListTaetigkeitHistorie") as TaetigkeitHistorieControllers.ListTaetigkeitHistorieController).Run();
        }

        /// <summary>
        /// Returns the UI to the start screen after any workflow ends: it clears the active flag,
        /// removes the process view, expands the navigation and resets MobilProcessService to no
        /// process. UpdateCommands runs last so the commands see IsProcessActive as false and
        /// EnterStartScreenEvent fires. Sender and arguments are not read.
        /// </summary>
        private void HandleAfterCurrentMainProcessExitEvent(object sender, EventArgs e)
        {
            IsProcessActive = false;
            ShellViewModel.CurrentProcessView = null;
            ShellViewModel.ExpandNavigation();
            MobilProcessService.SetProcess(MobilProcessService.MobilProcess.None, false);
            UpdateCommands();
        }

        /// <summary>
        /// Only the binary-documents sync item triggers a reload. Every other synchronized item is
        /// ignored.
        /// </summary>
        private void SyncControllerOnSyncStateChangedEvent(object sender, SyncEventArgs syncEventArgs)
        {
            // Display Vademekum and Hilfe readme link

            if (syncEventArgs.SynchronizedItem == SyncDescriptorType.sttBinaryDocuments)
            {
                LoadVademekumAndHelpfiles();
            }
        }

        /// <summary>
        /// Public, so it can be called directly as well as after a binary-document sync. Each call
        /// replaces both shell lists with fresh ones.
        /// </summary>
        public void LoadVademekumAndHelpfiles()
        {
            // Get commands for the vademekum display
            shellViewModel.VademekumDocuments = DefineDisplayCommandsForAttachedFiles(AttachedFileType.afVademekum);

            // Get commands for the help files (readme) display
            shellViewModel.HelpDocuments = DefineDisplayCommandsForAttachedFiles(AttachedFileType.afHilfedokument);
        }

        /// <summary>
        /// Builds one entry per attached file of the given type: a new command bound to
        /// StartDisplayDocument, the file itself, and its Remark as the display text.
        /// </summary>
        private List<Tuple<ICommand, AttachedFile, string>> DefineDisplayCommandsForAttachedFiles(AttachedFileType attachedFileType)
        {
            List<AttachedFile> attachedFiles = attachedFileRepository.FindByType(attachedFileType);
            List<Tuple<ICommand, AttachedFile, string>> evaluatedCommands =
                attachedFiles.Select(attachedFile => new Tuple<ICommand, AttachedFile, string>(new DelegateCommand(StartDisplayDocument),
                    attachedFile, attachedFile.Remark)).ToList();
            // An empty result becomes null rather than an empty list, so the shell receives null
            // when no documents of that type exist.
            if (evaluatedCommands.Count == 0)
                return null;
            return evaluatedCommands;
        }

        public void StartDisplayDocument(object param)
        {
            // Any parameter that is not an AttachedFile, including null, ends the method without
            // doing anything.
            AttachedFile attachedFile = param as AttachedFile;
            if (attachedFile == null)
                return;
            // Save the contents of the attached file to a cached file
            string localFileName = Path.Combine(CommonUtils.GetDocumentCacheDirectory(true), attachedFile.Id + attachedFile.FileName);
            // Writing and opening share one try block, so a failure in either is logged and not
            // rethrown. WriteAllBytes overwrites an earlier cache file of the same name.
            try
            {
                File.WriteAllBytes(localFileName, attachedFileRepository.LoadContentOfAttachedFile(attachedFile));
                // Display the file with the corresponding application
                CommonUtils.OpenFileFromShell(localFileName);
            }
            catch (Exception ex)
            {
                logger.Error("Konnte Datei nicht speichern und öffnen! " + ex.Message);
            }
        }

        // Protocol events

        public event EventHandler LeaveStartScreenEvent;

        /// <summary>
        /// Copying the delegate to a local first means an unsubscribe on another thread cannot turn
        /// it null between the check and the call.
        /// </summary>
        public void RaiseLeaveStartScreenEvent(object sender, EventArgs e)
        {
            var handler = LeaveStartScreenEvent;

            if (handler != null)
                handler(sender, e);
        }

        public event EventHandler EnterStartScreenEvent;

        /// <summary>
        /// UpdateCommands calls this whenever no workflow is active, which includes the refresh at
        /// the end of HandleAfterCurrentMainProcessExitEvent.
        /// </summary>
        public void RaiseEnterStartScreenEvent(object sender, EventArgs e)
        {
            var handler = EnterStartScreenEvent;

            if (handler != null)
                handler(sender, e);
        }
    }
}
