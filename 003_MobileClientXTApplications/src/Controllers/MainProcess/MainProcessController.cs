/*
 * Drives the workflow for documenting activities at a Betrieb. The user either picks a Betrieb
 * directly, or first picks a Probenplan position and then one of its Betriebe. From the Betrieb
 * detail view, child controllers start Probenahme, Kontrolle, risk assessment or Weitere Tätigkeit
 * documentation. The child controllers come from factories; this class hooks their abort, leave,
 * store and continue callbacks and fills their finish pages with follow-up actions leading back to
 * activity selection, the Betrieb list or the main menu. Shared fields decide where each callback
 * goes: the selected Betrieb and Probenplan position, the perspective, the last stored Taetigkeit
 * and the copy flags. The constructor runs every Initialize*SubProcess, a Start* method sets the
 * perspective, and InternalExitProcess tears everything down and raises the finished event.
 */
using System;
using System.Linq;
using System.Windows;
using System.Waf.Applications;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.Controllers.BetriebControllers;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.ViewModels.Betriebsbesuch;
using MobileClientXT.Applications.Views;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Domain;
using MobileClientXT.Applications.EventArguments;
using MobileClientXT.Applications.Controllers.ProbenahmeControllers;
using MobileClientXT.Applications.Controllers.KontrolleControllers;
using MobileClientXT.Applications.Controllers.ProbenplanControllers;
using MobileClientXT.Applications.Controllers.RiskAssessmentControllers;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Applications.Services;
using MobileClientXT.Foundation;
using MobileClientXT.Applications.Controllers.WeiteretaetigkeitenControllers;

namespace MobileClientXT.Applications.Controllers.MainProcess
{
    /// <summary>
    /// Exported through MEF; the ImportingConstructor below receives the composition container, the
    /// shared Betrieb detail view model and the Betriebsart repository.
    /// </summary>
    [Export]
    public class MainProcessController : BaseController
    {
        /// <summary>
        /// Identifier handed to RaiseAfterProcessFinishedEvent whenever InternalExitProcess ends
        /// this process.
        /// </summary>
        public const string PROCESS_DOCUMENT_ACTIVITY = "DocumentActivity";
        /// <summary>
        /// Resolves every heading and finish-page caption used below from its Loc key, for example
        /// "ProbeKopierenZuordnen" or "NAV_BACK_TO_MAINMENU".
        /// </summary>
        private readonly I18N i18N = new I18N("MobileClientXT.Applications:Loc.ProcessDocumentActivityForBuisnessControllerRes");

        #region Probenahme

        /// <summary>
        /// One controller field per Probenahme kind, each filled by
        /// InternStartDocumentationProbenahme. This one is for a null type, the next two for
        /// NrkpProbenahme and HygProbenahme; TearDownProbenahmeSubProcess unhooks the abort handler
        /// from each one that is non-null.
        /// </summary>
        private BaseController documentProbenahmeBaseController;
        private BaseController documentNrkpProbenahmeBaseController;
        private BaseController documentHygProbenahmeBaseController;
        /// <summary>
        /// Created in InitializeProbenahmeSubProcess and used each time a Probenahme controller is
        /// requested, so the constructor must have run before any start command executes.
        /// </summary>
        private ProbenahmeControllerFactory probenahmeControllerFactory;

        private DelegateCommand startDocumentationProbenahmeCommand;
        private DelegateCommand startDocumentationHygProbenahmeCommand;
        private DelegateCommand startDocumentationNrkpProbenahmeCommand;
        /// <summary>
        /// Bound to the detail view's StartProbenahmeWithProbenplanCommand; both Start* entry
        /// points replace it, so its target and CanExecute depend on which entry point ran last.
        /// </summary>
        private DelegateCommand startProbenahmeWithProbenplanCommand;
        /// <summary>
        /// Points at whichever of the three Probenahme controllers was started last; the
        /// finish-page actions, the copy actions and the leave handling all act through it.
        /// </summary>
        private IDocumentationControllerBaseFuctions<ProbenahmeBase> probenahmeControllerBaseFuctions;

        /// <summary>
        /// Set by CopyAndEditCurrentProbenahme; the next leave of the Probenahme controller clears
        /// it and returns to the finish page of the stored original instead of navigating away.
        /// </summary>
        private bool isProbenahmeCopy;
        /// <summary>
        /// These three flags are true while a stored Probenahme is being copied onto a newly chosen
        /// position of the matching Probenplan kind. They are cleared when the copy is stored, when
        /// position selection is left, or on teardown.
        /// </summary>
        private bool isCopyProbenahmeAndAssignProbenPlanActive;
        private bool isCopyNrkpProbenahmeAndAssignProbenPlanActive;
        private bool isCopyHygProbenahmeAndAssignProbenPlanActive;
        #endregion

        #region Probenplan

        /// <summary>
        /// One handle per Probenplan kind, replaced every time PrepareProbenplanControllerInstance
        /// runs for that kind; the leave handlers use it to return to the position detail view.
        /// </summary>
        private IManageProbenplanControllerBaseFunctions manageDefaultProbenplanControllerBaseFunctions;
        private IManageProbenplanControllerBaseFunctions manageNrkpProbenplanControllerBaseFunctions;
        private IManageProbenplanControllerBaseFunctions manageHygProbenplanControllerBaseFunctions;
        private ProbenplanControllerFactory probenplanControllerFactory;

        private DelegateCommand showProbenplanForBetriebCommand;
        private DelegateCommand showNrkpProbenplanForBetriebCommand;
        private DelegateCommand showHygProbenplanForBetriebCommand;
        /// <summary>
        /// Position that the next Probenahme is documented for, passed in
        /// DocumentationProbenahmeNewOptions; its runtime type (Nrkp, Hyg or other) also picks
        /// which Probenplan handle the leave handlers return to.
        /// </summary>
        private ProbenplanPositionBase selectedProbenplanPosition;
        #endregion

        #region WeitereTaetigkeit

        /// <summary>
        /// Last started Weitere Tätigkeit controller; only its abort handler is removed on
        /// teardown.
        /// </summary>
        private DocumentWeitereTaetigkeitBaseController documentWeitereTaetigkeitBaseController;
        private WeitereTaetigkeitControllerFactory weitereTaetigkeitControllerFactory;
        private DelegateCommand startDocumentationWeitereTaetigkeitCommand;
        #endregion

        #region RiskAssessment

        private RiskAssessmentControllerFactory riskAssessmentControllerFactory;
        /// <summary>
        /// Last started risk assessment controller, created by ShowRiskAssessment from the
        /// Kontrolle finish page.
        /// </summary>
        private DocumentRiskAssessmentController documentRiskAssessmentController;
        #endregion

        #region Kontrolle

        /// <summary>
        /// Last started Kontrolle controller; KontrolleControllerBaseFuctions exposes it through
        /// the documentation interface.
        /// </summary>
        private BaseController documentKontrolleBaseController;
        private KontrolleControllerFactory kontrolleControllerFactory;

        private DelegateCommand startDocumentationKontrolleCommand;
        private DelegateCommand documentNonConductableKontrolleCommand;
        #endregion

        /// <summary>
        /// Shared detail view that the Initialize* methods fill with the activity start commands;
        /// its CanExecute states are refreshed through UpdateSelectActionCommands.
        /// </summary>
        private readonly ProcessStepShowBuisnessDetailViewModel processStepShowBuisnessDetailViewModel;
        /// <summary>
        /// Created with its view by ViewFactoryService in the constructor; it gets the output
        /// settings view and the navigation commands.
        /// </summary>
        private readonly ProcessStepFinishDocumentationViewModel processStepFinishDocumentationViewModel;
        /// <summary>
        /// Null until InternalRun assigns it. AbortLoading, SetBetrieb and StartShowSelectBetrieb
        /// are therefore only reachable after a Start* entry point has run.
        /// </summary>
        private BetriebController betriebController;
        private readonly IBetriebsartRepository betriebsartRepository;
        private readonly DelegateCommand exitProcessCommand;
        private readonly DelegateCommand stepBackBetriebDetailCommand;
        private readonly DelegateCommand returnToNavigationCommand;
        private readonly DelegateCommand returnToActivitySelection;
        /// <summary>
        /// Reset to null at every InternalRun and set by HandleBetriebSelected; finish-page actions
        /// and new documentations use it as their Betrieb.
        /// </summary>
        private Betrieb selectedBetrieb;
        /// <summary>
        /// Set by InternalRun; every CanExecute check and the leave, continue and exit handlers
        /// branch on it.
        /// </summary>
        private DocumentActivityForBuisnessPerspective perspective;
        /// <summary>
        /// Both transitions show the same detail view with a back swipe to the Betrieb list; this
        /// one reloads the detail lists through ShowBetriebDetailTransitionFunc, and the next one
        /// only resets the Probenplan position.
        /// </summary>
        private ProcessTransition showBetriebDetailTransition;
        private ProcessTransition showBetriebDetailNoRefreshTransition;
        /// <summary>
        /// Last object reported by a child's AfterStoredAction. The Probenahme copy actions cast it
        /// to ProbenahmeBase and ShowRiskAssessment casts it to KontrolleBase, so it must hold the
        /// kind the caller expects; any other type makes the cast throw.
        /// </summary>
        private TaetigkeitBase storedTaetigkeit;

