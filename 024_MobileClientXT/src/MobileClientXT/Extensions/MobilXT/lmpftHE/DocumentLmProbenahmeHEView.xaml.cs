/*
 * A WPF form view that collects the binding validation errors raised inside it and writes whether
 * any remain to the view model's IsValid. It switches the form's controls between input and print
 * styles through the injected styling service. Signature handling goes to SignatureHelper, using
 * the view model's Unterschriften collection. On load it applies the input style and then focuses
 * txtProbenummer. ViewModel is read from DataContext, so members that use it need a
 * DocumentLmProbenahmeBase set there first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.UI.Shared.Services;
using MobileClientXT.UI.Shared.UIElements;

namespace MobileClientXT.Extensions.MobilXT.lmpftHE
{
    /// <summary>
    /// Interaktionslogik für DocumentLmProbenahmeHEView.xaml
    /// </summary>
    public partial class  DocumentLmProbenahmeHEView : ILmProbenahmeView
    {
        #region Fields

        private readonly IControlStylingService controlStylingService;

        /// <summary>
        /// A set, so an error reported twice counts once, and IsValid only becomes true after every
        /// error that was added has been removed.
        /// </summary>
        private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// LmProbenahmeView
        /// </summary>
        public DocumentLmProbenahmeHEView(IControlStylingService controlStylingService)
        {
            InitializeComponent();
            this.controlStylingService = controlStylingService;
            // Validation.Error is only raised for bindings with NotifyOnValidationError enabled,
            // so only those bindings affect IsValid.
            Validation.AddErrorHandler(this, ErrorChangedHandler);
        }

        #endregion Constructors

        #region Properties

        public FrameworkElement LayoutRoot 
        {
            get { return formCanvas; }
        }

        private DocumentLmProbenahmeBase ViewModel
        {
            get { return DataContext as DocumentLmProbenahmeBase;  }
        }

        #endregion Properties

        #region Methods
        
        #region Public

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
            // Example: two errors added and one removed leaves one in the set, so IsValid stays
            // false until the second is removed.
            ViewModel.IsValid = !errors.Any();
        }

        public void FocusFirstControl()
        {
            Keyboard.Focus(txtProbenummer);
            ((TextBox)txtProbenummer).Select(8, 0);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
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
        
        public Visual GetPrintableVisual()
        {
            // Invoking an empty delegate synchronously at Render priority waits until queued work
            // at that priority or higher has run, so pending layout and rendering, such as a style
            // change, finish before the visual is returned.
            LayoutRoot.Dispatcher.Invoke(EmptyDelegate, DispatcherPriority.Render);
            return LayoutRoot;
        }

        private static Action EmptyDelegate = delegate () { };

        /// <summary>
        /// Unchecks the radio button the context menu was opened on, which lets a chosen option be
        /// cleared again.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            var menu = sender as MenuItem;
            if (menu == null) return;

            var contextMenu = (ContextMenu)menu.Parent;
            var radioButton = contextMenu.PlacementTarget as RadioButton;
            radioButton.IsChecked = false;
        }

        public void SetSignatures()
        {
            SignatureHelper.SetSignatures(LayoutRoot, ViewModel.Unterschriften);
        }

        public void RemoveSignatures()
        {
            FocusFirstControl();
            SignatureHelper.RemoveSignatures(LayoutRoot, ViewModel.Unterschriften, ViewModel.SetWriteProtection);
        }

        public void CreateSignature(object sender, EventArgs e)
        {
            SignatureHelper.CreateSignature(sender as ManualSignature, ViewModel.Unterschriften);
        }

        #endregion

        #region Private and Protected

        private void Gzp_Checked(object sender, RoutedEventArgs e)
        {
            // HasValue is true whenever IsChecked is true or false, so the else branch runs only
            // when both radio buttons are indeterminate (null).
            if(RadioGegenprobe.IsChecked.HasValue || RadioZweitprobe.IsChecked.HasValue)
            {
                RadioGzpZurueckGelassen.IsChecked = true;
            }
            else
            {
                RadioGzpZurueckGelassen.IsChecked = false;
            }
        }

        #endregion Private and Protected

        #endregion
    }
}
