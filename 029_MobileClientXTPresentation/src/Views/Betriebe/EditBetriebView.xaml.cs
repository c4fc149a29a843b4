/*
 * Code-behind for a WPF control that edits a Betrieb. It collects binding validation errors raised
 * inside the control and mirrors them into the view model's IsValid flag. On load it picks the
 * starting tab from the active Fachbereich. A Vorlage panel for Abteilungen is filled from the
 * catalog ids stored in the user settings and writes the edited list back on OK, with the add
 * button disabled while it is open. Other handlers forward clicks to view model commands or adjust
 * the visibility, opacity or focus of single elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Input;

using MahApps.Metro.Controls;

using MobileClientXT.Applications.ViewModels.Betriebe;
using MobileClientXT.Applications.Views;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Presentation.Services;
using MobileClientXT.UI.Shared.Behaviors;
using MobileClientXT.UI.Shared.UIElements;

namespace MobileClientXT.Presentation.Views.Betriebe
{
    /// <summary>
    /// Interaction logic for EditBetriebView.xaml
    /// </summary>
    public partial class EditBetriebView : UserControl, IEditBetriebView
    {
        #region fields

        private const string DICTIONARY = "Client:Presentation.Views.Betriebe.EditBetriebViewRes";

        /// <summary>
        /// Holds the validation errors currently reported by descendant bindings. As a set, a
        /// repeated Added for the same error does not count it twice.
        /// </summary>
        private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();
        private readonly IConfigurationService configurationService;

        #endregion

        public EditBetriebView(IConfigurationService configurationService)
        {
            InitializeComponent();
            this.configurationService = configurationService;
            // Validation.Error events bubble up from child bindings to this control, so
            // ErrorChangedHandler sees errors from every field on the form.
            Validation.AddErrorHandler(this, ErrorChangedHandler);
        }

        private void EditBetriebView_OnLoaded(object sender, RoutedEventArgs e)
        {
            CommonUtils.CanContinueLoading(this.GetType(), this.DataContext);

            VisibleForFbBehavior.SetVisibilityForAllElements(this);

            var fb = FbGlobal.Current;
            // Only the Personenzertifizierung Fachbereich opens on the Personal tab, and every
            // other value opens on the Abteilungen tab.
            if(fb == FbGlobal.MobilFachbereich.MobilePersonenzertifizierung)
                TabBetriebsPersonal.IsSelected = true;
            else
                TabBetriebsAbteilungen.IsSelected = true;
        }

        #region Properties

        private EditBetriebViewModel ViewModel
        {
            get { return this.GetMobilViewModel<EditBetriebViewModel>(); }
        }

        #endregion

        #region Events

        private void ErrorChangedHandler(object sender, ValidationErrorEventArgs e)
        {
            if(e.Action == ValidationErrorEventAction.Added)
                this.errors.Add(e.Error);
            else
                this.errors.Remove(e.Error);
            // The form is valid only when no binding error is pending and the view model's own
            // Errors text is null or empty. For example, after one error is added and then
            // removed, the set is empty and validity depends on Errors alone.
            ViewModel.IsValid = !this.errors.Any() && string.IsNullOrEmpty(ViewModel.Errors);
        }

        private void cbVerantwortlicher_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox elem = sender as CheckBox;
            if(elem == null)
                return;
            // The uncheck is undone when no BetriebsPersonal entry is still flagged
            // IsVerantwortlicher, so the box checks itself again.
            elem.IsChecked = !ViewModel.BetriebsPersonal.Any(bp => bp.IsVerantwortlicher);
            if(elem.IsChecked == true)
            {
                // The checkbox's own tooltip is opened at once as the explanation. Because
                // StaysOpen is false, the next click elsewhere closes it.
                ToolTip instruction = new ToolTip();
                instruction.PlacementTarget = elem;
                instruction.Content = elem.ToolTip;
                instruction.IsOpen = true;
                instruction.StaysOpen = false;
            }
        }
        #endregion

        #region public methods

        /// <summary>
        /// Re-evaluates the item views of the three lists, so changes to the items show up in the
        /// lists.
        /// </summary>
        public void Refresh()
        {
            lbBetriebsAbteilung.Items.Refresh();
            lbBetriebsPersonal.Items.Refresh();
            lvBetriebsSortiment.Items.Refresh();
        }

        /// <summary>
        /// Resets the error set and the view model's error text together, so IsValid = true agrees
        /// with what ErrorChangedHandler would compute.
        /// </summary>
        public void RemoveErrors()
        {           
            this.errors.Clear();
            ViewModel.Errors = null;
            ViewModel.IsValid = true;
        }

        public void ShowInfoBoard()
        {
            InfoBoard.Show();
        }
        #endregion

        public void ScrollAbteilungIntoView()
        {
            ScrollViewerBetiebsAbteilungen.ScrollToBottom();
        }

        #region KBS-Vorlagen

        private void btnOkAdd_Click(object sender, RoutedEventArgs e)
        {
            // The command is optional. Either way, the current Vorlage list is then stored and the
            // panel closed.
            if(ViewModel.AddAbteilungsFavoritenCommand != null)
                ViewModel.AddAbteilungsFavoritenCommand.Execute(null);

            SavePrefillAbteilungen();

            ClosePrefillAbteilungenPanel();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            SavePrefillAbteilungen();
            ClosePrefillAbteilungenPanel();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            ClosePrefillAbteilungenPanel();
        }

        private void SavePrefillAbteilungen()
        {
            UserSettings settings = configurationService.GetUserSettings();
            // Only the ids are stored, in the order of PrefillAbteilungList, and they replace the
            // earlier preselection.
            settings.PreselectedKbs = ViewModel.PrefillAbteilungList.Select(ep => ep.Id).ToArray();
            configurationService.StoreUserSettings(settings);
        }

        private void ClosePrefillAbteilungenPanel()
        {
            gridPrefillBetriebAbteilungen.Visibility = Visibility.Collapsed;
            // Re-enables the add button that was disabled when the Vorlage panel was opened.
            btnAddBetriebsAbteilung.IsEnabled = true;
        }

        private void BtnOpenVorlageBetriebsAbteilungen_OnClick(object sender, RoutedEventArgs e)
        {
            // Wenn Vorlage geöffnet wird, darf die Abteilung nicht neu angelegt werden!
            btnAddBetriebsAbteilung.IsEnabled = false;

            // The cross join pairs every stored id with every catalog entry and keeps the matches,
            // so the result follows the order of PreselectedKbs. Ids missing from the catalog are
            // dropped. For example, ids [3, 1] with a catalog holding 1 and 3 give the entries 3,
            // then 1.
            ViewModel.PrefillAbteilungList = new ObservableCollection<EntnahmeplatzCatalogEntry>(
				(
					from epID in configurationService.GetUserSettings().PreselectedKbs
					from entnahmeplatzCatalogEntry in ViewModel.EntnahmePlatzCatalog
					select new { epID, entnahmeplatzCatalogEntry }
				).Where(b => b.epID.Equals(b.entnahmeplatzCatalogEntry.Id)).Select(b => b.entnahmeplatzCatalogEntry));

            gridPrefillBetriebAbteilungen.Visibility = Visibility.Visible;
        }

		#endregion

		#region private methods

        private void BetriebChanged(object sender, RoutedEventArgs e)
        {            
            UIElement element = sender as UIElement;
            // Only a focused sender marks the Betrieb as changed, so values set while the element
            // is not focused leave IsBetriebChanged untouched.
            if(element != null && element.IsFocused)
                ViewModel.IsBetriebChanged = true;
        }

        private void SetTextblockContext(object sender, RoutedEventArgs e)
        {
            PredefinedTextBox ptb = sender as PredefinedTextBox;
            if(ptb == null)
                return;
                
            ptb.TextblockContext = "Bemerkung";
        }

        private void UpdateInfoMessage(object sender, RoutedEventArgs e)
        {
        }

        private void SortUpBA_Click(object sender, RoutedEventArgs e)
        {
            if(ViewModel.SelectedBetriebsAbteilung != null)
            {
                ViewModel.SortUpCommand.Execute(ViewModel.SelectedBetriebsAbteilung);
            }
        }

        private void SortDownBA_Click(object sender, RoutedEventArgs e)
        {
            if(ViewModel.SelectedBetriebsAbteilung != null)
            {
                ViewModel.SortDownCommand.Execute(ViewModel.SelectedBetriebsAbteilung);
            }
        }

        private void FocusEntnahmePlatz(object sender, RoutedEventArgs e)
        {
            AutoCompleteTextBox entnahme = sender as AutoCompleteTextBox;
            // Focus is pulled to the box only while it has no selected item, and both keyboard and
            // logical focus are set.
            if(entnahme.SelectedItem != null)
                return;
            Keyboard.Focus(entnahme);
            entnahme.Focus();
        }

        private void BirthDateChanged(object sender, SelectionChangedEventArgs e)
        {
            var picker = sender as DatePicker;
            if(picker == null)
                return;
            // An empty date is drawn dimmed at 0.6 opacity, and a chosen date at full opacity.
            picker.Opacity = picker.SelectedDate.HasValue ? 1 : 0.6;
        }
        private void BirthdayLoaded(object sender, RoutedEventArgs e)
        {
            // Applies the same opacity rule when the picker loads. Passing null args is fine
            // because BirthDateChanged reads only the sender.
            BirthDateChanged(sender, null);
        }

        private void BetriebsPersonalDetailsLoaded(object sender, RoutedEventArgs e)
        {
            UIElement c = sender as UIElement;
            // The details element is shown only when the license includes the Bpk Kontrolle
            // extension, and is collapsed otherwise.
            var v = configurationService.GetLicenseInfo().IsKontrolleExtensionLicensed(LicensedKontrolleExtension.Bpk) ? Visibility.Visible : Visibility.Collapsed;
            c.Visibility = v;
        }
        #endregion
    }

}