        #region SubProzesse

        #region "Probenahme & Probenplan"
        /// <summary>
        /// Creates the factory and the three detail-view start commands, one per Probenahme kind,
        /// and installs the disabled start-with-Probenplan placeholder.
        /// </summary>
        public void InitializeProbenahmeSubProcess()
        {
            probenahmeControllerFactory = new ProbenahmeControllerFactory();
            startDocumentationProbenahmeCommand = new DelegateCommand(StartDocumentationProbenahme, CanStartDocumentationProbenahme);
            startDocumentationHygProbenahmeCommand = new DelegateCommand(StartDocumentationHygProbenahme, CanStartDocumentationHygProbenahme);
            startDocumentationNrkpProbenahmeCommand = new DelegateCommand(StartDocumentationNrkpProbenahme, CanStartDocumentationNrkpProbenahme);

            processStepShowBuisnessDetailViewModel.CreateNewSampleDocumentCommand = startDocumentationProbenahmeCommand;
            processStepShowBuisnessDetailViewModel.CreateNewHygSampleDocumentCommand = startDocumentationHygProbenahmeCommand;
            processStepShowBuisnessDetailViewModel.CreateNewNrkpSampleDocumentCommand = startDocumentationNrkpProbenahmeCommand;

            // Placeholder whose CanExecute is always false, so the start-with-Probenplan button
            // stays disabled until StartMainProcessWithProbenplanSelect installs a real command.
            startProbenahmeWithProbenplanCommand = new DelegateCommand(() => { },
                                                                       () => { return false; });
            processStepShowBuisnessDetailViewModel.StartProbenahmeWithProbenplanCommand = startProbenahmeWithProbenplanCommand;
        }

        /// <summary>
        /// Only removes the abort handler and clears the copy-edit flag; the controller fields keep
        /// their references until the next start replaces them.
        /// </summary>
        public void TearDownProbenahmeSubProcess()
        {
            if (documentProbenahmeBaseController != null)
            {
                documentProbenahmeBaseController.AbortParentProcessQueryEvent -= HandleAbortAllControllers;
            }

            if (documentNrkpProbenahmeBaseController != null)
            {
                documentNrkpProbenahmeBaseController.AbortParentProcessQueryEvent -= HandleAbortAllControllers;
            }

            if (documentHygProbenahmeBaseController != null)
            {
                documentHygProbenahmeBaseController.AbortParentProcessQueryEvent -= HandleAbortAllControllers;
            }

            isProbenahmeCopy = false;
        }

        /// <summary>
        /// All three start-with-Probenplan checks need the feature switch, an extension for the
        /// form named in the licence's Fachbereich settings, and the Probenplan perspective. The
        /// detail-view checks below test the same first two conditions but need the Betrieb
        /// perspective instead.
        /// </summary>
        private bool CanStartProbenahmeWithProbenplan()
        {
            return ConfigurationService.IsProbenahmeEnabled() &&
                   ExtensionManager.ExtensionExists(ConfigurationService.GetLicenseInfo().GetFachbereichSettings().ProbenahmeForm) != null &&
                   perspective == DocumentActivityForBuisnessPerspective.dabSelectProbenplanPosition;
        }

        private bool CanStartProbenahmeWithNrkpProbenplan()
        {
            return ConfigurationService.IsNrkpProbenahmeEnabled() &&
                   ExtensionManager.ExtensionExists(ConfigurationService.GetLicenseInfo().GetFachbereichSettings().NrkpProbenahmeForm) != null &&
                   perspective == DocumentActivityForBuisnessPerspective.dabSelectProbenplanPosition;
        }

        private bool CanStartProbenahmeWithHygProbenplan()
        {
            return ConfigurationService.IsHygProbenahmeEnabled() &&
                   ExtensionManager.ExtensionExists(ConfigurationService.GetLicenseInfo().GetFachbereichSettings().HygProbenahmeForm) != null &&
                   perspective == DocumentActivityForBuisnessPerspective.dabSelectProbenplanPosition;
        }

        /// <summary>
        /// The next six methods are the CanExecute and Execute pairs of the detail-view Probenahme
        /// commands; each Execute passes its Probenahme type, or null for the plain kind, to
        /// InternStartDocumentationProbenahme.
        /// </summary>
        private bool CanStartDocumentationProbenahme()
        {
            return ConfigurationService.IsProbenahmeEnabled() &&
                   ExtensionManager.ExtensionExists(ConfigurationService.GetLicenseInfo().GetFachbereichSettings().ProbenahmeForm) != null &&
                   perspective == DocumentActivityForBuisnessPerspective.dabSelectBetrieb;
        }

        private void StartDocumentationProbenahme()
        {
            InternStartDocumentationProbenahme(null);
        }

        private bool CanStartDocumentationHygProbenahme()
        {
            return ConfigurationService.IsHygProbenahmeEnabled() &&
                   ExtensionManager.ExtensionExists(ConfigurationService.GetLicenseInfo().GetFachbereichSettings().HygProbenahmeForm) != null &&
                   perspective == DocumentActivityForBuisnessPerspective.dabSelectBetrieb;
        }

        private void StartDocumentationHygProbenahme()
        {
            InternStartDocumentationProbenahme(typeof(HygProbenahme));
        }

        private bool CanStartDocumentationNrkpProbenahme()
        {
            return ConfigurationService.IsNrkpProbenahmeEnabled() &&
                   ExtensionManager.ExtensionExists(ConfigurationService.GetLicenseInfo().GetFachbereichSettings().NrkpProbenahmeForm) != null &&
                   perspective == DocumentActivityForBuisnessPerspective.dabSelectBetrieb;
        }

        private void StartDocumentationNrkpProbenahme()
        {
            InternStartDocumentationProbenahme(typeof(NrkpProbenahme));
        }

