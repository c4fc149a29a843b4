using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition.Hosting;
using System.Data;
using System.Windows.Input;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.ViewModels.Betriebsbesuch;
using MobileClientXT.Applications.Views;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using System.Waf.Applications;

namespace MobileClientXT.Applications.Controllers.ControllerBase
{
    /// <summary>
    /// Basis Controller für Dokumentationen, die in InkControls schreiben wollen
    /// </summary>
    public abstract partial class DocumentationControllerBase<TDomainType> : BaseController 
        where TDomainType : DomainType
    {
        /// <summary>
        /// Owner ids under which attachments of a record that has no id yet are kept. They move to
        /// the record id once it is stored.
        /// </summary>
        protected const string TMP_FILE_ID = "TEMPORARY_FILE_ID";
        protected const string TMP_PICTURE_ID = "TEMPORARY_PICTURE_ID";

        /// <summary>
        /// Globales Lokalisierungsobjekt
        /// </summary>
        protected I18N i18N;

        /// <summary>
        /// Globale ProcessId für Events, und TaskBarItems
        /// </summary>
        protected string ControllerProcessId;
   
        /// <summary>
        /// Das aktuell bearbeitete KundenBewertungTemplate
        /// </summary>
        protected TDomainType Current;

        /// <summary>
        /// Repository um auf das DomainObjekt des Controllers zugreifen zu können
        /// </summary>
        protected IBasicRepository<TDomainType> Repository;

        protected ICatalogEntryRepository CatalogEntryRepository;


        /// <summary>
        /// Controller um Dokumente anzuzeigen (Input: Betriebsbesuch, Artikel ... und
        /// welche Anzeigen EmailEinstellungen: Signaturen, Vorgabewerte für Adressaten, Absender, "An" etc.
        /// </summary>
        private readonly DocumentPreviewController documentPreviewController;

        /// <summary>
        /// Command um Controller in einen Final-Zustand zu versetzen. Speichert Objekt endgültig.
        /// </summary>
        protected DelegateCommand StoreCommand;

        /// <summary>
        /// Intermediäres Speichern auf Tastendruck, ruft
        /// PrepareObjectForStore(... unfinished==true).
        /// </summary>
        protected DelegateCommand SaveCommand;

        /// <summary>
        /// Command der alle Hostprocesses und den aktuellen Controller, alles was mit ControllerProcessId 
        /// (GlobalProcessManager.CreateAndRegister) zusammenhängt, finalisiert. - Force
        /// </summary>
        protected DelegateCommand AbortProcessCommand;

        /// <summary>
        /// Möglichkeit gezielt auf Prozessevents zu reagieren, wenn Controller und Prozesse nicht mit ProcessId und OwnerId Mechanismus finalisiert werden sollen.
        /// </summary>
        protected DelegateCommand LeaveProcessCommand;


        protected ControllerStateBase ControllerState = new ControllerStateBase();

        /// <summary>
        /// Transition in den EditView, der die eingegebenen Dokumentationsinformationen beinhaltet. Der EditView 
        /// ist an die Verarbeitung áller EingabeInkControls angebunden. Falls eine kundenspezifischer EditView 
        /// verwendete werden soll, muss dieser selbst an die InkControlsViewModels geführt werden. Am besten 
        /// werden diese per Dependency Injection an den neuen EditView angebunden. 
        /// </summary>
        protected ProcessTransition ShowEditViewTransition;

        /// <summary>
        /// Abschlussseite. Hier hat der Benutzer die Möglichkeit Folgeaktionen durchzuführen.
        /// Z.B. Dokumentation wiederholen (alle oben angeführten Transitionen können aufgerufen werden), 
        /// Eintrag als Email versenden starten, 
        /// </summary>
        private readonly ProcessTransition showFinishPageTransition;

        /// <summary>
        /// Processstep für die Dokumentation nach der Erstellung
        /// </summary>
        private readonly ProcessStepFinishDocumentationViewModel processStepFinishDocumentationViewModel;

        /// <summary>
        /// Die Zentrale View in der die vom Controller bereitgestellten InkControls eingebunden sind.
        /// EIne dynamische Platzierung anderer InkControls kann nicht vorgenommen werden.
        /// </summary>
        protected IView EditView;

        protected DocumentOutputSettingsController DocumentOutputSettingsControllerFinshPage;

        private ObservableCollection<Tuple<ICommand, string>> finishPageFurtherActionsList;

        /// <summary>
        /// Validität des editierten DomainObjektes
        /// </summary>
        protected bool IsEditViewModelValid = true;

        protected DocumentationControllerBase(CompositionContainer container) : base(container)
        {
            CatalogEntryRepository = container.GetExportedValue<ICatalogEntryRepository>();
            StoreCommand = new DelegateCommand(InternalStore, CanStore);
            SaveCommand = new DelegateCommand(InternalIntermediateStore, CanStore);
            AbortProcessCommand = new DelegateCommand(() =>
                {
                    // When the controller state handles abort itself, the user is asked through
                    // LeaveControllerProcess and the parent process is not queried.
                    if (ControllerState.HandleAbortProcess)
                    {
                        LeaveControllerProcess();
                        return;
                    }
                    // CleanUp runs only if the raised query for the parent process returns true.
                    // Otherwise temporary attachments stay in place.
                    if (RaiseAbortParentProcessQueryEvent(GetControllerProcessId()))
                    {
                        CleanUp();
                    }
                }
            );
            LeaveProcessCommand = new DelegateCommand(LeaveControllerProcess);

            DocumentOutputSettingsControllerFinshPage = new DocumentOutputSettingsController(container);

            processStepFinishDocumentationViewModel = ViewFactoryService.CreateViewWithViewModel<ProcessStepFinishDocumentationViewModel>();
            processStepFinishDocumentationViewModel.DocumentOutputSettingsView =
                DocumentOutputSettingsControllerFinshPage.ViewModel.View;

            // The edit view transition starts with no view and an identity function.
            // StartDocumentationNew and StartDocumentationEdit set the view and heading later.
            ShowEditViewTransition = new ProcessTransition(null, "", (obj) => obj);
            showFinishPageTransition = new ProcessTransition(processStepFinishDocumentationViewModel.View, "", (obj) => ShowFinishPageFunc(obj));

            documentPreviewController = CreateSingleton(documentPreviewController); 
            // When the document preview finishes, the finish page is shown again with a backward
            // transition.
            documentPreviewController.AfterProcessFinishedEvent += (sender, args) =>
            {
                this.ShowFinishPage(TransitionDirection.tdBackward);
            };

        }

        private void LeaveControllerProcess()
        {
            bool mayCancel = MessageWindowService.ShowQuestionYesNo(
          GetI18N().Loc("LeaveCurrentProcess_Title"),
          GetI18N().Loc("LeaveCurrentProcess"));
            if (!mayCancel) return;

            // The leave action is called before CleanUp, so it still sees the temporary
            // attachments.
            if (AfterLeaveAction != null)
            {
                AfterLeaveAction();
            }

            CleanUp();
        }


        private I18N GetI18N()
        {
            return i18N;
        }

        private String GetControllerProcessId()
        {
            return ControllerProcessId;
        }


        /// <summary>
        /// Kundenbewertungstitel im editierbaren Zustand
        /// </summary>
        protected virtual string GetProcessHeadingEdit()
        {
            return i18N.Loc("HeadingEdit");
        }

        protected virtual string GetProcessHeadingNew()
        {
            return i18N.Loc("HeadingNew");
        }



        /// <summary>
        /// By default, the storing is not allowed, as soon as any NON-validity occurrs.
        /// Can be overriden for custom storage behaviour. 
        /// </summary>
        protected virtual bool CanStore()
        {
            return IsEditViewModelValid;
        }

        private void InternalStore()
        {
            var storeConfirmed = MessageWindowService.ShowQuestionYesNo(i18N.Loc("StoreHeading"), i18N.Loc("StoreQuestion"));
            // When the user declines, the guards are released so later transitions and commands
            // are not blocked.
            if (!storeConfirmed)
            {
                BaseController.RemoveGuards();
                return;
            }

            // The guard stops a second store from running while one is already in progress. It is
            // only checked after the confirmation dialog.
            if (BaseController.TransitionGuard("DocumentationControllerBase.InternalStore", false)) return;

            ShellViewModel.ShowProgessIndicator(ProgessIndicatorType.PitStore);


            // das Objekt befindet sich gerade in einem änderbaren Zustand
            var dstObj = PrepareObjectForStore(Current);

            Repository.Store(dstObj);
            AfterSuccessfullStore(dstObj);
            ProcessService.ProcessTaetigkeiten();

            ShellViewModel.CloseProgressIndicator();

            // Show Finishpage
            showFinishPageTransition.ProcessHeading = i18N.Loc("FinishHeading");

            // Without a finish page, the stored object goes straight on to the listeners of this
            // process id and temporary state is cleaned up here. With a finish page, cleanup
            // happens later through a further action or leave.
            if (ControllerState.ShowFinishPage)
            {
                ExecuteForwardTransition(showFinishPageTransition);
            }
            else
            {
                RaiseContinueWithObjectEvent(dstObj, ControllerProcessId);
                CleanUp();
            }

        }


        /// <summary>
        /// Inkrementelles Speichern des Objektes mit den Daten, die gerade bereitgestellt sind.
        /// Druckt keine Seite aus.
        /// </summary>
        public virtual void InternalIntermediateStore()
        {
            ShellViewModel.ShowProgessIndicator(ProgessIndicatorType.PitStore);
            // Passing unfinished == true stores a draft. Unlike InternalStore there is no
            // confirmation, no guard and no page change, so the user stays in the edit view.
            var dstObj = PrepareObjectForStore(Current, true);
            Repository.Store(dstObj);

            AfterSuccessfullStore(dstObj);
            ProcessService.ProcessTaetigkeiten();

            ShellViewModel.CloseProgressIndicator(); 
        }


        /// <summary>
        /// Makes newly created temporary files permanent, hands them over to the stored object
        /// and deletes all files marked as deleted
        /// </summary>
        protected virtual void AfterSuccessfullStore(TDomainType obj)
        {
            // Files in the Created state were attached during this documentation. They become
            // Normal only after the repository store has run, so aborting earlier lets CleanUp
            // remove them.
            var tempFiles = AttachedFileRepository.ListByTemporaryState(new[] { AttachedFileTemporaryState.afTemporary });
            foreach (var attachedFile in tempFiles)
            {
                AttachedFileRepository.SetTemporaryState(attachedFile.Id, AttachedFileTemporaryState.afNormal);
                // With no stored object, the files are still made permanent, but ownership stays
                // with the temporary ids.
                if (obj == null) continue;
                AttachedFileRepository.TransferOwnership(TMP_PICTURE_ID, obj.Id);
                AttachedFileRepository.TransferOwnership(TMP_FILE_ID, obj.Id);
            }
            // Files marked Deleted during editing are removed only now, after the store. Until
            // then CleanUp can still restore them.
            AttachedFileRepository.DeleteByTemporaryState(AttachedFileTemporaryState.afDeletion);

        }


        /// <summary>
        /// Calls PrepareDocumentation befor the EditView is shown - sets the mandatory Transitions
        /// </summary>
        public virtual void StartDocumentationNew(DocumentationNewOptions options)
        {
            // Validity is reset to true because the validity handler is not called at start.
            // Otherwise a stale invalid state from an earlier run would keep storing disabled.
            IsEditViewModelValid = true;

            ControllerState.IsNew = true;

            // PrepareDocumentation must run before the transition so that EditView and Current are
            // set up for it.
            PrepareDocumentation();

            ShowEditViewTransition.ProcessHeading = GetProcessHeadingNew();
            ShowEditViewTransition.TargetView = EditView;

            ExecuteTransition(ShowEditViewTransition, Current,
                (ControllerState.IsInitialProcessStep ? TransitionDirection.tdInitial : TransitionDirection.tdForward), true, true, TransitionFuncExecution.tfeInitial);

            // Closes a progress indicator that the caller may have opened before starting.
            ShellViewModel.CloseProgressIndicator();
        }


        /// <summary>
        /// Calls PrepareDocumentation befor the EditView is shown - sets the mandatory Transitions
        /// </summary>
        public virtual void StartDocumentationEdit(TDomainType editabledObject, DocumentationEditOptions editOptions = null)
        {
            // Only objects that already have an id can be edited. New records go through
            // StartDocumentationNew.
            if (editabledObject == null || String.IsNullOrEmpty(editabledObject.Id))
            {
                throw new NoNullAllowedException("Editable Object cant be null");
            }
            
            IsEditViewModelValid = true;

            // The object is reloaded from the repository by id, so Current is the stored version
            // and not the instance that was passed in.
            Current = Repository.FindById(editabledObject.Id); 

            PrepareDocumentation();

            ShowEditViewTransition.ProcessHeading = GetProcessHeadingEdit();
            ShowEditViewTransition.TargetView = EditView;

            ExecuteTransition(ShowEditViewTransition, Current,
                ControllerState.IsInitialProcessStep ? TransitionDirection.tdInitial : TransitionDirection.tdForward, true, true, TransitionFuncExecution.tfeInitial);

            ShellViewModel.CloseProgressIndicator();
        }


        /// <summary>
        /// Wird nicht beim Start aufgerufen. Irgendein ViewModel hat damit die Möglichkeit das Speichern zu blockieren.
        /// </summary>
        protected void DefaultViewModelValidityHandler(object sender, bool isValid, string errors)
        {
            // Storing stays blocked until a view model reports a valid state again.
            IsEditViewModelValid = isValid;
            SetValidationMessages(errors);
            UpdateCommands();
        }


        /// <summary>
        /// Refreshes CanExecute for both store commands, which share CanStore as their condition.
        /// </summary>
        protected virtual void UpdateCommands()
        {
            StoreCommand.RaiseCanExecuteChanged();
            SaveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Bereinigungsschritte. Obacht dass die entsprechenden Guards in den Transitionen korespondieren.
        /// </summary>
        protected virtual void CleanUp()
        {
            // This reverses AfterSuccessfullStore. New temporary files are discarded and files
            // marked for deletion go back to Normal, so an abort leaves attachments as they were
            // before editing. The guards in the transitions have to match these steps.
            AttachedFileRepository.DeleteByTemporaryState(AttachedFileTemporaryState.afTemporary);

            foreach (var attachedFile in AttachedFileRepository.ListByTemporaryState(new[] { AttachedFileTemporaryState.afDeletion }))
            {
                AttachedFileRepository.SetTemporaryState(attachedFile.Id, AttachedFileTemporaryState.afNormal);
            }
        }

        protected void RaiseDocumentationControllerStartException(string message)
        {
            // Guards, temporary attachments and the progress indicator are reset before throwing,
            // so a failed start leaves no blocked transitions or orphaned files.
            RemoveGuards();
            CleanUp();
            ShellViewModel.CloseProgressIndicator();
            throw new DocumentationControllerStartException(message);
        }


        public void AddFinishPageFurtherAction(Action furtherAction, string buttonTitle)
        {
            // The list is created lazily. ClearFurtherActions is a no-op until the first action
            // has been added.
            finishPageFurtherActionsList = finishPageFurtherActionsList ?? new ObservableCollection<Tuple<ICommand, string>>();
            // Every further action runs CleanUp first, so leaving the finish page through an
            // action settles temporary attachments before the follow-up starts.
            finishPageFurtherActionsList.Add(new Tuple<ICommand, string>( 
                new DelegateCommand(() =>
                    {
                        CleanUp();
                        furtherAction();
                    }),
                    buttonTitle
                )); 
        }

        public void ClearFurtherActions()
        {
            if (finishPageFurtherActionsList != null)
            {
                finishPageFurtherActionsList.Clear();
            }
        }

        /// <summary>
        /// BackToEditView does not change Controllers State!
        /// </summary>
        protected void BackToEditView()
        {
            // The transition function is swapped to identity for this one backward step so that
            // returning to the edit view keeps the entered data instead of running
            // PrepareDocumentation again.
            this.ShowEditViewTransition.Execute = o => o;
            ExecuteBackwardTransition(ShowEditViewTransition);
            // After the step, the transition is left with a function that calls
            // PrepareDocumentation, so any later execution of ShowEditViewTransition rebuilds the
            // documentation before passing the object through.
            this.ShowEditViewTransition.Execute = (o) =>
            {
                this.PrepareDocumentation();
                return o;
            };

        }

        protected virtual void SetValidationMessages(string messages)
        {
        }

        /// <summary>
        /// Fills the finish page for the stored object (Current) and offers the further actions
        /// added by the caller.
        /// </summary>
        private object ShowFinishPageFunc(object obj)
        {
            processStepFinishDocumentationViewModel.FurtherActions = finishPageFurtherActionsList;
            SetupFinishedPage(Current, processStepFinishDocumentationViewModel, DocumentOutputSettingsControllerFinshPage);
            return obj;
        }

        /// <summary>
        /// The finish page transition is run without an object. ShowFinishPageFunc prepares its
        /// content.
        /// </summary>
        public void ShowFinishPage(TransitionDirection direction)
        {
            ExecuteTransition(showFinishPageTransition, null, direction, true, true, TransitionFuncExecution.tfeInitial);
        }

        /// <summary>
        /// The unfinished flag marks an intermediate draft store as opposed to the final one.
        /// </summary>
        protected abstract TDomainType PrepareObjectForStore(TDomainType obj, bool unfinished = false);

        protected abstract void PrepareDocumentation();

        protected abstract TDomainType InitializeEditView(TDomainType obj);

        protected abstract void SetupFinishedPage(TDomainType result, ProcessStepFinishDocumentationViewModel processStepFinishDocumentationViewModel, DocumentOutputSettingsController documentOutputSettingsController);

    }
}
