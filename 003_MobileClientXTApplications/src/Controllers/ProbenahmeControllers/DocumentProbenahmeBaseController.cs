/*
 * Runs the documentation process for a sampling record of type TProbenahmeBase in several steps.
 * First a main extension form is shown. If attachments or reports are available, a configuration
 * step follows, and then the pages of every selected attachment extension in sequence. Finally
 * everything is stored. Two cursors, activeAttachmentExtensionIndex and
 * activeAttachmentProviderIndex, track the current page inside loadedAttachmentExtensions, and the
 * forward, back and store commands are rewired on every page change. PrepareDocumentation must
 * fill availableAttachments and availableReports and create the step commands, because
 * InitializeEditView, SetupNextButton and PrepareObjectForStore read them. Picture and file
 * selection run in sub-controllers created per call, and company (Betrieb) changes are pushed into
 * every loaded form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Waf.Applications;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.Controllers.SelectFilesControllers;
using MobileClientXT.Applications.Controllers.SelectPicturesControllers;
using MobileClientXT.Applications.EventArguments;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.ViewModels.Betriebsbesuch;
using MobileClientXT.Applications.ViewModels.Probenahme;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.Views;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Extensions;
using MobileClientXT.Domain.Reports;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;


namespace MobileClientXT.Applications.Controllers.ProbenahmeControllers
{
    public abstract partial class DocumentProbenahmeBaseController<TProbenahmeBase> 
        : DocumentationControllerBase<TProbenahmeBase>, IDocumentationControllerBaseFuctions<ProbenahmeBase>
      where TProbenahmeBase : ProbenahmeBase, new()
    {
   

        #region Private Delegates

        /// <summary>
        /// Created in PrepareAttachments and null before that. Its CanExecute returns
        /// isAttachmentViewmodelValid, so the Next button on an attachment page is enabled only
        /// while that page last reported itself valid.
        /// </summary>
        private DelegateCommand stepForwardCurrentAttachmentFormViewCommand;
        private DelegateCommand stepBackCurrentAttachmentFormViewCommand;
        /// <summary>
        /// Holds the last validity an attachment form reported through
        /// HandleAttachmentViewModelValidChanged. It is reset to true in PrepareDocumentation and
        /// whenever a new attachment page is shown. CanStore also reads it, so an invalid last page
        /// blocks storing.
        /// </summary>
        private bool isAttachmentViewmodelValid;

        #endregion

        #region Private Members

        /// <summary>
        /// A new SelectPicturesController is requested from this factory on each SelectPictures
        /// call; it is not kept as one shared instance.
        /// </summary>
        private readonly SelectPicturesControllerFactory selectPicturesControllerFactory;

        /// <summary>
        /// Used the same way as the pictures factory: SelectFiles asks it for a new
        /// SelectFilesController on each call.
        /// </summary>
        private readonly SelectFilesControllerFactory selectFilesControllerFactory;

        /// <summary>
        /// Frame that hosts the main extension form. Its View becomes
        /// EditProbenahmeViewModel.DocumentView at the end of InitializeEditView.
        /// </summary>
        private readonly DocumentFrameViewModel documentFrameViewModelEditProbenahme;
        /// <summary>
        /// Separate frame for attachment pages. Its View is set once as
        /// EditProbenahmeAttachmentViewModel.DocumentView, and only its DocumentView content
        /// changes from page to page.
        /// </summary>
        private readonly DocumentFrameViewModel documentFrameViewModelEditProbenahmeAttachment;

        protected readonly EditProbenahmeViewModel EditProbenahmeViewModel;
        protected readonly EditProbenahmeAttachmentViewModel EditProbenahmeAttachmentViewModel;

        /// <summary>
        /// Item1 is the view object returned by CreateExtensionFormProvider and Item2 the loaded
        /// main extension. GetDocumentView(-1) returns Item1, and GetProbenahmeResult(-1) reads the
        /// record through Item2.
        /// </summary>
        protected Tuple<object, ExtensionBase<IExtensionFormProvider<TProbenahmeBase>>> extBaseWithView;

        /// <summary>
        /// Replaced as a whole by LoadAttachmentExtensions. It holds only attachments flagged
        /// IsCreateAttachment whose extension loaded, in the order of availableAttachments.
        /// </summary>
        protected IList<ExtensionBase<IExtensionFormProviderContainer<TProbenahmeBase>>> loadedAttachmentExtensions;
        /// <summary>
        /// The element of loadedAttachmentExtensions at activeAttachmentExtensionIndex, set through
        /// SetActiveAttachment. GetDocumentView, GetProbenahmeResult and the provider count all
        /// read from it when given an index of zero or more.
        /// </summary>
        protected ExtensionBase<IExtensionFormProviderContainer<TProbenahmeBase>> activeAttachmentExtension;

        /// <summary>
        /// Set to efrmEdit by StartDocumentationEdit. It is passed to the main form and, through
        /// GetExtentsionFormModeForAttachement, to each attachment container.
        /// </summary>
        protected ExtensionFormMode currentExtensionFormMode;

        /// <summary>
        /// Released with DiscardUsedNumber in CleanUp and committed in PrepareObjectForStore, so a
        /// number is kept only when a store runs.
        /// </summary>
        protected INumberProvider numberProvider;

        /// <summary>
        /// Taken from the container in the constructor; after a successful store, the stored record
        /// is added to the matching company visit.
        /// </summary>
        protected readonly IBetriebsBesuchService betriebsBesuchService;

        /// <summary>
        /// Built by GetAvailableAttachments in PrepareDocumentation. Its IsCreateAttachment flags
        /// decide which attachments get loaded and which identifiers are recorded on store.
        /// </summary>
        private IList<AvailableAttachmentViewType> availableAttachments;
        /// <summary>
        /// Filled by SetupReports. Reports flagged IsStoreReport are recorded on the record in
        /// PrepareObjectForStore.
        /// </summary>
        private IList<ReportViewType> availableReports;

        private ConfigureProbenahmeAttachmentsViewModel configureProbenahmeAttachmentsViewModel;

        // Commands
        private DelegateCommand startDocumentationOfAttachmentsCommand;
        private DelegateCommand addPicturesCommand;
        private DelegateCommand addFilesCommand;
        /// <summary>
        /// Forward transition to the configuration view. Its heading is set in
        /// PrepareDocumentation, and its callback ticks entries already listed in
        /// Current.FormAttachedDocuments. Back from the first attachment page also returns here.
        /// </summary>
        private ProcessTransition showConfigureAttachmentsTransition;
        /// <summary>
        /// Created in PrepareDocumentation and offered on the edit view by SetupNextButton;
        /// CanShowConfigureAttachmentsView gates it.
        /// </summary>
        private DelegateCommand showConfigureAttachmentsCommand;

        // Document attachments
        private int activeAttachmentExtensionIndex = 0;
        /// <summary>
        /// Page index inside the active attachment; together with activeAttachmentExtensionIndex it
        /// forms a two-level cursor. Example: with attachments of 2 and 3 pages, the third page of
        /// the second attachment is extension 1, provider 2.
        /// </summary>
        private int activeAttachmentProviderIndex = 0;

        // Selection
        private SelectFilesController selectFilesController;
        private SelectPicturesController selectPicturesController;

        #endregion

        /// <summary>
        /// Subclasses supply the copy logic for their concrete record type.
        /// </summary>
        protected abstract TProbenahmeBase Clone(TProbenahmeBase baseObject);

        #region Methods

        public void PrepareAttachments()
        {
            // Only the forward command has a CanExecute predicate; Back stays executable even
            // while the current attachment page is invalid.
            stepForwardCurrentAttachmentFormViewCommand = new DelegateCommand(StepForwardCurrentAttachmentFormView, CanStepForwardAttachmentDocumentation);
            stepBackCurrentAttachmentFormViewCommand = new DelegateCommand(StepBackCurrentAttachmentFormView);
        }

        // We have to update the forward command sepaerately
        // UpdateCommands in ControllerBase always performs fail fast query on invalid document view
        // Here, we want to ask the view for specific validation feedback to display when the view is invalid first
        // And only disable forward if invalid and report additional data if that exists
        // If the validation fails fastfast, we would lose additional data validation feedback
        private void UpdateAttachementCommands()
        {
            // Null until PrepareAttachments has run, so the check keeps early validity events from
            // failing.
            if (stepForwardCurrentAttachmentFormViewCommand != null)
            {
                stepForwardCurrentAttachmentFormViewCommand.RaiseCanExecuteChanged();
            }
            UpdateCommands();
        }

        private bool CanStepForwardAttachmentDocumentation()
        {
            return isAttachmentViewmodelValid;
        }

        public void HandleAttachmentViewModelValidChanged(object sender, bool isValid, string errors)
        {
            // The sender is ignored; any attachment form's report replaces the stored flag, and
            // its error text becomes the info message of the attachment view.
            isAttachmentViewmodelValid = isValid;

            EditProbenahmeAttachmentViewModel.InfoMessage = errors;
            UpdateAttachementCommands();
        }

        protected void DisconnectValidationEvents<TProbenahmeType>(Tuple<object, ExtensionBase<IExtensionFormProvider<TProbenahmeType>>> mainForm, IList<ExtensionBase<IExtensionFormProviderContainer<TProbenahmeType>>> attachments)
        {
            // Removes the handler that InitializeEditView attached to the main extension
            // interface; it is skipped when no main form was created.
            if (mainForm != null && mainForm.Item2 != null)
                mainForm.Item2.ExtensionInterface.ViewModelValidityChanged -= DefaultViewModelValidityHandler;
            // Walks every loaded attachment container and detaches
            // HandleAttachmentViewModelValidChanged from each form provider, the handler
            // InitializeExtionsionFormProviderContainer attached.
            foreach (var container in attachments)
            {
                if (container.ExtensionInterface.GetFormProviders() != null)
                {
                    foreach (var form in container.ExtensionInterface.GetFormProviders())
                    {
                        form.Item2.ViewModelValidityChanged -= HandleAttachmentViewModelValidChanged;
                    }
                }
            }
        }

        /// <summary>
        /// An attachment that is not stored as selected on the record is opened with
        /// ExtensionFormMode.efrmUndefined instead of the main form's mode.
        /// </summary>
        protected ExtensionFormMode GetExtentsionFormModeForAttachement(ProbenahmeBase probenahme, ExtensionFormMode currentMainFormMode, string attachementId)
        {
            // The identifier is checked against the record's stored selection, not against the
            // current IsCreateAttachment flags in the configuration view.
            if (!probenahme.IsExtensionOrReportWithIdSelected(attachementId)) return ExtensionFormMode.efrmUndefined;
            return currentMainFormMode;
        }

        private void PrepareAttachementViewForStore()
        {
            // The load animation stays on until ShowAttachtmentFormProviderView switches it off
            // for the next page.
            documentFrameViewModelEditProbenahmeAttachment.ShowLoadAnim(true);
            // Runs only when the cursor points at an existing page. The returned record is
            // discarded; the call matters because it has the page's provider run GetResult and
            // InvokeActionsBeforeViewUnloads before the page is left.
            if (GetActiveAttachmentFormProviderCount() > activeAttachmentProviderIndex)
            {
                GetProbenahmeResult(activeAttachmentProviderIndex);
            }
        }

        private void ShowAttachtmentFormProviderView(int index, bool first = false)
        {
            // A valid index needs at least one provider and must be below the count. Otherwise
            // control falls through to the exception at the end.
            if (GetActiveAttachmentFormProviderCount() > 0 && index < GetActiveAttachmentFormProviderCount())
            {
                documentFrameViewModelEditProbenahmeAttachment.ScrollToTop();
                // Each page starts scrolled to the top at zoom 1.0, whatever zoom the previous
                // page had.
                documentFrameViewModelEditProbenahmeAttachment.SetZoom(1.0);
                documentFrameViewModelEditProbenahmeAttachment.ShowLoadAnim(false);
                documentFrameViewModelEditProbenahmeAttachment.DocumentView = GetDocumentView(index);

                // Every caller passes activeAttachmentProviderIndex as index, so the heading uses
                // the container title and the 1-based page number. Example: provider index 0 gives
                // "1".
                string heading = i18N.Loc("BitteDokumentieren", GetAttachmentTitle(), string.Format("{0}", activeAttachmentProviderIndex + 1));
                var interimProcessTransition = new ProcessTransition(EditProbenahmeAttachmentViewModel.View, heading, null);
                // A freshly shown page counts as valid until its form reports otherwise, so Next
                // is enabled at first.
                isAttachmentViewmodelValid = true;
                UpdateAttachementCommands();
                // Must follow the cursor update, because it decides from both indexes whether this
                // page shows Next or Store.
                SetupAttachmentNextButton();

                // Only the first attachment page pushes a new process step. Later pages reuse the
                // same attachment view model and only change the step title.
                if (first)
                {
                    ExecuteForwardTransition(interimProcessTransition);
                }
                else
                {
                    ProcessContainerViewModel.ProcessStepTitle = heading;
                }

                return;
            }
            // Raised when the active container has no page at this index; the message names the
            // assembly of the active extension.
            throw new NotSupportedException(string.Format("Attachmentform '{0}' provides no views", GetActiveAttachmentExtensionInfo().AssemblyName));
        }

        /*
         *  Starts the documentation of attachments
         */
        private void StartDocumentationOfAttachments()
        {
            // Loads the selected attachment extensions. When none load, nothing happens and the
            // configuration view stays shown.
            if (LoadAttachmentExtensions(availableAttachments) > 0)
            {
                // Current is replaced by the main form's result so that each attachment container
                // is initialized with the values entered on the main form.
                Current = GetProbenahmeResult();
                StartAttachmentFormViewProcess();
            }
        }


        private void StartAttachmentFormViewProcess()
        {
            // Returns early when TransitionGuard reports true, so a repeated trigger does not
            // start the sequence twice.
            if (TransitionGuard("StartAttachmentFormViewProcess")) return;
            documentFrameViewModelEditProbenahmeAttachment.ShowLoadAnim(false);

            // The attachment view's Back always runs the attachment back logic, which leaves the
            // sequence only from its very first page.
            EditProbenahmeAttachmentViewModel.BackCommand = stepBackCurrentAttachmentFormViewCommand;

            // Both cursors restart at zero; the first container is activated and initialized
            // before its first page is shown with first = true.
            activeAttachmentExtensionIndex = 0;
            activeAttachmentProviderIndex = 0;
            SetActiveAttachment(0);
            InitializeExtionsionFormProviderContainer(Current);
            ShowAttachtmentFormProviderView(0, true);
        }

        private void StepForwardCurrentAttachmentFormView()
        {
            ShowNextAttachmentFormView();
        }

        private void ShowNextAttachmentFormView()
        {
            // Example: a container with 3 pages at provider index 1 gives 2 < 3, so the next page
            // of the same container follows. At index 2 the next container is checked instead.
            if (activeAttachmentProviderIndex + 1 < GetActiveAttachmentFormProviderCount())
            {
                // View was not last form of current attachment, so prepare view for store and go to next view
                PrepareAttachementViewForStore();
                ++activeAttachmentProviderIndex;
                ShowAttachtmentFormProviderView(activeAttachmentProviderIndex);
            }
            else if (activeAttachmentExtensionIndex + 1 < GetLoadedAttachmentExtensionCount())
            {
                // View was last form of current attachment and current attachment was not the last, so prepare view for store and go to first form view of next attachment
                PrepareAttachementViewForStore();
                // Moves to page 0 of the next container, which is activated and initialized with
                // Current before it is shown.
                activeAttachmentProviderIndex = 0;
                ++activeAttachmentExtensionIndex;
                SetActiveAttachment(activeAttachmentExtensionIndex);
                InitializeExtionsionFormProviderContainer(Current);

                ShowAttachtmentFormProviderView(activeAttachmentProviderIndex);
            }
            else
            {
                // Reached when forward runs on the last page of the last container, where
                // SetupAttachmentNextButton sets NextCommand to null and offers Store.
                throw new NotSupportedException("No next attachment page provided.");
            }
        }

        // Decides wether there is another form to display or the form should be stored
        // Internal change of forms happens withing the viewmodel for attachements
        // View models for attachements are responsible for their state (meaning that PrepareResult is processed before transitioning to the next view)
        // and have to ensure a consistent view state (even if it means reloading the form from the current process state if the user hits back)
        // The current process state is consitent when storing or hitting the next button because PrepareResult is called each time first
        private void SetupAttachmentNextButton()
        {
            // Example: two containers with 3 and 1 pages. At extension 1, provider 0 we get 0+1 ==
            // 1 and 1+1 == 2, so Store replaces Next; on any earlier page Next is shown.
            if (activeAttachmentProviderIndex + 1 == GetActiveAttachmentFormProviderCount() && activeAttachmentExtensionIndex + 1 == GetLoadedAttachmentExtensionCount())
            {
                EditProbenahmeAttachmentViewModel.StoreCommand = StoreCommand;
                EditProbenahmeAttachmentViewModel.NextCommand = null;
            }
            else
            {
                EditProbenahmeAttachmentViewModel.StoreCommand = null;
                EditProbenahmeAttachmentViewModel.NextCommand = stepForwardCurrentAttachmentFormViewCommand;
            }
        }

        private void StepBackCurrentAttachmentFormView()
        {
            ShowPreviousAttachmentFormView();
        }

        private void ShowPreviousAttachmentFormView()
        {
            // Collects the current page's result before leaving it, the same way
            // PrepareAttachementViewForStore does for forward steps.
            documentFrameViewModelEditProbenahmeAttachment.ShowLoadAnim(true);
            if (GetActiveAttachmentFormProviderCount() > activeAttachmentProviderIndex)
            {
                GetProbenahmeResult(activeAttachmentProviderIndex);
            }

            // True for any provider index of 1 or more, so back stays inside the current
            // container.
            if (activeAttachmentProviderIndex - 1 > -1)
            {
                // Go to previous form of current attachment
                --activeAttachmentProviderIndex;
                ShowAttachtmentFormProviderView(activeAttachmentProviderIndex);
            }
            else if (activeAttachmentExtensionIndex - 1 > -1)
            {
                // Go to last form of previous attachment
                --activeAttachmentExtensionIndex;
                SetActiveAttachment(activeAttachmentExtensionIndex);
                InitializeExtionsionFormProviderContainer(Current);

                // After stepping back into the previous container, its count decides the cursor.
                // Example: 3 pages give provider index 2, its last page.
                activeAttachmentProviderIndex = GetActiveAttachmentFormProviderCount() - 1;
                ShowAttachtmentFormProviderView(activeAttachmentProviderIndex);
            }
            // Else goto ShowConfigureAttachmentsView
            else
            {
                // Only from page 0 of the first container does back leave the sequence for the
                // configuration view.
                ExecuteBackwardTransition(showConfigureAttachmentsTransition);
            }
        }

        #endregion


        protected DocumentProbenahmeBaseController(CompositionContainer container)
            : base(container)
        {
            // Sets the finish-page flag, the process id and the localization resource before any
            // view models are created.
            ControllerState.ShowFinishPage = true;
            ControllerProcessId = "DocumentProbenahmeBase";
      i18N = new I18N("MobileClientXT.Applications:Loc.DocumentProbenahmeBaseControllerRes");

            this.documentFrameViewModelEditProbenahme = ViewFactoryService.CreateViewWithViewModel<DocumentFrameViewModel>();
            this.documentFrameViewModelEditProbenahmeAttachment = ViewFactoryService.CreateViewWithViewModel<DocumentFrameViewModel>();
            // The attachment frame takes the user's stored zoom setting once here; the main frame
            // receives it in InitializeEditView.
            documentFrameViewModelEditProbenahmeAttachment.DocumentZoomLevel = (ZoomLevel)ConfigurationService.GetUserSettings().DocumentZoomLevel;

            

            // SelectFilesViewModel is already in Shell, Initializing a single reference here would not be possible as the object get's updated across entire program
            // Howerver the commands are associated with a controllerinstance while Current is just the object itself, so set Command target to controller calling SelectFiles
            // Provide Factory for spawning subcontroller and remenber Current Object instead of whole controller
            selectPicturesControllerFactory = new SelectPicturesControllerFactory();
            selectFilesControllerFactory = new SelectFilesControllerFactory();

            // Both commands always exist, but the edit view receives them only when the license
            // enables images or files; otherwise the view model gets null.
            addPicturesCommand = new DelegateCommand(SelectPictures);
            addFilesCommand = new DelegateCommand(SelectFiles);

            EditProbenahmeViewModel = ViewFactoryService.CreateViewWithViewModel<EditProbenahmeViewModel>();
            EditProbenahmeViewModel.AbortProcessCommand = AbortProcessCommand;
            EditProbenahmeViewModel.SelectPicsCommand = ConfigurationService.GetLicenseInfo().ImagesEnabled ? addPicturesCommand : null;
            EditProbenahmeViewModel.SelectFilesCommand = ConfigurationService.GetLicenseInfo().FilesEnabled ? addFilesCommand : null;

            //Create ViewModel for Attachments
            EditProbenahmeAttachmentViewModel = ViewFactoryService.CreateViewWithViewModel<EditProbenahmeAttachmentViewModel>();
            EditProbenahmeAttachmentViewModel.AbortProcessCommand = AbortProcessCommand;
            // Attachment pages all appear inside the one frame view assigned here.
            EditProbenahmeAttachmentViewModel.DocumentView = documentFrameViewModelEditProbenahmeAttachment.View;

            betriebsBesuchService = container.GetExportedValue<IBetriebsBesuchService>();


            startDocumentationOfAttachmentsCommand = new DelegateCommand(StartDocumentationOfAttachments);
            configureProbenahmeAttachmentsViewModel = ViewFactoryService.CreateViewWithViewModel<ConfigureProbenahmeAttachmentsViewModel>();
            configureProbenahmeAttachmentsViewModel.AbortProcessCommand = AbortProcessCommand;
            // Back from the configuration view returns to the main edit view.
            configureProbenahmeAttachmentsViewModel.BackCommand = new DelegateCommand(() => BackToEditView());

            // The heading is left empty here and set from localization in PrepareDocumentation.
            // The callback only ticks entries whose identifier is already in
            // Current.FormAttachedDocuments and never clears ticks, and it returns null.
            showConfigureAttachmentsTransition = new ProcessTransition(configureProbenahmeAttachmentsViewModel.View, "", o =>

            {
                foreach (AvailableAttachmentViewType attachment in configureProbenahmeAttachmentsViewModel.AvailableAttachments.Where(attachment => Current.FormAttachedDocuments.Contains(attachment.Identifier)))
                {
                    attachment.IsCreateAttachment = true;
                }
                
                foreach (ReportViewType report in configureProbenahmeAttachmentsViewModel.AvailableReports.Where(report => Current.FormAttachedDocuments.Contains(report.Identifier)))
                {
                    report.IsStoreReport = true;
                }
                return null;
            });

            // The subscription lasts for the life of the controller, so every company change
            // reaches the current record and all loaded forms.
            BetriebCentralService.BetriebModifiedEvent += BetriebCentralServiceOnBetriebModifedEvent;

            // The main edit view is the first view of the process.
            EditView = EditProbenahmeViewModel.View as IView ;
        }

        private void ConfigureProbenahmeAttachmentsViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only IsCreateAttachment changes matter. If any attachment is ticked, Next starts the
            // attachment pages; if none is ticked, the configuration view stores directly.
            if (propertyChangedEventArgs.PropertyName == "IsCreateAttachment")
            {
                if (configureProbenahmeAttachmentsViewModel.AvailableAttachments.Any(att => att.IsCreateAttachment))
                {
                    configureProbenahmeAttachmentsViewModel.StoreCommand = null;
                    configureProbenahmeAttachmentsViewModel.NextCommand = startDocumentationOfAttachmentsCommand;
                }
                else
                {
                    configureProbenahmeAttachmentsViewModel.StoreCommand = StoreCommand;
                    configureProbenahmeAttachmentsViewModel.NextCommand = null;
                }
            }
        }

        private void BetriebCentralServiceOnBetriebModifedEvent(object sender, BetriebModifiedEventArg betriebModifedEventArg)
        {
            // The modified company is copied into Current and forwarded to the main form and to
            // every form provider of every loaded attachment, each step skipped when its target is
            // absent.
            if (Current != null) Current.Betrieb = betriebModifedEventArg.ModifiedBetrieb;
            if (extBaseWithView != null) extBaseWithView.Item2.ExtensionInterface.HandleBetriebModified(betriebModifedEventArg.ModifiedBetrieb);
            if (loadedAttachmentExtensions != null)
            {
                foreach (var container in loadedAttachmentExtensions)
                {
                    if (container.ExtensionInterface.GetFormProviders() != null)
                    {
                        foreach (var form in container.ExtensionInterface.GetFormProviders())
                        {
                            form.Item2.HandleBetriebModified(betriebModifedEventArg.ModifiedBetrieb);
                        }
                    }
                }
            }
        }



        #region routines

        protected override void PrepareDocumentation()
        {
            // Removing the handler before adding it keeps exactly one subscription when
            // PrepareDocumentation runs more than once.
            MobilProcessService.SetProcess(MobilProcessService.MobilProcess.Probenahme);
            container.GetExportedValue<ConfigurationController>().ConfigurationChangedEvent -= OnConfigurationChanged;
            container.GetExportedValue<ConfigurationController>().ConfigurationChangedEvent += OnConfigurationChanged;
            showConfigureAttachmentsTransition.ProcessHeading = i18N.Loc("HEADING_CREATE_ATTACHMENTS");
            // Clears any invalid state left from an earlier run and empties the loaded attachment
            // list before the new process starts.
            isAttachmentViewmodelValid = true;
            loadedAttachmentExtensions = new List<ExtensionBase<IExtensionFormProviderContainer<TProbenahmeBase>>>();

            showConfigureAttachmentsCommand = new DelegateCommand(ShowConfigureAttachmentsView, CanShowConfigureAttachmentsView);
            availableAttachments = this.GetAvailableAttachments();
            // Uses the same rule as the property-changed handler, applied to the initial flags:
            // any attachment marked for creation means Next, none means Store.
            configureProbenahmeAttachmentsViewModel.StoreCommand = availableAttachments.Any(aa => aa.IsCreateAttachment) ? null : StoreCommand;
            configureProbenahmeAttachmentsViewModel.NextCommand = availableAttachments.Any(aa => aa.IsCreateAttachment) ? startDocumentationOfAttachmentsCommand : null;
            configureProbenahmeAttachmentsViewModel.AvailableAttachments = new List<AvailableAttachmentViewType>(availableAttachments);
            // Weak listeners are registered per entry, so toggling an entry reaches
            // ConfigureProbenahmeAttachmentsViewModelOnPropertyChanged.
            configureProbenahmeAttachmentsViewModel.AvailableAttachments.ForEach(e => AddWeakEventListener(e, ConfigureProbenahmeAttachmentsViewModelOnPropertyChanged));
            this.SetupReports();
            configureProbenahmeAttachmentsViewModel.AvailableReports = new List<ReportViewType>(availableReports);
            // Creates the attachment step commands last, after the attachment and report lists
            // exist.
            PrepareAttachments();
        }

        public override void StartDocumentationEdit(TProbenahmeBase editabledObject, DocumentationEditOptions options = null)
        {
            // Marks the mode before the base edit flow starts, so the forms created during it open
            // in edit mode.
            this.currentExtensionFormMode = ExtensionFormMode.efrmEdit;
            base.StartDocumentationEdit(editabledObject, options);
        }

        public void PreselectAvailableAttachments(ProbenahmeBase probenahmeBase, IList<AvailableAttachmentViewType> availableAttachments)
        {
            if (availableAttachments != null && probenahmeBase != null)
            {
                foreach (var att in availableAttachments)
                {
                    // Overwrites the flag in both directions, so each entry matches exactly what
                    // is stored on the record.
                    att.IsCreateAttachment = probenahmeBase.IsExtensionOrReportWithIdSelected(att.Identifier);
                }
            }
        }

        public void PreselectAvailableReports(ProbenahmeBase probenahmeBase, IList<ReportViewType> reps)
        {
            if (reps != null && probenahmeBase != null)
            {
                foreach (var rep in reps)
                {
                    rep.IsStoreReport = probenahmeBase.IsExtensionOrReportWithIdSelected(rep.Identifier);
                }
            }
        }

        protected override TProbenahmeBase InitializeEditView(TProbenahmeBase obj)
        {
            // Only existing records are preselected; new records keep the flags the view types
            // were created with.
            if (!ControllerState.IsNew)
            {
                this.PreselectAvailableAttachments(obj, availableAttachments);
                this.PreselectAvailableReports(obj, availableReports);
            }

            // Main form
            var extFormProvLocal = ExtensionManager.LoadExtension<IExtensionFormProvider<TProbenahmeBase>>(FormIdentifier);
            // The main form is required. A missing extension or interface throws, but a failure
            // while creating the form is only logged and shown.
            if (extFormProvLocal != null && extFormProvLocal.ExtensionInterface != null)
            {
                try
                {
                    // The form provider receives the container, the catalog repository, the XPS
                    // and styling services, the record and the current mode. Its returned view is
                    // paired with the extension.
                    extBaseWithView = new Tuple<object, ExtensionBase<IExtensionFormProvider<TProbenahmeBase>>>(extFormProvLocal.ExtensionInterface.CreateExtensionFormProvider(Container, this.CatalogEntryRepository, Container.GetExportedValue<IXpsHelperService>(), Container.GetExportedValue<IControlStylingService>(), obj, currentExtensionFormMode), extFormProvLocal);

                    // Shows the localized label followed by the version of the extension
                    // registered under FormIdentifier.
                    this.EditProbenahmeViewModel.VersionInfo = string.Format("{0} {1}", i18N.Loc("FormularVersion"), ExtensionManager.ExtensionExists(FormIdentifier).Version);
                    this.EditProbenahmeViewModel.InfoMessage = null;

                    // Main form validity goes to the base class handler, while attachment forms
                    // use HandleAttachmentViewModelValidChanged.
                    extFormProvLocal.ExtensionInterface.ViewModelValidityChanged += DefaultViewModelValidityHandler;
                    
                    documentFrameViewModelEditProbenahme.ShowLoadAnim(false);
                    // Index -1 selects the main form's view, Item1 of extBaseWithView.
                    documentFrameViewModelEditProbenahme.DocumentView = GetDocumentView(-1);
                    documentFrameViewModelEditProbenahme.DocumentZoomLevel = (ZoomLevel)ConfigurationService.GetUserSettings().DocumentZoomLevel;
                }
                catch (Exception e)
                {
                    // After logging and showing the error, execution continues, so counts, the
                    // document frame and the buttons are still set up.
                    logger.Error("Loading Extension failed", e);
                    logger.Error(e.Message + "\n" + e.StackTrace);
                    MessageWindowService.ShowErrorMessage(i18N.Loc("Error_FormFail_Caption"), i18N.Loc("Error_FormFail"));
                }
            }
            else
            {
                throw new NotSupportedException(i18N.Loc("Error_FormNotFound"));
            }

            // A null lookup becomes an empty list, so both counters show "0".
            var files = AttachedFileRepository.FindByOwner(obj.Id) ?? new List<AttachedFile>();
            // Generic files and images are counted separately from one lookup by owner id.
            EditProbenahmeViewModel.AnzahlSelectedFiles = files.Count(af => af.FileType == AttachedFileType.afGeneric).ToString();
            EditProbenahmeViewModel.AnzahlSelectedPics = files.Count(af => af.FileType == AttachedFileType.afImage).ToString();

            EditProbenahmeViewModel.DocumentView = documentFrameViewModelEditProbenahme.View;
            EditProbenahmeViewModel.BackCommand = LeaveProcessCommand;
            SetupNextButton();
           
            return obj;
        }

        private void SetupNextButton()
        {
            // The configuration step is offered when at least one attachment or report exists;
            // otherwise the edit view stores directly.
            if ((availableAttachments != null && availableAttachments.Count > 0) || (availableReports != null && availableReports.Count > 0))
            {
                EditProbenahmeViewModel.ShowAttachmentConnfigurationCommand = showConfigureAttachmentsCommand;
                EditProbenahmeViewModel.StoreCommand = null;
            }
            else
            {
                EditProbenahmeViewModel.StoreCommand = StoreCommand;
                EditProbenahmeViewModel.ShowAttachmentConnfigurationCommand = null;
            }
        }

        protected override TProbenahmeBase PrepareObjectForStore(TProbenahmeBase obj, bool unfinished = false)
        {
            // Save all of attachement forms if is current page or first of loaded attachments
            this.PrepareAttachementViewForStore();

            // The main form supplies the record that is stored; attachment results reach the forms
            // themselves through the preceding call.
            TProbenahmeBase result = GetProbenahmeResult();

            // The identifiers of ticked attachments and ticked reports are joined into one list
            // and saved as the record's selection.
            List<string> selectedExtensions = new List<string>();
            if (availableAttachments != null)
            {
                selectedExtensions.AddRange(availableAttachments.Where(aa => aa.IsCreateAttachment).Select(aa => aa.Identifier));
            }

            if (availableReports != null)
            {
                selectedExtensions.AddRange(availableReports.Where(ar => ar.IsStoreReport).Select(ar => ar.Identifier));
            }

            result.SetSelectedExtensionsAndReports(selectedExtensions);

            // Remove extension attached documents
            result.AttachedDocuments.Clear();

            // Commit used number
            numberProvider.CommitUsedNumber();

            // Add new ones

            foreach (AttachedDocument doc in this.CreateAttachedDocuments())
            {
                // Documents from the main form are added first, then the combined documents of the
                // attachments.
                result.AttachedDocuments.Add(doc);
            }

            foreach (AttachedDocument doc in this.CreateCombinedAttachedDocuments())
            {
                result.AttachedDocuments.Add(doc);
            }

            // Generate AttacheDocuments
            if (!unfinished) ExecuteReports(result);

            return result;
        }

        protected override bool CanStore()
        {
            // Storing also requires loaded reports and a valid last attachment page, on top of the
            // base rules.
            return base.CanStore() && ReportManager.ReportsLoaded() && isAttachmentViewmodelValid;
        }

        protected override void AfterSuccessfullStore(TProbenahmeBase obj)
        {
            // The stored record is linked to the company visit before the validity handlers are
            // detached.
            this.betriebsBesuchService.AddTaetigkeitToMatchingBetriebsBesuch(obj.Betrieb, obj);

            DisconnectValidationEvents(extBaseWithView, loadedAttachmentExtensions);

            if (AfterStoredAction != null)
            {
                // The optional callback runs after the visit link and before the base class
                // finishes.
                AfterStoredAction(obj);
            }

            base.AfterSuccessfullStore(obj);
        }

        protected override void CleanUp()
        {
            //Release unfortunately used number
            this.numberProvider.DiscardUsedNumber();
            // Reverses the subscription made in PrepareDocumentation.
            container.GetExportedValue<ConfigurationController>().ConfigurationChangedEvent -= OnConfigurationChanged;
            // Info and version texts are cleared so the next process does not show stale messages.
            this.EditProbenahmeViewModel.VersionInfo = null;
            this.EditProbenahmeViewModel.InfoMessage = null;
            this.EditProbenahmeAttachmentViewModel.VersionInfo = null;
            this.EditProbenahmeAttachmentViewModel.InfoMessage = null;
            base.CleanUp();
        }

        private void SetupReports()
        {
            // The list is recreated on each call, so it is never null after SetupReports.
            availableReports = new List<ReportViewType>();

            // Temporary solution to disable
            if (typeof(TProbenahmeBase) == typeof(HygProbenahme) || typeof(TProbenahmeBase) == typeof(NrkpProbenahme))
            {
                // For these two record types the report list stays empty, which hides reports in
                // configuration and on store.
                return;
            }

            // Reports are listed only when the report manager has loaded them and the license's
            // section settings name any.
            if (ReportManager.ReportsLoaded() && ConfigurationService.GetLicenseInfo().GetFachbereichSettings().ProbenahmeReports != null)
            {
                foreach (var repid in ConfigurationService.GetLicenseInfo().GetFachbereichSettings().ProbenahmeReports)
                {
                    var info = ReportManager.ReportExists(repid);
                    if (info != null)
                    {
                        // The view type is built from the report info plus the IsNew state of the
                        // controller.
                        var repVw = new ReportViewType(info, null, null, this.ControllerState.IsNew);
                        availableReports.Add(repVw);
                    }
                    else
                    {
                        // Unknown report ids are logged and skipped; they do not stop the loop.
                        logger.Warn("Report {0} not found", repid);
                    }
                } 
            }
        }
        #endregion

        #region ControllerBeneath Properties

        /// <summary>
        /// Identifier under which InitializeEditView loads the main extension and looks up its
        /// version.
        /// </summary>
        public string FormIdentifier { get; protected set; }

        #endregion

        #region ControllerBeneath Functions

        protected override void UpdateCommands()
        {
            // Refreshes the two attachment-flow commands before the base update, each only when it
            // already exists.
            if (showConfigureAttachmentsCommand != null) showConfigureAttachmentsCommand.RaiseCanExecuteChanged();
            if (startDocumentationOfAttachmentsCommand != null) startDocumentationOfAttachmentsCommand.RaiseCanExecuteChanged();
            base.UpdateCommands();
        }

        private bool CanShowConfigureAttachmentsView()
        {
            // The configuration step needs a valid main form and loaded reports.
            return IsEditViewModelValid && ReportManager.ReportsLoaded();
        }

        private void ShowConfigureAttachmentsView()
        {
            if (TransitionGuard("ShowConfigureAttachmentsView")) return;

            // Gives the main form its before-unload actions before the configuration view replaces
            // it.
            if (extBaseWithView != null) extBaseWithView.Item2.ExtensionInterface.InvokeActionsBeforeViewUnloads();
            ExecuteForwardTransition(showConfigureAttachmentsTransition);
        }

        private void SelectFiles()
        {
            if (TransitionGuard("DocumentProbenahmeBaseController.SelectFiles")) return;

            //Pass over current Betrieb, it is also available as the Current for the called controller, but we have it here, so pass it on to ProcessContainerViewmodel 
            //Warning CurrentProcessViewModel might be disposed therefore we save Betrieb information
            ProcessContainerViewModel.CurrentBetrieb = Current.Betrieb;

            // A fresh sub-controller is created per call. Records without an Id use the
            // TMP_FILE_ID placeholder owner, and SetFileCount uses the same key.
            selectFilesController = selectFilesControllerFactory.GetSelectFilesController(container);
            selectFilesController.SafeAddLeaveCurrentProcessQueryHandler(HandleLeaveSelectFiles);
            selectFilesController.SafeAddAfterProcessFinishedHandler(HandleProcessFinishedSelectFiles);
            selectFilesController.StartSelectFiles(Current.Id ?? TMP_FILE_ID);
        }

        private void HandleLeaveSelectFiles(object sender, ProcessEventArgs e)
        {
            // Whichever handler runs first detaches both, so the selection sub-controller reports
            // back to this controller only once.
            selectFilesController.LeaveCurrentProcessQueryEvent -= HandleLeaveSelectFiles;
            selectFilesController.AfterProcessFinishedEvent -= HandleProcessFinishedSelectFiles;

            SetFileCount();
            BackToEditView();

            // Tells the sub-controller that leaving its process is accepted.
            e.Success = true;
        }

        private void HandleProcessFinishedSelectFiles(object sender, ProcessEventArgs e)
        {
            selectFilesController.LeaveCurrentProcessQueryEvent -= HandleLeaveSelectFiles;
            selectFilesController.AfterProcessFinishedEvent -= HandleProcessFinishedSelectFiles;

            SetFileCount();
            BackToEditView();
        }

        private void SelectPictures()
        {
            if (TransitionGuard("DocumentProbenahmeBaseController.SelectPictures")) return;

            //Pass over current Betrieb, it is also available as the Current for the called controller, but we have it here, so pass it on to ProcessContainerViewmodel 
            //Warning CurrentProcessViewModel might be disposed therefore we save Betrieb information
            ProcessContainerViewModel.CurrentBetrieb = Current.Betrieb;

            //Spawn new subcontroller  with current
            this.ShellViewModel.ShowProgessIndicator(ProgessIndicatorType.PitLoad);
            // The number comes from the main form's current result, not from Current, so a number
            // just typed is used as the file name base.
            string number = GetProbenahmeResult().Nummer;
            selectPicturesController = selectPicturesControllerFactory.GetSelectPicturesController(container);
            // The picture sub-controller is started without abort and without the usage-in-reports
            // option.
            selectPicturesController.SetAllowAbort(false);
            selectPicturesController.SetShowUsageInReports(false);
            selectPicturesController.SafeAddLeaveCurrentProcessQueryHandler(HandleLeaveSelectPictures);
            selectPicturesController.SafeAddAfterProcessFinishedHandler(HandleProcessFinishedSelectPictures);
            selectPicturesController.StartSelectPictures(Current.Id ?? TMP_PICTURE_ID, number.EnsureSafeFileName());
            // The progress indicator is closed once StartSelectPictures returns.
            this.ShellViewModel.CloseProgressIndicator();
        }


        private void HandleLeaveSelectPictures(object sendelegatr, ProcessEventArgs e)
        {
            selectPicturesController.LeaveCurrentProcessQueryEvent -= HandleLeaveSelectPictures;
            selectPicturesController.AfterProcessFinishedEvent -= HandleProcessFinishedSelectPictures;

            SetPictureCount();
            BackToEditView();

            e.Success = true;
        }

        private void HandleProcessFinishedSelectPictures(object sender, ProcessEventArgs e)
        {
            selectPicturesController.LeaveCurrentProcessQueryEvent -= HandleLeaveSelectPictures;
            selectPicturesController.AfterProcessFinishedEvent -= HandleProcessFinishedSelectPictures;

            SetPictureCount();
            BackToEditView();
        }

        private void SetFileCount()
        {
            // Counts again after selection using the same owner key as SelectFiles.
            var files = AttachedFileRepository.FindByOwner(Current.Id ?? TMP_FILE_ID);
            EditProbenahmeViewModel.AnzahlSelectedFiles = files.Count(af => af.FileType == AttachedFileType.afGeneric).ToString();         
        }

        private void SetPictureCount()
        {
            // Uses TMP_PICTURE_ID for records without an Id, matching SelectPictures.
            var files = AttachedFileRepository.FindByOwner(Current.Id ?? TMP_PICTURE_ID);
            EditProbenahmeViewModel.AnzahlSelectedPics = files.Count(af => af.FileType == AttachedFileType.afImage).ToString();
            
        }

        protected override void SetValidationMessages(string messages)
        {
            // Validation text is shown on the edit view before the base class handles it.
            EditProbenahmeViewModel.InfoMessage = messages;
            base.SetValidationMessages(messages);
        }

        #endregion

        #region public Properties

        /// <summary>
        /// Optional callback invoked by AfterSuccessfullStore with the stored record.
        /// </summary>
        public Action<ProbenahmeBase> AfterStoredAction { get; set; }

        #endregion

        public void OnConfigurationChanged(object sender, EventArgs e)
        {
            // Passes the account from the user settings to the main form; SetConfiguration ignores
            // a null account or a missing form.
            SetConfiguration(ConfigurationService.GetFbUserSettings().Account);
        }

        protected override void SetupFinishedPage(TProbenahmeBase result, ProcessStepFinishDocumentationViewModel processStepFinishDocumentationViewModel, DocumentOutputSettingsController documentOutputSettingsController)
        {
            // Resets the info text and fills the localized headings.
            processStepFinishDocumentationViewModel.InfoText = null;
            processStepFinishDocumentationViewModel.Heading = i18N.Loc("ProbenahmeHeading");
            processStepFinishDocumentationViewModel.SubHeading = i18N.Loc("ProbenahmeSubHeading");
            processStepFinishDocumentationViewModel.InfoHeading = i18N.Loc("ProbenahmeInfoHeading");
            // Output selection on the finish page follows Current.FormAttachedDocuments.
            documentOutputSettingsController.SetSelectionByFormAttachedDocuments(Current.FormAttachedDocuments);

            List<Tuple<string, string>> infoTextList = new List<Tuple<string, string>>();

            if (result.Betrieb != null)
            {
                infoTextList.Add(new Tuple<string, string>(i18N.Loc("Probenummer"), String.Format("{0}", result.Nummer)));
                // The additional designation goes on a new line only when it is not null.
                infoTextList.Add(new Tuple<string, string>(i18N.Loc("Betrieb"), String.Format("{0}{1}{2}", result.Betrieb.Bezeichnung, (result.Betrieb.Zusatzbezeichnung != null ? "\n" : ""), result.Betrieb.Zusatzbezeichnung)));
            }

            // The sync row appears only when multi-day company visits are enabled. Any State other
            // than OPEN shows the "Ja" text; OPEN shows "Nein".
            if (ConfigurationService.GetLicenseInfo().GetFachbereichSettings().IsBetriebsBesuchMehrtaegigEnabled)
                infoTextList.Add(result.State != MutableState.OPEN ? new Tuple<string, string>(i18N.Loc("IsSync"), i18N.Loc("Ja")) : new Tuple<string, string>(i18N.Loc("IsSync"), i18N.Loc("Nein")));

            // An empty list is handed over as null.
            processStepFinishDocumentationViewModel.InfoTextList = infoTextList.Count > 0 ? infoTextList : null;
        }

        #region IDocumentationControllerBaseFuctions Members

        public void StartNew(DocumentationNewOptions options)
        {
            // Adapter for the non-generic interface; it starts a new documentation.
            StartDocumentationNew(options);
        }

        public ProbenahmeBase GetCurrent()
        {
            return Current;
        }

        public void StartEdit(ProbenahmeBase editabledObject, DocumentationEditOptions editOptions = null)
        {
            // A ProbenahmeBase of another subtype arrives here as null.
            StartDocumentationEdit(editabledObject as TProbenahmeBase, editOptions);
        }

        public void SetCurrentObject(object currentObj)
        {
            // The as-cast sets Current to null when the object is not a TProbenahmeBase.
            Current = currentObj as TProbenahmeBase;
        }

        public Action<TaetigkeitBase> GetStoreDelegate()
        {
            // The TaetigkeitBase argument is ignored; the delegate only runs StoreCommand.
            return obj => StoreCommand.Execute(null);
        }
        #endregion

        public object GetDocumentView(int index = -1)
        {
            // A negative index means the main form's view; zero or more indexes the form providers
            // of the active attachment. Null is returned when the respective source is missing.
            if (index < 0)
            {
                //Result page
                if (extBaseWithView != null)
                    return extBaseWithView.Item1;
                else
                    return null;
            }
            if (activeAttachmentExtension == null) return null;
            
            return activeAttachmentExtension.ExtensionInterface.GetFormProviders()[index].Item1;
        }

        public List<AttachedDocument> CreateAttachedDocuments()
        {
            List<AttachedDocument> result = new List<AttachedDocument>();
            // Null documents returned by the main form are filtered out.
            if (extBaseWithView != null && extBaseWithView.Item2.ExtensionInterface != null)
            {
                result.AddRange(extBaseWithView.Item2.ExtensionInterface.CreateAttachedDocuments().Where(doc=>doc!=null));
            }
            return result;
        }

        public List<AttachedDocument> CreateCombinedAttachedDocuments()
        {
            List<AttachedDocument> result = new List<AttachedDocument>();
            // Only containers whose ExtensionInfo sets GeneratesAttachedDocuments contribute, with
            // null entries removed.
            foreach (var extContainer in loadedAttachmentExtensions)
            {
                if (extContainer.ExtensionInfo.GeneratesAttachedDocuments)
                {
                    result.AddRange(extContainer.ExtensionInterface.CreateCombinedAttachedDocuments().Where(doc => doc != null));
                }
            }
            return result;
        }

        public TProbenahmeBase GetProbenahmeResult(int index = -1)
        {
            //Caller doesnt' ought to know what she's calling, so write a GetResult method
            if (index < 0)
            {
                //Result page
                if (extBaseWithView != null)
                {
                    // For the main form, before-unload actions run before GetResult. For
                    // attachment pages, GetResult runs first and the actions follow.
                    extBaseWithView.Item2.ExtensionInterface.InvokeActionsBeforeViewUnloads();
                    return extBaseWithView.Item2.ExtensionInterface.GetResult(default(TProbenahmeBase));
                }
                // Without a main form the default value, null, is returned.
                return default(TProbenahmeBase);
            }
            // The index addresses a provider of activeAttachmentExtension only; no other container
            // is read.
            var result = activeAttachmentExtension.ExtensionInterface.GetFormProviders()[index].Item2.GetResult(default(TProbenahmeBase));
            activeAttachmentExtension.ExtensionInterface.GetFormProviders()[index].Item2.InvokeActionsBeforeViewUnloads();
            return result;
        }

        public int GetActiveAttachmentFormProviderCount()
        {
            // Zero when no attachment is active, which makes page checks skip reading results.
            if (activeAttachmentExtension == null || activeAttachmentExtension.ExtensionInterface == null) return 0;
            return activeAttachmentExtension.ExtensionInterface.GetFormProviders().Count;
        }

        public int GetLoadedAttachmentExtensionCount()
        {
            // Zero before any attachments are loaded.
            if (loadedAttachmentExtensions == null) return 0;
            return loadedAttachmentExtensions.Count;
        }

        public void SetConfiguration(Account account)
        {
            // Does nothing without a main form, and only a non-null account is passed on.
            if (extBaseWithView == null || extBaseWithView.Item2.ExtensionInterface == null) return;
            if (account != null)
            {
                extBaseWithView.Item2.ExtensionInterface.SetAccount(account);
            }
        }

        public void SetActiveAttachment(int index = 0)
        {
            if (loadedAttachmentExtensions != null)
            {
                // Selects the container at index; the callers keep index within the loaded count.
                activeAttachmentExtension = loadedAttachmentExtensions[index];
            }
        }

        public string GetAttachmentTitle()
        {
            if (activeAttachmentExtension == null) return null;
            // Null when no attachment is active; otherwise the container's own title.
            return activeAttachmentExtension.ExtensionInterface.GetContainerTitle();
        }

        public int LoadAttachmentExtensions(IList<AvailableAttachmentViewType> availableAttachments)
        {
            int count = 0;
            IList<ExtensionBase<IExtensionFormProviderContainer<TProbenahmeBase>>> loadedContainers = new List<ExtensionBase<IExtensionFormProviderContainer<TProbenahmeBase>>>();
            // Only entries ticked for creation are loaded; an extension that fails to load is
            // skipped and not counted.
            foreach (AvailableAttachmentViewType availableAttachment in availableAttachments.Where(val => val.IsCreateAttachment))
            {
                var ext = ExtensionManager.LoadExtension<IExtensionFormProviderContainer<TProbenahmeBase>>(availableAttachment.Identifier);
                if (ext != null)
                {
                    loadedContainers.Add(ext);
                    count++;
                }
            }

            // The old list is replaced as a whole, so the return value equals the new list's
            // count.
            loadedAttachmentExtensions = loadedContainers;

            return count;
        }

        public IList<AvailableAttachmentViewType> GetAvailableAttachments()
        {
            List<AvailableAttachmentViewType> result = new List<AvailableAttachmentViewType>();

            if (ConfigurationService.GetLicenseInfo().GetFachbereichSettings().ProbenahmeAttachments != null)
            {
                // Every attachment id in the license settings is loaded once to build the entry
                // and read its title. Ids whose extension does not load are left out.
                foreach (var extid in ConfigurationService.GetLicenseInfo().GetFachbereichSettings().ProbenahmeAttachments)
                {
                    //Load all attachements
                    var ext = ExtensionManager.LoadExtension<IExtensionFormProviderContainer<TProbenahmeBase>>(extid);
                    if (ext != null)
                    {
                        var att = new AvailableAttachmentViewType(ext.ExtensionInfo, ConfigurationService, this.ControllerState.IsNew);
                        att.Title = ext.ExtensionInterface.GetContainerTitle();
                        result.Add(att);
                    }
                } 
            }
            return result;
        }

        public ExtensionInfo GetActiveAttachmentExtensionInfo()
        {
            // Null when no attachment is active.
            return activeAttachmentExtension != null ? activeAttachmentExtension.ExtensionInfo : null;
        }

        public void InitializeExtionsionFormProviderContainer(TProbenahmeBase probenahmeBase)
        {
            try
            {
                //Initialize a single attachement
                activeAttachmentExtension.ExtensionInterface.InitialiseExtensionFormProviderContainer(Container, this.CatalogEntryRepository, Container.GetExportedValue<IXpsHelperService>(), Container.GetExportedValue<IControlStylingService>(), probenahmeBase, GetExtentsionFormModeForAttachement(probenahmeBase, currentExtensionFormMode, GetActiveAttachmentExtensionInfo().Identifier));
                if (activeAttachmentExtension.ExtensionInterface.GetFormProviders() != null)
                {
                    // Each page's validity is routed to HandleAttachmentViewModelValidChanged;
                    // DisconnectValidationEvents removes these handlers after a store.
                    foreach (var form in activeAttachmentExtension.ExtensionInterface.GetFormProviders())
                    {
                        form.Item2.ViewModelValidityChanged += HandleAttachmentViewModelValidChanged;
                    }
                }

            }
            catch (Exception e)
            {
                // Failures are logged and shown to the user, not rethrown, so the caller still
                // continues to show the page.
                logger.Error("Loading Extension failed (20140228131819): {0},{1}",e.Message,e.StackTrace);
                MessageWindowService.ShowErrorMessage(i18N.Loc("Error_FormFail_Caption"), i18N.Loc("Error_FormFail"));
            }        
        }
    }
}