        /// <summary>
        /// Shared start path for every Probenahme kind. It picks and wires the controller, builds
        /// the finish-page actions for the current configuration and perspective, and then starts a
        /// new documentation for selectedBetrieb and selectedProbenplanPosition.
        /// </summary>
        private void InternStartDocumentationProbenahme(Type probenahmeType)
        {
            // Returns early, without starting anything, when TransitionGuard reports true for this
            // key.
            if (TransitionGuard("StartDocumentationProbenahme"))
            {
                return;
            }

            ShellViewModel.ShowProgessIndicator(ProgessIndicatorType.PitNew);
            betriebController.AbortLoading();
            // The type picks the field: typeof(NrkpProbenahme) and typeof(HygProbenahme) get their
            // own controllers, and anything else, including null, uses the plain one. Each gets
            // the same abort handler and leave action.
            if (probenahmeType == typeof(NrkpProbenahme))
            {
                documentNrkpProbenahmeBaseController = probenahmeControllerFactory.GetDocumentProbenahmeController(Container, probenahmeType);
                documentNrkpProbenahmeBaseController.SafeAddAbortParentProcessHandler(HandleAbortAllControllers);
                documentNrkpProbenahmeBaseController.AfterLeaveAction = DefaultAfterProbenahmeLeaveActions;
                probenahmeControllerBaseFuctions = documentNrkpProbenahmeBaseController as IDocumentationControllerBaseFuctions<ProbenahmeBase>;
            }
            else if (probenahmeType == typeof(HygProbenahme))
            {
                documentHygProbenahmeBaseController = probenahmeControllerFactory.GetDocumentProbenahmeController(Container, probenahmeType);
                documentHygProbenahmeBaseController.SafeAddAbortParentProcessHandler(HandleAbortAllControllers);
                documentHygProbenahmeBaseController.AfterLeaveAction = DefaultAfterProbenahmeLeaveActions;
                probenahmeControllerBaseFuctions = documentHygProbenahmeBaseController as IDocumentationControllerBaseFuctions<ProbenahmeBase>;
            }
            else
            {
                documentProbenahmeBaseController = probenahmeControllerFactory.GetDocumentProbenahmeController(Container, probenahmeType);
                documentProbenahmeBaseController.SafeAddAbortParentProcessHandler(HandleAbortAllControllers);
                documentProbenahmeBaseController.AfterLeaveAction = DefaultAfterProbenahmeLeaveActions;
                probenahmeControllerBaseFuctions = documentProbenahmeBaseController as IDocumentationControllerBaseFuctions<ProbenahmeBase>;
            }

            // On store, the saved Probenahme becomes the source for later copy actions and every
            // copy-and-assign mode ends. A later leave therefore no longer returns to a Probenplan
            // position detail.
            probenahmeControllerBaseFuctions.AfterStoredAction = (@base =>
            {
                storedTaetigkeit = @base;
                isCopyProbenahmeAndAssignProbenPlanActive = false;
                isCopyHygProbenahmeAndAssignProbenPlanActive = false;
                isCopyNrkpProbenahmeAndAssignProbenPlanActive = false;
            });
            // Empties the finish-page action list before the actions below are added.
            probenahmeControllerBaseFuctions.ClearFurtherActions();

            // Only one copy-and-assign action is added. For example, an Nrkp Probenahme with the
            // Nrkp Probenplan disabled but the default Probenplan enabled falls through to the
            // third branch and gets CopyCurrentProbenahmeAndAssignProbenplan, which uses the
            // default Probenplan controller.
            if (ConfigurationService.IsNrkpProbenplanEnabled() && probenahmeType == typeof(NrkpProbenahme))
            {
                probenahmeControllerBaseFuctions.AddFinishPageFurtherAction(CopyNrkpProbenahmeAndAssignProbenplan,
                                                                            i18N.Loc("ProbeKopierenZuordnen"));
            }
            else if (ConfigurationService.IsHygProbenplanEnabled() && probenahmeType == typeof(HygProbenahme))
            {
                probenahmeControllerBaseFuctions.AddFinishPageFurtherAction(CopyHygProbenahmeAndAssignProbenplan,
                                                                            i18N.Loc("ProbeKopierenZuordnen"));
            }
            else if (ConfigurationService.IsProbenplanEnabled())
            {
                probenahmeControllerBaseFuctions.AddFinishPageFurtherAction(CopyCurrentProbenahmeAndAssignProbenplan,
                                                                            i18N.Loc("ProbeKopierenZuordnen"));
            }

            // Copy-and-edit and new-activity actions are only offered when the process began with
            // Betrieb selection, because both return to that Betrieb's detail view.
            if (perspective == DocumentActivityForBuisnessPerspective.dabSelectBetrieb)
            {
                probenahmeControllerBaseFuctions.AddFinishPageFurtherAction(CopyAndEditCurrentProbenahme,
                                                                            i18N.Loc("ProbeKopierenBearbeiten"));
                probenahmeControllerBaseFuctions.AddFinishPageFurtherAction(ReturnToActivitySelection,
                                                                            i18N.Loc("NAV_NEW_ACTIVITY_FOR_BETRIEB"));
            }

            // The user setting decides whether the last action goes back to the Betrieb list or
            // ends the process through ReturnToNavigation.
            if(ConfigurationService.GetUserSettings().IsBackToBetriebsList)
            {
                probenahmeControllerBaseFuctions.AddFinishPageFurtherAction(StepBackBetriebDetail, 
                    i18N.Loc("BtnBackToBetriebslist"));
            }
            else
            {
                probenahmeControllerBaseFuctions.AddFinishPageFurtherAction(ReturnToNavigation, 
                    i18N.Loc("NAV_BACK_TO_MAINMENU"));
            }

            // selectedProbenplanPosition may be null here, as it is after
            // ResetProbenplanPostionAtDetailView in the Betrieb perspective.
            DocumentationProbenahmeNewOptions options = new DocumentationProbenahmeNewOptions();
            options.Betrieb = selectedBetrieb;
            options.ProbenplanPosition = selectedProbenplanPosition;
            probenahmeControllerBaseFuctions.StartNew(options);
        }

        /// <summary>
        /// Decides where leaving a Probenahme controller goes, checked in priority order: copy-edit
        /// first, then each copy-and-assign flag, then the selected position. Only the copy-edit
        /// branch resets its own flag; the copy-and-assign flags stay set until a store or a leave
        /// of position selection clears them.
        /// </summary>
        private void DefaultAfterProbenahmeLeaveActions()
        {
            if (isProbenahmeCopy)
            {
                isProbenahmeCopy = false;
                // Restores the stored original as the current object so that the finish page shows
                // it, not the abandoned copy.
                probenahmeControllerBaseFuctions.SetCurrentObject(storedTaetigkeit);
                probenahmeControllerBaseFuctions.ShowFinishPage(TransitionDirection.tdBackward);
                return;
            }

            if (isCopyProbenahmeAndAssignProbenPlanActive)
            {
                if (manageDefaultProbenplanControllerBaseFunctions != null)
                {
                    manageDefaultProbenplanControllerBaseFunctions.BackToProbenplanPositionDetailView();
                }
                return;
            }

            if (isCopyNrkpProbenahmeAndAssignProbenPlanActive)
            {
                if (manageNrkpProbenplanControllerBaseFunctions != null)
                {
                    manageNrkpProbenplanControllerBaseFunctions.BackToProbenplanPositionDetailView();
                }
                return;
            }

            if (isCopyHygProbenahmeAndAssignProbenPlanActive)
            {
                if (manageHygProbenplanControllerBaseFunctions != null)
                {
                    manageHygProbenplanControllerBaseFunctions.BackToProbenplanPositionDetailView();
                }
                return;
            }

            // In the Betrieb perspective with a chosen position, the return goes to the detail of
            // the matching Probenplan kind. Every other case goes back to activity selection: for
            // example, the Probenplan perspective with no copy flag set reaches
            // ReturnToActivitySelection.
            if (perspective == DocumentActivityForBuisnessPerspective.dabSelectBetrieb && selectedProbenplanPosition != null)
            {
                if (selectedProbenplanPosition is NrkpProbenplanPosition)
                {
                    if (manageNrkpProbenplanControllerBaseFunctions != null)
                    {
                        manageNrkpProbenplanControllerBaseFunctions.BackToProbenplanPositionDetailView();
                    }
                }
                else if (selectedProbenplanPosition is HygProbenplanPosition)
                {
                    if (manageHygProbenplanControllerBaseFunctions != null)
                    {
                        manageHygProbenplanControllerBaseFunctions.BackToProbenplanPositionDetailView();
                    }
                }
                else
                {
                    if (manageDefaultProbenplanControllerBaseFunctions != null)
                    {
                        manageDefaultProbenplanControllerBaseFunctions.BackToProbenplanPositionDetailView();
                    }
                }
            }
            else
            {
                ReturnToActivitySelection();
            }
        }

        /// <summary>
        /// Finish-page action that starts a new Probenahme copied from the stored one. The flag
        /// makes the next leave return to the original's finish page.
        /// </summary>
        private void CopyAndEditCurrentProbenahme()
        {
            if (TransitionGuard("CopyAndEditCurrentProbenahme", false))
            {
                return;
            }

            isProbenahmeCopy = true;

            probenahmeControllerBaseFuctions.StartNew(new DocumentationProbenahmeNewOptions
            {
                CopySource = (ProbenahmeBase) storedTaetigkeit
            });
        }

