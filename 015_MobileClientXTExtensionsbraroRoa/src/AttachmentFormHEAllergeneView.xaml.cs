/*
 * A WPF user control that shows a form canvas and keeps its view model's IsValid flag in step with
 * binding validation errors. It switches the canvas between input and print styling through the
 * styling service, and passes signature work to SignatureHelper with the view model's
 * Unterschriften. The DataContext must be an AttachmentFormHEAllergeneViewModel before validation
 * or signature calls run, since ViewModel is read without a null check.
 */
using System;
using System.Collections.Generic;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media;
using MobileClientXT.UI.Shared.Services;
using System.Windows;
using System.Linq;

namespace MobileClientXT.Extensions.braroRo.allergene
{
    /// <summary>
    /// Interaction logic for AttachmentFormHEAllergeneView.xaml
    /// </summary>
    public partial class AttachmentFormHEAllergeneView : UserControl, ILmProbenahmeView
    {
        private readonly IControlStylingService controlStylingService;
        private readonly ISignatureDeviceManager signatureDeviceManager;
        /// <summary>
        /// A set, so an error reported as added twice counts once, and removing an error that is
        /// not present changes nothing.
        /// </summary>
        private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();

        public AttachmentFormHEAllergeneView(IControlStylingService controlStylingService, ISignatureDeviceManager signatureDeviceManager)
        {
            InitializeComponent();
            this.controlStylingService = controlStylingService;
            this.signatureDeviceManager = signatureDeviceManager;
            Validation.AddErrorHandler(this, ErrorChangedHandler);
        }

        private AttachmentFormHEAllergeneViewModel ViewModel
        {
            get { return DataContext as AttachmentFormHEAllergeneViewModel; }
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
            else if (e.Action == ValidationErrorEventAction.Removed)
            {
                errors.Remove(e.Error);
            }
            // Recomputed on every change: two errors added and then one removed still leaves
            // IsValid false.
            ViewModel.IsValid = !errors.Any();
        }

        public Visual GetPrintableVisual()
        {
            // Invoking an empty delegate synchronously at Render priority waits until pending
            // higher-priority dispatcher work, such as layout, has run, so the returned visual is
            // up to date.
            LayoutRoot.Dispatcher.Invoke(EmptyDelegate, DispatcherPriority.Render);
            return LayoutRoot;
        }

        public void FocusFirstControl()
        {

        }

        public void SetPrintStyle()
        {
            controlStylingService.SetStyles(LayoutRoot, controlStylingService.SetPrintStyle);
        }

        public void SetInputStyle()
        {
            controlStylingService.SetStyles(LayoutRoot, controlStylingService.SetInputStyle);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            SetInputStyle();
            FocusFirstControl();
        }

        public void RemoveSignatures()
        {
            FocusFirstControl();
            // Unlike SetSignatures and CreateSignature, which pass null, this passes the view
            // model's SetWriteProtection as the third argument.
            SignatureHelper.RemoveSignatures(LayoutRoot, ViewModel.Unterschriften, ViewModel.SetWriteProtection);
        }

        public void SetSignatures()
        {
            SignatureHelper.SetSignatures(LayoutRoot, ViewModel.Unterschriften, null);
        }

        public void CreateSignature(object sender, EventArgs e)
        {
            // A sender that is not a ManualSignature reaches the helper as null.
            SignatureHelper.CreateSignature(sender as UI.Shared.UIElements.ManualSignature,
                ViewModel.Unterschriften, null);
        }

        private static Action EmptyDelegate = delegate { };

        private void ManualSignature_OnRequestSignatureDeviceManagerEvent(object sender, EventArgs<ISignatureDeviceManager> e)
        {
            // The event arguments carry the reply back to the signature control that raised the
            // request.
            e.Value = this.signatureDeviceManager;
        }
    }
}
