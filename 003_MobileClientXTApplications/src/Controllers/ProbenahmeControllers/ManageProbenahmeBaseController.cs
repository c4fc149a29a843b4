/*
 * Drives the list view for one probenahme type and starts the sub-processes reached from it:
 * documenting a copy, editing an entry, copying an entry onto a chosen Probenplan position, and
 * attaching pictures or files. Run must follow construction, because it resolves the documentation
 * controller and, if one exists for the type, the Probenplan controller through factories, and
 * attaches this controller's handlers to them. The isSelectProbenplan flag links the
 * copy-and-assign path to AfterLeave and decides whether finished documentation returns to the
 * list or to the Probenplan position detail view. showProbenahmeTransition is built when a picture
 * or file selection starts and is replayed by the shared select handlers to come back.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Waf.Applications;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.Controllers.ProbenplanControllers;
using MobileClientXT.Applications.Controllers.SelectFilesControllers;
using MobileClientXT.Applications.Controllers.SelectPicturesControllers;
using MobileClientXT.Applications.EventArguments;
using MobileClientXT.Applications.ViewModels.Probenahme;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using WPFLocalizeExtension.Extensions;
using MobilProcessService = MobileClientXT.ExtensionInterface.Shared.MobilProcessService;

#endregion

namespace MobileClientXT.Applications.Controllers.ProbenahmeControllers
{
    /// <summary>
    ///     Controller for managing probenahmen of a certain prob container type.
    /// </summary>
    /// <typeparam name="TProbeType">Type of the probenahme.</typeparam>
    public abstract class ManageProbenahmeBaseController<TProbeType> : ManagementControllerBase<TProbeType>,
        IManagementControllerBaseFunctions
        where TProbeType : ProbenahmeBase, new()
    {
        #region Variables

        /// <summary>
        /// Fetched anew in each Run; it receives the AfterLeave callback and the finish-page
        /// actions, and InternalShowEdit starts every edit or copy on it.
        /// </summary>
        private DocumentProbenahmeBaseController<TProbeType> documentProbenahmeBaseController;
        private SelectPicturesController selectPicturesController;
        private SelectFilesController selectFilesController;
        /// <summary>
        /// Null when the factory has no Probenplan controller for TProbeType;
        /// CanCopyAndAssignProbenplan checks it, so copy-and-assign stays disabled in that case.
        /// </summary>
        private BaseController manageProbenplanController;
        /// <summary>
        /// The same object as manageProbenplanController seen through its interface; the as-cast
        /// leaves it null if the controller does not implement it.
        /// </summary>
        private IManageProbenplanControllerBaseFunctions manageProbenplanControllerBaseFunctions;
        /// <summary>
        /// Transition back to this list view, created when a picture or file selection starts and
        /// executed by HandleLeaveSelect or HandleProcessFinishedSelect.
        /// </summary>
        private ProcessTransition showProbenahmeTransition;
        private readonly DelegateCommand copyAndEditProbenahmeCommand;
        private readonly DelegateCommand copyAndAssignProbenplanCommand;
        private readonly DelegateCommand selectPicsCommand;
        private readonly DelegateCommand selectFilesCommand;
        private ProbenahmeControllerFactory probenahmeControllerFactory;
        private ProbenplanControllerFactory probenplanControllerFactory;
        private readonly SelectPicturesControllerFactory selectPicturesControllerFactory;
        private readonly SelectFilesControllerFactory selectFilesControllerFactory;
        /// <summary>
        /// True while a Probenplan position is being chosen for a copy. AfterLeave reads it to pick
        /// the return path. Run, HandleLeaveProbenplanPositionSelect and each finish-page action
        /// reset it to false.
        /// </summary>
        private bool isSelectProbenplan;

        #endregion

        #region Properties

        /// <summary>
        ///     View model of the management - casted from the base class.
        /// </summary>
        protected ManageProbenahmeBaseViewModel<TProbeType> ManageProbenahmeViewModel
        {
            get
            {
                // Null if ManagementBaseViewModel is unset or of another type, which is why
                // derived Setup methods assign it before calling base.Setup.
                var result = ManagementBaseViewModel as ManageProbenahmeBaseViewModel<TProbeType>;
                return result;
            }
        }

        #endregion

        #region Initialization

        /// <summary>
        ///     Constructor of the controller
        /// </summary>
        protected ManageProbenahmeBaseController(CompositionContainer container) : base(container)
        {
            // Every LocTextExtension lookup below resolves its texts from this dictionary id.
            LocalizationDictionaryId = "MobileClientXT.Applications:Loc.ManageProbenahmeBaseControllerRes";
            ManagerProcessId = "ManageProbenahmeBase";
            // Copy-and-edit opens documentation with IsCopy set and no Probenplan position, and
            // uses CanEdit as its guard.
            copyAndEditProbenahmeCommand = new DelegateCommand(() => StartEdit(new ProbenahmeEditPrams {IsCopy = true}),
                CanEdit);
            copyAndAssignProbenplanCommand = new DelegateCommand(CopyAndAssignProbenplan, CanCopyAndAssignProbenplan);
            selectPicsCommand = new DelegateCommand(SelectPics, CanSelectPics);
            selectFilesCommand = new DelegateCommand(SelectFiles, CanSelectFiles);
           
            // The factories are kept for the controller's lifetime; the controllers they produce
            // are fetched later in Run and in the select methods.
            probenahmeControllerFactory = new ProbenahmeControllerFactory();
            probenplanControllerFactory = new ProbenplanControllerFactory();
            selectPicturesControllerFactory = new SelectPicturesControllerFactory();
            selectFilesControllerFactory = new SelectFilesControllerFactory();
        }

        public override void Setup()
        {
            // base.Setup runs first; then the four commands built in the constructor are placed on
            // the view model for binding.
            base.Setup();
            ManageProbenahmeViewModel.CopyAndEditProbenahmeCommand = copyAndEditProbenahmeCommand;
            ManageProbenahmeViewModel.CopyAndAssignProbenplanCommand = copyAndAssignProbenplanCommand;
            ManageProbenahmeViewModel.SelectPicsCommand = selectPicsCommand;
            ManageProbenahmeViewModel.SelectFilesCommand = selectFilesCommand;
        }

        /// <summary>
        ///     Starts the controller and puts the view to targetPerspective.
        /// </summary>
        /// <param name="targetPerspective">the target perspective.</param>
        /// <param name="direction">transision direction</param>
        public void Run(ManagementPerspective targetPerspective, TransitionDirection direction)
        {
            // Setup runs on every Run; derived classes guard it with IsSetup so the view model is
            // created only once.
            Setup();
            MobilProcessService.SetProcess(MobilProcessService.MobilProcess.Probenahme,true);
            // Each Run starts outside the copy-and-assign path, so a flag left over from an
            // earlier run cannot send AfterLeave to the Probenplan view.
            isSelectProbenplan = false;
            ManageProbenahmeViewModel.Perspective = targetPerspective;

            // The Probenplan controller is chosen by the probenahme type; when the factory returns
            // null, the handler wiring below is skipped.
            manageProbenplanController = probenplanControllerFactory.GetManageProbenplanController(Container, typeof (TProbeType));

            if (manageProbenplanController != null)
            {
                manageProbenplanControllerBaseFunctions = manageProbenplanController as IManageProbenplanControllerBaseFunctions;
                // Leaving the position selection and aborting the Probenplan process both return
                // to this controller through the handlers below.
                manageProbenplanController.SafeAddLeaveCurrentProcessQueryHandler(HandleLeaveProbenplanPositionSelect);
                manageProbenplanController.SafeAddAbortParentProcessHandler(HandleAbortDocumentationProcess);
                // ContinueWithObject delivers the chosen position in args.Value; it is cast to
                // ProbenplanPositionBase and paired with IsCopy, so the selected entry is copied
                // onto that position.
                manageProbenplanController.SafeAddContinueWithObjectHandler(
                    (sender, args) => StartEdit(new ProbenahmeEditPrams {IsCopy = true, ProbenplanPosition = (ProbenplanPositionBase) args.Value}));
            }

            // The lines after this dereference the result without a check, so the factory must
            // return a DocumentProbenahmeBaseController<TProbeType> for this type.
            documentProbenahmeBaseController = probenahmeControllerFactory.GetDocumentProbenahmeController(Container, typeof (TProbeType)) as
                DocumentProbenahmeBaseController<TProbeType>;
            // AfterLeave runs when the documentation process is left and decides where to return.
            documentProbenahmeBaseController.AfterLeaveAction = AfterLeave;
            documentProbenahmeBaseController.SafeAddAbortParentProcessHandler(HandleAbortDocumentationProcess);
            // Clearing first keeps the actions added on earlier runs from accumulating before the
            // defaults are added again.
            documentProbenahmeBaseController.ClearFurtherActions();
            // Each default activity is a pair: Item1 is a command executed with a null parameter,
            // and Item2 is passed to AddFinishPageFurtherAction alongside the action. The wrapper
            // clears isSelectProbenplan before running the command, so a later AfterLeave takes
            // the list path.
            DefaultFinishPageFurtherActivites.ForEach(
                            e=> documentProbenahmeBaseController.AddFinishPageFurtherAction(
                                () =>
                                    {
                                        isSelectProbenplan = false;                                        
                                        e.Item1.Execute(null);
                                    },
                                e.Item2));
            // The view is shown only after all handlers are attached.
            ShowPerspective(targetPerspective, direction);
        }

       
        protected override bool CanDeleteQuery(ObservableCollection<TProbeType> selectedElements)
        {
            // The yes/no answer decides whether the delete goes ahead. Outside mpTransmitted a
            // second localized line is appended after a newline; in mpTransmitted only the base
            // text is shown.
            return
                MessageWindowService.ShowQuestionYesNo(
                    new LocTextExtension(LocalizationDictionaryId, "ProbenahmeEntfernen_Title").ResolveValue(),
                    string.Format("{0}{1}",
                        new LocTextExtension(LocalizationDictionaryId, "ProbenahmeEntfernen").ResolveValue(),
                        ManagementPerspective != ManagementPerspective.mpTransmitted ? "\n" + new LocTextExtension(LocalizationDictionaryId, "ProbenahmeEntfernenAddOn").ResolveValue() : "")
                    );
        }

        protected override bool CanEdit()
        {
            // Besides the base rules, editing needs the ProbenahmeForm extension configured for
            // the licensed Fachbereich to exist; a null from ExtensionExists disables it.
            return base.CanEdit() && ExtensionManager.ExtensionExists(ConfigurationService.GetLicenseInfo().GetFachbereichSettings().ProbenahmeForm) != null;
        }

        protected override void InternalShowEdit(TProbeType loadedTaetigkeitType, object param)
        {
            // A null or foreign param is replaced by a fresh ProbenahmeEditPrams.
            var prms = param as ProbenahmeEditPrams ?? new ProbenahmeEditPrams();
            // With IsCopy, new documentation starts from the loaded entry as its copy source and
            // carries the Probenplan position, which is null on the plain copy command; otherwise
            // the loaded entry itself is edited.
            if (prms.IsCopy)
            {
                documentProbenahmeBaseController.StartDocumentationNew(new DocumentationProbenahmeNewOptions
                                                                           {
                                                                               CopySource = loadedTaetigkeitType,
                                                                               ProbenplanPosition = prms.ProbenplanPosition
                                                                           });
            }
            else
            {
                documentProbenahmeBaseController.StartDocumentationEdit(loadedTaetigkeitType);
            }            
        }

        #endregion

        protected override void UpdateCommands()
        {
            // Refreshes this class's four commands before the base refreshes its own; call it
            // after changes to the selection or perspective.
            copyAndEditProbenahmeCommand.RaiseCanExecuteChanged();
            copyAndAssignProbenplanCommand.RaiseCanExecuteChanged();
            selectPicsCommand.RaiseCanExecuteChanged();
            selectFilesCommand.RaiseCanExecuteChanged();
            base.UpdateCommands();
        }

        #region Copy and assign to probenplan methods

        private bool CanCopyAndAssignProbenplan()
        {
            // All conditions must hold: a Probenplan controller exists, the list is in mpEdit,
            // exactly one element is selected, the ProbenahmeForm extension exists and Probenplan
            // is enabled. With two elements selected, for example, the command is disabled even
            // though SelectedElement is set.
            return manageProbenplanController != null && ManagementPerspective == ManagementPerspective.mpEdit
                   && ManageProbenahmeViewModel.SelectedElement != null && ManagementBaseViewModel.SelectedElements.Count == 1
                   && ExtensionManager.ExtensionExists(ConfigurationService.GetLicenseInfo().GetFachbereichSettings().ProbenahmeForm) != null
                   && ConfigurationService.IsProbenplanEnabled();
        }

        private void CopyAndAssignProbenplan()
        {
            // When TransitionGuard returns true, the command does nothing.
            if (TransitionGuard("ManageProbenahmeBaseController.CopyAndAssignProbenplan")) return;

            if (ManageProbenahmeViewModel.SelectedElement == null) return;
            // Set before the position selection starts, so that AfterLeave returns to the position
            // detail view once the copy is documented.
            isSelectProbenplan = true;
            UpdateCommands();
            // The selected entry's Betrieb goes both to the container view model and to the
            // position selection.
            ProcessContainerViewModel.CurrentBetrieb = ManageProbenahmeViewModel.SelectedElement.Betrieb;            
            manageProbenplanControllerBaseFunctions.StartSelectProbenplanPosition(ManageProbenahmeViewModel.SelectedElement.Betrieb);
        }

        private void HandleLeaveProbenplanPositionSelect(object sender, ProcessEventArgs e)
        {
            // Leaving the selection without a choice cancels the copy path: the flag is cleared,
            // the list is shown again in its current perspective, and Success is set to true.
            isSelectProbenplan = false;
            ShowPerspective(ManagementPerspective, TransitionDirection.tdForward);
            e.Success = true;
        }

        #endregion

        private void AfterLeave()
        {
            // The central Betrieb state is reset before either return path.
            BetriebCentralService.Reset(false);
            // Normal edits and plain copies go back to the list; a copy made through a Probenplan
            // position returns to that position's detail view.
            if (isSelectProbenplan == false)
            {
                ShowPerspective(ManagementPerspective, TransitionDirection.tdBackward);
            }
            else
            {
                manageProbenplanControllerBaseFunctions.BackToProbenplanPositionDetailView();
            }
        }

        private void HandleAbortDocumentationProcess(object sender, ProcessEventArgs e)
        {
            // Serves both the documentation and the Probenplan processes. On yes, Back() leaves
            // this controller and Success is true; on no, nothing is left and Success is false.
            bool abort = MessageWindowService.ShowQuestionYesNo(new LocTextExtension(LocalizationDictionaryId, "ProzessAbbrechen_Title").ResolveValue(),
                new LocTextExtension(LocalizationDictionaryId, "ProzessAbbrechen").ResolveValue());
            if (abort)
            {
                Back();
            }
            e.Success = abort;
        }

        #region Select pictures

        private bool CanSelectPics(object probenahmeBase)
        {
            // Pictures need exactly one selected element, mpEdit, images enabled in the license,
            // and the element's State among Transferable.GetValidEditStates(). The lambda
            // re-checks SelectedElement because it reads the property again.
            return ManagementBaseViewModel.SelectedElement != null && ManagementPerspective == ManagementPerspective.mpEdit
                   && ConfigurationService.GetLicenseInfo().ImagesEnabled && ManagementBaseViewModel.SelectedElements.Count == 1
                   && Transferable.GetValidEditStates().Any(s => ManagementBaseViewModel.SelectedElement != null && s == ManagementBaseViewModel.SelectedElement.State);
        }

        private void SelectPics(object probenahmeBase)
        {
            if (TransitionGuard("ManageProbenahmeBaseController.SelectPics")) return;

            if (ManageProbenahmeViewModel.SelectedElement == null) return;
            UpdateCommands();

            // The current Betrieb is set here and cleared again by HandleLeaveSelect or
            // HandleProcessFinishedSelect.
            ProcessContainerViewModel.CurrentBetrieb = ManageProbenahmeViewModel.SelectedElement.Betrieb;
            // A picture controller is fetched on each call; its leave, abort and finished handlers
            // are the shared ones below.
            selectPicturesController = selectPicturesControllerFactory.GetSelectPicturesController(Container);
            selectPicturesController.SetShowUsageInReports(false);
            selectPicturesController.SafeAddLeaveCurrentProcessQueryHandler(HandleLeaveSelect);
            selectPicturesController.SafeAddAbortParentProcessHandler(HandleAbortSelect);
            selectPicturesController.SafeAddAfterProcessFinishedHandler(HandleProcessFinishedSelect);
            // The entry's Id and its Nummer, passed through CommonUtils.EnsureSafeFileName, are
            // handed to the picture selection.
            selectPicturesController.StartSelectPictures(ManageProbenahmeViewModel.SelectedElement.Id,
                CommonUtils.EnsureSafeFileName(ManageProbenahmeViewModel.SelectedElement.Nummer, true));
            // The return transition points at this list view with the localized HEADING_OPEN_LIST
            // text; the shared handlers replay it.
            showProbenahmeTransition = new ProcessTransition(
                ManageProbenahmeViewModel.View,
                new LocTextExtension(LocalizationDictionaryId, "HEADING_OPEN_LIST").ResolveValue());
        }

        #endregion        

        #region Select Files

        private bool CanSelectFiles(object probenahmeBase)
        {
            // Same conditions as for pictures, except that the license must have files enabled.
            return ManagementBaseViewModel.SelectedElement != null && ManagementPerspective == ManagementPerspective.mpEdit &&
                   ConfigurationService.GetLicenseInfo().FilesEnabled && ManagementBaseViewModel.SelectedElements.Count == 1
                   && Transferable.GetValidEditStates().Any(s => ManagementBaseViewModel.SelectedElement != null && s == ManagementBaseViewModel.SelectedElement.State);
        }

        private void SelectFiles(object probenahmeBase)
        {
            if (TransitionGuard("ManageProbenahmeBaseController.SelectFiles")) return;

            if (ManageProbenahmeViewModel.SelectedElement == null) return;
            UpdateCommands();

            ProcessContainerViewModel.CurrentBetrieb = ManageProbenahmeViewModel.SelectedElement.Betrieb;
            // The file controller gets the same shared handlers as the picture controller, so both
            // return to this list the same way.
            selectFilesController = selectFilesControllerFactory.GetSelectFilesController(container);
            selectFilesController.SafeAddLeaveCurrentProcessQueryHandler(HandleLeaveSelect);
            selectFilesController.SafeAddAbortParentProcessHandler(HandleAbortSelect);
            selectFilesController.SafeAddAfterProcessFinishedHandler(HandleProcessFinishedSelect);
            selectFilesController.StartSelectFiles(ManageProbenahmeViewModel.SelectedElement.Id, true);
            showProbenahmeTransition = new ProcessTransition(
                ManageProbenahmeViewModel.View,
                new LocTextExtension(LocalizationDictionaryId, "HEADING_OPEN_LIST").ResolveValue());
        }

        #endregion

        #region Common select transitions

        private void HandleLeaveSelect(object sender, ProcessEventArgs e)
        {
            // Leaving a picture or file selection clears the Betrieb set when it started and
            // returns to this list with a backward transition.
            ProcessContainerViewModel.CurrentBetrieb = null;
            ExecuteBackwardTransition(showProbenahmeTransition);
            e.Success = true;
        }

        private void HandleProcessFinishedSelect(object sender, ProcessEventArgs e)
        {
            ProcessContainerViewModel.CurrentBetrieb = null;
            // On finish, the list is shown with a forward transition and UpdateCount refreshes the
            // count after the selection.
            ExecuteForwardTransition(showProbenahmeTransition);
            UpdateCount();
        }

        private void HandleAbortSelect(object sender, ProcessEventArgs e)
        {
            // Aborting a selection leaves through Back() without the confirmation that
            // HandleAbortDocumentationProcess asks for.
            Back();
            e.Success = true;
        }

        #endregion
    }
}