        /// <summary>
        /// Called from HandleContinueWithProbenplanPosition in copy-and-assign mode. It starts the
        /// copy with the newly chosen position and leaves the copy flags set until
        /// AfterStoredAction clears them.
        /// </summary>
        private void CopyAndEditCurrentProbenahmeWithProbenplan(ProbenplanPositionBase pp)
        {
            if (TransitionGuard("CopyAndEditCurrentProbenahmeWithProbenplan", false))
            {
                return;
            }

            probenahmeControllerBaseFuctions.StartNew(new DocumentationProbenahmeNewOptions
            {
                CopySource = (ProbenahmeBase) storedTaetigkeit,
                ProbenplanPosition = pp
            });
        }

        /// <summary>
        /// Sets the flag before the position selection starts, so
        /// HandleContinueWithProbenplanPosition treats the chosen position as a copy target. The
        /// selection is started for the Betrieb of the current Probenahme, not for selectedBetrieb.
        /// </summary>
        private void CopyCurrentProbenahmeAndAssignProbenplan()
        {
            if (TransitionGuard("CopyCurrentProbenahmeAndAssignProbenplan", false))
            {
                return;
            }

            isCopyProbenahmeAndAssignProbenPlanActive = true;
            manageDefaultProbenplanControllerBaseFunctions = PrepareProbenplanControllerInstance(null);

            manageDefaultProbenplanControllerBaseFunctions.StartSelectProbenplanPosition(probenahmeControllerBaseFuctions.GetCurrent().Betrieb);
        }

        /// <summary>
        /// Nrkp counterpart of the method above, with its own flag and handle; the Hyg counterpart
        /// follows.
        /// </summary>
        private void CopyNrkpProbenahmeAndAssignProbenplan()
        {
            if (TransitionGuard("CopyNrkpProbenahmeAndAssignProbenplan", false))
            {
                return;
            }

            isCopyNrkpProbenahmeAndAssignProbenPlanActive = true;
            manageNrkpProbenplanControllerBaseFunctions = PrepareProbenplanControllerInstance(typeof(NrkpProbenplanPosition));

            manageNrkpProbenplanControllerBaseFunctions.StartSelectProbenplanPosition(probenahmeControllerBaseFuctions.GetCurrent().Betrieb);
        }

        private void CopyHygProbenahmeAndAssignProbenplan()
        {
            if (TransitionGuard("CopyHygProbenahmeAndAssignProbenplan", false))
            {
                return;
            }

            isCopyHygProbenahmeAndAssignProbenPlanActive = true;
            manageHygProbenplanControllerBaseFunctions = PrepareProbenplanControllerInstance(typeof(HygProbenplanPosition));

            manageHygProbenplanControllerBaseFunctions.StartSelectProbenplanPosition(probenahmeControllerBaseFuctions.GetCurrent().Betrieb);
        }

        /// <summary>
        /// Clears any earlier position, creates the factory and binds the three show-Probenplan
        /// commands, one per kind, to the detail view.
        /// </summary>
        public void InitializeProbenPlanSubProcess()
        {
            selectedProbenplanPosition = null;
            probenplanControllerFactory = new ProbenplanControllerFactory();

            showProbenplanForBetriebCommand = new DelegateCommand(ShowProbenplanForBetrieb, CanShowProbenplanForBetrieb);
            showNrkpProbenplanForBetriebCommand = new DelegateCommand(ShowNrkpProbenplanForBetrieb, CanShowNrkpProbenplanForBetrieb);
            showHygProbenplanForBetriebCommand = new DelegateCommand(ShowHygProbenplanForBetrieb, CanShowHygProbenplanForBetrieb);

            processStepShowBuisnessDetailViewModel.ShowProbenplanCommand = showProbenplanForBetriebCommand;
            processStepShowBuisnessDetailViewModel.ShowNrkpProbenplanCommand = showNrkpProbenplanForBetriebCommand;
            processStepShowBuisnessDetailViewModel.ShowHygProbenplanCommand = showHygProbenplanForBetriebCommand;
        }

        /// <summary>
        /// Ends every copy-and-assign mode and forgets the selected position, so the next run
        /// starts without Probenplan context.
        /// </summary>
        public void TearDownProbenPlanSubProcess()
        {
            isCopyProbenahmeAndAssignProbenPlanActive = false;
            isCopyNrkpProbenahmeAndAssignProbenPlanActive = false;
            isCopyHygProbenahmeAndAssignProbenPlanActive = false;
            selectedProbenplanPosition = null;
        }
        #endregion

        #region Probenplan und übergreifende Funktionen
        /// <summary>
        /// Gets a manage controller for the given position type from the factory (null selects the
        /// default Probenplan) and hooks the leave, abort and continue handlers to it. The result
        /// is the controller seen through IManageProbenplanControllerBaseFunctions, which is null
        /// if it does not implement that interface.
        /// </summary>
        private IManageProbenplanControllerBaseFunctions PrepareProbenplanControllerInstance(Type type)
        {
            BaseController controller = probenplanControllerFactory.GetManageProbenplanController(Container, type);
            var dataProbenplanBaseControllerFunctions = controller as IManageProbenplanControllerBaseFunctions;
            controller.SafeAddLeaveCurrentProcessQueryHandler(HandleLeaveProbenplanPositionSelect);
            controller.SafeAddAbortParentProcessHandler(HandleAbortProbenplanPositionSelect);
            controller.SafeAddContinueWithObjectHandler(HandleContinueWithProbenplanPosition);

            return dataProbenplanBaseControllerFunctions;
        }

        /// <summary>
        /// Offered only from the Betrieb detail view, and only when both the Probenplan and the
        /// Probenahme for this kind are enabled and the licensed form's extension exists.
        /// </summary>
        private bool CanShowProbenplanForBetrieb()
        {
            return ConfigurationService.IsProbenplanEnabled() && 
                   perspective == DocumentActivityForBuisnessPerspective.dabSelectBetrieb && 
                   ConfigurationService.IsProbenahmeEnabled()  && 
                   ExtensionManager.ExtensionExists(ConfigurationService.GetLicenseInfo().GetFachbereichSettings().ProbenahmeForm) != null;
        }

        /// <summary>
        /// Opens the default Probenplan position selection for the current Betrieb; choosing a
        /// position continues in HandleContinueWithProbenplanPosition.
        /// </summary>
        private void ShowProbenplanForBetrieb()
        {
            if (TransitionGuard("ShowProbenplanForBetrieb", false))
            {
                return;
            }

            betriebController.AbortLoading();
            manageDefaultProbenplanControllerBaseFunctions = PrepareProbenplanControllerInstance(null);

            manageDefaultProbenplanControllerBaseFunctions.StartSelectProbenplanPosition(selectedBetrieb);
        }

        private bool CanShowNrkpProbenplanForBetrieb()
        {
            return ConfigurationService.IsNrkpProbenplanEnabled() &&
                   perspective == DocumentActivityForBuisnessPerspective.dabSelectBetrieb &&
                   ConfigurationService.IsNrkpProbenahmeEnabled() &&
                   ExtensionManager.ExtensionExists(ConfigurationService.GetLicenseInfo().GetFachbereichSettings().NrkpProbenahmeForm) != null;
        }

        /// <summary>
        /// Nrkp and Hyg variants of ShowProbenplanForBetrieb, each storing its controller in the
        /// handle of its own kind.
        /// </summary>
        private void ShowNrkpProbenplanForBetrieb()
        {
            if (TransitionGuard("ShowNrkpProbenplanForBetrieb", false))
            {
                return;
            }

            betriebController.AbortLoading();
            manageNrkpProbenplanControllerBaseFunctions = PrepareProbenplanControllerInstance(typeof(NrkpProbenplanPosition));

            manageNrkpProbenplanControllerBaseFunctions.StartSelectProbenplanPosition(selectedBetrieb);
        }

        private bool CanShowHygProbenplanForBetrieb()
        {
            return ConfigurationService.IsHygProbenplanEnabled() &&
                   perspective == DocumentActivityForBuisnessPerspective.dabSelectBetrieb &&
                   ConfigurationService.IsHygProbenahmeEnabled() &&
                   ExtensionManager.ExtensionExists(ConfigurationService.GetLicenseInfo().GetFachbereichSettings().HygProbenahmeForm) != null;
        }

