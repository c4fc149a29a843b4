/*
 * Code-behind for a searchable list of Betrieb records, with a filter popup and a grid whose
 * columns depend on the license and on the current FbGlobal Fachbereich. On load it hides
 * unlicensed filter toggles, enables grid columns and restores saved column settings. It also
 * hooks the owning window's Closing, so settings are saved both there and on unload. A search,
 * from the button or Return in the search box, first checks the distance filter, then shows the
 * columns matching the chosen search options, derives the view model's Termin search flags from
 * which columns are visible, and runs SearchBetriebCommand. Typing in the filter box also installs
 * a client-side item filter, and list selection is mirrored into the view model's
 * SelectedBetriebsList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MobileClientXT.Applications.Views;
using MobileClientXT.Applications.ViewModels.Betriebe;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Presentation.Properties;
using MobileClientXT.Presentation.Services;
using MobileClientXT.UI.Shared.UIElements.gv;
using NLog;
using System.Linq.Dynamic;
using MobileClientXT.Domain.Settings;

namespace MobileClientXT.Presentation.Views.Betriebe
{
  /// <summary>
  /// Interaction logic for BetriebView.xaml
  /// </summary>
  public partial class BetriebView : UserControl, IBetriebView
  {
    public static Logger logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Localization dictionary passed with a key to every LocTextExtension lookup here: the
    /// Nebenbetriebsart radio label and the distance-search message.
    /// </summary>
    private const string DICTIONARY = "Client:Presentation.Views.Betriebe.BetriebViewRes";

    private readonly IConfigurationService configurationService;

    private readonly IMessageWindowService messageService;
    /// <summary>
    /// Window found on load; kept so OnUnloaded can detach the Closing handler attached to it.
    /// </summary>
    private Window owner;
    private object tb;

    #region Initialization

    /// <summary>
    /// FocusNow is subscribed to the generator's status so the selected Betrieb can be scrolled to
    /// and focused once the list's item containers exist.
    /// </summary>
    public BetriebView(IMessageWindowService messageService, IConfigurationService configurationService)
    {
      InitializeComponent();

      this.messageService = messageService;
      this.configurationService = configurationService;

      lvBetriebe.ItemContainerGenerator.StatusChanged += FocusNow;
    }

    /// <summary>
    /// Not cached in a field; each access goes through GetMobilViewModel.
    /// </summary>
    private BetriebViewModel ViewModel
    {
      get { return this.GetMobilViewModel<BetriebViewModel>(); }
    }

    /// <summary>
    /// Opacity 0.7 marks an empty search box; OnLoaded and the key handlers raise it to 1 once the
    /// box holds text.
    /// </summary>
    public void FocusFirstControl()
    {
      Keyboard.Focus(txtSearch);
      txtSearch.Opacity = 0.7;
    }

    #endregion

    #region Events

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
      // Returns early when CommonUtils.CanContinueLoading rejects this type and DataContext,
      // leaving filters, columns and the Closing hook untouched.
      if (!CommonUtils.CanContinueLoading(GetType(), DataContext)) return;

      // Each toggle is shown only when its filter is licensed, or for cbFltAuftraege only under
      // FM; SetIsEnableFilter also unchecks hidden ones so an invisible filter can't stay active.
      this.SetIsEnableFilter(this.cbFltFavoriten, this.configurationService.GetLicenseInfo().IsBetriebsFilterLicensed(LicensedBetriebsFilter.Favoriten));
      this.SetIsEnableFilter(this.cbFltUerbwachungsBezirke, this.configurationService.GetLicenseInfo().IsBetriebsFilterLicensed(LicensedBetriebsFilter.Ueberwachungsbezirke));
      this.SetIsEnableFilter(this.cbFltAuftraege, FbGlobal.Current == FbGlobal.MobilFachbereich.FM);
      this.SetIsEnableFilter(this.cbPeriod, this.configurationService.GetLicenseInfo().IsBetriebsFilterLicensed(LicensedBetriebsFilter.Termine));
      this.SetIsEnableFilter(this.rbFltBetreiber, this.configurationService.GetLicenseInfo().IsBetriebsFilterLicensed(LicensedBetriebsFilter.Betreiber));
      // Needs both the Nebenbetriebsarten license and a Fachbereich where the Hauptbetriebsart is
      // relevant.
      this.SetIsEnableFilter(this.rbFltNebenbetriebsart, this.configurationService.GetLicenseInfo().IsBetriebsFilterLicensed(LicensedBetriebsFilter.Nebenbetriebsarten) && this.configurationService.GetLicenseInfo().GetFachbereichSettings().IsHauptbetriebsartRelevant());
      // Label only set while the radio is visible; LM gets the "SucheNebenbetriebsarten" text, any
      // other Fachbereich "SucheBetriebsarten".
      if (this.rbFltNebenbetriebsart.IsVisible)
        this.rbFltNebenbetriebsart.Content = FbGlobal.Current == FbGlobal.MobilFachbereich.LM
                        ? (string)new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "SucheNebenbetriebsarten").ResolveValue()
                            : (string)new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "SucheBetriebsarten").ResolveValue();
      
      // The location box, its label and all three distance radios depend on the single Umkreis
      // license.
      this.actbLocationText.Visibility = this.actbLocation.Visibility = this.configurationService.GetLicenseInfo().IsBetriebsFilterLicensed(LicensedBetriebsFilter.Umkreis) ? Visibility.Visible : Visibility.Collapsed;
      this.SetIsEnableFilter(this.rbFltUmkreis1, this.configurationService.GetLicenseInfo().IsBetriebsFilterLicensed(LicensedBetriebsFilter.Umkreis));
      this.SetIsEnableFilter(this.rbFltUmkreis2, this.configurationService.GetLicenseInfo().IsBetriebsFilterLicensed(LicensedBetriebsFilter.Umkreis));
      this.SetIsEnableFilter(this.rbFltUmkreis3, this.configurationService.GetLicenseInfo().IsBetriebsFilterLicensed(LicensedBetriebsFilter.Umkreis));

      // Columns are enabled or disabled before saved settings are loaded and the default sort
      // applied.
      this.LoadGridView();
      this.FocusFirstControl();
      this.InitializeFilter();

      // Key is the type name plus the Fachbereich name, e.g. "BetriebView" + FM gives
      // "BetriebViewFM", so each Fachbereich keeps its own layout; OnClosing, OnUnloaded and the
      // column config window use the same key.
      this.gvBetriebe.LoadSettings(GetType().Name + FbGlobal.Current);
      this.gvBetriebe.SetDefaultSorting("Bezeichnung", ListSortDirection.Descending);

      // FocusFirstControl just dimmed the box; text already present restores full opacity.
      if (!string.IsNullOrEmpty(txtSearch.Text))
      {
        txtSearch.Opacity = 1;
      }

      // OnUnloaded removes this handler again, so repeated load/unload cycles don't stack Closing
      // handlers.
      owner = Window.GetWindow(this);
      owner.Closing += OnClosing;
    }

    /// <summary>
    /// Works for check boxes and radio buttons alike, since both derive from ToggleButton; a hidden
    /// button is also unchecked.
    /// </summary>
    private void SetIsEnableFilter(System.Windows.Controls.Primitives.ToggleButton btn, bool isActive)
    {
        if (isActive)
        {
            btn.Visibility = Visibility.Visible;
        }
        else
        {
            btn.Visibility = Visibility.Collapsed;
            btn.IsChecked = false;
        }
    }

    /// <summary>
    /// Enabling decides whether a column exists for the user at all: the next Kontrolle column is
    /// off under Gewerbeaufsicht, the Probenahme column is forced on there, Kreis and Kfz are off
    /// under LM, and the Auftrag columns exist only under FM.
    /// </summary>
    private void LoadGridView()
    {
      this.gvBetriebe.SetEnableColumn(configurationService.IsKontrolleEnabled() && FbGlobal.Current != FbGlobal.MobilFachbereich.Gewerbeaufsicht, "NaechsterKontrolltermin.FaelligBis");
      this.gvBetriebe.SetEnableColumn(this.configurationService.IsKontrolleEnabled(), "LetzterKontrolltermin.FaelligBis");
      this.gvBetriebe.SetEnableColumn(this.configurationService.IsProbenahmeEnabled() || FbGlobal.Current == FbGlobal.MobilFachbereich.Gewerbeaufsicht, "LetzterProbenahmetermin.FaelligBis");
      this.gvBetriebe.SetEnableColumn(this.configurationService.GetLicenseInfo().GetFachbereichSettings().IsHauptbetriebsartRelevant(), "HauptBetriebsArt.BetriebsartenCatalogEntry.Name");
      this.gvBetriebe.SetEnableColumn(FbGlobal.Current != FbGlobal.MobilFachbereich.LM, "Kreis");
      this.gvBetriebe.SetEnableColumn(FbGlobal.Current != FbGlobal.MobilFachbereich.LM, "Kfz");
      this.gvBetriebe.SetEnableColumn(FbGlobal.Current == FbGlobal.MobilFachbereich.FM, "AuftragNummer");
      this.gvBetriebe.SetEnableColumn(FbGlobal.Current == FbGlobal.MobilFachbereich.FM, "AuftragProzesscode");

      // These three columns get their visibility from SetVisiblityDynamicColumns according to the
      // search options, so the user can't toggle them in the column settings.
      this.gvBetriebe.FindGridViewColumnWrapperByName("Betreiber.CommonAddress.Bezeichnung").UserCanEditVisiblity = false;
      this.gvBetriebe.FindGridViewColumnWrapperByName("Nebenbetriebsarten").UserCanEditVisiblity = false;
      this.gvBetriebe.FindGridViewColumnWrapperByName("DistanceFromLocationKmRounded").UserCanEditVisiblity = false;
    }

    /// <summary>
    /// Betreiber, Nebenbetriebsarten and distance columns are switched on or off here; the Termin
    /// columns are only ever switched on, never hidden.
    /// </summary>
    private void SetVisiblityDynamicColumns()
    {
        this.gvBetriebe.SetVisibleColumn(ViewModel.SearchParams.SearchBetreiber, "Betreiber.CommonAddress.Bezeichnung");

        // Also shown when Hauptbetriebsart isn't relevant for the Fachbereich, regardless of the
        // search option.
        this.gvBetriebe.SetVisibleColumn(ViewModel.SearchParams.SearchNebenBetriebsart || !this.configurationService.GetLicenseInfo().GetFachbereichSettings().IsHauptbetriebsartRelevant(), "Nebenbetriebsarten");

       // Needs an Umkreis search with a positive first value; a null tuple or a value of 0 hides
       // the column.
       this.gvBetriebe.SetVisibleColumn(ViewModel.SearchParams.SearchUmkreis != null && ViewModel.SearchParams.SearchUmkreis.Item1 > 0, "DistanceFromLocationKmRounded");

      // Combo index maps to a column: 0 next Kontrolle, 1 NaechsterTermin, 2 Nachkontrolle, 3 last
      // Kontrolle, all requiring Kontrolle enabled; 4 last Probenahme requires Probenahme. E.g.
      // index 3 with Kontrolle disabled shows nothing.
      if (this.cbPeriod.IsChecked != null && (bool) this.cbPeriod.IsChecked)
      {
        if (this.configurationService.IsKontrolleEnabled())
        {
          if (this.cbbFiltertermin.SelectedIndex == 0)
          {
            this.gvBetriebe.SetVisibleColumn(true, "NaechsterKontrolltermin.FaelligBis");
          }

          if (this.cbbFiltertermin.SelectedIndex == 1)
          {
            this.gvBetriebe.SetVisibleColumn(true, "NaechsterTermin.FaelligBis");
          }

          if (this.cbbFiltertermin.SelectedIndex == 2)
          {
            this.gvBetriebe.SetVisibleColumn(true, "NachkontrollTermin.FaelligBis");
          }

          if (this.cbbFiltertermin.SelectedIndex == 3)
          {
            this.gvBetriebe.SetVisibleColumn(true, "LetzterKontrolltermin.FaelligBis");
          }
        }

        if (this.configurationService.IsProbenahmeEnabled() && this.cbbFiltertermin.SelectedIndex == 4)
        {
          this.gvBetriebe.SetVisibleColumn(true, "LetzterProbenahmetermin.FaelligBis");
        }
      }
    }

    private void OnClosing(object sender, CancelEventArgs cancelEventArgs)
    {
      this.gvBetriebe.SaveSettings(GetType().Name + FbGlobal.Current);
    }

    /// <summary>
    /// Settings are saved here as well, under the same key as on load, and the Closing handler is
    /// detached from the stored window.
    /// </summary>
    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
      if (owner != null)
      {
        owner.Closing -= OnClosing;
      }
      
      this.gvBetriebe.SaveSettings(GetType().Name + FbGlobal.Current);
    }

    private void btnSearch_Click(object sender, RoutedEventArgs e)
    {
      // Runs first, so its fallback to rbFltAll happens before the search starts.
      this.InitializeUmkreissuche();
      // As on Return in the search box: the box's text is the search text (set before the flag,
      // whose setter it would clear), and the search runs after columns and flags are set.
      ViewModel.SearchText = txtSearch.Text;
      this.SetVisiblityDynamicColumns();
      ViewModel.HasSearchedYet = true;
      popupFilterSelection.IsOpen = false;
      // Must follow SetVisiblityDynamicColumns, because it reads the visibility that call just
      // set.
      this.ActivateSearchTermine();
      if (ViewModel.SearchBetriebCommand.CanExecute(txtSearch.Text))
        ViewModel.SearchBetriebCommand.Execute(txtSearch.Text);
    }

    /// <summary>
    /// Termin search flags mirror column visibility. E.g. a visible LetzterKontrolltermin column
    /// makes SearchLastKontrolltermin true, whether the user or SetVisiblityDynamicColumns showed
    /// it.
    /// </summary>
    private void ActivateSearchTermine()
    {
      ViewModel.SearchParams.SearchNextTermin = gvBetriebe.FindGridViewColumnWrapperByName("NaechsterTermin.FaelligBis").IsVisible;
      ViewModel.SearchParams.SearchNachkontrollTermin = gvBetriebe.FindGridViewColumnWrapperByName("Nachkontrolltermin.FaelligBis").IsVisible;
      ViewModel.SearchParams.SearchLastKontrolltermin = gvBetriebe.FindGridViewColumnWrapperByName("LetzterKontrolltermin.FaelligBis").IsVisible;
      ViewModel.SearchParams.SearchKontrolltermin = gvBetriebe.FindGridViewColumnWrapperByName("NaechsterKontrolltermin.FaelligBis").IsVisible;
      ViewModel.SearchParams.SearchLastProbenahmetermin = gvBetriebe.FindGridViewColumnWrapperByName("LetzterProbenahmetermin.FaelligBis").IsVisible;
    }

    private void InitializeFilter()
    {
      // Combo item visibility is set first, then the view model evaluates search params and title.
      this.InitializeTerminFilter();
      this.ViewModel.EvaluateSearchParamsAndTitle();
    }

    /// <summary>
    /// Uses the same conditions that SetFilterTerminType checks before choosing indices 0, 2 and 3.
    /// </summary>
    private void InitializeTerminFilter()
    {
      if (this.configurationService.IsKontrolleEnabled() && FbGlobal.Current != FbGlobal.MobilFachbereich.Gewerbeaufsicht)
        this.ComboBoxItemSearchNextKontrolle.Visibility = Visibility.Visible;
      else
        this.ComboBoxItemSearchNextKontrolle.Visibility = Visibility.Collapsed;

      if (this.configurationService.IsKontrolleEnabled())
        this.ComboBoxItemSearchLastKontrolle.Visibility = Visibility.Visible;
      else
        this.ComboBoxItemSearchLastKontrolle.Visibility = Visibility.Collapsed;

      if (this.configurationService.IsKontrolleEnabled())
        this.ComboBoxItemSearchNachkontrolle.Visibility = Visibility.Visible;
      else
        this.ComboBoxItemSearchNachkontrolle.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// NEXT_TERMIN always selects index 1; the other cases select their index only when Kontrolle
    /// is enabled (and, for NEXT_KONTROLL, not under Gewerbeaufsicht). Otherwise, and for any other
    /// value, the selection is cleared with -1. E.g. LAST_KONTROLL with Kontrolle off gives -1.
    /// </summary>
    public void SetFilterTerminType(FilterTermin filterTermin)
    {
      switch (filterTermin)
      {
        case FilterTermin.NEXT_KONTROLL:
          if (this.configurationService.IsKontrolleEnabled() && FbGlobal.Current != FbGlobal.MobilFachbereich.Gewerbeaufsicht)
          {
            this.cbbFiltertermin.SelectedIndex = 0;
            return;
          }
          break;
        case FilterTermin.NEXT_TERMIN:
          this.cbbFiltertermin.SelectedIndex = 1;
          return;
        case FilterTermin.NACHKONTROLLE:
          if (this.configurationService.IsKontrolleEnabled())
          {
            this.cbbFiltertermin.SelectedIndex = 2;
            return;
          }
          break;
        case FilterTermin.LAST_KONTROLL:
          if (this.configurationService.IsKontrolleEnabled())
          {
            this.cbbFiltertermin.SelectedIndex = 3;
            return;
          }
          break;
      }
      this.cbbFiltertermin.SelectedIndex = -1;
    }

    /// <summary>
    /// Returns the FilterTermin whose underlying value is the index plus two, e.g. index 1 gives 3.
    /// Returns null while cbPeriod is unchecked or indeterminate, or nothing is selected.
    /// </summary>
    public FilterTermin? GetFilterTermin()
    {
      if (this.cbPeriod.IsChecked != null && (bool)this.cbPeriod.IsChecked && this.cbbFiltertermin.SelectedIndex >= 0)
      {
        return (FilterTermin) (this.cbbFiltertermin.SelectedIndex + 2);
      }
      return null;
    }

    /// <summary>
    /// Called before every search and when the filter popup opens, so an incomplete distance filter
    /// is reset in either case.
    /// </summary>
    private void InitializeUmkreissuche()
    {
      //use the distance filter
      if (rbFltUmkreis1.IsChecked == true || rbFltUmkreis2.IsChecked == true || rbFltUmkreis3.IsChecked == true)
      {
        //if we have no selected betrieb -> shop a message and ues all available entries
        if (ViewModel.SelectedSearchBetrieb == null)
        {
          rbFltAll.IsChecked = true;

          messageService.ShowInfoMessage(
        new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "Umkreissuche_Title").ResolveValue() as string,
          new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "Umkreissuche").ResolveValue() as string);
        }
      }
    }

    /// <summary>
    /// Acts only when the box ends up not checked: unchecking clears both dates so no stale range
    /// remains. A sender that isn't a CheckBox is ignored.
    /// </summary>
    private void PeriodFilterChecked(object sender, RoutedEventArgs e)
    {
        var cb = sender as CheckBox;

        if ((cb == null) || (cb.IsChecked == true)) return;

        ViewModel.FromDate = null;
        ViewModel.ToDate = null;
    }

    private void FilterPopupOpenClick(object sender, RoutedEventArgs e)
    {
      InitializeUmkreissuche();
      popupFilterSelection.IsOpen = true;
    }

    private void FilterPopupCloseClick(object sender, RoutedEventArgs e)
    {
      popupFilterSelection.IsOpen = false;
      // Runs StoreFilterSettingsCommand on every close through this button; Handled stops the
      // click from bubbling further.
      ViewModel.StoreFilterSettingsCommand.Execute(null);
      e.Handled = true;
    }

    /// <summary>
    /// While searching All, Betreiber or Nebenbetriebsart, focusing the location box switches to
    /// the first distance option; a distance option already chosen is kept.
    /// </summary>
    private void actbLocationGotFocus(object sender, RoutedEventArgs e)
    {
      actbLocation.SelectAll();

      if (ViewModel.IsSearchAll || ViewModel.IsSearchBetreiber || ViewModel.IsSearchNebenbetriebsart)
      {
        ViewModel.IsSearchDistance1 = true;
      }
    }

    /// <summary>
    /// Updates SelectedBetriebsList incrementally from the event's delta, removals before
    /// additions, rather than rebuilding it.
    /// </summary>
    private void lvBetriebe_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      actbLocation.HidePopup();

      foreach (Betrieb betrieb in e.RemovedItems)
      {
        ViewModel.SelectedBetriebsList.Remove(betrieb);
      }

      foreach (Betrieb betrieb in e.AddedItems)
      {
        ViewModel.SelectedBetriebsList.Add(betrieb);
      }
    }

    /// <summary>
    /// With no location chosen, preselects the view model's SelectedBetrieb or else the first
    /// available Betrieb; a null or empty list leaves the box empty.
    /// </summary>
    private void UmkreisChecked(object sender, RoutedEventArgs e)
    {
      if (actbLocation.SelectedItem == null)
      {
        var allBetriebe = ViewModel.AvailableBetriebe;

        if ((allBetriebe != null) && (allBetriebe.Count > 0))
        {
          actbLocation.SelectedItem = ViewModel.SelectedBetrieb ?? allBetriebe[0];

          actbLocation.HidePopup();
          actbLocation.SelectAll();
        }
      }
    }

    /// <summary>
    /// Hidden rather than Collapsed keeps both elements' layout space, so swapping them doesn't
    /// shift the layout; the list is disabled while loading.
    /// </summary>
    public void ShowLoadingScreen(bool show)
    {
      borderSearchHint.Visibility = show ? Visibility.Hidden : Visibility.Visible;
      LoadingWait.Visibility = show ? Visibility.Visible : Visibility.Hidden;
      lvBetriebe.IsEnabled = !show;
    }

    /// <summary>
    /// Column enablement is re-applied only once loaded; before that OnLoaded does it.
    /// </summary>
    public void UpdateView()
    {
        if (IsLoaded)
        {
          LoadGridView();
        }
    }

    public Tuple<string, ListSortDirection> GetCurrentSortColumnInfo()
    {
      return this.gvBetriebe.GetCurrentSortColumnInfo();
    }

    /// <summary>
    /// Names of visible column wrappers, in ColumnsSource order.
    /// </summary>
    public List<string> GetVisibleColumnNames()
    {
      return this.gvBetriebe.ColumnsSource.Where((GridViewColumnWrapper gw) => gw.IsVisible).Select(gw => gw.Name).ToList();
    }

    #endregion

    /// <summary>
    /// Runs on every generator status change but acts only once containers are generated and a
    /// Betrieb is selected; an index of -1 or no container yet leaves focus alone.
    /// </summary>
    private void FocusNow(object sender, EventArgs e)
    {
      if (lvBetriebe.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
        return;

      if (ViewModel.SelectedBetrieb == null)
        return;

      int selectedIndex = lvBetriebe.Items.IndexOf(ViewModel.SelectedBetrieb);

      if (selectedIndex >= 0)
      {
        var selectedItem = lvBetriebe.ItemContainerGenerator.ContainerFromIndex(selectedIndex) as ListBoxItem;

        if (selectedItem != null)
        {
          lvBetriebe.ScrollIntoView(selectedItem);
          selectedItem.Focus();
        }
      }
    }

    /// <summary>
    /// Any key resets HasSearchedYet; only Return searches, and the flag goes back to true only if
    /// the command could execute.
    /// </summary>
    private void HandleSearchTextKeyUp(object sender, KeyEventArgs e)
    {
      ViewModel.HasSearchedYet = false;

      if (!(sender is TextBox))
      {
        return;
      }

      (sender as TextBox).Opacity = !string.IsNullOrEmpty((sender as TextBox).Text) ? 1 : 0.7;

      if (e.Key != Key.Return)
      {
        return;
      }

      // Same order as the search button: distance check, search text, columns, Termin flags read
      // from columns, then the command.
      this.InitializeUmkreissuche();
          
      e.Handled = true;

      ViewModel.SearchText = (sender as TextBox).Text;
      this.SetVisiblityDynamicColumns();
      ActivateSearchTermine();

      if (ViewModel.SearchBetriebCommand.CanExecute((sender as TextBox).Text))
      {
        ViewModel.SearchBetriebCommand.Execute((sender as TextBox).Text);
        ViewModel.HasSearchedYet = true;
      }
    }

    /// <summary>
    /// Forwards the key as if typed in txtSearch, so Return here also runs the full search with
    /// txtSearch's text. It then installs a filter that reads this box's current text whenever the
    /// list is filtered.
    /// </summary>
    private void HandleFilterTextKeyUp(object sender, KeyEventArgs e)
    {
      if (!(sender is TextBox))
        return;

      (sender as TextBox).Opacity = !string.IsNullOrEmpty((sender as TextBox).Text) ? 1 : 0.7;

      this.HandleSearchTextKeyUp(txtSearch, e);

      lvBetriebe.Items.Filter = o => this.BetriebsFilter(o, (sender as TextBox).Text);
    }

    /// <summary>
    /// Every space-separated term must match (AND), each in at least one field (OR),
    /// case-insensitively via ToLower. E.g. "abc 12" passes a Betrieb with "abc" in Bezeichnung and
    /// "12" in BetriebNr, and fails if either term is missing. Non-Betrieb items and empty text
    /// pass, and repeated spaces yield empty terms, which are skipped.
    /// </summary>
    private bool BetriebsFilter(object obj, string text)
    {
      bool ret = true;

      var search = obj as Betrieb;

      if((search != null) && (!string.IsNullOrEmpty(text)))
      {
        var conditions = text.Split(' ');

        foreach (var wholeCondition in conditions)
        {
          if (string.IsNullOrEmpty(wholeCondition)) continue;

          var formattedCondition = wholeCondition.ToLower();

          // Dates are compared as dd.MM.yyyy text, so a term of digits and dots can match part of
          // a due date.
          ret = ret && ((search.Bezeichnung != null && search.Bezeichnung.ToLower().Contains(formattedCondition)) 
                        || (search.Zusatzbezeichnung != null && search.Zusatzbezeichnung.ToLower().Contains(formattedCondition))
                        || (search.BetriebNr != null && search.BetriebNr.ToLower().Contains(formattedCondition)) 
                        || (search.Ort != null && search.Ort.ToLower().Contains(formattedCondition))
                        || (search.Ortsteil != null && search.Ortsteil.ToLower().Contains(formattedCondition))
                        || (search.Teilort != null && search.Teilort.ToLower().Contains(formattedCondition))
                        || (search.StrasseHausnummer != null && search.StrasseHausnummer.ToLower().Contains(formattedCondition))
                        || (search.Kfz != null && search.Kfz.ToLower().Contains(formattedCondition))
                        || (search.NaechsterTermin != null && search.NaechsterTermin.FaelligBis.ToString("dd.MM.yyyy").Contains(formattedCondition))
                        || (search.NaechsterKontrolltermin != null && search.NaechsterKontrolltermin.FaelligBis.ToString("dd.MM.yyyy").Contains(formattedCondition))
                        || (search.NaechsterTermin != null && search.NaechsterTermin.FaelligBis.ToString("dd.MM.yyyy").Contains(formattedCondition))
                        || (search.LetzterKontrolltermin != null && search.LetzterKontrolltermin.FaelligBis.ToString("dd.MM.yyyy").Contains(formattedCondition))
                        || (search.LetzterProbenahmetermin != null && search.LetzterProbenahmetermin.FaelligBis.ToString("dd.MM.yyyy").Contains(formattedCondition))
                        || (search.HauptBetriebsArt != null && search.HauptBetriebsArt.Name != null && search.HauptBetriebsArt.Name.ToLower().Contains(formattedCondition))
                        || (search.BetriebsartList != null && search.BetriebsartList.Any(ba => ba.Name.ToLower().Contains(formattedCondition)))
            );
        } // foreach
      }

      return ret;
    }

    private void Filter_TextChanged(object sender, TextChangedEventArgs e)
    {
    }

    /// <summary>
    /// Return on an item runs DefaultCommand with the item's Content, as a double-click does; the
    /// key is marked handled even when the command can't execute.
    /// </summary>
    private void ItemKeyUp(object sender, KeyEventArgs e)
    {
      if (e.Key != Key.Return)
      {
        return;
      }

      e.Handled = true;

      if (ViewModel.DefaultCommand != null && ViewModel.DefaultCommand.CanExecute(((ListViewItem) sender).Content))
      {
        ViewModel.DefaultCommand.Execute(((ListViewItem) sender).Content);
      }
    }

    private void HandleItemsDoubleClick(object sender, MouseButtonEventArgs e)
    {
      if (ViewModel.DefaultCommand != null && ViewModel.DefaultCommand.CanExecute(((ListViewItem) sender).Content))
      {
        ViewModel.DefaultCommand.Execute(((ListViewItem) sender).Content);
      }
    }

    private void ButtonGridSettings_OnClick(object sender, RoutedEventArgs e)
    {
        gvBetriebe.ShowColumnConfigWindow(Window.GetWindow(this), GetType().Name + FbGlobal.Current);
    }

    /// <summary>
    /// Any change of Termin choice makes the view model re-evaluate search params and title.
    /// </summary>
    private void CbbFiltertermin_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      ViewModel.EvaluateSearchParamsAndTitle();
    }

    #region IView
    /// <summary>
    /// Explicit IView member that forwards to the control's own DataContext, so setting it through
    /// IView sets the binding source of this control.
    /// </summary>
    object IView.DataContext
    {
      get
      {
        return base.DataContext;
      }
      set
      {
        base.DataContext = value;
      }
    }

    #endregion
  }
}
