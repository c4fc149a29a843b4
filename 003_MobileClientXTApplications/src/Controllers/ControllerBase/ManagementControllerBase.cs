/*
 * Keeps a list screen for saved records of type TTaetigkeitType in two perspectives: an edit list
 * of records in open, finishing or paused states, and a transmitted list of records whose
 * transmission has been initiated. The constructor builds the commands and hooks the process
 * events, and Setup later hands the commands to ManagementBaseViewModel and subscribes to its
 * selection changes, so a derived class must assign ManagementBaseViewModel, Repository and
 * LocalizationDictionaryId before calling Setup. ShowPerspective loads the list by state from
 * Repository and moves to the list view. Selection changes reload the selected records to fill the
 * quick-selection document output settings, the counts and Current. Editing is handed to the
 * derived InternalShowEdit; a finished edit leads to the finish page, and the leave or abort
 * queries ask the user before returning to the list or ending the manager process.
 */
using MobileClientXT.Applications.EventArguments;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.ViewModels.Betriebsbesuch;
using MobileClientXT.Applications.Views;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Resources;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Input;
using WPFLocalizeExtension.Extensions;

namespace MobileClientXT.Applications.Controllers.ControllerBase
{
    /// <summary>
    /// TTaetigkeitType is bound to TaetigkeitBase so that Id, State, Betrieb, AttachedDocuments,
    /// Bezeichnung and IsEmailVersand can be read on every list element.
    /// </summary>
    public abstract class ManagementControllerBase<TTaetigkeitType> : BaseController
        where TTaetigkeitType : TaetigkeitBase
    {
        #region private fields

        /// <summary>
        /// Assigned by the derived class; Setup and almost every method here dereference it, so it
        /// must be set before Setup runs.
        /// </summary>
        protected ManagementBaseViewModel<TTaetigkeitType> ManagementBaseViewModel;
        /// <summary>
        /// Opens attached documents from the transmitted list's default command and from the
        /// quick-selection document entries.
        /// </summary>
        private readonly DocumentPreviewController documentPreviewController;
        /// <summary>
        /// Created once in the constructor and reused for every finish page, so whatever
        /// SetupFinishedPage writes into it carries over to the next edit unless it is overwritten.
        /// </summary>
        protected ProcessStepFinishDocumentationViewModel ProcessStepFinishDocumentationViewModel;

        private readonly DelegateCommand backCommand;
        private readonly DelegateCommand editCommmand;
        private readonly DelegateCommand deleteCommand;
        private readonly DelegateCommand setStateOpenCommand;
        private readonly DelegateCommand pauseSyncCommand;
        private readonly DelegateCommand activateSyncCommand;

        protected IBetriebRepository BetriebRepository;

        protected IBetriebsBesuchService BetriebsBesuchService;

        /// <summary>
        /// Dictionary used for the list headings, the back label on the finish page and the leave
        /// and abort questions; Setup already resolves a text from it.
        /// </summary>
        protected string LocalizationDictionaryId;
        
        /// <summary>
        /// Identifies the manager process that Back reports as finished.
        /// </summary>
        protected string ManagerProcessId;
        /// <summary>
        /// The finish page and the list quick selection get separate controllers, so that resetting
        /// the documents on every selection change leaves the finish page's document list
        /// untouched.
        /// </summary>
        protected DocumentOutputSettingsController DocumentOutputSettingsControllerFinshPage;
        protected DocumentOutputSettingsController DocumentOutputSettingsControllerQuickSelection;

        #endregion

        #region protected fields

        /// <summary>
        /// Current perspective; CanEdit, CanDelete and the sync checks test it, and Delete and
        /// SetState reload the list for it.
        /// </summary>
        protected ManagementPerspective ManagementPerspective;

        /// <summary>
        /// Last record loaded in full: set by StartEdit and by a single selection in SelectItems,
        /// and read by the transmitted list's default command.
        /// </summary>
        protected TTaetigkeitType Current;

        protected IBasicTaetigkeitRepository<TTaetigkeitType> Repository;

        /// <summary>
        /// Built in Setup; until then it is null.
        /// </summary>
        private ProcessTransition showFinishPageTransition;

        protected bool IsSetup;

        /// <summary>
        /// Further actions offered on the finish page; Setup fills it with a single entry that
        /// leads back to the edit list.
        /// </summary>
        protected ObservableCollection<Tuple<ICommand, string>> DefaultFinishPageFurtherActivites;

        #endregion

        #region ctors

        protected ManagementControllerBase(CompositionContainer container)
            : base(container)
        {
            // Used in SelectItems to reload the Betrieb of each selected record.
            BetriebRepository = Container.GetExportedValue<IBetriebRepository>();

            backCommand = new DelegateCommand(Back);
            // Wrapped in a lambda because StartEdit takes an optional parameter and the command
            // runs without one.
            editCommmand = new DelegateCommand(() => StartEdit(), CanEdit);
            deleteCommand = new DelegateCommand(Delete, CanDelete);

            setStateOpenCommand = new DelegateCommand(SetStateOpen);
            pauseSyncCommand = new DelegateCommand(PauseSync, CanPauseSync);
            activateSyncCommand = new DelegateCommand(ActivateSync, CanActivateSync);

            ProcessStepFinishDocumentationViewModel = ViewFactoryService.CreateViewWithViewModel<ProcessStepFinishDocumentationViewModel>();

            documentPreviewController = this.CreateSingleton(documentPreviewController);
            // When a document preview ends, the list of the perspective active at that moment is
            // shown again, moving backward.
            documentPreviewController.AfterProcessFinishedEvent += (sender, args) => ShowPerspective(ManagementPerspective, TransitionDirection.tdBackward);

            // The edit controller's continue, leave and abort signals are answered here by the
            // finish page and the two yes/no queries.
            ContinueWithObjectEvent += HandleEditFinishedEvent;
            LeaveCurrentProcessQueryEvent += HandleLeaveEditEvent;
            AbortParentProcessQueryEvent += HandleAbortProcessFromEditQueryEvent;

            BetriebsBesuchService = container.GetExportedValue<IBetriebsBesuchService>();

            DocumentOutputSettingsControllerFinshPage = new DocumentOutputSettingsController(container);
            DocumentOutputSettingsControllerQuickSelection = new DocumentOutputSettingsController(container);

            // The finish page embeds this controller's view; the quick-selection view is instead
            // set on ManagementBaseViewModel in SelectItems.
            ProcessStepFinishDocumentationViewModel.DocumentOutputSettingsView = DocumentOutputSettingsControllerFinshPage.ViewModel.View;
        }
        #endregion

        #region public methods

        public virtual void Setup()
        {
            ManagementBaseViewModel.BackCommand = backCommand;
            ManagementBaseViewModel.EditCommand = editCommmand;
            ManagementBaseViewModel.DeleteCommand = deleteCommand;
            ManagementBaseViewModel.SetStateOpenCommand = setStateOpenCommand;
            ManagementBaseViewModel.PauseSyncCommand = pauseSyncCommand;
            ManagementBaseViewModel.ActivateSyncCommand = activateSyncCommand;

            // SelectItems runs on every SelectedElement change and again after each list update
            // through the action below.
            ManagementBaseViewModel.PropertyChanged += HandleManageViewModelPropertiesChanged;
            //Wird aufgerufen wenn die Liste mit den selektierten Elementen besonders definierte Aktionen nach einem Update der Liste aufrufen will
            //Hier sollen nicht alle Elemente selectiert sein, nur das erste, bzw die Elemente aus dem vorrigen Zustand
            ManagementBaseViewModel.SelectedElements.UpdateFinishedAction = SelectItems;

            // The transition function receives the edited record from HandleEditFinishedEvent and
            // fills the finish page before it is shown.
            showFinishPageTransition = new ProcessTransition(ProcessStepFinishDocumentationViewModel.View,
                new LocTextExtension(BASEDICTIONARY, "HEADING_DOCUMENT_FINISH").ResolveValue(), ShowFinishPageTransitionFunc);

            //Die Standard - Gehe Aktivitäten im Abschliessungs - Formular
            DefaultFinishPageFurtherActivites = new ObservableCollection<Tuple<ICommand, string>>
            {
                new Tuple<ICommand, string>(new DelegateCommand(() => ShowPerspective(ManagementPerspective.mpEdit, TransitionDirection.tdBackward)),
                    new LocTextExtension(LocalizationDictionaryId,"NAV_BACK").ResolveValue())
            };
        }

        #endregion public methods

        #region protected methods

        /// <summary>
        /// Records the perspective first, because LoadList and the command checks run in
        /// UpdateCommands read ManagementPerspective. For a value other than mpEdit or
        /// mpTransmitted no list is loaded and ExecuteTransition gets a null transition.
        /// </summary>
        protected void ShowPerspective(ManagementPerspective targetPerspective, TransitionDirection direction = TransitionDirection.tdForward)
        {
            ManagementPerspective = targetPerspective;
            // Clears the Betrieb shown in the process container, since no record is being edited
            // while a list is shown.
            ProcessContainerViewModel.CurrentBetrieb = null;
            ProcessTransition transitionAfterShowing = null;
            switch (targetPerspective)
            {
                case ManagementPerspective.mpEdit:
                    LoadList(targetPerspective);
                    transitionAfterShowing = ShowEditList();
                    break;
                case ManagementPerspective.mpTransmitted:
                    LoadList(targetPerspective);
                    transitionAfterShowing = ShowTransmittedList();
                    break;
            }

            ExecuteTransition(transitionAfterShowing, null, direction);
        }

        /// <summary>
        /// The edit list holds records in any of the five states below; the transmitted list holds
        /// only TRANSMISSION_INITIATED. Any other perspective leaves ElementList unchanged.
        /// </summary>
        private void LoadList(ManagementPerspective targetPerspective)
        {
            switch (targetPerspective)
            {
                case ManagementPerspective.mpEdit:
                    ManagementBaseViewModel.ElementList = Repository.ListByState(new[] { MobileClientXT.Domain.MutableState.msFertigenEingeleitet, MobileClientXT.Domain.MutableState.msFertigenAusgeleitet,
                        MobileClientXT.Domain.MutableState.OPEN, MobileClientXT.Domain.MutableState.msUebertragenAusgeleitet, MobileClientXT.Domain.MutableState.TRANSMISSION_PAUSED });
                    break;
                case ManagementPerspective.mpTransmitted:
                    ManagementBaseViewModel.ElementList = Repository.ListByState(MobileClientXT.Domain.MutableState.TRANSMISSION_INITIATED);
                    break;
                default:
                    break;
            }
        }

        private ProcessTransition ShowEditList()
        {
            // In the edit list the default action on an element starts editing.
            ManagementBaseViewModel.DefaultCommand = editCommmand;

            ProcessTransition transitionAfterCaptureSettings = new ProcessTransition(ManagementBaseViewModel.View,
                    new LocTextExtension(LocalizationDictionaryId, "HEADING_OPEN_LIST").ResolveValue());
            UpdateCommands();
            return transitionAfterCaptureSettings;
        }

        /// <summary>
        /// In the transmitted list the default action opens a document instead of editing; it does
        /// nothing when Current is null or has no attached documents.
        /// </summary>
        private ProcessTransition ShowTransmittedList()
        {
            //Defined to open raw documents
            ManagementBaseViewModel.DefaultCommand = new DelegateCommand(() =>
            {
                // Default command opens the same document as the quick view: the one with the lowest class
                if (Current != null && Current.AttachedDocuments != null && Current.AttachedDocuments.Any())
                {
                    // With documents of Class 2 and 1 attached, the one with Class 1 is opened.
                    // The cast gives null when the record does not implement
                    // IAttachedDocumentEmailSettingsProvider.
                    documentPreviewController.ShowAttachedDocument(Current.AttachedDocuments.OrderBy(at => at.Class).FirstOrDefault(), Current as IAttachedDocumentEmailSettingsProvider);
                }
            });

            ProcessTransition transitionAfterCaptureSettings = new ProcessTransition(ManagementBaseViewModel.View,
                    new LocTextExtension(LocalizationDictionaryId, "HEADING_TRANSMITTED_LIST").ResolveValue());
            UpdateCommands();
            return transitionAfterCaptureSettings;
        }

        /// <summary>
        /// Re-evaluates all six commands and lets the view model refresh its command-bound
        /// properties; called after every list or selection change.
        /// </summary>
        protected virtual void UpdateCommands()
        {
            backCommand.RaiseCanExecuteChanged();
            editCommmand.RaiseCanExecuteChanged();
            deleteCommand.RaiseCanExecuteChanged();
            setStateOpenCommand.RaiseCanExecuteChanged();
            pauseSyncCommand.RaiseCanExecuteChanged();
            activateSyncCommand.RaiseCanExecuteChanged();
            ManagementBaseViewModel.PropagateCommandPropertiesChanged();
        }

        /// <summary>
        /// Editing needs exactly one selected element in the edit perspective whose state is one of
        /// Transferable.GetValidEditStates.
        /// </summary>
        protected virtual bool CanEdit()
        {
            return ManagementBaseViewModel.SelectedElement != null
                   && ManagementPerspective == ManagementPerspective.mpEdit
                   && ManagementBaseViewModel.SelectedElements.Count == 1
                   && Transferable.GetValidEditStates().Any(s => s == ManagementBaseViewModel.SelectedElement.State);
        }

        /// <summary>
        /// Startet den Edit ausgehend vom aktuell selektierten Element
        /// </summary>
        protected void StartEdit(object param = null)
        {
            // CanEditQuery lets a derived class refuse the edit for the chosen record; the default
            // allows it.
            if (ManagementBaseViewModel.SelectedElement != null && CanEditQuery(ManagementBaseViewModel.SelectedElement))
            {
                // When TransitionGuard returns true the edit is not started and no progress
                // indicator is shown.
                if (TransitionGuard("ManagementControllerBase.StartEdit"))
                {
                    return;   
                }

                ShellViewModel.ShowProgessIndicator(ProgessIndicatorType.PitLoad);
                // The record is reloaded by Id instead of using the list element, so Current and
                // InternalShowEdit work on the repository's copy.
                Current = Repository.FindById(ManagementBaseViewModel.SelectedElement.Id);
                ProcessContainerViewModel.CurrentBetrieb = Current.Betrieb;
                //Setzt den Aktuellen Betrieb im Global Scope
                BetriebCentralService.SetCurrentBetrieb(Current.Betrieb);
                InternalShowEdit(Current, param);
            }
        }

        /// <summary>
        /// Shows the type-specific edit view for the reloaded record; param is whatever was passed
        /// to StartEdit.
        /// </summary>
        protected abstract void InternalShowEdit(TTaetigkeitType loadedTaetigkeitType, object param);

        protected virtual bool CanEditQuery(TTaetigkeitType taetigkeit)
        {
            return true;
        }

        /// <summary>
        /// Deleting is allowed in both perspectives with at least one selected element.
        /// </summary>
        protected bool CanDelete()
        {
            return ManagementBaseViewModel.SelectedElement != null
                   && ManagementBaseViewModel.SelectedElements != null && ManagementBaseViewModel.SelectedElements.Count > 0
                       && (ManagementPerspective == ManagementPerspective.mpEdit ||
                           (ManagementPerspective == ManagementPerspective.mpTransmitted));
        }

        /// <summary>
        /// CanDeleteQuery decides for the whole selection at once. Each selected record is deleted
        /// and its associations removed; then the selection is cleared before the list is reloaded,
        /// and the records are processed again.
        /// </summary>
        protected void Delete()
        {
            if(CanDeleteQuery(ManagementBaseViewModel.SelectedElements))
            {
                foreach (TTaetigkeitType item in ManagementBaseViewModel.SelectedElements)
                {
                    Repository.Delete(item);
                    BetriebsBesuchService.RemoveAssociationsForTaetigkeit(item);
                }

                ManagementBaseViewModel.SelectedElement = default(TTaetigkeitType);
                ManagementBaseViewModel.SelectedElements.Clear();
                LoadList(ManagementPerspective);
                ProcessService.ProcessTaetigkeiten();
            }
        }

        /// <summary>
        /// Called with the complete selection before anything is deleted; returning false cancels
        /// the whole delete.
        /// </summary>
        protected abstract bool CanDeleteQuery(ObservableCollection<TTaetigkeitType> selectedElements);

        /// <summary>
        /// Zusätzliche LoadOptions auf dem Selectierten Element
        /// </summary>
        /// <returns></returns>
        protected abstract MemberLoadOptions<TTaetigkeitType> AfterElementSelectedLoadOptions();

        /// <summary>
        /// Pausing requires the licence setting, the edit perspective and a selection. With more
        /// than one element selected it is enabled regardless of their states, because SetState
        /// skips elements not in a valid edit state.
        /// </summary>
        private bool CanPauseSync()
        {
            if(!ConfigurationService.GetLicenseInfo().GetFachbereichSettings().IsBetriebsBesuchMehrtaegigEnabled
                || ManagementPerspective != ManagementPerspective.mpEdit || ManagementBaseViewModel.SelectedElement == null)
            {
                return false;
            }

            if (ManagementBaseViewModel.SelectedElements != null && ManagementBaseViewModel.SelectedElements.Count > 1)
            {
                return true;
            }

            // A single element can be paused only when its state is a valid edit state and it is
            // not already paused.
            return Transferable.GetValidEditStates().Contains(ManagementBaseViewModel.SelectedElement.State) && (ManagementBaseViewModel.SelectedElement.State != MutableState.TRANSMISSION_PAUSED);
        }

        private void PauseSync()
        {
            SetState(MutableState.TRANSMISSION_PAUSED);
        }

        /// <summary>
        /// Mirrors CanPauseSync: licence, edit perspective and selection are required, several
        /// selected elements always enable it, and a single element must be paused.
        /// </summary>
        private bool CanActivateSync()
        {
            if(!ConfigurationService.GetLicenseInfo().GetFachbereichSettings().IsBetriebsBesuchMehrtaegigEnabled
                || ManagementPerspective != ManagementPerspective.mpEdit || ManagementBaseViewModel.SelectedElement == null)
            {
                return false;
            }

            if(ManagementBaseViewModel.SelectedElements != null && ManagementBaseViewModel.SelectedElements.Count > 1)
            {
                return true;
            }

            return ManagementBaseViewModel.SelectedElement.State == MutableState.TRANSMISSION_PAUSED;
        }

        /// <summary>
        /// Resuming sets the state back to OPEN, the same as SetStateOpen; the two differ only in
        /// that SetStateOpen has no enabling check.
        /// </summary>
        private void ActivateSync()
        {
            SetState(MutableState.OPEN);
        }

        private void SetStateOpen()
        {
            SetState(MutableState.OPEN);
        }

        /// <summary>
        /// Fills the finish page for the edited record handed on by the edit controller and offers
        /// the default further activities.
        /// </summary>
        private object ShowFinishPageTransitionFunc(object obj)
        {
            ProcessStepFinishDocumentationViewModel.FurtherActions = DefaultFinishPageFurtherActivites;
            // The cast requires the continued object to be a TTaetigkeitType; the object is
            // returned unchanged to the transition.
            SetupFinishedPage(ProcessStepFinishDocumentationViewModel, (TTaetigkeitType)obj);
            return obj;
        }

        /// <summary>
        /// Only selected elements whose state is a valid edit state are changed; for three selected
        /// elements of which one is in another state, two are updated and the third keeps its
        /// state. The records are then processed and the current list is reloaded.
        /// </summary>
        private void SetState(MutableState state)
        {
            foreach (TTaetigkeitType item in ManagementBaseViewModel.SelectedElements.Where(transferableElem => Transferable.GetValidEditStates().Contains(transferableElem.State)))
            {
                Repository.SetState(item, state);
            }

            ProcessService.ProcessTaetigkeiten();
            LoadList(ManagementPerspective);
        }

        /// <summary>
        /// Zurück-Aktion des Managements, zuerst wird der ManagerProcess beendet
        /// und danach die Perspektive verlassen.
        /// </summary>
        protected void Back()
        {
            // The manager process is reported finished before the current Betrieb is reset.
            RaiseAfterProcessFinishedEvent(ManagerProcessId);

            InternalExitPerspective();
        }

        private void InternalExitPerspective()
        {
            BetriebCentralService.Reset();
            ProcessContainerViewModel.CurrentBetrieb = null;
        }

        protected void HandleEditFinishedEvent(object sender, ContinueWithObjectEventArgs e)
        {
            // e.Value is the edited record; it reaches ShowFinishPageTransitionFunc through the
            // forward transition.
            ExecuteForwardTransition(showFinishPageTransition, e.Value);
        }

        /// <summary>
        /// Hook for derived classes to fill the finish page for the edited record; the base does
        /// nothing.
        /// </summary>
        protected virtual void SetupFinishedPage(ProcessStepFinishDocumentationViewModel finishViewModel, TTaetigkeitType taetigkeit)
        {

        }

        /// <summary>
        /// Asks whether to stop editing; on yes the list is shown again. e.Success returns the
        /// answer to the raiser of the event, so a no keeps the edit open.
        /// </summary>
        protected void HandleLeaveEditEvent(object sender, ProcessEventArgs e)
        {
            var result = MessageWindowService.ShowQuestionYesNo(new LocTextExtension(LocalizationDictionaryId, "BearbeitungBeenden_Title").ResolveValue(),
                                                                new LocTextExtension(LocalizationDictionaryId, "BearbeitungBeenden").ResolveValue());
            if (result)
            {
                DefaultAfterLeaveEditActions();
            }
            e.Success = result;
        }

        /// <summary>
        /// Goes back to the list of the perspective that was active before the edit, clears the
        /// global Betrieb and refreshes the counts.
        /// </summary>
        protected void DefaultAfterLeaveEditActions()
        {
            ShowPerspective(ManagementPerspective, TransitionDirection.tdBackward);
            BetriebCentralService.Reset();
            UpdateCount();
        }

        /// <summary>
        /// Asks whether to abort the process; on yes Back ends the manager process, and e.Success
        /// returns the answer.
        /// </summary>
        protected void HandleAbortProcessFromEditQueryEvent(object sender, ProcessEventArgs e)
        {
            var result = MessageWindowService.ShowQuestionYesNo(new LocTextExtension(LocalizationDictionaryId, "ProzessAbbrechen_Title").ResolveValue(),
                                                                new LocTextExtension(LocalizationDictionaryId, "ProzessAbbrechen").ResolveValue());
            if (result)
            {
                Back();
            }
            e.Success = result;
        }
        #endregion

        #region Support

        private void HandleManageViewModelPropertiesChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            // The property name is compared ignoring case.
            if (eventArgs.PropertyName.Equals("SelectedElement", StringComparison.OrdinalIgnoreCase))
            {
                SelectItems();
            }
        }