        private void ShowHygProbenplanForBetrieb()
        {
            if (TransitionGuard("ShowHygProbenplanForBetrieb", false))
            {
                return;
            }

            betriebController.AbortLoading();
            manageHygProbenplanControllerBaseFunctions = PrepareProbenplanControllerInstance(typeof(HygProbenplanPosition));

            manageHygProbenplanControllerBaseFunctions.StartSelectProbenplanPosition(selectedBetrieb);
        }

        /// <summary>
        /// Runs when the user leaves position selection. In copy mode it returns to the finish page
        /// of the stored original and ends copy mode; otherwise the perspective decides where to
        /// go.
        /// </summary>
        private void HandleLeaveProbenplanPositionSelect(object sender, ProcessEventArgs e)
        {
            bool succ = true;
            // The position is always forgotten here, so a later Probenahme does not reuse it.
            selectedProbenplanPosition = null;

            if (isCopyProbenahmeAndAssignProbenPlanActive ||
                isCopyNrkpProbenahmeAndAssignProbenPlanActive ||
                isCopyHygProbenahmeAndAssignProbenPlanActive)
            {
                probenahmeControllerBaseFuctions.SetCurrentObject(storedTaetigkeit);
                probenahmeControllerBaseFuctions.ShowFinishPage(TransitionDirection.tdBackward);
                isCopyProbenahmeAndAssignProbenPlanActive = false;
                isCopyNrkpProbenahmeAndAssignProbenPlanActive = false;
                isCopyHygProbenahmeAndAssignProbenPlanActive = false;
            }
            else switch (perspective)
            {
                case DocumentActivityForBuisnessPerspective.dabSelectBetrieb:
                    ReturnToActivitySelection();
                    break;
                case DocumentActivityForBuisnessPerspective.dabSelectProbenplanPosition:
                    InternalExitProcess(false);
                    break;
            }

            // succ is never changed, so every leave is reported as successful.
            e.Success = succ;
        }

        /// <summary>
        /// Aborting position selection asks the user first; answering no reports failure and keeps
        /// the process running.
        /// </summary>
        private void HandleAbortProbenplanPositionSelect(object sender, ProcessEventArgs e)
        {
            e.Success = InternalExitProcess(true);
        }

        /// <summary>
        /// Receives the position chosen in a Probenplan controller and continues the flow, either
        /// as a copy target, as the start of a Probenahme, or as the step before choosing a
        /// Betrieb.
        /// </summary>
        private void HandleContinueWithProbenplanPosition(object sender, ContinueWithObjectEventArgs e)
        {
            selectedProbenplanPosition = e.Value as ProbenplanPositionBase;

            // e.Value that is null or not a ProbenplanPositionBase yields null; the event is then
            // logged and otherwise ignored.
            if (selectedProbenplanPosition == null)
            {
                logger.Error("Probenplanposition war null, graceful return... 20170929084512)");
                return;
            }

            // Any of the three copy flags routes the choice to a copy of the stored Probenahme
            // instead of a new documentation.
            if (isCopyProbenahmeAndAssignProbenPlanActive || isCopyNrkpProbenahmeAndAssignProbenPlanActive || isCopyHygProbenahmeAndAssignProbenPlanActive)
            {
                CopyAndEditCurrentProbenahmeWithProbenplan(selectedProbenplanPosition);
                return;
            }

            switch (perspective)
            {
                case DocumentActivityForBuisnessPerspective.dabSelectBetrieb:
                    // The position's runtime type picks the Probenahme kind, and
                    // InternStartDocumentationProbenahme passes the position on through its
                    // options.
                    if (selectedProbenplanPosition is NrkpProbenplanPosition)
                    {
                        StartDocumentationNrkpProbenahme();
                    }
                    else if (selectedProbenplanPosition is HygProbenplanPosition)
                   {
                        StartDocumentationHygProbenahme();
                    }
                   else
                   {
                        StartDocumentationProbenahme();
                   }

                    break;

                case DocumentActivityForBuisnessPerspective.dabSelectProbenplanPosition:
                    // Shows Betrieb selection limited to the position's Betriebe for which the
                    // Betriebsart repository lists at least one entry; for example, three
                    // Betriebe, one of which has none listed, offer two.
                    betriebController.StartShowSelectBetrieb(i18N.Loc("HEADING_SELECT_BETRIEB"), TransitionDirection.tdForward, selectedProbenplanPosition.Betriebe.Where(betrieb => betriebsartRepository.ListByBetrieb(betrieb).Count > 0).ToList(), true);
                    break;
            }
        }

        /// <summary>
        /// In the Betrieb perspective, the detail view drops any earlier position so that the next
        /// Probenahme starts without one. In the Probenplan perspective, the position is kept
        /// because the Betrieb was chosen for it.
        /// </summary>
        private void ResetProbenplanPostionAtDetailView()
        {
            switch (perspective)
            {
                case DocumentActivityForBuisnessPerspective.dabSelectBetrieb:
                    selectedProbenplanPosition = null;
                    break;
                case DocumentActivityForBuisnessPerspective.dabSelectProbenplanPosition:
                    break;
            }
        }
        #endregion

        #region Weitere Tätigkeiten
        /// <summary>
        /// Creates the factory and binds the Weitere Tätigkeit start command to the detail view.
        /// </summary>
        public void InitializeWeitereTaetigkeitSubProcess()
        {
            weitereTaetigkeitControllerFactory = new WeitereTaetigkeitControllerFactory();

            startDocumentationWeitereTaetigkeitCommand = new DelegateCommand(StartDocumentationWeitereTaetigkeit, CanStartDocumentationWeitereTaetigkeit);
            processStepShowBuisnessDetailViewModel.StartDocumentationWeitereTaetigkeitCommand = startDocumentationWeitereTaetigkeitCommand;
        }

        public void TearDownWeitereTaetigkeitSubProcess()
        {
            if (documentWeitereTaetigkeitBaseController != null)
            {
                documentWeitereTaetigkeitBaseController.AbortParentProcessQueryEvent -= HandleAbortAllControllers;
            }
        }

        /// <summary>
        /// Needs only the feature switch and the Betrieb perspective; unlike Probenahme, no
        /// extension is checked.
        /// </summary>
        private bool CanStartDocumentationWeitereTaetigkeit()
        {
            return ConfigurationService.IsWeitereTaetigkeitEnabled() && perspective == DocumentActivityForBuisnessPerspective.dabSelectBetrieb;
        }

        /// <summary>
        /// Starts a Weitere Tätigkeit for selectedBetrieb. Leaving returns to activity selection,
        /// and the finish page offers a new activity plus either the Betrieb list or the main menu.
        /// </summary>
        private void StartDocumentationWeitereTaetigkeit()
        {
            if (TransitionGuard("StartDocumentationWeitereTaetigkeit", false))
            {
                return;
            }

            ShellViewModel.ShowProgessIndicator(ProgessIndicatorType.PitNew);

            documentWeitereTaetigkeitBaseController = weitereTaetigkeitControllerFactory.GetDocumentWeitereTaetigkeitController(Container);
            documentWeitereTaetigkeitBaseController.SafeAddAbortParentProcessHandler(HandleAbortAllControllers);
            documentWeitereTaetigkeitBaseController.AfterLeaveAction = ReturnToActivitySelection;
            documentWeitereTaetigkeitBaseController.ClearFurtherActions();
            documentWeitereTaetigkeitBaseController.AddFinishPageFurtherAction(() => returnToActivitySelection.Execute(null), i18N.Loc("NAV_NEW_ACTIVITY_FOR_BETRIEB"));

            if(ConfigurationService.GetUserSettings().IsBackToBetriebsList)
            {
                documentWeitereTaetigkeitBaseController.AddFinishPageFurtherAction(StepBackBetriebDetail, 
                    i18N.Loc("BtnBackToBetriebslist"));
            }
            else
            {
                documentWeitereTaetigkeitBaseController.AddFinishPageFurtherAction(() => returnToNavigationCommand.Execute(null),
                i18N.Loc("NAV_BACK_TO_MAINMENU"));
            }
            documentWeitereTaetigkeitBaseController.StartDocumentationNew(new DocumenationWeitereTaetigkeitNewOptions { Betrieb = selectedBetrieb });
        }
        #endregion

