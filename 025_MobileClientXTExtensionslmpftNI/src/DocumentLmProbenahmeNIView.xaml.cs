/*
 * WPF code-behind for a form view. It records binding validation errors raised inside the form in
 * a set and writes an overall validity flag to its view model. It recolours fields by swapping
 * background brushes: "#FFFFFF80" when a field or choice group has no value and "#FFE6E9F7" once
 * it has one. It hands print and input styling to the styling service, and signature work to
 * SignatureHelper, always passing the canvas root. It opens a catalog tree dialog whose accepted
 * selection replaces a selection collection on the view model in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.UI.Shared.CatalogEntryTree;
using MobileClientXT.UI.Shared.FilterEvaluators;
using MobileClientXT.UI.Shared.Services;
using MobileClientXT.UI.Shared.UIElements;

namespace MobileClientXT.Extensions.lmpftNI
{
    public partial class DocumentLmProbenahmeNIView : UserControl, IDocumentLmProbenahmeNIView
    {
        /// <summary>
        /// No-op delegate. GetPrintableVisual queues it so it can wait until the dispatcher reaches
        /// that priority; it does no work itself.
        /// </summary>
        private static Action EmptyDelegate = () => { };

        /// <summary>
        /// Validation errors currently active anywhere inside the control. Because it is a set, a
        /// repeated Added notification for the same error is stored once, and removing an unknown
        /// error does nothing.
        /// </summary>
        private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();

        private readonly IControlStylingService controlStylingService;
        /// <summary>
        /// Used here only as a constructor argument for the catalog tree dialog.
        /// </summary>
        private readonly IConfigurationService configurationService;

        public DocumentLmProbenahmeNIView(
            IControlStylingService controlStylingService,
            IConfigurationService configurationService)
        {
            // The XAML must be loaded first, because the named controls and formCanvas that later
            // handlers use are created here.
            InitializeComponent();

            this.controlStylingService = controlStylingService;
            this.configurationService = configurationService;
            // Subscribes to the Validation.Error events that bubble up from child bindings, so a
            // failure in any bound field reaches ErrorChangedHandler.
            Validation.AddErrorHandler(this, ErrorChangedHandler);
        }

        /// <summary>
        /// Typed view of DataContext. The as-cast gives null when no view model of this type is
        /// set, and the members that dereference it rely on one being assigned.
        /// </summary>
        private DocumentLmProbenahmeNIViewModel ViewModel
        {
            get { return DataContext as DocumentLmProbenahmeNIViewModel; }
        }

        /// <summary>
        /// The canvas is the single root handed to styling, printing and signature handling, so all
        /// of them act on the same subtree.
        /// </summary>
        public FrameworkElement LayoutRoot
        {
            get { return formCanvas; }
        }

        /// <summary>
        /// Explicit interface member that forwards to the WPF DataContext, so setting it through
        /// IView also feeds the ViewModel property.
        /// </summary>
        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        /// <summary>
        /// Keeps the error set in step with add and remove events and recomputes validity from the
        /// whole set, not from the single event. For example, two errors added give IsValid false;
        /// after one is removed it stays false, and it becomes true only when the second is
        /// removed.
        /// </summary>
        private void ErrorChangedHandler(Object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
            {
                errors.Add(e.Error);
            }
            else
            {
                errors.Remove(e.Error);
            }
            ViewModel.IsValid = !errors.Any();
        }

        /// <summary>
        /// Dispatcher.Invoke blocks until the queued no-op runs at Render priority. Work already
        /// queued at that priority or higher, such as pending layout and rendering, is handled
        /// first, so the returned visual reflects recent changes before printing.
        /// </summary>
        public Visual GetPrintableVisual()
        {
            LayoutRoot.Dispatcher.Invoke(EmptyDelegate, System.Windows.Threading.DispatcherPriority.Render);
            return LayoutRoot;
        }

        /// <summary>
        /// Select(0, 0) puts the caret at the start of the first text box with nothing selected.
        /// </summary>
        public void FocusFirstControl()
        {
            Keyboard.Focus(txtProbenummer);
            txtProbenummer.Select(0, 0);
        }

        /// <summary>
        /// Input styling is applied before focus is set, so the form is shown in its editable look
        /// once it has loaded.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            SetInputStyle();
            FocusFirstControl();
        }

        /// <summary>
        /// The method group chosen decides whether the service applies print or input styling; both
        /// walk the same root.
        /// </summary>
        public void SetPrintStyle()
        {
            controlStylingService.SetStyles(LayoutRoot, controlStylingService.SetPrintStyle);
        }

        public void SetInputStyle()
        {
            controlStylingService.SetStyles(LayoutRoot, controlStylingService.SetInputStyle);
        }

        /// <summary>
        /// Colours follow the text of txtBezugsquelle1, not the sender. Empty text gives both the
        /// box and RadioSelbstHergestellt the empty brush; typing "x" gives both the filled brush.
        /// The other three radio buttons in that group are not touched here.
        /// </summary>
        private void HandleSollHerstellerbezeichnungTextChanged(object sender, TextChangedEventArgs e)
        {
            if (String.IsNullOrEmpty(txtBezugsquelle1.Text))
            {
                txtBezugsquelle1.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
                RadioSelbstHergestellt.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
            }
            else
            {
                txtBezugsquelle1.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
                RadioSelbstHergestellt.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
            }
        }

        /// <summary>
        /// Shared by several text boxes, it recolours whichever box raised the event: "#FFFFFF80"
        /// while empty, "#FFE6E9F7" once it has text.
        /// </summary>
        private void HandleSollTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (String.IsNullOrEmpty(textBox.Text))
            {
                textBox.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
            }
            else
            {
                textBox.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
            }
        }

        /// <summary>
        /// Only an empty box gets the "#FFBEF5AC" brush while focused. A box that already has text
        /// keeps its current brush.
        /// </summary>
        private void HandleSollTextBoxGotFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (String.IsNullOrEmpty(textBox.Text))
            {
                textBox.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFBEF5AC"));
            }
        }

        /// <summary>
        /// Restores the empty or filled brush after focus leaves, replacing the focus brush set in
        /// HandleSollTextBoxGotFocus.
        /// </summary>
        private void HandleSollTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            PredefinedTextBox textBox = sender as PredefinedTextBox;
            if (String.IsNullOrEmpty(textBox.Text))
            {
                textBox.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
            }
            else
            {
                textBox.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
            }
        }

        public void SetSignatures()
        {
            // The view model's Unterschriften collection is the store that SignatureHelper reads
            // and writes for every signature operation here.
            SignatureHelper.SetSignatures(LayoutRoot, ViewModel.Unterschriften);
        }

        public void RemoveSignatures()
        {
            FocusFirstControl();
            // Focus goes back to the first text box before removal. The view model's
            // SetWriteProtection method is passed as a callback for the helper to use.
            SignatureHelper.RemoveSignatures(LayoutRoot, ViewModel.Unterschriften, ViewModel.SetWriteProtection);
        }

        /// <summary>
        /// The sender is expected to be a ManualSignature; the helper records the new signature in
        /// the same Unterschriften collection.
        /// </summary>
        public void CreateSignature(object sender, EventArgs e)
        {
            SignatureHelper.CreateSignature(sender as ManualSignature, ViewModel.Unterschriften);
        }

        /// <summary>
        /// Two radio buttons are treated as one group. If either is checked, both get the filled
        /// brush; if neither is, both show the empty brush.
        /// </summary>
        private void HandleExterneProbenkennungSoll(object sender, RoutedEventArgs e)
        {
            if ((bool)RadioLosNr.IsChecked || (bool)RadioChargenNr.IsChecked)
            {
                RadioLosNr.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
                RadioChargenNr.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
            }
            else
            {
                RadioLosNr.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
                RadioChargenNr.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
            }
        }

        /// <summary>
        /// Same group rule for the two radio buttons radioMhd and radioVerbrauch.
        /// </summary>
        private void HandleHaltbarkeitCheckedSoll(object sender, RoutedEventArgs e)
        {
            if ((bool)radioMhd.IsChecked || (bool)radioVerbrauch.IsChecked)
            {
                radioMhd.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
                radioVerbrauch.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
            }
            else
            {
                radioMhd.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
                radioVerbrauch.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
            }
        }

        /// <summary>
        /// Group of four. Checking any one, for example radioFax alone, turns all four to the
        /// filled brush.
        /// </summary>
        private void HandleVersandCheckedSoll(object sender, RoutedEventArgs e)
        {
            if ((bool)radioAusdruck.IsChecked || (bool)radioEmail.IsChecked || (bool)radioFax.IsChecked || (bool)radioPost.IsChecked)
            {
                radioAusdruck.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
                radioEmail.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
                radioFax.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
                radioPost.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
            }
            else
            {
                radioAusdruck.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
                radioEmail.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
                radioFax.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
                radioPost.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
            }
        }

        /// <summary>
        /// Group of three radio buttons, coloured together by the same any-checked rule.
        /// </summary>
        private void HandleAufbewahrungCheckedChanged(object sender, RoutedEventArgs e)
        {
            if ((bool)radioOhneKuehlung.IsChecked || (bool)radioGekuehlt.IsChecked || (bool)radioGefroren.IsChecked)
            {
                radioOhneKuehlung.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
                radioGekuehlt.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
                radioGefroren.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
            }
            else
            {
                radioOhneKuehlung.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
                radioGekuehlt.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
                radioGefroren.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
            }
        }

        /// <summary>
        /// The group also counts as filled when txtBezugsquelle1 has text. Entering a value there
        /// with no radio checked still gives all four radio buttons the filled brush, matching
        /// HandleSollHerstellerbezeichnungTextChanged.
        /// </summary>
        private void HandleSelbstHergestelltCheckedSoll(object sender, RoutedEventArgs e)
        {
            if ((!String.IsNullOrEmpty(txtBezugsquelle1.Text)) || (bool)RadioSelbstHergestellt.IsChecked || (bool)RadioHergesteller.IsChecked || (bool)RadioImporteur.IsChecked || (bool)RadioLieferant.IsChecked)
            {
                RadioSelbstHergestellt.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
                RadioHergesteller.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
                RadioImporteur.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
                RadioLieferant.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
            }
            else
            {
                RadioSelbstHergestellt.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
                RadioHergesteller.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
                RadioImporteur.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
                RadioLieferant.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
            }
        }

        /// <summary>
        /// Single check box coloured by its own state: checked gives the filled brush, unchecked
        /// the empty brush.
        /// </summary>
        private void HandleAnlageZusatzstoffeCheckedSoll(object sender, RoutedEventArgs e)
        {
            if ((bool)chkZusatzstoffe.IsChecked)
            {
                chkZusatzstoffe.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
            }
            else
            {
                chkZusatzstoffe.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
            }
        }

        /// <summary>
        /// Same single check box rule, applied to chkAllergene.
        /// </summary>
        private void HandleAnlageAllergeneCheckedSoll(object sender, RoutedEventArgs e)
        {
            if ((bool)chkAllergene.IsChecked)
            {
                chkAllergene.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
            }
            else
            {
                chkAllergene.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
            }
        }

        /// <summary>
        /// Same single check box rule, applied to chkFoto.
        /// </summary>
        private void HandleAnlageFotoCheckedSoll(object sender, RoutedEventArgs e)
        {
            if ((bool)chkFoto.IsChecked)
            {
                chkFoto.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
            }
            else
            {
                chkFoto.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
            }
        }

        /// <summary>
        /// Same single check box rule, applied to chkAufbewahrungAmt.
        /// </summary>
        private void HandleAufbewahrungAmtCheckedSoll(object sender, RoutedEventArgs e)
        {
            if ((bool)chkAufbewahrungAmt.IsChecked)
            {
                chkAufbewahrungAmt.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
            }
            else
            {
                chkAufbewahrungAmt.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
            }
        }

        /// <summary>
        /// Date pickers are coloured by whether a date is selected; clearing the date to null
        /// brings back the empty brush.
        /// </summary>
        private void HandleSollDateChanged(object sender, SelectionChangedEventArgs e)
        {
            DatePicker datePicker = sender as DatePicker;
            if (!datePicker.SelectedDate.HasValue)
            {
                (sender as DatePicker).Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
            }
            else
            {
                (sender as DatePicker).Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
            }
        }

        /// <summary>
        /// The empty brush appears only when the flag is true and the number box is empty. With the
        /// flag false the box shows the filled brush even when it is empty.
        /// </summary>
        public void SetIsVerfolgsprobe(Boolean isVerfolgsProbe)
        {
            if (isVerfolgsProbe && String.IsNullOrEmpty(TxtVerfolgsProbeNummer.Text))
            {
                TxtVerfolgsProbeNummer.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
            }
            else
            {
                TxtVerfolgsProbeNummer.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
            };
        }

        /// <summary>
        /// Only the flag is consulted, not the field's content: true gives the empty brush, false
        /// the filled brush.
        /// </summary>
        public void SetIsMehrereBetriebsarten(Boolean isMehrereBetriebsarten)
        {
            if (isMehrereBetriebsarten)
            {
                acNebenbetriebsart.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
            }
            else
            {
                acNebenbetriebsart.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
            };
        }

        /// <summary>
        /// Three check boxes are treated as one group. Any one checked gives all three the filled
        /// brush.
        /// </summary>
        private void HandleUzielCheckedSoll(object sender, RoutedEventArgs e)
        {
            if ((bool)chkUziel1.IsChecked || (bool)chkUziel2.IsChecked || (bool)chkUziel3.IsChecked)
            {
                chkUziel1.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
                chkUziel2.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
                chkUziel3.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
            }
            else
            {
                chkUziel1.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
                chkUziel2.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
                chkUziel3.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
            }

        }

        /// <summary>
        /// Unlike the other text handlers, this one returns quietly when the sender is not a
        /// TextBox, and picks the empty or filled brush with a single conditional expression.
        /// </summary>
        private void acLaender_TextChanged(object sender, TextChangedEventArgs e)
        {
            var box = sender as TextBox;
            if (box == null)
            {
                return;
            }

            box.Background = string.IsNullOrEmpty(box.Text)
                ? new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"))
                : new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
        }

        /// <summary>
        /// The current selection is handed to the dialog as well. The result is applied only when
        /// ShowDialog returns true; cancelling or closing it (false or null) leaves target
        /// unchanged. On acceptance, target is cleared and refilled in place rather than replaced,
        /// so anything bound to the same ObservableCollection receives the change notifications.
        /// </summary>
        private void OpenAndSelectCatalogEntriesAsTree(List<HierarchicalCatalogEntry> baseCatalog, ObservableCollection<HierarchicalCatalogEntry> target)
        {
            var t = new CatalogEntryTreeWindow(configurationService, baseCatalog, new NameCatalogFilterEvaluator(), null, target, true, true, true);
            var ret = t.ShowDialog();
            if (ret.HasValue && ret.Value)
            {
                target.Clear();
                t.SelectedEntries.ForEach(ent => target.Add(ent));
            }
        }

        /// <summary>
        /// Each of the four catalog buttons pairs a source catalog list from the view model with
        /// the selection collection the dialog rewrites.
        /// </summary>
        private void ButtonBaseAngebotsform_OnClick(object sender, RoutedEventArgs e)
        {
            OpenAndSelectCatalogEntriesAsTree(ViewModel.AngebotsformList, ViewModel.SelectedAngebotsform);
        }

        private void ButtonBaseAllergene_OnClick(object sender, RoutedEventArgs e)
        {
            OpenAndSelectCatalogEntriesAsTree(ViewModel.AllergenkennzeichnungList, ViewModel.SelectedAllergenkennzeichnung);
        }

        private void ButtonBaseZusatzstoff_OnClick(object sender, RoutedEventArgs e)
        {
            OpenAndSelectCatalogEntriesAsTree(ViewModel.ZusatzstoffList, ViewModel.SelectedZusatzstoff);
        }

        private void ButtonBaseKenntlichmachung_OnClick(object sender, RoutedEventArgs e)
        {
            OpenAndSelectCatalogEntriesAsTree(ViewModel.KenntlichmachungList, ViewModel.SelectedKenntlichmachung);
        }
    }
}