        /// <summary>
        /// Rebuilds the quick-selection document settings for the current selection, then shows
        /// their view only if documents exist and refreshes counts and commands. Without any
        /// selection the documents are not reset.
        /// </summary>
        private void SelectItems()
        {
            //Wenn es mehrere selektierte Items gibt, dort nur die Email Einstellungen anzeigen wenn alle die gleichen verwenden. Die Anzahl MUSS aber in jedem fall > 0 sein.,
            // ansonsten KEINE Einstellungen Anzeigen..
            if (ManagementBaseViewModel != null)
            {
                // Multi-selection: email output is offered only when all of the selected records
                // use email dispatch, and the documents are editable only in the edit
                // perspective. Documents of every selected record are added under the record's
                // Bezeichnung.
                if (ManagementBaseViewModel.SelectedElements.Count > 1)
                {
                    // Document domain object will be loaded from database
                    DocumentOutputSettingsControllerQuickSelection.ResetAvailableDocuments(
                        ManagementBaseViewModel.SelectedElements.All(e => e.IsEmailVersand), 
                        ManagementPerspective == ManagementPerspective.mpEdit);

                    // Each selected record is reloaded with the derived load options and its
                    // documents are listed under its Bezeichnung.
                    foreach (var taetigkeit in ManagementBaseViewModel.SelectedElements)
                    {
                        // A record that no longer exists in the repository is skipped.
                        TTaetigkeitType local = Repository.FindById(taetigkeit.Id, AfterElementSelectedLoadOptions());
                        if (local != null)
                        {
                            if (local.Betrieb != null && !string.IsNullOrEmpty(local.Betrieb.Id))
                            {
                                local.Betrieb = BetriebRepository.FindById(local.Betrieb.Id, new MemberLoadOptions<Betrieb>(false));
                            }

                            if (local.AttachedDocuments != null && local.AttachedDocuments.Count > 0)
                            {
                                DocumentOutputSettingsControllerQuickSelection.AddAvailableDocuments(local.AttachedDocuments, a => documentPreviewController.ShowAttachedDocument(a, local as IAttachedDocumentEmailSettingsProvider),
                                                                                                        local as IAttachedDocumentEmailSettingsProvider, local.Bezeichnung);
                                var p = local as ITypeSpecificPrintSettingsProvider;
                                // CopyCount is overwritten on each record with documents, so the
                                // last one wins: records with copy counts 2 and then 3 leave 3.
                                // Records not implementing ITypeSpecificPrintSettingsProvider give
                                // 1.
                                DocumentOutputSettingsControllerQuickSelection.CopyCount = p != null ? p.GetCopyCount(ConfigurationService.GetUserSettings()) : 1;
                            }
                        }
                    }
                }
                else if (ManagementBaseViewModel.SelectedElement != null)
                {
                    // A single selection reloads the record the same way; here the documents are
                    // editable only when the record's state is OPEN, not according to the
                    // perspective.
                    TTaetigkeitType local = Repository.FindById(ManagementBaseViewModel.SelectedElement.Id, AfterElementSelectedLoadOptions());

                    if (local != null)
                    {
                        if (local.Betrieb != null && !string.IsNullOrEmpty(local.Betrieb.Id))
                        {
                            local.Betrieb = BetriebRepository.FindById(local.Betrieb.Id, new MemberLoadOptions<Betrieb>(false));
                        }

                        DocumentOutputSettingsControllerQuickSelection.ResetAvailableDocuments(local.IsEmailVersand, local.State == MutableState.OPEN);

                        if (local.AttachedDocuments != null && local.AttachedDocuments.Count > 0)
                        {
                            DocumentOutputSettingsControllerQuickSelection.AddAvailableDocuments(local.AttachedDocuments, a => documentPreviewController.ShowAttachedDocument(a, local as IAttachedDocumentEmailSettingsProvider),
                                                                                                local as IAttachedDocumentEmailSettingsProvider);
                            var p = local as ITypeSpecificPrintSettingsProvider;
                            DocumentOutputSettingsControllerQuickSelection.CopyCount = p != null ? p.GetCopyCount(ConfigurationService.GetUserSettings()) : 1;

                        }
                        // Current follows only a single selection; with several selected elements
                        // it keeps its previous value.
                        Current = local;
                    }
                }

                // A null view hides the document output settings when no documents are available.
                ManagementBaseViewModel.DocumentOutputSettingsView = DocumentOutputSettingsControllerQuickSelection.IsDocumentsAvailable ? DocumentOutputSettingsControllerQuickSelection.ViewModel.View : null;
                UpdateCount();
                UpdateCommands();
            }
        }

