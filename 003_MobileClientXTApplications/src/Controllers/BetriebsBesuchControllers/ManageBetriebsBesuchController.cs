/*
 * Runs the process of listing, editing and storing BetriebsBesuch visits, including moving
 * activities (TaetigkeitBase) from one visit to another. Run opens the list view; from there a
 * visit is edited, or a new one is started by picking a Betrieb in a nested BetriebController.
 * Both paths go through the edit transition, which loads the visit, sets currentBetriebsBesuch and
 * clears changeList. Moving activities fills changeList with the receiving visits. InternalStore
 * writes the current visit and every visit in changeList back to the repository, while exiting the
 * process deletes changed visits that were left without activities.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using MobileClientXT.Applications.Controllers.BetriebControllers;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.EventArguments;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.ViewModels.Betriebsbesuch;
using MobileClientXT.Applications.Views.Betriebsbesuch;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using WPFLocalizeExtension.Extensions;

#endregion

namespace MobileClientXT.Applications.Controllers.BetriebsBesuchControllers
{
	[Export]
	public class ManageBetriebsBesuchController : BaseController
	{
		#region Members

		#region Constants

		/// <summary>
		/// Process id passed to RaiseAfterProcessFinishedEvent when the process ends in
		/// InternalExitProcess.
		/// </summary>
		private const string PROCESS_ID_MANAGE_BETRIEBBESUCHE = "ManageBetriebsBesuch";

		/// <summary>
		/// Resource dictionary used for every localized title, question and message this controller
		/// shows.
		/// </summary>
		private const string DICTIONARY = "MobileClientXT.Applications:Loc.ManageBetriebsBesuchControllerRes";

		#endregion

		#region Readonly + Private

		private readonly IBetriebsBesuchRepository betriebsBesuchRepository;

		private readonly IBetriebsBesuchService betriebsBesuchService;

		/// <summary>
		/// Nested Betrieb picker. A confirmed choice starts a new visit, finishing it returns to
		/// the list, and aborting it from inside runs the confirmed exit of this whole process.
		/// </summary>
		private readonly BetriebController selectBetriebController;

		private readonly ManageBetriebsBesuchViewModel manageBetriebsBesuchViewModel;

		private readonly EditBetriebsBesuchViewModel editBetriebsBesuchViewModel;

		#endregion

		#region Command

		private readonly System.Waf.Applications.DelegateCommand exitProcessCommand;

		private readonly System.Waf.Applications.DelegateCommand editCommand;

		private readonly System.Waf.Applications.DelegateCommand backToListCommand;

		private readonly System.Waf.Applications.DelegateCommand backToBetriebSelectCommand;

		private readonly System.Waf.Applications.DelegateCommand storeCommand;

		private readonly System.Waf.Applications.DelegateCommand addCommand;

		private readonly System.Waf.Applications.DelegateCommand removeTaetigkeitCommand;

		private readonly System.Waf.Applications.DelegateCommand attachTaetigkeitCommand;

		private readonly System.Waf.Applications.DelegateCommand toggleRepeatStateCommand;

		#endregion

		#region ProcessTransitions

		private readonly ProcessTransition showBetriebsBesuchListTransition;

		private readonly ProcessTransition showEditBetriebsBesuchTransition;

		#endregion

		#region Repositories

		private readonly IEnumerable<INonGenericBasicRepository> nonGenericBasicRepositories;

		#endregion

		#region Other

		/// <summary>
		/// Holds the edit view model's last reported validity and is the only condition of
		/// storeCommand. Run sets it back to true.
		/// </summary>
		private bool isViewModelValid = true;

		/// <summary>
		/// Visits that received activities moved out of the current visit during this edit. It is
		/// cleared when an edit starts, stored in InternalStore, and scanned on exit. A non-empty
		/// list also makes BackToList ask before leaving.
		/// </summary>
		private List<BetriebsBesuch> changeList;

		/// <summary>
		/// Visit shown in the edit view. The edit transition's function sets it, and InternalStore
		/// binds the view model back into it.
		/// </summary>
		private BetriebsBesuch currentBetriebsBesuch;

		private readonly DocumentOutputSettingsController documentOutputSettingsController;

		private readonly DocumentPreviewController documentPreviewController;

		#endregion

		#endregion

		#region Constructors


		/// <summary>
		/// MEF builds the controller through this constructor. It wires command callbacks, view
		/// model events and the two transitions, but shows nothing until Run is called.
		/// </summary>
		[ImportingConstructor]
		public ManageBetriebsBesuchController(CompositionContainer container, IBetriebsBesuchRepository betriebsBesuchRepository, IBetriebsBesuchService betriebsBesuchService)
			: base(container)
		{
			this.betriebsBesuchRepository = betriebsBesuchRepository;
			
			this.betriebsBesuchService = betriebsBesuchService;
			this.selectBetriebController = new BetriebController(container, true);
			this.selectBetriebController.SafeAddContinueWithObjectHandler(this.HandleBetriebSelected);
			// When the picker finishes, control returns to the visit list, which reloads it.
			this.selectBetriebController.SafeAddAfterProcessFinishedHandler((sender, args) => this.ExecuteBackwardTransition(this.showBetriebsBesuchListTransition, null));
			// The abort handler reports back whether the user confirmed the exit question, so
			// declining keeps both processes open.
			this.selectBetriebController.SafeAddAbortParentProcessHandler((sender, args) => args.Success = this.InternalExitProcess(true));

            this.manageBetriebsBesuchViewModel = this.ViewFactoryService.CreateViewWithViewModel<ManageBetriebsBesuchViewModel>();
			this.editBetriebsBesuchViewModel = this.ViewFactoryService.CreateForDynamicTypedViewModel<EditBetriebsBesuchViewModel>();
			this.nonGenericBasicRepositories = container.GetExportedValues<INonGenericBasicRepository>();
			this.documentPreviewController = this.CreateSingleton(this.documentPreviewController, null);
			// Leaving the document preview goes through BackToList, which asks first if changeList
			// is not empty.
			this.documentPreviewController.AfterProcessFinishedEvent += (sender, args) => this.BackToList();
			this.changeList = new List<BetriebsBesuch>();

			var abortProcessCommand = new System.Waf.Applications.DelegateCommand(() => this.InternalExitProcess(true));
			this.exitProcessCommand = new System.Waf.Applications.DelegateCommand(() => this.InternalExitProcess(false));
			// Edit is enabled only when a visit is selected and its State is one of
			// Transferable.GetValidEditStates.
			this.editCommand = new System.Waf.Applications.DelegateCommand(this.Edit, () => this.manageBetriebsBesuchViewModel.SelectedBetriebsBesuch != null && Transferable.GetValidEditStates().Any(st => st == this.manageBetriebsBesuchViewModel.SelectedBetriebsBesuch.State));
			this.backToListCommand = new System.Waf.Applications.DelegateCommand(this.BackToList);
			// Same picker call as addCommand but with a backward direction. It is used as Back
			// from a new visit's edit view.
			this.backToBetriebSelectCommand = new System.Waf.Applications.DelegateCommand(() => this.selectBetriebController.StartShowSelectBetrieb(new LocTextExtension(DICTIONARY, "BetriebsWaehlen").ResolveValue(), TransitionDirection.tdBackward, null, true));
			this.storeCommand = new System.Waf.Applications.DelegateCommand(this.InternalStore, () => this.isViewModelValid);
			this.addCommand = new System.Waf.Applications.DelegateCommand(() => this.selectBetriebController.StartShowSelectBetrieb(new LocTextExtension(DICTIONARY, "BetriebsWaehlen").ResolveValue(), TransitionDirection.tdForward, null, true));
			this.removeTaetigkeitCommand = new System.Waf.Applications.DelegateCommand(this.RemoveTaetigkeit);
			this.attachTaetigkeitCommand = new System.Waf.Applications.DelegateCommand(this.AttachTaetigkeit);
			// Only visits in the TRANSMISSION_REPEAT state can be toggled.
			this.toggleRepeatStateCommand = new System.Waf.Applications.DelegateCommand(this.ToggleRepeatState, () => this.manageBetriebsBesuchViewModel.SelectedBetriebsBesuch != null && MutableState.TRANSMISSION_REPEAT == this.manageBetriebsBesuchViewModel.SelectedBetriebsBesuch.State);


			this.manageBetriebsBesuchViewModel.BackCommand = this.exitProcessCommand;
			this.manageBetriebsBesuchViewModel.EditCommand = this.editCommand;
			// The default action of the list, such as activating a row, uses the same command as
			// Edit.
			this.manageBetriebsBesuchViewModel.DefaultCommand = this.editCommand;
			this.manageBetriebsBesuchViewModel.AddCommand = this.addCommand;
			this.manageBetriebsBesuchViewModel.ToggleRepeatStateCommand = this.toggleRepeatStateCommand;
			this.editBetriebsBesuchViewModel.BackCommand = this.backToListCommand;
			this.editBetriebsBesuchViewModel.AbortProcessCommand = abortProcessCommand;
			this.editBetriebsBesuchViewModel.StoreCommand = this.storeCommand;
			this.editBetriebsBesuchViewModel.RemoveTaetigkeitCommand = this.removeTaetigkeitCommand;
			this.editBetriebsBesuchViewModel.AttachTaetigkeitCommand = this.attachTaetigkeitCommand;

			this.manageBetriebsBesuchViewModel.PropertyChanged += this.ManageBetriebsBesuchViewModelOnPropertyChanged;
			this.editBetriebsBesuchViewModel.ViewModelValidityChanged += this.EditBetriebsBesuchViewModelValidityChanged;

			// Each time the list is shown, the visits are reloaded by state from the repository
			// and CurrentBetrieb is cleared, so changes stored or deleted elsewhere appear at
			// once.
			this.showBetriebsBesuchListTransition = new ProcessTransition(manageBetriebsBesuchViewModel.View, new LocTextExtension(DICTIONARY, "BetriebsBesuchList").ResolveValue(), (Func<object, object>)(bb =>
				{
					this.manageBetriebsBesuchViewModel.BetriebsBesuchList = this.betriebsBesuchRepository.ListByState(Transferable.GetValidStatesForBetriebsBesuche()).ToList();
					ProcessContainerViewModel.CurrentBetrieb = null;
					return null;
				}));
			// Needs a BetriebsBesuch argument and throws otherwise. A visit with an empty Id has
			// not been stored and is edited as passed. Any other visit is reloaded by Id, so the
			// edit works on a fresh repository instance rather than the list's object. The loaded
			// instance is returned, and callers keep it as currentBetriebsBesuch.
			this.showEditBetriebsBesuchTransition = new ProcessTransition(editBetriebsBesuchViewModel.View, new LocTextExtension(DICTIONARY, "BetriebsBesuchEdit").ResolveValue(), (Func<object, object>)(bb =>
				{
					BetriebsBesuch currBb = bb as BetriebsBesuch;
					if (currBb == null)
					{
						throw new NotSupportedException("BetriebsBesuch object is null!");
					}
					BetriebsBesuch loadedBb = string.IsNullOrEmpty(currBb.Id) ? currBb : this.betriebsBesuchRepository.FindById(currBb.Id);
					ProcessContainerViewModel.CurrentBetrieb = loadedBb.Betrieb;
					StartEditBetriebsBesuch(loadedBb);
					return loadedBb;
				}));

			this.documentOutputSettingsController = new DocumentOutputSettingsController(container);
		}

		/// <summary>
		/// Runs when a Betrieb is chosen in the picker. It creates a new visit for that Betrieb and
		/// the account from the user settings, then opens it in the edit view.
		/// </summary>
		private void HandleBetriebSelected(object sender, ContinueWithObjectEventArgs e)
		{
			// Back from a new visit returns to the picker. Edit switches it back to the list.
			this.editBetriebsBesuchViewModel.BackCommand = this.backToBetriebSelectCommand;
			var bb = this.betriebsBesuchService.CreateNew(e.Value as Betrieb, this.ConfigurationService.GetFbUserSettings().Account);
			this.currentBetriebsBesuch = this.ExecuteForwardTransition(this.showEditBetriebsBesuchTransition, bb) as BetriebsBesuch;
		}

		#endregion

		#region Methods
		// ReSharper disable once UnusedMember.Global
		public void Run()
		{
			this.isViewModelValid = true;
			// The multi-day setting comes from the license each time Run is called, so a change
			// takes effect on the next run.
			this.editBetriebsBesuchViewModel.IsAllowMehrtaegig = this.container.GetExportedValue<IConfigurationService>().GetLicenseInfo().GetFachbereichSettings().IsBetriebsBesuchMehrtaegigEnabled;
			ExecuteTransition(showBetriebsBesuchListTransition, null, TransitionDirection.tdInitial, true, true, TransitionFuncExecution.tfeInitial);
		}

		private void StartEditBetriebsBesuch(BetriebsBesuch bb)
		{	
			this.currentBetriebsBesuch = bb;
			
			this.changeList.Clear();

			this.editBetriebsBesuchViewModel.BindToViewModel(bb);
		}

		/// <summary>
		/// On a selection change, the document output panel is rebuilt from the stored copy of the
		/// selected visit. The documents list flattens the attached documents of all its
		/// activities. For example, two activities holding one and two documents give three
		/// entries.
		/// </summary>
		private void ManageBetriebsBesuchViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
		{
			if (propertyChangedEventArgs.PropertyName == "SelectedBetriebsBesuch")
			{
				// Cleared first, so a visit that cannot be loaded, or has no available documents,
				// shows no panel.
				this.manageBetriebsBesuchViewModel.DocumentOutputSettingsView = null;
				if (this.manageBetriebsBesuchViewModel.SelectedBetriebsBesuch != null)
				{
					List<AttachedDocument> documents;
					{
						var loadedBetriebsBesuch = this.betriebsBesuchRepository.FindById(this.manageBetriebsBesuchViewModel.SelectedBetriebsBesuch.Id);
						if (loadedBetriebsBesuch != null)
						{
							documents = loadedBetriebsBesuch.TaetigkeitList.SelectMany(tb => tb.TaetigkeitBase.AttachedDocuments).ToList();
							this.documentOutputSettingsController.ResetAvailableDocuments(this.manageBetriebsBesuchViewModel.SelectedBetriebsBesuch.IsEmailVersand, true, true, true);
							this.documentOutputSettingsController.AddAvailableDocuments(documents, a => this.documentPreviewController.ShowAttachedDocument(a, loadedBetriebsBesuch, false, false),
								loadedBetriebsBesuch);
							this.manageBetriebsBesuchViewModel.AnzahlSelectedDocuments = this.documentOutputSettingsController.CountDocuments().ToString();
							if (this.documentOutputSettingsController.IsDocumentsAvailable)
							{
								this.manageBetriebsBesuchViewModel.DocumentOutputSettingsView = this.documentOutputSettingsController.ViewModel.View;
							}
						}
					}
					this.manageBetriebsBesuchViewModel.PropagateCommandPropertiesChanged();
				}
				else
				{
					this.manageBetriebsBesuchViewModel.AnzahlSelectedDocuments = null;
				}
			}
			// Runs for every property change, not only a selection change, so the list commands
			// re-check their CanExecute each time.
			UpdateManageBetriebsBesuchViewModelCommands();
		}

		private void EditBetriebsBesuchViewModelValidityChanged(object sender, bool isValid, string errors)
		{
			// Stored so storeCommand's CanExecute can read it, then the edit commands are told to
			// re-query.
			this.isViewModelValid = isValid;
			UpdateEditBetriebBesuchViewModelCommands();
		}

		private void BackToList()
		{
			// Leaves at once if no activity was moved. Otherwise the user must confirm, and
			// answering no stays in the edit view.
			if (!this.changeList.Any() || this.MessageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "AbortHeading").ResolveValue(), new LocTextExtension(DICTIONARY, "AbortQuestion").ResolveValue()))
			{
				this.ExecuteBackwardTransition(this.showBetriebsBesuchListTransition, null);
			}
		}

		private void ToggleRepeatState()
		{
			// Setting the state to UNKNOWN takes the visit out of TRANSMISSION_REPEAT. The list is
			// reloaded because its state filter may now include or drop the visit.
			this.betriebsBesuchRepository.SetState(this.manageBetriebsBesuchViewModel.SelectedBetriebsBesuch, MutableState.UNKNOWN, null);
			this.manageBetriebsBesuchViewModel.BetriebsBesuchList = this.betriebsBesuchRepository.ListByState(Transferable.GetValidStatesForBetriebsBesuche()).ToList();
			this.manageBetriebsBesuchViewModel.PropagateCommandPropertiesChanged();
		}
		private void Edit()
		{
			if (this.manageBetriebsBesuchViewModel.SelectedBetriebsBesuch != null)
			{
				// Resets Back to the list, since HandleBetriebSelected may have pointed it at the
				// picker.
				this.editBetriebsBesuchViewModel.BackCommand = this.backToListCommand;
				
				this.BetriebCentralService.SetCurrentBetrieb(this.manageBetriebsBesuchViewModel.SelectedBetriebsBesuch.Betrieb, true);
				
				this.currentBetriebsBesuch = this.ExecuteForwardTransition(this.showEditBetriebsBesuchTransition, this.manageBetriebsBesuchViewModel.SelectedBetriebsBesuch) as BetriebsBesuch;
			}
		}

		private void UpdateManageBetriebsBesuchViewModelCommands()
		{
			this.exitProcessCommand.RaiseCanExecuteChanged();
			this.editCommand.RaiseCanExecuteChanged();
			this.toggleRepeatStateCommand.RaiseCanExecuteChanged();
		}

		private void UpdateEditBetriebBesuchViewModelCommands()
		{
			this.backToListCommand.RaiseCanExecuteChanged();
			this.storeCommand.RaiseCanExecuteChanged();
		}

		private void RemoveTaetigkeit(object obj)
		{
			// The activity passed in is kept on the view model as DetachedTaetigkeit.
			// AttachTaetigkeit later reads it to finish the move, so the two calls must happen in
			// this order.
			this.editBetriebsBesuchViewModel.DetachedTaetigkeit = obj as TaetigkeitBase;
			if (this.editBetriebsBesuchViewModel.DetachedTaetigkeit == null)
			{
				return;
			}
			// Activities whose State is outside the valid visit states cannot be moved, and only
			// an info message is shown.
			if (!Transferable.GetValidStatesForBetriebsBesuche().Contains(this.editBetriebsBesuchViewModel.DetachedTaetigkeit.State))
			{
				this.MessageWindowService.ShowInfoMessage(new LocTextExtension(DICTIONARY, "AlreadySynced_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "AlreadySynced").ResolveValue());
			}
			else
			{
				// Moving the last remaining activity needs a confirmation, because the current
				// visit would be left empty and deleted on store.
				if (this.editBetriebsBesuchViewModel.SelectedTaetigkeiten.Count > 1 || this.MessageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "LastActivity_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "LastActivity").ResolveValue()))
				{
					// Target candidates are visits in edit states that start on the same calendar
					// day as the activity, or any such visit when multi-day visits are enabled.
					// Examples are an activity at 14:00 and a visit at 08:00 on the same date. The
					// current visit and those already in changeList are left out of this query.
					this.editBetriebsBesuchViewModel.BetriebsBesuchList = new ObservableCollection<BetriebsBesuch>(this.betriebsBesuchRepository
						.ListByState(Transferable.GetValidEditStates()).Where(b => b.StartTime.Date.Equals(this.editBetriebsBesuchViewModel.DetachedTaetigkeit.StartTime.Date) || this.ConfigurationService.GetLicenseInfo().GetFachbereichSettings().IsBetriebsBesuchMehrtaegigEnabled)
						.Where(b => !string.Equals(b.Id, this.currentBetriebsBesuch.Id)).Where(b => !this.changeList.Select(i => i.Id).Contains(b.Id)).ToList());
					// Visits in the change list were excluded from the repository query, and visits
					// created during this session have no Id. Their in-memory instances are appended
					// here so that more activities can be moved onto them.
					foreach (var changedBb in this.changeList)
					{
						this.editBetriebsBesuchViewModel.BetriebsBesuchList.Add(changedBb);
					}
					this.editBetriebsBesuchViewModel.ShowBetriebsBesuchZuordnung();
				}
			}
		}

		private void AttachTaetigkeit(object obj)
		{
			// Without a pending DetachedTaetigkeit from RemoveTaetigkeit, there is nothing to
			// move.
			if (this.editBetriebsBesuchViewModel.DetachedTaetigkeit == null)
			{
				return;
			}
			// First throws if the current visit holds no link with the detached activity's Id.
			this.currentBetriebsBesuch.TaetigkeitList.Remove(this.currentBetriebsBesuch.TaetigkeitList.First(ba => ba.TaetigkeitId == this.editBetriebsBesuchViewModel.DetachedTaetigkeit.Id));
			this.editBetriebsBesuchViewModel.SelectedTaetigkeiten.Remove(this.editBetriebsBesuchViewModel.DetachedTaetigkeit);

			// The argument is the chosen target visit. A null argument means a new visit is
			// created for the activity's Betrieb and Account and added to the candidate list.
			var bb = obj as BetriebsBesuch;
			if (bb == null)
			{
				bb = this.betriebsBesuchService.CreateNew(this.editBetriebsBesuchViewModel.DetachedTaetigkeit.Betrieb, this.editBetriebsBesuchViewModel.DetachedTaetigkeit.Account);
				this.editBetriebsBesuchViewModel.BetriebsBesuchList.Add(bb);
			}
			bb.AddOrUpdateTaetigkeit(this.editBetriebsBesuchViewModel.DetachedTaetigkeit, this.ConfigurationService.GetLicenseInfo().GetFachbereichSettings().IsBetriebsBesuchMehrtaegigEnabled);
			// Remove followed by Add keeps each visit in changeList once, so it is stored only
			// once.
			this.changeList.Remove(bb);
			this.changeList.Add(bb);
			// The message text is built before DetachedTaetigkeit is cleared, because it reads the
			// activity's Bezeichnung.
			var text = new LocTextExtension(DICTIONARY, "ZuordnungErfolgt"){ FormatSegment1 = this.editBetriebsBesuchViewModel.DetachedTaetigkeit.Bezeichnung, FormatSegment2 = bb.Name };
			this.editBetriebsBesuchViewModel.DetachedTaetigkeit = null;
			this.MessageWindowService.ShowInfoMessage(new LocTextExtension(DICTIONARY, "ZuordnungErfolgt_Title").ResolveValue(), text.ResolveValue());
		}

		/// <summary>
		/// After confirmation, the view model is bound into the current visit, which is deleted if
		/// no activities remain and stored otherwise. Then each visit in changeList is stored, the
		/// list is shown again, and ProcessService.ProcessTaetigkeiten runs.
		/// </summary>
		private void InternalStore()
		{
			if (this.MessageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "StoreHeading").ResolveValue(), new LocTextExtension(DICTIONARY, "StoreQuestion").ResolveValue()))
			{
				this.editBetriebsBesuchViewModel.BindToModel(this.currentBetriebsBesuch);
				if (!this.currentBetriebsBesuch.TaetigkeitList.Any())
				{
					this.betriebsBesuchRepository.Delete(this.currentBetriebsBesuch);
				} else
				{
					this.betriebsBesuchRepository.Store(this.currentBetriebsBesuch);
				}
				foreach (var blocktransferservice in this.changeList)
				{
					this.betriebsBesuchRepository.Store(blocktransferservice);
				}
				this.ExecuteBackwardTransition(this.showBetriebsBesuchListTransition, null);
				this.ProcessService.ProcessTaetigkeiten();
			}
		}

		/// <summary>
		/// Ends the process. With query true the user must confirm first. The return value tells
		/// whether the process ended, which the picker's abort handler forwards.
		/// </summary>
		private bool InternalExitProcess(bool query = false)
		{
			bool result = true;
			if (query)
			{
				result = this.MessageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "AbortHeading").ResolveValue(), new LocTextExtension(DICTIONARY, "AbortQuestion").ResolveValue());
			}
			if (result)
			{
				// Changed visits that were stored before and now have no activities are reloaded
				// by Id and deleted. Visits without an Id were never stored and are skipped.
				foreach (var bb in this.changeList.Where(bb => !string.IsNullOrEmpty(bb.Id) && !bb.TaetigkeitList.Any()).Select(bb => this.betriebsBesuchRepository.FindById(bb.Id)))
				{
					this.betriebsBesuchRepository.Delete(bb);
				}
				ProcessContainerViewModel.CurrentBetrieb = null;
				// Clears the shared current Betrieb before the finished event, so whoever handles
				// the event starts without a Betrieb selected.
				this.BetriebCentralService.Reset(false);
				this.RaiseAfterProcessFinishedEvent(PROCESS_ID_MANAGE_BETRIEBBESUCHE);
			}
			return result;
		}

		#endregion
	}
}
