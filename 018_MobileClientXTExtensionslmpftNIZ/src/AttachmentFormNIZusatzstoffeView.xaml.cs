/*
 * Code-behind for a WPF form view that its view model drives through ILmProbenahmeView. It
 * switches the layout root between input and print styling, turns validation errors from bound
 * controls into the view model's IsValid flag, and passes signature requests to SignatureHelper
 * with ViewModel.Unterschriften. The view model is read from DataContext on each use, so
 * DataContext must hold a DocumentLmProbenahmeBase before validation or signature calls arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.UI.Shared.Services;
using System.Windows.Threading;

namespace MobileClientXT.Extensions.lmpftNIZusatzstoffe
{
    /// <summary>
    /// Interaction logic for AttachmentFormNIZusatzstoffeView.xaml
    /// </summary>
    public partial class DocumentLmProbenahmeNIZusatzstoffeView : ILmProbenahmeView
    {
        private static Action EmptyDelegate = () => 
        { };

        private readonly IControlStylingService controlStylingService;

        public DocumentLmProbenahmeNIZusatzstoffeView(IControlStylingService controlStylingService)
        {
            InitializeComponent();


            this.controlStylingService = controlStylingService;

            // Subscribes to the attached Validation.Error event on the whole view, so errors that
            // bubble up from any child binding that reports validation errors reach
            // ErrorChangedHandler.
            Validation.AddErrorHandler(this, ErrorChangedHandler);
        }


        /// <summary>
        /// Holds each error currently reported, so the view counts as valid only once every added
        /// error has been removed again.
        /// </summary>
        private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();

        private DocumentLmProbenahmeBase ViewModel
        {
            get { return DataContext as DocumentLmProbenahmeBase; }
        }

        public FrameworkElement LayoutRoot
        {
            get { return formCanvas; }
        }

        public void FocusFirstControl()
        {
            Keyboard.Focus(chkAushang);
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
            // Recomputed after every add or remove: two errors added and one removed leaves
            // IsValid false.
            ViewModel.IsValid = !errors.Any();
        }


        public System.Windows.Media.Visual GetPrintableVisual()
        {
            // Blocks until the dispatcher has run queued work at Render priority or higher, so
            // pending bindings and layout are applied before the visual is handed out for
            // printing.
            LayoutRoot.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
            return LayoutRoot;
        }

        public void SetSignatures()
        {
            SignatureHelper.SetSignatures(LayoutRoot, ViewModel.Unterschriften, null);
        }

        public void RemoveSignatures()
        {
            FocusFirstControl();
            SignatureHelper.RemoveSignatures(LayoutRoot, ViewModel.Unterschriften, ViewModel.SetWriteProtection, null);
        }

        public void CreateSignature(object sender, EventArgs e)
        {
            SignatureHelper.CreateSignature(sender as UI.Shared.UIElements.ManualSignature, ViewModel.Unterschriften, null);
        }
    }

}
