/*
 * Runs the KennzeichnungsKontrolle step of a Kontrolle documentation process and the controller's
 * lifecycle hooks around it. The constructor resolves repositories and services from the
 * composition container, builds the base view model and subscribes to Betrieb changes. When the
 * license enables the step, InitializeKennzeichnungsKontrolle creates that step's view model and
 * commands and registers it in bindingInfos. PrepareDocumentation later reloads the Betrieb for
 * edits, resets per-run state and binds every registered view model to Current in registration
 * order. The overrides offer process-step commands only where the license allows them, persist
 * related data after a store and tear down sub-views on clean-up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.Controllers.SelectFilesControllers;
using MobileClientXT.Applications.Controllers.SelectPicturesControllers;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.ViewModels.Kontrolle;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Extensions;
using MobileClientXT.Domain.Settings;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using MobileClientXT.RemoteServices;
using MobileClientXT.Applications.Controllers.ProbenahmeControllers;
using MobileClientXT.Applications.EventArguments;
using MobileClientXT.Applications.ViewTypes;


namespace MobileClientXT.Applications.Controllers.KontrolleControllers
{
    public abstract partial class DocumentKontrolleBaseController<TKontrolleBase> : DocumentationControllerBase<TKontrolleBase>, IDocumentationControllerBaseFuctions<KontrolleBase>
        where TKontrolleBase : KontrolleBase, new()
    {
		/// <summary>
		/// Returns early when the license disables the step, so neither the view model nor any
		/// command is created and no handler is subscribed. Otherwise it wires every position
		/// command into the step's view model and registers that view model so
		/// ExecuteViewModelBindings binds it to Current.
		/// </summary>
		protected void InitializeKennzeichnungsKontrolle()
		{
		    if (!configurationService.GetLicenseInfo().IsKontrolleProcessStepEnabled(KontrolleProcessStepElement.CheckKennzeichnungsKontrolle))
		    {
                return;
		    }
            
		    documentKennzeichnungsKontrolleViewModel = ProvideKennzeichnungsKontrolleBaseViewModel();
			// One DelegateCommand instance is stored both in the field and on the base view model,
			// so both refer to the same command.
			DocumentKontrolleBaseViewModel.DocumentKennzeichnungsKontrolleCommand = DocumentKennzeichnungsKontrolleCommand = new DelegateCommand(DocumentKennzeichungsKontrolle);
			addKennzeichnungsKontrollPositionCommand = new DelegateCommand(AddKennzeichnungsKontrollPosition);
			deleteKennzeichnungsKontrollPositionCommand = new DelegateCommand(DeleteKennzeichnungsKontrollPosition);
			setKkpKontrolliertCommand = new DelegateCommand(SetKkpKontrolliert);
			// Only the copy command has a CanExecute predicate, so the view can disable it for
			// positions that must not be duplicated.
			copyPasteCommand = new DelegateCommand(CopyAndPasteKennzeichnungsKontrollPosition, CanCopyAndPasteKennzeichnungsKontrollPosition);
			addFromProbenahmenCommand = new DelegateCommand(CreatePositionsFromProbenahmen);
		    addFromSortimentCommand = new DelegateCommand(CreatePositionsFromSortiment);
			documentKennzeichnungsKontrolleViewModel.AddKennzeichnungsKontrollPositionCommand = addKennzeichnungsKontrollPositionCommand;
			documentKennzeichnungsKontrolleViewModel.DeleteKennzeichnungsKontrollPositionCommand = deleteKennzeichnungsKontrollPositionCommand;
			documentKennzeichnungsKontrolleViewModel.SetKkpKontrolliertCommand = setKkpKontrolliertCommand;
			documentKennzeichnungsKontrolleViewModel.CopyPasteCommand = copyPasteCommand;
			documentKennzeichnungsKontrolleViewModel.AddFromProbenahmenCommand = addFromProbenahmenCommand;
		    documentKennzeichnungsKontrolleViewModel.AddFromSortimentCommand = addFromSortimentCommand;
            
			documentKennzeichnungsKontrolleViewModel.ViewModelValidityChanged += HandleViewModelValidChanged;
            // This is a second subscription to BetriebModifiedEvent; the constructor adds the
            // first. HandleChangedSortiment reads CurrentBetrieb, which the constructor's handler
            // assigns, and handlers run in subscription order.
            BetriebCentralService.BetriebModifiedEvent += HandleChangedSortiment;
			// Once registered, this view model takes part in every later ExecuteViewModelBindings
			// run, for new and edited Kontrollen alike.
			bindingInfos.Add(new BindingInfo(documentKennzeichnungsKontrolleViewModel, true, null, null));
		}

		/// <summary>
		/// Handle changes of the sortiment list, which can cause relations of KennzeichnungsKontrolleBase to become invalid.
		/// </summary>
		/// <param name="sender">Caller of the event</param>
		/// <param name="e">Event arguments</param>
		private void HandleChangedSortiment(object sender, BetriebModifiedEventArg e)
		{
            // Skips the update when the event carries no Betrieb or sortiment list, or when the
            // step view model or its list has not been prepared. The comparison below uses the
            // filtered list of CurrentBetrieb, not the list on the event.
            if (e.ModifiedBetrieb != null && e.ModifiedBetrieb.SortimentsPositionList != null && documentKennzeichnungsKontrolleViewModel != null &&
                documentKennzeichnungsKontrolleViewModel.KennzeichnungsKontrollPositionList != null)
		    {
		        List<SortimentsPositionBase> sortimentsList = GetSortimentsPositionList();
		        foreach (var kkpvt in documentKennzeichnungsKontrolleViewModel.KennzeichnungsKontrollPositionList)
		        {
		            // For a position without SortimentsPosition the predicate is false for every
		            // entry, so matchingSortiment is null and the reset is harmless. Example:
		            // positions referencing Ids 5 and 9, non-deleted sortiment {5, 7}: position 9
		            // loses its SortimentsPosition and position 5 keeps it.
		            var matchingSortiment = sortimentsList.FirstOrDefault(sort => (kkpvt.SortimentsPosition != null && sort.Id == kkpvt.SortimentsPosition.Id));
                    if (matchingSortiment == null)
		            {
		                // Sortiment currently not part of the sortiment list of the last modified betrieb, so remove it
		                kkpvt.SortimentsPosition = null;
		            }
		        }
		    }
		}

		/// <summary>
		/// Prepare KennzeichnungsKontrolle
		/// </summary>
		/// <param name="betrieb">Betrieb of the kontrolle</param>
		/// <param name="isNew">Flag indication if kontrolle is new or existing</param>
		protected virtual void PrepareKennzeichnungsKontrolle(Betrieb betrieb, bool isNew = false)
		{
            // Same license gate as InitializeKennzeichnungsKontrolle, so the step view model is
            // only touched when that method created it.
            if (!configurationService.GetLicenseInfo().IsKontrolleProcessStepEnabled(KontrolleProcessStepElement.CheckKennzeichnungsKontrolle))
            {
                return;
            }
            
            // Replaces the list and catalog with new empty instances, which discards any positions
            // from a previous run.
            documentKennzeichnungsKontrolleViewModel.KennzeichnungsKontrollPositionList = new ObservableCollection<KennzeichnungsKontrollPositionBaseViewType>();
            documentKennzeichnungsKontrolleViewModel.KontrollPunkteCatalog = new List<KontrollPunkteCatalogEntry>();
		}

        private void SelectFirstEntry()
        {
            // Select first entry in non-empty list
            if (documentKennzeichnungsKontrolleViewModel.KennzeichnungsKontrollPositionList != null)
            {
                // FirstOrDefault leaves the selection null when the list is empty.
                documentKennzeichnungsKontrolleViewModel.SelectedKennzeichnungsKontrollPosition = documentKennzeichnungsKontrolleViewModel.KennzeichnungsKontrollPositionList.FirstOrDefault();
            }
        }

	    private bool CanCopyAndPasteKennzeichnungsKontrollPosition(object kkp)
	    {
	        // Returns false for null or for any other type. Positions created from a Probenahme
	        // cannot be duplicated, which keeps at most one position per Probenahme.
	        return kkp is KennzeichnungsKontrollPositionBaseViewType && (kkp as KennzeichnungsKontrollPositionBaseViewType).Probenahme == null;
	    }

		private void CopyAndPasteKennzeichnungsKontrollPosition(object kkp)
		{
            // The type is checked again because the command can be executed without consulting
            // CanCopyAndPaste.
            if (kkp is KennzeichnungsKontrollPositionBaseViewType)
            {
                KennzeichnungsKontrollPositionBaseViewType kkpViewType = kkp as KennzeichnungsKontrollPositionBaseViewType;

                // Nothing changes unless the user confirms the question.
                if (MessageWindowService.ShowQuestionYesNo(i18N.Loc("KennzeichnungsKPCopyPaste_Title"),
                    i18N.Loc("KennzeichnungsKPCopyPaste")))
			    {
			        KennzeichnungsKontrollPositionBaseViewType copy = CloneKennzeichnungsKontrollPositionBaseViewType(kkpViewType);
			        // The clone goes directly after its original. Example: [A, B, C] with B copied
			        // gives IndexOf 1, insert at 2, result [A, B, B', C]. If the original is not
			        // in the list, IndexOf returns -1 and the clone is inserted at index 0.
			        documentKennzeichnungsKontrolleViewModel.KennzeichnungsKontrollPositionList.Insert(
			            documentKennzeichnungsKontrolleViewModel.KennzeichnungsKontrollPositionList.IndexOf(kkpViewType) + 1, copy);
			        documentKennzeichnungsKontrolleViewModel.SelectedKennzeichnungsKontrollPosition = copy;
			    }
            }
		}
        
		/// <summary>
		/// AllowStartSubProcess can veto opening the step. The detail view is replaced between the
		/// fade-out and fade-in calls, and the selection is refreshed before the view is shown.
		/// </summary>
		private void DocumentKennzeichungsKontrolle()
        {
            if (!AllowStartSubProcess())
                return;

			DocumentKontrolleBaseViewModel.FadeOutDocumentationDetail();
			ProcessContainerViewModel.ProcessStepTitle = i18N.Loc("HEADER_KONTROLLE", i18N.Loc("KennzeichnungsKontrolle"));

			documentKennzeichnungsKontrolleViewModel.UpdateSelectedKennzeichnungsKontrollPosition();
			DocumentKontrolleBaseViewModel.KontrolleDetailView = documentKennzeichnungsKontrolleViewModel.View;
			DocumentKontrolleBaseViewModel.FadeInDocumentationDetail();
			DocumentKontrolleBaseViewModel.RecalcBoundings();
		}

		private void AddKennzeichnungsKontrollPosition()
		{
			// Appends a new position at the end of the list and selects it. The list must already
			// have been created by PrepareKennzeichnungsKontrolle.
			var kkp = ProvideKennzeichnungsKontrollPosViewType();
			documentKennzeichnungsKontrolleViewModel.KennzeichnungsKontrollPositionList.Add(kkp);
			documentKennzeichnungsKontrolleViewModel.SelectedKennzeichnungsKontrollPosition = kkp;
		}

		private void CreatePositionsFromProbenahmen()
		{
			IEnumerable<ProbenahmeBase> selectedProbenahmen = ProvideCorrespondingKkpProben();
			foreach (var fmProbenahme in selectedProbenahmen)
			{
				// Adds a position only when no existing position references a Probenahme with the
				// same Id; All is true on an empty list. Example: existing positions hold
				// Probenahme 3, selected {3, 4}: only 4 is added, so repeating the action creates
				// no duplicates. With a null list nothing is added.
				if (documentKennzeichnungsKontrolleViewModel.KennzeichnungsKontrollPositionList != null &&
					documentKennzeichnungsKontrolleViewModel.KennzeichnungsKontrollPositionList.All(kkp => kkp.Probenahme == null || (kkp.Probenahme.Id != fmProbenahme.Id)))
				{
					AddKennzeichnungsKontrollPositionBasedOnProbenahme(fmProbenahme);
				}
			}
            // Selects the first position of the whole list, not the first one just added.
            SelectFirstEntry();
        }

        /// <summary>
        /// Get the sortiments position list of the current betrieb, while ignoring the deleted ones
        /// </summary>
        /// <returns>Non-deleted sortiment positions since last business process</returns>
        protected List<SortimentsPositionBase> GetSortimentsPositionList()
        {
            // Keeps only entries whose Deleted is 0. ToList returns a new list, so callers can
            // remove entries without changing the Betrieb. A null SortimentsPositionList makes
            // Where throw, so callers check it first.
            return CurrentBetrieb.SortimentsPositionList.Where(so => so.Deleted == 0).ToList();
        }

		/// <summary>
		/// Creates one position for each non-deleted sortiment entry that no existing position
		/// references yet. Example: sortiment {1, 2, 3} and a position referencing 2 adds positions
		/// for 1 and 3.
		/// </summary>
		private void CreatePositionsFromSortiment()
		{
            if (CurrentBetrieb.SortimentsPositionList != null && documentKennzeichnungsKontrolleViewModel != null &&
                documentKennzeichnungsKontrolleViewModel.KennzeichnungsKontrollPositionList != null)
			{
				List<SortimentsPositionBase> sortimentsList = GetSortimentsPositionList();
				foreach (var kkpvt in documentKennzeichnungsKontrolleViewModel.KennzeichnungsKontrollPositionList)
				{
                    // remove already added sortiments positions
                    var matchingSortiment = sortimentsList.FirstOrDefault(sort => (kkpvt.SortimentsPosition != null && sort.Id == kkpvt.SortimentsPosition.Id));
                    if (matchingSortiment != null)
				    {
				        // Removes the entry only from the local copy, not from the Betrieb's own
				        // list.
				        sortimentsList.Remove(matchingSortiment);
				    }
				}

				foreach (var sortimentsPosition in sortimentsList)
				{
					AddKennzeichnungsKontrollPositonBasedOnSortiment(sortimentsPosition);
				}
                // The first entry is selected only when the guard above passed.
                SelectFirstEntry();
			}
		}

		private void DeleteKennzeichnungsKontrollPosition(object kkp)
		{
            if (kkp is KennzeichnungsKontrollPositionBaseViewType)
            {
                KennzeichnungsKontrollPositionBaseViewType kkpViewType = kkp as KennzeichnungsKontrollPositionBaseViewType;
                // Nothing is removed unless the user confirms.
                if (MessageWindowService.ShowQuestionYesNo(i18N.Loc("KennzeichnungsKPEntfernen_Title"),
                    i18N.Loc("KennzeichnungsKPEntfernen")))
                {
                    // The next selection is computed while the deleted position is still in the
                    // list and still selected, so FindNextSelectedItem sees the list in that
                    // state.
                    KennzeichnungsKontrollPositionBaseViewType selectedKkp = FindNextSelectedItem(documentKennzeichnungsKontrolleViewModel.KennzeichnungsKontrollPositionList, kkpViewType,
                        documentKennzeichnungsKontrolleViewModel.SelectedKennzeichnungsKontrollPosition);
                    documentKennzeichnungsKontrolleViewModel.SelectedKennzeichnungsKontrollPosition = selectedKkp;
                    // ResetKkpArt runs before the position leaves the list, and KpViewType is
                    // cleared only after removal. RenewInfoMessage then reflects the shortened
                    // list.
                    ResetKkpArt(kkpViewType);
                    documentKennzeichnungsKontrolleViewModel.KennzeichnungsKontrollPositionList.Remove(kkpViewType);
                    kkpViewType.KpViewType = null;
					RenewInfoMessage();
                }
            }
		}

		private void SetKkpKontrolliert(object kkp)
		{
			if (kkp is KennzeichnungsKontrollPositionBaseViewType)
			{
				KennzeichnungsKontrollPositionBaseViewType kkpViewType = kkp as KennzeichnungsKontrollPositionBaseViewType;
				// A position whose KpViewType is marked IsVerstoss keeps its IsKontrolliert state.
				// Any other position toggles it on each call. KpViewType must not be null here.
				if (!kkpViewType.KpViewType.IsVerstoss)
				{
					kkpViewType.KpViewType.IsKontrolliert = !kkpViewType.KpViewType.IsKontrolliert;
				}
			}
		}

		/// <summary>
		/// Returns the instance held in the view model's catalog that Equals the given entry,
		/// rather than the passed instance. Returns null when either argument is null or when
		/// nothing matches.
		/// </summary>
		protected TCatEntry FindMatchingCatEntryInVmCatalog<TCatEntry>(IEnumerable<TCatEntry> vmCatalog, TCatEntry searchFor) where TCatEntry : CommonCatalogEntry
		{
			if (vmCatalog == null || searchFor == null)
			{
				return null;
			}

			return vmCatalog.FirstOrDefault(catEntry => catEntry.Equals(searchFor));
		}

        private bool allowOverallSorting = true;

        /// <summary>
        /// DocumentKontrolleBaseController constructor
        /// </summary>
        /// <param name="container"></param>
        protected DocumentKontrolleBaseController(CompositionContainer container) : base(container)
        {
            // Set base class properties
            ControllerState.ShowFinishPage = true;
            ControllerProcessId = "DocumentKontrolleBase";
            i18N = new I18N("MobileClientXT.Applications:Loc.DocumentKontrolleBaseControllerRes");

            // The constructor resolves its collaborators through the composition container, so the
            // matching exports must be registered before the controller is built.
            container.GetExportedValue<ConfigurationController>().ConfigurationChangedEvent += OnConfigurationChanged;
            // Both commands must exist before IntializeBase runs, because it copies them into the
            // view model; created later, the view model would get null.
            selectPicturesCommand = new DelegateCommand(AddPictures2Kontrolle, CanAddPictures);
            selectFilesCommand = new DelegateCommand(AddFiles2Kontrolle, CanAddFiles);
            catalogEntryRepository = container.GetExportedValue<ICatalogEntryRepository>();
            betriebRepository = container.GetExportedValue<IBetriebRepository>();
            betriebsAbteilungRepository = container.GetExportedValue<IBetriebsAbteilungRepository>();
            betriebsPersonalRepository = container.GetExportedValue<IBetriebsPersonalRepository>();
            terminRepository = container.GetExportedValue<ITerminRepository>();
            configurationService = container.GetExportedValue<IConfigurationService>();
            betriebsBesuchService = container.GetExportedValue<IBetriebsBesuchService>();
            attachedDocumentRepository = container.GetExportedValue<IAttachedDocumentRepository>();

            selectPicturesControllerFactory = new SelectPicturesControllerFactory();
            selectFilesControllerFactory = new SelectFilesControllerFactory();
            // bindingInfos is created here so the Initialize methods can add to it and
            // PrepareDocumentation can iterate it.
            bindingInfos = new List<BindingInfo>();
            IntializeBase();

            BetriebCentralService.BetriebModifiedEvent += BetriebCentralServiceOnBetriebModifedEvent;

            // EditView depends on the view model created in IntializeBase, so this assignment must
            // stay after that call.
            EditView = DocumentKontrolleBaseViewModel.View as IView;
        }

        private void BetriebCentralServiceOnBetriebModifedEvent(object sender, BetriebModifiedEventArg betriebModifedEventArg)
        {
            // Every modification event replaces both CurrentBetrieb and the Betrieb of Current;
            // the code does not compare Ids. Current must be set when the event fires.
            CurrentBetrieb = betriebModifedEventArg.ModifiedBetrieb;
            Current.Betrieb = betriebModifedEventArg.ModifiedBetrieb;
            RenewInfoMessage();
        }
        
        private void IntializeBase()
        {
            DocumentKontrolleBaseViewModel = ViewFactoryService.CreateViewWithViewModel<DocumentKontrolleBaseViewModel>();
            DocumentKontrolleBaseViewModel.BackCommand = LeaveProcessCommand;
            DocumentKontrolleBaseViewModel.AbortProcessCommand = AbortProcessCommand;
            DocumentKontrolleBaseViewModel.StoreCommand = StoreCommand;
            DocumentKontrolleBaseViewModel.SaveCommand = SaveCommand;
            DocumentKontrolleBaseViewModel.AddKontrollBereichCommand = ShellViewModel.ShowBuisnessInfoPaneCommand;
            DocumentKontrolleBaseViewModel.IsSaveButtonVisible = false;
            // The picture and file commands are offered only when license info exists and the
            // feature is enabled; otherwise the view model gets null. InitializeEditView sets
            // SelectPicsCommand again when the edit view is built.
            DocumentKontrolleBaseViewModel.SelectPicsCommand = ConfigurationService.GetLicenseInfo() != null && ConfigurationService.GetLicenseInfo().ImagesEnabled ? selectPicturesCommand : null;
            DocumentKontrolleBaseViewModel.SelectFilesCommand = ConfigurationService.GetLicenseInfo() != null && ConfigurationService.GetLicenseInfo().FilesEnabled ? selectFilesCommand : null;
            DocumentKontrolleBaseViewModel.InfoMessage = null;
        }
        
        /// <summary>
        /// Sets the mobile process and CurrentBetrieb, then starts each run with an empty error
        /// dictionary so errors from a previous run are not kept.
        /// </summary>
        public virtual void PrepareDocumentationKontrolle(Betrieb betrieb, bool isNew = false)
        {
            // Prepare kontrolle related data
            PrepareKontrolle(betrieb);

            // initialize object for new check errors
            viewModelErrors = new Dictionary<string, Tuple<string, string>>();
        }

        /// <summary>
        /// Set the state AttachedInfo for each checkbox depending whether a pciture is attached or not
        /// </summary>
        protected virtual void SetPictureAttachedInfo()
        {
            // Without available checklists there is nothing to mark.
            if (DocumentKontrolleBaseChecklistViewModel.AvailableChecklists == null)
            {
                return;
            }

            foreach (var checklist in DocumentKontrolleBaseChecklistViewModel.AvailableChecklists.Where(ckl => ckl.LoadedChecklist != null))
            {
                // Flatten(false) walks the checkboxes of each loaded checklist. The repository is
                // queried once per checkbox, and IsPictureAttached is true when at least one file
                // is owned by the checkbox's ResultId.
                foreach (var checkbox in checklist.LoadedChecklist.Flatten(false))
                {
                    var attachedFiles = AttachedFileRepository.FindByOwner(checkbox.ResultId);
                    checkbox.IsPictureAttached = attachedFiles.Count > 0;
                }
            }
        }

        protected void PrepareKontrolle(Betrieb betrieb)
        {
            // Setting mobil process -> used by the configurationService to decide what to store for a given process 
            MobilProcessService.SetProcess(MobilProcessService.MobilProcess.Kontrolle, false);
            // Later steps read the Betrieb from CurrentBetrieb, so this assignment must happen
            // before them.
            CurrentBetrieb = betrieb;
        }

        /// <summary>
        /// Hook up viewModels with DomainModels (Kontrolle)
        /// </summary>
        private void ExecuteViewModelBindings(bool isNew)
        {
            // Processes bindings in registration order. Each BeforeAction and AfterAction receives
            // its own BindingInfo and runs even when binding is skipped. Example: a new Kontrolle
            // and a binding that is not flagged for new Kontrollen runs only its actions; when
            // editing, every view model is bound to Current.
            foreach (var bindingInfoItem in bindingInfos)
            {
                if (bindingInfoItem.BeforeAction != null)
                {
                    bindingInfoItem.BeforeAction(bindingInfoItem);
                }

                if (!isNew || bindingInfoItem.BindNewKontrolleToViewModel)
                {
                    bindingInfoItem.ViewModel.BindToViewModel(Current);
                }

                if (bindingInfoItem.AfterAction != null)
                {
                    bindingInfoItem.AfterAction(bindingInfoItem);
                }
            }
        }

        #region overrides
        public override void StartDocumentationNew(DocumentationNewOptions options)
        {
            // The as cast yields null for any other options type, and the next line then fails on
            // Betrieb.
            var kontrollNewOptions = options as DocumentationKontrolleNewOptions;
            // The Betrieb is loaded again by Id from the repository instead of using the instance
            // in the options. Current and its defaults are set before the base call runs.
            var betrieb = betriebRepository.FindById(kontrollNewOptions.Betrieb.Id);
            Current = New(betrieb);
            SetupDefaults(Current, betrieb);
            //prepare data for new kontrolle
            // ReSharper disable once AssignNullToNotNullAttribute
            base.StartDocumentationNew(options);

        }

        public override void StartDocumentationEdit(TKontrolleBase editabledObject, DocumentationEditOptions options = null)
        {
            // Basic business process
            base.StartDocumentationEdit(editabledObject, options);

            // fm specific stuff
            // DocumentKontrolleBasePunktController should reflect also changes on Zubereitung
            if (DocumentKontrolleBasePunktViewModel != null)
            {
                // After the base edit process, the Punkt view model receives the edited Betrieb's
                // Kontrollbereiche, but only if that view model exists.
                DocumentKontrolleBasePunktViewModel.AssignChangedBetriebsAbteilungen(editabledObject.Betrieb.BetriebsKontrollBereicheList);
            }
        }

        protected override void PrepareDocumentation()
        {
            // Only an edited Kontrolle gets a freshly loaded Betrieb. A new one already got one
            // from the repository in StartDocumentationNew.
            if (!ControllerState.IsNew)
            {
                Current.Betrieb = betriebRepository.FindById(Current.Betrieb.Id);
            }

            PrepareDocumentationKontrolle(Current.Betrieb, ControllerState.IsNew);
            // Bindings run after preparation, so they see the current Betrieb and the reset error
            // dictionary.
            ExecuteViewModelBindings(ControllerState.IsNew);
        }

        #region Heading
        protected override string GetProcessHeadingEdit()
        {
            // New and edit modes share the same heading.
            return GetHeading();
        }

        protected override string GetProcessHeadingNew()
        {
            return GetHeading();
        }

        private string GetHeading()
        {
            return i18N.Loc("HEADER_KONTROLLE", i18N.Loc("TermineErledigen"));
        }
        #endregion Heading

        protected override TKontrolleBase InitializeEditView(TKontrolleBase obj)
        {
            // Each process-step command below is offered only when the license enables that step;
            // otherwise the view model gets null. The object is returned unchanged.
            PreprocessViewModels();

            DocumentKontrolleBaseViewModel.SelectFirstProcessStepOnShow = true;
            DocumentKontrolleBaseViewModel.DocumentKontrollPunkteCommand = configurationService.GetLicenseInfo().IsKontrolleProcessStepEnabled(KontrolleProcessStepElement.Kontrollpunkte) ? documentKontrollPunkteCommand : null;
            DocumentKontrolleBaseViewModel.DocumentChecklistsCommand = configurationService.GetLicenseInfo().IsKontrolleProcessStepEnabled(KontrolleProcessStepElement.Checklist) ? documentChecklistsCommand : null;
            DocumentKontrolleBaseViewModel.DocumentRiskChecklistCommand = configurationService.GetLicenseInfo().IsKontrolleProcessStepEnabled(KontrolleProcessStepElement.CheckRisikochecklisten) ? documentRiskChecklistCommand : null;
            DocumentKontrolleBaseViewModel.DocumentAllgemeineKontrolldatenCommand = configurationService.GetLicenseInfo().IsKontrolleProcessStepEnabled(KontrolleProcessStepElement.AllgemeneKontrolldaten) ? documentAllgemeineKontrolldatenCommand : null;
            DocumentKontrolleBaseViewModel.DocumentTermineCommand = configurationService.GetLicenseInfo().IsKontrolleProcessStepEnabled(KontrolleProcessStepElement.Termine) ? documentTermineCommand : null;
            DocumentKontrolleBaseViewModel.DocumentMassnahmenCommand = configurationService.GetLicenseInfo().IsKontrolleProcessStepEnabled(KontrolleProcessStepElement.Masnahmen) ? documentMassnahmenCommand : null;
            DocumentKontrolleBaseViewModel.DocumentAllgemeineKontrolldaten2Command = configurationService.GetLicenseInfo().IsKontrolleProcessStepEnabled(KontrolleProcessStepElement.AllgemeneKontrolldaten2) ? documentAllgemeineKontrolldaten2Command : null;
            DocumentKontrolleBaseViewModel.ShowAttachmentsCommand = configurationService.GetLicenseInfo().IsKontrolleProcessStepEnabled(KontrolleProcessStepElement.Anlagen) ? showAttachmentsCommand : null;
            DocumentKontrolleBaseViewModel.PrintPreviewCommand = configurationService.GetLicenseInfo().IsKontrolleProcessStepEnabled(KontrolleProcessStepElement.Vorschau) ? printPreviewKontrolleCommand : null;

            DocumentKontrolleBaseViewModel.SelectPicsCommand = configurationService.GetLicenseInfo().ImagesEnabled ? selectPicturesCommand : null;

            // The file and picture counts are refreshed each time the edit view is initialized.
            SetFilesCount();
            SetPicturesCount();

            return obj;
        }

        protected override void AfterSuccessfullStore(TKontrolleBase obj)
        {
            // Appointments, the activity entry on the matching Betriebsbesuch and the checklist
            // user settings are saved in that order. The optional AfterStoredAction runs before
            // the base handler.
            StoreTermine(obj);

            betriebsBesuchService.AddTaetigkeitToMatchingBetriebsBesuch(obj.Betrieb, obj);

            SaveChecklistUserSettings();

            if (AfterStoredAction != null)
            {
                AfterStoredAction(obj);
            }

            base.AfterSuccessfullStore(obj);
        }

        protected override void CleanUp()
        {
            // The info message is cleared, then the Kontrollpunkte and print-preview sub-views are
            // closed before the base clean-up runs.
            DocumentKontrolleBaseViewModel.InfoMessage = null;

            ExitKontrollpunkte();
            ExitPrintPreview();

            base.CleanUp();
        }

        protected override void UpdateCommands()
        {
            // Only commands that were created are refreshed; the null checks cover steps that were
            // never set up.
            if (documentChecklistsCommand != null)
            {
                documentChecklistsCommand.RaiseCanExecuteChanged();
            }

            if (printPreviewKontrolleCommand != null)
            {
                printPreviewKontrolleCommand.RaiseCanExecuteChanged();
            }

            if (setChecklistDefaultsCommand != null)
            {
                setChecklistDefaultsCommand.RaiseCanExecuteChanged();
            }

            if (showAttachmentsCommand != null)
            {
                showAttachmentsCommand.RaiseCanExecuteChanged();
            }

            if (printPreviewKontrolleViewModel != null)
            {
                // Signatures in the print preview can be enabled only while the edit view model is
                // valid. Because this runs on every command update, the flag follows each validity
                // change.
                printPreviewKontrolleViewModel.IsEnableSignatures = IsEditViewModelValid;
            }

            base.UpdateCommands();        
        }
        #endregion
    }
}