        /// <summary>
        /// Counts are filled only when SelectedElement is set and are cleared to null otherwise;
        /// they are shown as strings.
        /// </summary>
        protected virtual void UpdateCount()
        {
            if (ManagementBaseViewModel != null)
            {
                TaetigkeitBase taetigkeit = (TaetigkeitBase)ManagementBaseViewModel.SelectedElement;

                if (taetigkeit != null)
                {
                    // The document count comes from the quick-selection controller, so with
                    // several elements selected it covers the documents of all of them.
                    ManagementBaseViewModel.AnzahlSelectedDocuments = DocumentOutputSettingsControllerQuickSelection.CountDocuments().ToString();
                    // Files and pictures are counted only for SelectedElement: 3 afGeneric and 2
                    // afImage files give "3" and "2".
                    var afl = AttachedFileRepository.FindByOwner(taetigkeit.Id);
                    ManagementBaseViewModel.AnzahlSelectedFiles = afl.Count(af => af.FileType == AttachedFileType.afGeneric).ToString();
                    ManagementBaseViewModel.AnzahlSelectedPics = afl.Count(af => af.FileType == AttachedFileType.afImage).ToString();
                }
                else
                {
                    ManagementBaseViewModel.AnzahlSelectedDocuments = null;
                    ManagementBaseViewModel.AnzahlSelectedFiles = null;
                    ManagementBaseViewModel.AnzahlSelectedPics = null;
                }
            }
        }
        #endregion

    }
}
