/*
 * Code-behind of the NW Zusatzstoffe form. It collects the WPF validation errors raised inside the
 * control and reports whether any remain through the view model's IsValid. Through the styling
 * service it switches the form canvas between input and print styling. It hands that canvas out as
 * the printable visual and passes signature work to SignatureHelper with the view model's
 * Unterschriften. The view model is reached only through DataContext, which must be set before
 * validation errors or signature calls arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.UI.Shared.Services;
using MobileClientXT.UI.Shared.UIElements;

namespace MobileClientXT.Extensions.lmpftNWZusatzstoffe
{
    /// <summary>
    /// Interaction logic for AttachmentFormNWZusatzstoffeView.xaml (built like the other NW attachment views)
    /// </summary>
    public partial class AttachmentFormNWZusatzstoffeView : UserControl, ILmProbenahmeView
    {
        /// <summary>
        /// Holds the binding errors currently present; the form counts as valid only while this set
        /// is empty. Example: two errors added and one removed leave one entry, so IsValid stays
        /// false.
        /// </summary>
        private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();
        private readonly IControlStylingService controlStylingService;

        public AttachmentFormNWZusatzstoffeView(IControlStylingService controlStylingService)
        {
            this.InitializeComponent();
            this.controlStylingService = controlStylingService;

            // Receives the Validation.Error events that bindings inside this control raise and
            // bubble up to it.
            Validation.AddErrorHandler(this, ErrorChangedHandler);
        }

        private DocumentLmProbenahmeBase ViewModel
        {
            // Null when DataContext is unset or of another type; every member that uses it needs
            // the view model in place.
            get { return this.DataContext as DocumentLmProbenahmeBase; }
        }

        public FrameworkElement LayoutRoot
        {
            get { return this.formCanvas; }
        }

        private void ErrorChangedHandler(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
            {
                this.errors.Add(e.Error);
            }
            else
            {
                this.errors.Remove(e.Error);
            }
            this.ViewModel.IsValid = !this.errors.Any();
        }

        public Visual GetPrintableVisual()
        {
            // Invoking an empty delegate at Render priority blocks until the dispatcher has
            // processed pending work down to render priority, so the canvas is laid out before it
            // is handed out for printing.
            this.LayoutRoot.Dispatcher.Invoke(EmptyDelegate, DispatcherPriority.Render);
            return LayoutRoot;
        }

        public void FocusFirstControl()
        {
            Keyboard.Focus(chkAnlergeneSchriftlich);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Each load applies input styling again, which replaces any print styling set earlier
            // through SetPrintStyle.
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

        private static readonly Action EmptyDelegate = delegate { };

        /// <summary>
        /// Explicit IView member that maps the interface's DataContext onto the control's own
        /// DataContext, which the ViewModel property reads.
        /// </summary>
        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