        #region Risiko
        /// <summary>
        /// Only the factory is set up here; the risk assessment is started from the Kontrolle
        /// finish page, not from a detail-view command.
        /// </summary>
        public void InitializeRiskAssessmentSubProcess()
        {
            riskAssessmentControllerFactory = new RiskAssessmentControllerFactory();
        }

        public void TearDownRiskAssessmentSubProcess()
        {
            if (documentRiskAssessmentController != null)
            {
                documentRiskAssessmentController.AbortParentProcessQueryEvent -= HandleAbortAllControllers;
            }
        }

        /// <summary>
        /// Finish-page action of a Kontrolle. It documents a risk assessment for the same Betrieb,
        /// linked to the stored Kontrolle and seeded with the last assessment that the repository
        /// finds for this Betrieb.
        /// </summary>
        private void ShowRiskAssessment()
        {
            if (TransitionGuard("ShowRiskAssessment", false))
            {
                return;
            }

            ShellViewModel.ShowProgessIndicator(ProgessIndicatorType.PitNew);
            documentRiskAssessmentController = riskAssessmentControllerFactory.GetDocumentRiskAssessmentController(Container);
            documentRiskAssessmentController.SafeAddAbortParentProcessHandler(HandleAbortAllControllers);

            documentRiskAssessmentController.AfterLeaveAction = AfterLeaveRiskAssessment;
            documentRiskAssessmentController.ClearFurtherActions();
            documentRiskAssessmentController.AddFinishPageFurtherAction(() => returnToActivitySelection.Execute(null), i18N.Loc("NAV_NEW_ACTIVITY_FOR_BETRIEB"));

            if(ConfigurationService.GetUserSettings().IsBackToBetriebsList)
            {
                documentRiskAssessmentController.AddFinishPageFurtherAction(StepBackBetriebDetail, 
                    i18N.Loc("BtnBackToBetriebslist"));
            }
            else
            {
                documentRiskAssessmentController.AddFinishPageFurtherAction(() => returnToNavigationCommand.Execute(null),
                i18N.Loc("NAV_BACK_TO_MAINMENU"));
            }
            // A DocumentationControllerStartException is only logged, leaving the user on the
            // current page; any other exception propagates.
            try
            {
                documentRiskAssessmentController.StartDocumentationNew(new DocumenationRiskAssessmentNewOptions
                {
                    Betrieb = selectedBetrieb,
                    Kontrolle = (KontrolleBase) storedTaetigkeit,
                    Template = Container.GetExportedValue<IRiskAssessmentRepository>().FindLastByBetrieb(selectedBetrieb)
                });
            }
            catch (DocumentationControllerStartException e)
            {
                logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Leaving the risk assessment returns backward to the finish page of the Kontrolle it was
        /// started from.
        /// </summary>
        private void AfterLeaveRiskAssessment()
        {
            KontrolleControllerBaseFuctions.ShowFinishPage(TransitionDirection.tdBackward);
        }
        #endregion

        #region Kontrolle
        /// <summary>
        /// The last Kontrolle controller seen through the documentation interface; this is null
        /// before any Kontrolle has started or if the controller does not implement the interface.
        /// </summary>
        private IDocumentationControllerBaseFuctions<KontrolleBase> KontrolleControllerBaseFuctions
        {
            get { return documentKontrolleBaseController as IDocumentationControllerBaseFuctions<KontrolleBase>; }
        }

        /// <summary>
        /// Both Kontrolle commands run the same method. They differ only in their CanExecute checks
        /// and in the command parameter, which StartDocumentationKontrolle inspects.
        /// </summary>
        public void InitializeKontrolleSubProcess()
        {
            kontrolleControllerFactory = new KontrolleControllerFactory();
            startDocumentationKontrolleCommand = new DelegateCommand(StartDocumentationKontrolle, CanStartDocumentationKontrolle);
            documentNonConductableKontrolleCommand = new DelegateCommand(StartDocumentationKontrolle, CanStartNonConductableKontrolle);
            processStepShowBuisnessDetailViewModel.DocumentNewKontrolleCommand = startDocumentationKontrolleCommand;
            processStepShowBuisnessDetailViewModel.DocumentNonConductableKontrolleCommand = documentNonConductableKontrolleCommand;
        }

        public void TearDownKontrolleSubProcess()
        {
            if (documentKontrolleBaseController != null)
            {
                documentKontrolleBaseController.AbortParentProcessQueryEvent -= HandleAbortAllControllers;
            }
        }

        private bool CanStartDocumentationKontrolle(object param)
        {
            return ConfigurationService.IsKontrolleEnabled() && perspective == DocumentActivityForBuisnessPerspective.dabSelectBetrieb;
        }

        /// <summary>
        /// The non-conductable variant also requires the current Fachbereich to be EBInstandhaltung
        /// or EBReinigung.
        /// </summary>
        private bool CanStartNonConductableKontrolle(object arg)
        {
            return ConfigurationService.IsNichtKontrolleEnabled() && perspective == DocumentActivityForBuisnessPerspective.dabSelectBetrieb &&(FbGlobal.Current == FbGlobal.MobilFachbereich.EBInstandhaltung || FbGlobal.Current == FbGlobal.MobilFachbereich.EBReinigung);
        }

        /// <summary>
        /// Starts a Kontrolle for selectedBetrieb. A storing Kontrolle becomes storedTaetigkeit,
        /// which the risk assessment later reads.
        /// </summary>
        private void StartDocumentationKontrolle(object param)
        {
            if (TransitionGuard("StartDocumentationKontrolle", false))
            {
                return;
            }

            ShellViewModel.ShowProgessIndicator(ProgessIndicatorType.PitNew);
            var methodParam = param as String;
            betriebController.AbortLoading();
            // Only the exact string "NonConductable" selects the non-conductable controller; null
            // or any other value gives a regular Kontrolle.
            bool isNonConductable = string.Equals(methodParam, "NonConductable");
            documentKontrolleBaseController = kontrolleControllerFactory.GetDocumentKontrolleController(container, isNonConductable);

            documentKontrolleBaseController.AfterLeaveAction = ReturnToActivitySelection;

            documentKontrolleBaseController.SafeAddAbortParentProcessHandler(HandleAbortAllControllers);
            
            // Stored Kontrollen are kept for ShowRiskAssessment, which casts storedTaetigkeit to
            // KontrolleBase.
            KontrolleControllerBaseFuctions.AfterStoredAction = (@base => storedTaetigkeit = @base);
            KontrolleControllerBaseFuctions.ClearFurtherActions();

            // The finish-page actions are added after StartNew has been called;
            // ClearFurtherActions above empties the list first.
            KontrolleControllerBaseFuctions.StartNew(new DocumentationKontrolleNewOptions {Betrieb = selectedBetrieb});

            // The risk assessment action is offered only when the feature is enabled and the
            // Kontrolle was not started as non-conductable.
            if (ConfigurationService.IsRisikoBeurteilungEnabled() && !isNonConductable)
            {
                KontrolleControllerBaseFuctions.AddFinishPageFurtherAction(ShowRiskAssessment, i18N.Loc("BtnRisikobeurteilung"));
            }
            KontrolleControllerBaseFuctions.AddFinishPageFurtherAction(() => returnToActivitySelection.Execute(null), i18N.Loc("NAV_NEW_ACTIVITY_FOR_BETRIEB"));
            if(ConfigurationService.GetUserSettings().IsBackToBetriebsList)
            {
                KontrolleControllerBaseFuctions.AddFinishPageFurtherAction(StepBackBetriebDetail, 
                i18N.Loc("BtnBackToBetriebslist"));
            }
            else
            {
                KontrolleControllerBaseFuctions.AddFinishPageFurtherAction(() => returnToNavigationCommand.Execute(null),
                i18N.Loc("NAV_BACK_TO_MAINMENU"));
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Wires commands, transitions and event subscriptions. The Initialize*SubProcess calls
        /// come last because they need the detail view model, and UpdateSelectActionCommands
        /// expects every command they create to exist.
        /// </summary>
        [ImportingConstructor]
        public MainProcessController(CompositionContainer container, ProcessStepShowBuisnessDetailViewModel processStepShowBuisnessDetailViewModel, IBetriebsartRepository betriebsartRepository)
            : base(container)
        {
            this.processStepShowBuisnessDetailViewModel = processStepShowBuisnessDetailViewModel;
            // The finish view model is created here rather than imported, together with its view.
            processStepFinishDocumentationViewModel = ViewFactoryService.CreateViewWithViewModel<ProcessStepFinishDocumentationViewModel>();
            this.betriebsartRepository = betriebsartRepository;

            exitProcessCommand = new DelegateCommand(ExitProcess);
            stepBackBetriebDetailCommand = new DelegateCommand(StepBackBetriebDetail);
            returnToNavigationCommand = new DelegateCommand(ReturnToNavigation);
            returnToActivitySelection = new DelegateCommand(ReturnToActivitySelection);
            selectedBetrieb = null;

            // Both detail transitions use the back swipe command, which returns to the Betrieb
            // list through StepBackBetriebDetail.
            showBetriebDetailTransition = new ProcessTransition(processStepShowBuisnessDetailViewModel.View, i18N.Loc("HEADING_SHOW_BETRIEBS_DETAILS"), ShowBetriebDetailTransitionFunc);
            showBetriebDetailTransition.SetSwipeCommand(SwipeFunction.sfBack, stepBackBetriebDetailCommand);

            showBetriebDetailNoRefreshTransition = new ProcessTransition(processStepShowBuisnessDetailViewModel.View, i18N.Loc("HEADING_SHOW_BETRIEBS_DETAILS"),
                                                                         o =>
                                                                             {
                                                                                 ResetProbenplanPostionAtDetailView();
                                                                                 return null;
                                                                             });
            showBetriebDetailNoRefreshTransition.SetSwipeCommand(SwipeFunction.sfBack, stepBackBetriebDetailCommand);

            // Keeps the selected Betrieb current when it is modified elsewhere, and refreshes
            // IsTaetigkeit when the configuration changes.
            BetriebCentralService.BetriebModifiedEvent += BetriebCentralServiceOnBetriebModifedEvent;
            Container.GetExportedValue<ConfigurationController>().ConfigurationChangedEvent += OnConfigurationChanged;

            // Only the view of the output settings controller is used, placed into the finish
            // documentation page.
            var dataOutputSettingsController = new DocumentOutputSettingsController(container);

            processStepFinishDocumentationViewModel.DocumentOutputSettingsView = dataOutputSettingsController.ViewModel.View;

            InitializeProbenPlanSubProcess();
            InitializeProbenahmeSubProcess();
            InitializeKontrolleSubProcess();
            InitializeRiskAssessmentSubProcess();
            InitializeWeitereTaetigkeitSubProcess();
        }

        /// <summary>
        /// IsTaetigkeit is true only when the configured account has a non-empty Nachname;
        /// InternalRun applies the same rule at each start.
        /// </summary>
        private void OnConfigurationChanged(object sender, EventArgs e)
        {
            if (processStepShowBuisnessDetailViewModel != null)
            {
                processStepShowBuisnessDetailViewModel.IsTaetigkeit = !string.IsNullOrEmpty(ConfigurationService.GetFbUserSettings().Account.Personal.Nachname);
            }
        }

        /// <summary>
        /// Does nothing until InternalRun has created the Betrieb controller. Otherwise it passes
        /// the modified Betrieb through SetBetrieb, and if the current selection Equals the result,
        /// the selection is replaced by that returned object.
        /// </summary>
        void BetriebCentralServiceOnBetriebModifedEvent(object sender, BetriebModifiedEventArg betriebModifedEventArg)
        {
            if (betriebController != null)
            {
                var betrieb = betriebController.SetBetrieb (betriebModifedEventArg.ModifiedBetrieb);
                if (selectedBetrieb != null && selectedBetrieb.Equals(betrieb))
                {
                    selectedBetrieb = betrieb;
                }

                ProcessContainerViewModel.CurrentBetrieb = betriebModifedEventArg.ModifiedBetrieb;
            }
        }

        /// <summary>
        /// Binds the navigation commands to both view models; this class sets them only here, so
        /// this call should precede use of those views.
        /// </summary>
        public void Initialize()
        {
            processStepShowBuisnessDetailViewModel.BackCommand = stepBackBetriebDetailCommand;
            processStepShowBuisnessDetailViewModel.AbortProcessCommand = exitProcessCommand;
            processStepShowBuisnessDetailViewModel.EditBetriebCommand = ShellViewModel.ShowBuisnessInfoPaneCommand;

            processStepFinishDocumentationViewModel.ReturnToNavigationCommand = returnToNavigationCommand;
            processStepFinishDocumentationViewModel.DocumentNewActivityCommand = returnToActivitySelection;
        }

        /// <summary>
        /// Common start of both entry points. It creates the Betrieb controller through
        /// CreateSingleton, hooks its select, finish and abort handlers, sets the perspective,
        /// clears the selected Betrieb and runs the controller with the optional quick search text.
        /// </summary>
        private void InternalRun(DocumentActivityForBuisnessPerspective p, string quickSearchText = null)
        {
            betriebController = CreateSingleton(betriebController, new object[] { true });
            betriebController.SafeAddContinueWithObjectHandler(HandleBetriebSelected);
            betriebController.SafeAddAfterProcessFinishedHandler(HandleAfterExitSelectBetriebProcess);
            betriebController.SafeAddAbortParentProcessHandler(HandleAbortSelectBetriebProcess);
            processStepShowBuisnessDetailViewModel.BetriebDetailView = betriebController.BetriebDetailViewModel.View;
            processStepShowBuisnessDetailViewModel.IsTaetigkeit = !string.IsNullOrEmpty(ConfigurationService.GetFbUserSettings().Account.Personal.Nachname);
            perspective = p;

            selectedBetrieb = null;
            betriebController.Run(quickSearchText);
        }

        /// <summary>
        /// Starts with Betrieb selection. The start-with-Probenplan command is reset to the
        /// disabled placeholder, because a previous Probenplan run may have installed an executable
        /// one.
        /// </summary>
        public void StartMainProcessWithBetriebSelect(string quickSearchText = null)
        {
            InternalRun(DocumentActivityForBuisnessPerspective.dabSelectBetrieb, quickSearchText);
            betriebController.StartShowSelectBetrieb(i18N.Loc("HEADING_SELECT_BETRIEB"), TransitionDirection.tdInitial);

            // Command reset 
            startProbenahmeWithProbenplanCommand = new DelegateCommand(() => { },
                                                                       () => { return false; });
            processStepShowBuisnessDetailViewModel.StartProbenahmeWithProbenplanCommand = startProbenahmeWithProbenplanCommand;

            // Recomputes every command's CanExecute for the new perspective.
            UpdateSelectActionCommands();
        }

        /// <summary>
        /// Starts with position selection for the given position type; null means the default
        /// Probenplan. The installed start command then launches the matching Probenahme kind once
        /// a position and a Betrieb have been chosen.
        /// </summary>
        public void StartMainProcessWithProbenplanSelect(Type probenPlanType = null)
        {
            InternalRun(DocumentActivityForBuisnessPerspective.dabSelectProbenplanPosition);

            if (probenPlanType == null)
            {
                //Default ProbenPlan
                startProbenahmeWithProbenplanCommand = new DelegateCommand(StartDocumentationProbenahme,
                                                                           CanStartProbenahmeWithProbenplan);
                processStepShowBuisnessDetailViewModel.StartProbenahmeWithProbenplanCommand = 
                    startProbenahmeWithProbenplanCommand;
                manageDefaultProbenplanControllerBaseFunctions = PrepareProbenplanControllerInstance(null);
                manageDefaultProbenplanControllerBaseFunctions.StartSelectProbenplanPosition();
            }
            else if (probenPlanType == typeof (NrkpProbenplanPosition))
            {
                //NRKP Probenplan
                startProbenahmeWithProbenplanCommand = new DelegateCommand(StartDocumentationNrkpProbenahme,
                                                                           CanStartProbenahmeWithNrkpProbenplan);
                processStepShowBuisnessDetailViewModel.StartProbenahmeWithProbenplanCommand = startProbenahmeWithProbenplanCommand;
                manageNrkpProbenplanControllerBaseFunctions = PrepareProbenplanControllerInstance(probenPlanType);
                manageNrkpProbenplanControllerBaseFunctions.StartSelectProbenplanPosition();
            }
            else if (probenPlanType == typeof(HygProbenplanPosition))
            {
                //Hyg Probenplan
                startProbenahmeWithProbenplanCommand = new DelegateCommand(StartDocumentationHygProbenahme,
                                                                           CanStartProbenahmeWithHygProbenplan);
                processStepShowBuisnessDetailViewModel.StartProbenahmeWithProbenplanCommand = startProbenahmeWithProbenplanCommand;
                manageHygProbenplanControllerBaseFunctions = PrepareProbenplanControllerInstance(probenPlanType);
                manageHygProbenplanControllerBaseFunctions.StartSelectProbenplanPosition();
            }
            else
            {   throw new NotSupportedException("Probenplan Type " + probenPlanType.FullName + " is currently not supported");
            }

            UpdateSelectActionCommands();


        }

        /// <summary>
        /// Both exits end the process without asking, unlike the abort handlers, which pass true.
        /// </summary>
        private void ExitProcess()
        {
            InternalExitProcess(false);
        }

        private void ReturnToNavigation()
        {
            InternalExitProcess(false);
        }

        /// <summary>
        /// Reloads the selected Betrieb through SetBetrieb, refreshes its detail lists and marks it
        /// current, then goes back to the detail view without the reloading transition. With no
        /// Betrieb selected, only the transition runs.
        /// </summary>
        private void ReturnToActivitySelection()
        {
            if (selectedBetrieb != null)
            {
                selectedBetrieb = betriebController.SetBetrieb(selectedBetrieb);
                betriebController.LoadBetriebsDetailLists(selectedBetrieb);
                BetriebCentralService.SetCurrentBetrieb(selectedBetrieb);
            }
            ExecuteBackwardTransition(showBetriebDetailNoRefreshTransition);
        }

        /// <summary>
        /// Ends the process, optionally after a yes or no question. On yes, or when not asked, it
        /// clears the current Betrieb, tears down every sub-process and raises the finished event.
        /// A no changes nothing and returns false, and the abort handlers report that value through
        /// e.Success.
        /// </summary>
        private bool InternalExitProcess(bool exitQuery)
        {
            var succ = true;

            if (exitQuery)
            {
                succ = MessageWindowService.ShowQuestionYesNo(i18N.Loc("AbortProcess_Title"), i18N.Loc("AbortProcess"));
            }

            if (succ)
            {
                BetriebCentralService.Reset(false);
                ProcessContainerViewModel.CurrentBetrieb = null;
                TearDownProbenPlanSubProcess();
                TearDownProbenahmeSubProcess();
                TearDownKontrolleSubProcess();
                TearDownWeitereTaetigkeitSubProcess();
                TearDownRiskAssessmentSubProcess();

                RaiseAfterProcessFinishedEvent(PROCESS_DOCUMENT_ACTIVITY);
            }

            return succ;
        }

        /// <summary>
        /// Only Betrieb values are accepted; anything else is ignored. The selection is made
        /// current, and the forward transition loads its detail lists, because the tuple's second
        /// item is true.
        /// </summary>
        private void HandleBetriebSelected(object sender, ContinueWithObjectEventArgs e)
        {
            if (e.Value != null && e.Value is Betrieb)
            {
                ProcessContainerViewModel.CurrentBetrieb = e.Value as Betrieb;
                UpdateSelectActionCommands();
                //BetriebDetailView
                selectedBetrieb = betriebController.SetBetrieb(e.Value as Betrieb);
                BetriebCentralService.SetCurrentBetrieb(selectedBetrieb);

                ResetProbenplanPostionAtDetailView();

                ExecuteTransition(showBetriebDetailTransition, new Tuple<Betrieb, bool>(selectedBetrieb, true), TransitionDirection.tdForward, true, true, TransitionFuncExecution.tfeFinal);
            }
        }

        /// <summary>
        /// When Betrieb selection finishes, the Betrieb perspective ends the whole process. The
        /// Probenplan perspective returns to the position detail of the matching kind, and does
        /// nothing if that handle is null.
        /// </summary>
        private void HandleAfterExitSelectBetriebProcess(object sender, EventArgs e)
        {
            switch (perspective)
            {
                case DocumentActivityForBuisnessPerspective.dabSelectBetrieb:
                    InternalExitProcess(false);
                    break;
                case DocumentActivityForBuisnessPerspective.dabSelectProbenplanPosition:
                    if (selectedProbenplanPosition is NrkpProbenplanPosition)
                    {
                        if (manageNrkpProbenplanControllerBaseFunctions != null)
                        {
                            manageNrkpProbenplanControllerBaseFunctions.BackToProbenplanPositionDetailView();
                        }
                    }
                    else if (selectedProbenplanPosition is HygProbenplanPosition)
                    {
                        if (manageHygProbenplanControllerBaseFunctions != null)
                        {
                            manageHygProbenplanControllerBaseFunctions.BackToProbenplanPositionDetailView();
                        }
                    }
                    else
                    {
                        if (manageDefaultProbenplanControllerBaseFunctions != null)
                        {
                            manageDefaultProbenplanControllerBaseFunctions.BackToProbenplanPositionDetailView();
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Aborting Betrieb selection asks the user before ending the process.
        /// </summary>
        private void HandleAbortSelectBetriebProcess(object sender, ProcessEventArgs e)
        {
            e.Success = InternalExitProcess(true);
        }

        /// <summary>
        /// param must be a Tuple&lt;Betrieb, bool&gt;; any other value makes args null and the
        /// Item2 access throw. The detail lists load only when Item2 is true, and the result is
        /// always null.
        /// </summary>
        public object ShowBetriebDetailTransitionFunc(object param)
        {
            var args = (param as Tuple<Betrieb, bool>);

            if (args.Item2)
            {
                betriebController.LoadBetriebsDetailLists(args.Item1);
            }

            return null;
        }

        /// <summary>
        /// Returns to Betrieb selection and clears the current Betrieb. The last argument is true
        /// only in the Probenplan perspective, which HandleContinueWithProbenplanPosition also
        /// passes when it shows selection.
        /// </summary>
        private void StepBackBetriebDetail()
        {
            ProcessContainerViewModel.CurrentBetrieb = null;
            BetriebCentralService.Reset(false);
            betriebController.StartShowSelectBetrieb(i18N.Loc("HEADING_SELECT_BETRIEB"),
                                                     TransitionDirection.tdBackward,
                                                     null,
                                                     perspective == DocumentActivityForBuisnessPerspective.dabSelectProbenplanPosition);

        }

        /// <summary>
        /// The CanExecute methods depend on the perspective and on configuration that the commands
        /// do not observe, so each change of the perspective or selection must refresh all of them
        /// here. Every command must already exist, as the Initialize* methods ensure.
        /// </summary>
        private void UpdateSelectActionCommands()
        {
            startDocumentationProbenahmeCommand.RaiseCanExecuteChanged();
            startDocumentationHygProbenahmeCommand.RaiseCanExecuteChanged();
            startDocumentationNrkpProbenahmeCommand.RaiseCanExecuteChanged();
            stepBackBetriebDetailCommand.RaiseCanExecuteChanged();
            startDocumentationKontrolleCommand.RaiseCanExecuteChanged();
            documentNonConductableKontrolleCommand.RaiseCanExecuteChanged();
            showProbenplanForBetriebCommand.RaiseCanExecuteChanged();
            showNrkpProbenplanForBetriebCommand.RaiseCanExecuteChanged();
            showHygProbenplanForBetriebCommand.RaiseCanExecuteChanged();
            startDocumentationWeitereTaetigkeitCommand.RaiseCanExecuteChanged();
            startProbenahmeWithProbenplanCommand.RaiseCanExecuteChanged();

            processStepShowBuisnessDetailViewModel.PropagateCommandPropertiesChanged();
        }

        /// <summary>
        /// Abort hook shared by every documentation controller; it asks the user and reports
        /// whether the whole process ended.
        /// </summary>
        private void HandleAbortAllControllers(object sender, ProcessEventArgs e)
        {
            e.Success = InternalExitProcess(true);
        }
    }
}
