/*
 * Runs a central view for one Betrieb that switches between search, detail and edit sub-views, all
 * supplied by a single inner BetriebController. The constructor wires that controller's views and
 * commands into BetriebCentralViewModel and subscribes to its events, so storing or leaving the
 * edit view ends in InternalExit. Two Betrieb values are tracked: the one the surrounding process
 * works on (mainProcessBetrieb) and the one currently shown (currentBetrieb). Run decides whether
 * to open in edit or search mode. SetOpenCommand has to be called before SetCurrentBetrieb, Reset,
 * EnableService or DisableService, because each of those raises CanExecuteChanged on the open
 * command.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Waf.Applications;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.EventArguments;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.ViewModels.Betriebe;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;

namespace MobileClientXT.Applications.Controllers.BetriebControllers
{
	[Export(typeof (IBetriebCentralService))]
	public class BetriebCentralController : BaseController, IBetriebCentralService
	{
		[ImportingConstructor]
		public BetriebCentralController(CompositionContainer container)
			: base(container)
		{
			isServiceEnabled = true;

			betriebController = new BetriebController(container, false);

			betriebCentralViewModel = ViewFactoryService.CreateViewWithViewModel<BetriebCentralViewModel>();

			// The central view model receives the store and back commands of the edit view model
			// below, so the edit view's own command bar is hidden.
			betriebController.EditBetriebViewModel.IsShowCommandBar = false;

			selectBetriebCommand = new DelegateCommand(SelectBetrieb);
			showSearchCommand = new DelegateCommand(ShowBetriebSearch, CanShowBetriebSearch);
			showDetailsCommand = new DelegateCommand(ShowBetriebDetails, CanShowBetriebDetails);
			showEditCommand = new DelegateCommand(ShowBetriebEdit, CanShowBetriebEdit);

			betriebCentralViewModel.BetriebEditView = betriebController.EditBetriebViewModel.View;
			betriebCentralViewModel.BetriebDetailView = betriebController.BetriebDetailViewModel.View;
			betriebCentralViewModel.BetriebSearchView = betriebController.BetriebViewModel.View;
			betriebCentralViewModel.StoreBetriebCommand = betriebController.EditBetriebViewModel.StoreBetriebCommand;
			betriebCentralViewModel.CloseBetriebCommand = betriebController.EditBetriebViewModel.BackCommand;
			betriebCentralViewModel.SelectBetriebCommand = selectBetriebCommand;
			betriebCentralViewModel.ShowSearchCommand = showSearchCommand;
			betriebCentralViewModel.ShowDetailsCommand = showDetailsCommand;
			betriebCentralViewModel.ShowEditCommand = showEditCommand;
			// The lambda reads EditBetriebViewModel only when it is invoked, so each call reaches
			// the current edit view model.
			betriebCentralViewModel.ShowInfoBoard = () => betriebController.EditBetriebViewModel.ShowInfoBoard();

			// Storing reports the Betrieb and exits, a leave request just exits, and any edit only
			// raises the changed flag in the central view model.
			betriebController.ContinueWithObjectEvent += BetriebStored;
			betriebController.LeaveCurrentProcessQueryEvent += LeaveBetriebCentralView;
			betriebController.EditBetriebChangedEvent += HandleBetriebsangabenChangedEvent;
		}

		private void HandleBetriebsangabenChangedEvent(object sender, EventArgs e)
		{
			betriebCentralViewModel.IsCurrentBetriebChanged = true;
		}

		public BetriebCentralViewModel BetriebCentralViewModel
		{
			get { return betriebCentralViewModel; }
		}

		public void Run()
		{
			UpdateCommands();

			// Filter settings are applied only once in the lifetime of this controller, not on
			// every Run.
			if (!filterSettingsLoaded)
			{
				betriebController.ApplyBetriebFilterSettings();
				filterSettingsLoaded = true;
			}

			// In the search list the default action selects the Betrieb through SelectBetrieb,
			// which then opens its details.
			betriebController.BetriebViewModel.DefaultCommand = selectBetriebCommand;
			// With a current Betrieb set, the central view opens straight in edit mode. Otherwise
			// it clears IsCurrentBetriebSet, which disables the details and edit commands, and
			// shows the search.
			if (currentBetrieb != null)
			{
				betriebController.BetriebViewModel.SelectedBetrieb = currentBetrieb;
				ShowBetriebEdit();
			}
			else
			{
				betriebCentralViewModel.IsCurrentBetriebSet = false;
				ShowBetriebSearch();
			}

			betriebController.EditBetriebViewModel.IsUpdateBetriebe = ConfigurationService.GetLicenseInfo().IsUpdateBetrieb;

			betriebController.IsBetriebCentral = true;
			// The switch is visible when there are no Fachbereich settings or more than one.
			// Exactly one setting hides it.
			BetriebCentralViewModel.IsProductLineSwitchVisible = ConfigurationService.GetLicenseInfo().FachbereichSettings == null ||
			                                                     ConfigurationService.GetLicenseInfo().FachbereichSettings.Count() > 1;
		}

		private void LeaveBetriebCentralView(object sender, ProcessEventArgs e)
		{
			InternalExit();
		}

		private void BetriebStored(object sender, ContinueWithObjectEventArgs continueWithObjectEventArgs)
		{
			var edittedBetrieb = continueWithObjectEventArgs.Value as Betrieb;
			RaiseBetriebModifiedEvent(edittedBetrieb);

			InternalExit();
		}

		/// <summary>
		/// Restores the main process Betrieb as current. Passing false leaves mainProcessBetrieb as
		/// it is and resets the load flags so the next open reloads.
		/// </summary>
		private void InternalExit()
		{
			betriebCentralViewModel.Close();
			betriebController.IsBetriebCentral = false;

			SetCurrentBetrieb(mainProcessBetrieb, false);
		}

		public void SetCurrentBetrieb(Betrieb betrieb, bool isMainProcessBetrieb = true)
		{
			// Clearing both flags makes the next details or edit call load the new Betrieb again,
			// even when it is the same object.
			isBetriebDetailsLoaded = false;
			isBetriebPreparedForEditMode = false;

			// The default true moves both references. With false, only the shown Betrieb changes,
			// which is how searching other Betriebe leaves the process Betrieb intact.
			if (isMainProcessBetrieb)
			{
				mainProcessBetrieb = betrieb;
			}

			currentBetrieb = betrieb;
			openBetriebsCentralCommand.RaiseCanExecuteChanged();

			// A null Betrieb returns before the view-model flags are touched, so
			// IsCurrentBetriebSet keeps its previous value until Run clears it.
			if (betrieb == null)
			{
				return;
			}

			// True when the shown Betrieb differs from the process Betrieb. For example, after
			// picking another Betrieb in the search, this is true and the search command stays
			// enabled.
			betriebCentralViewModel.IsOffProcessBetrieb = !currentBetrieb.Equals(mainProcessBetrieb);
			betriebCentralViewModel.IsCurrentBetriebSet = true;
			UpdateCommands();
		}

		private void LoadBetriebsDetails(Betrieb betrieb)
		{
			// The flag makes loading run at most once per current Betrieb. Loading also clears the
			// unsaved-changes marker shown in the central view.
			if (betrieb == null || isBetriebDetailsLoaded)
			{
				return;
			}

			var targetBetrieb = betriebController.SetBetrieb(betrieb);
			betriebController.LoadBetriebsDetailLists(targetBetrieb);
			isBetriebDetailsLoaded = true;
			betriebCentralViewModel.IsCurrentBetriebChanged = false;
		}

		private void PrepareBetriebForEditMode(Betrieb betrieb)
		{
			// As with the details, edit preparation binds the Betrieb to the edit view model only
			// once until SetCurrentBetrieb resets the flag.
			if (betrieb == null || isBetriebPreparedForEditMode)
			{
				return;
			}

			var targetBetrieb = betriebController.SetBetrieb(betrieb);
			betriebController.InitEditForBetrieb(targetBetrieb);
			betriebController.EditBetriebViewModel.BindToViewModel(targetBetrieb);
			isBetriebPreparedForEditMode = true;
		}

		public void Reset(bool resetSearch = false)
		{
			if (resetSearch)
			{
				betriebController.BetriebViewModel.CurrentBetriebe = null;
			}
			// Uses the default true, so the main process Betrieb is cleared as well as the shown
			// one.
			SetCurrentBetrieb(null);
			ProcessContainerViewModel.CurrentBetrieb = null;
		}

		public void EnableService()
		{
			isServiceEnabled = true;
			openBetriebsCentralCommand.RaiseCanExecuteChanged();
		}

		public void DisableService()
		{
			isServiceEnabled = false;
			openBetriebsCentralCommand.RaiseCanExecuteChanged();
		}

		public void ShowSpecialView(object targetView, string processHeading)
		{
			betriebCentralViewModel.ShowSpecialView(targetView, processHeading);
		}

		public event EventHandler<BetriebModifiedEventArg> BetriebModifiedEvent;

		protected virtual void RaiseBetriebModifiedEvent(Betrieb betrieb)
		{
			EventHandler<BetriebModifiedEventArg> e = BetriebModifiedEvent;
			// Only edits of the main process Betrieb are reported. A stored Betrieb that differs
			// from it, or a value that is not a Betrieb, raises nothing.
			if (e != null && betrieb != null && betrieb.Equals(mainProcessBetrieb))
				e(this, new BetriebModifiedEventArg(betrieb));
		}

		private void UpdateCommands()
		{
			selectBetriebCommand.RaiseCanExecuteChanged();
			showSearchCommand.RaiseCanExecuteChanged();
			showDetailsCommand.RaiseCanExecuteChanged();
			showEditCommand.RaiseCanExecuteChanged();
		}

		public void SetOpenCommand(DelegateCommand command)
		{
			openBetriebsCentralCommand = command;
		}

		public bool CanOpenBetriebsCentral()
		{
			// Opening requires a Fachbereich other than Kundendienst, existing Fachbereich
			// settings, and a service not disabled through DisableService.
			return FbGlobal.Current != FbGlobal.MobilFachbereich.Kundendienst && ConfigurationService.GetLicenseInfo().GetFachbereichSettings() != null &&
			       isServiceEnabled;
		}

		private void SelectBetrieb()
		{
			if (betriebController.BetriebViewModel.SelectedBetrieb == null)
			{
				return;
			}

			// Passing false selects the Betrieb for viewing without making it the main process
			// Betrieb.
			SetCurrentBetrieb(betriebController.BetriebViewModel.SelectedBetrieb, false);
			betriebController.EditBetriebViewModel.IsValid = false;
			ShowBetriebDetails();
		}

		private bool CanShowBetriebSearch()
		{
			// While the main process Betrieb is shown, the search is disabled. It becomes
			// available with no current Betrieb or with another one shown.
			return (currentBetrieb == null) || !currentBetrieb.Equals(mainProcessBetrieb);
		}

		private void ShowBetriebSearch()
		{
			// If the user declines to discard unsaved edits, the details view is shown instead of
			// the search.
			if (!Check4Changes())
			{
				ShowBetriebDetails();
				return;
			}

			betriebController.EditBetriebViewModel.IsBetriebChanged = false;
			betriebCentralViewModel.IsCurrentBetriebChanged = false;
			betriebController.EditBetriebViewModel.SelectedBetriebsAbteilung = null;

			betriebController.BetriebViewModel.SelectedBetrieb = currentBetrieb;
			betriebCentralViewModel.ShowSearch();
		}

		private bool CanShowBetriebDetails()
		{
			return betriebCentralViewModel.IsCurrentBetriebSet;
		}

		private void ShowBetriebDetails()
		{
			LoadBetriebsDetails(currentBetrieb);
			betriebCentralViewModel.ShowDetails();
		}

		private bool CanShowBetriebEdit()
		{
			return betriebCentralViewModel.IsCurrentBetriebSet;
		}

		private void ShowBetriebEdit()
		{
			PrepareBetriebForEditMode(currentBetrieb);
			betriebCentralViewModel.ShowEdit();
		}

		private bool Check4Changes()
		{
			// Returns true to proceed: when there is nothing to check, no unsaved change, or the
			// user confirms losing the changes.
			return (betriebController == null) || (betriebController.EditBetriebViewModel == null) || (!betriebController.EditBetriebViewModel.IsBetriebChanged) ||
			       MessageWindowService.ShowQuestionYesNo("Aenderungen am aktuellen Betrieb", "404 Localize Trotz Aenderungen am aktuellen Betrieb fortfahren? Aenderungen gehen verloren");
		}

		private readonly BetriebCentralViewModel betriebCentralViewModel;
		private readonly BetriebController betriebController;
		private DelegateCommand openBetriebsCentralCommand;

		private readonly DelegateCommand selectBetriebCommand;
		private readonly DelegateCommand showSearchCommand;
		private readonly DelegateCommand showDetailsCommand;
		private readonly DelegateCommand showEditCommand;

		/// <summary>
		/// currentBetrieb is what the views show; mainProcessBetrieb is set from outside through
		/// SetCurrentBetrieb with the default argument.
		/// </summary>
		private Betrieb currentBetrieb;
		private Betrieb mainProcessBetrieb;
		private bool isServiceEnabled;
		/// <summary>
		/// These cache flags are reset together in SetCurrentBetrieb and set by LoadBetriebsDetails
		/// and PrepareBetriebForEditMode.
		/// </summary>
		private bool isBetriebDetailsLoaded;
		private bool isBetriebPreparedForEditMode;

		private bool filterSettingsLoaded;
	}
}
