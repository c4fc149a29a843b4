/*
 * Code-behind for a WPF document form that gathers binding validation errors into the view model's
 * IsValid flag and switches the form between input and print styling through the styling service.
 * It hands signature work to SignatureHelper, using the view model's signature list, and enables,
 * disables or clears groups of fields when checkboxes change. Handlers that touch ViewModel assume
 * DataContext is already a DocumentLmProbenahmeNWViewModel. On load, input styling is applied
 * first and the sample number field then gets focus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.UI.Shared.Services;
using MobileClientXT.UI.Shared.UIElements;

namespace MobileClientXT.Extensions.lmpftNW
{
    /// <summary>
    /// Function description
    /// Function: ui declaration for class DocumentLmProbenahmeNWView
    /// Interface: ILmProbenahmeView, IDocumentFormBaseView;
    /// 
    /// stellt Funktionen zur Verfügung um die Dokumentansichten darzustellen
    /// und die Dokumentinhalte zu verarbeiten
    /// 
    /// </summary>
    public partial class DocumentLmProbenahmeNWView : ILmProbenahmeView, IDocumentFormBaseView, IView, IPrintableView
    {
        private readonly IControlStylingService controlStylingService;
        /// <summary>
        /// Holds the validation errors currently reported by child bindings; being a set, an error
        /// reported twice is counted once, and the form counts as valid only while it is empty.
        /// </summary>
        private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();
        private readonly ISignatureDeviceManager signatureDeviceManager;

        /// <summary>
        /// A no-op used only to wait on the dispatcher at Render priority, so queued layout and
        /// render work runs before the caller continues.
        /// </summary>
        private static Action EmptyDelegate = delegate { };

        public DocumentLmProbenahmeNWView(IControlStylingService controlStylingService, ISignatureDeviceManager signatureDeviceManager)
        {
            InitializeComponent();
            // The mask has four positions, a dash, then seven positions; FocusFirstControl relies
            // on this, because Select(5, 7) covers exactly the seven positions after the dash.
            txtProbenummer.Mask = "0000-0000000";
            this.signatureDeviceManager = signatureDeviceManager;
            this.controlStylingService = controlStylingService;
            // Validation.Error bubbles up from bindings that have NotifyOnValidationError set;
            // this routes all of them into ErrorChangedHandler.
            Validation.AddErrorHandler(this, ErrorChangedHandler);
        }

        /// <summary>
        /// Handle Datacontext.
        /// </summary>
        private DocumentLmProbenahmeNWViewModel ViewModel
        {
            // Yields null when DataContext is missing or of another type, and callers below
            // dereference it without checking.
            get { return DataContext as DocumentLmProbenahmeNWViewModel; }
        }

        public FrameworkElement LayoutRoot
        {
            get { return formCanvas; }
        }

        private void ErrorChangedHandler(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
            {
                errors.Add(e.Error);
            }
            else
            {
                errors.Remove(e.Error);
            }
            // Recomputed after every change, e.g. two errors added then one removed leaves one
            // entry, so IsValid stays false until the second is removed.
            ViewModel.IsValid = !errors.Any();
        }

        public Visual GetPrintableVisual()
        {
            // The synchronous Invoke at Render priority flushes pending rendering, so the returned
            // visual shows current values when it is printed.
            LayoutRoot.Dispatcher.Invoke(EmptyDelegate, DispatcherPriority.Render);
            return LayoutRoot;
        }

        public void FocusFirstControl()
        {
            Keyboard.Focus(txtProbenummer);
            // Selects the part after the dash, e.g. with "2024-0000123" the selection is
            // "0000123", so typing replaces only the serial part.
            txtProbenummer.Select(5, 7);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Styling runs before focusing, so the focused control already carries its input
            // style.
            SetInputStyle();
            FocusFirstControl();
        }

        public void SetPrintStyle()
        {
            controlStylingService.SetStyles(LayoutRoot, controlStylingService.SetPrintStyle);
        }

        public void SetInputStyle()
        {
            controlStylingService.SetStyles(LayoutRoot, controlStylingService.SetInputStyle);
        }

        public void SetSignatures()
        {
            // Passes the layout root and the view model's signature list to the helper, which does
            // the actual placement.
            SignatureHelper.SetSignatures(LayoutRoot, ViewModel.Unterschriften);
        }

        public void RemoveSignatures()
        {
            // Focus moves to the sample number field before signatures are removed; the view
            // model's SetWriteProtection is handed to the helper to use during removal.
            FocusFirstControl();
            SignatureHelper.RemoveSignatures(LayoutRoot, ViewModel.Unterschriften, ViewModel.SetWriteProtection);
        }

        public void CreateSignature(object sender, EventArgs e)
        {
            // A sender that is not a ManualSignature is passed on as null.
            SignatureHelper.CreateSignature(sender as ManualSignature, ViewModel.Unterschriften);
        }

        private void IsCheckedGZPVerzichtet(object sender, RoutedEventArgs e)
        {
            // Unlike IsUncheckedGZP, this only hides the date and leaves the related fields
            // enabled with their values.
            dateGzpEntsiegelung.Visibility = Visibility.Collapsed;
        }

        private void IsCheckedGZP(object sender, RoutedEventArgs e)
        {
            dateGzpEntsiegelung.Visibility = Visibility.Visible;
            chkGZPCa.IsEnabled = true;
            txtGPGebinde.IsEnabled = true;
            txtGPMasseinheit.IsEnabled = true;
            acGPGebinde.IsEnabled = true;
            acGPMasseinheit.IsEnabled = true;
        }

        private void IsUncheckedGZP(object sender, RoutedEventArgs e)
        {
            dateGzpEntsiegelung.Visibility = Visibility.Collapsed;
            // Values are cleared before the controls are disabled; IsCheckedGZP re-enables them
            // but does not restore the cleared text.
            chkGZPCa.IsChecked = false;
            txtGPGebinde.Text = "";
            txtGPMasseinheit.Text = "";
            acGPGebinde.Text = "";
            acGPMasseinheit.Text = "";
            chkGZPCa.IsEnabled = false;
            txtGPGebinde.IsEnabled = false;
            txtGPMasseinheit.IsEnabled = false;
            acGPGebinde.IsEnabled = false;
            acGPMasseinheit.IsEnabled = false;
        }

        private void HandleSollTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // A new brush is built on every text change: one fixed ARGB colour for empty text and
            // another for any non-empty text.
            if (string.IsNullOrEmpty(textBox.Text))
            {
                textBox.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
            }
            else
            {
                textBox.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
            }
        }

        private void Selbst_NichtErmittelbar_Checked(object sender, RoutedEventArgs e)
        {
            // Checking disables and empties the directory, municipality and six source fields; the
            // unchecked handler re-enables them but the cleared text stays empty.
            acHerstellerverzeichnisCatalog.IsEnabled = false;
            acGemeinden.IsEnabled = false;
            txtBezugsquelle1.IsEnabled = false;
            txtBezugsquelle2.IsEnabled = false;
            txtBezugsquelle3.IsEnabled = false;
            txtBezugsquelle4.IsEnabled = false;
            txtBezugsquelle5.IsEnabled = false;
            txtBezugsquelle6.IsEnabled = false;
            acHerstellerverzeichnisCatalog.Text = "";
            acGemeinden.Text = "";
            txtBezugsquelle1.Text = "";
            txtBezugsquelle2.Text = "";
            txtBezugsquelle3.Text = "";
            txtBezugsquelle4.Text = "";
            txtBezugsquelle5.Text = "";
            txtBezugsquelle6.Text = "";
        }

        private void Selbst_NichtErmittelbar_Unchecked(object sender, RoutedEventArgs e)
        {
            acHerstellerverzeichnisCatalog.IsEnabled = true;
            acGemeinden.IsEnabled = true;
            txtBezugsquelle1.IsEnabled = true;
            txtBezugsquelle2.IsEnabled = true;
            txtBezugsquelle3.IsEnabled = true;
            txtBezugsquelle4.IsEnabled = true;
            txtBezugsquelle5.IsEnabled = true;
            txtBezugsquelle6.IsEnabled = true;
        }

        private void EntsprichtHersteller_NichtErmittelbar_Checked(object sender, RoutedEventArgs e)
        {
            // Same pattern as Selbst_NichtErmittelbar_Checked, applied to the supplier directory,
            // supplier and six "a" source fields.
            acLieferantenverzeichnisCatalog.IsEnabled = false;
            acLieferant.IsEnabled = false;
            txtBezugsquelle1a.IsEnabled = false;
            txtBezugsquelle2a.IsEnabled = false;
            txtBezugsquelle3a.IsEnabled = false;
            txtBezugsquelle4a.IsEnabled = false;
            txtBezugsquelle5a.IsEnabled = false;
            txtBezugsquelle6a.IsEnabled = false;
            acLieferantenverzeichnisCatalog.Text = "";
            acLieferant.Text = "";
            txtBezugsquelle1a.Text = "";
            txtBezugsquelle2a.Text = "";
            txtBezugsquelle3a.Text = "";
            txtBezugsquelle4a.Text = "";
            txtBezugsquelle5a.Text = "";
            txtBezugsquelle6a.Text = "";
        }

        private void EntsprichtHersteller_NichtErmittelbar_Unchecked(object sender, RoutedEventArgs e)
        {
            acLieferantenverzeichnisCatalog.IsEnabled = true;
            acLieferant.IsEnabled = true;
            txtBezugsquelle1a.IsEnabled = true;
            txtBezugsquelle2a.IsEnabled = true;
            txtBezugsquelle3a.IsEnabled = true;
            txtBezugsquelle4a.IsEnabled = true;
            txtBezugsquelle5a.IsEnabled = true;
            txtBezugsquelle6a.IsEnabled = true;
        }
        private void Lagertemp_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking discards the entered temperature so no stale value remains.
            TxtLagertemp.Text = "";
        }
        private void Kerntemp_Unchecked(object sender, RoutedEventArgs e)
        {
            // Same as Lagertemp_Unchecked, for the core temperature field.
            TxtKerntemp.Text = "";
        }

        private void ButtonBemerkungUamt_OnClick(object sender, RoutedEventArgs e)
        {
            // This handler only opens the popup; it never sets IsOpen back to false.
            PopupBemerkungUamt.IsOpen = true;
        }

        private void ManualSignature_OnRequestSignatureDeviceManagerEvent(object sender, Foundation.EventArgs<ISignatureDeviceManager> e)
        {
            // Answers a ManualSignature control's request with the injected device manager, so the
            // control gets it through this event instead of holding its own reference.
            e.Value = signatureDeviceManager;
        }
    }
}
