/*
 * Hosts a WPF form that shows the pictures for an LmProbenahme and tracks its own validity.
 * Validation errors raised by bindings inside the control are collected, and the view model's
 * IsValid flag is kept in step with them. The control switches the canvas between input and print
 * styling through the styling service, and passes signature work to SignatureHelper. It also hands
 * the canvas out as a printable visual. Every member that goes through ViewModel needs DataContext
 * to be an AttachmentFormNWBilderViewModel.
 */
using System;
using System.Linq;
using System.Waf.Applications;
using MobileClientXT.ExtensionInterface.Shared;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;
using MobileClientXT.UI.Shared.Services;
using MobileClientXT.UI.Shared.UIElements;

namespace MobileClientXT.Extensions.lmpattNW.bilder
{
    /// <summary>
    /// Interaction logic for AttachmentFormNWBilderView.xaml
    /// </summary>
    public partial class AttachmentFormNWBilderView : UserControl, ILmProbenahmeView
    {
        /// <summary>
        /// Holds the binding errors that are currently active. It is a set, so an error reported
        /// twice counts once.
        /// </summary>
        private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();
        private readonly IControlStylingService controlStylingService;

        public AttachmentFormNWBilderView(IControlStylingService controlStylingService)
        {
            this.InitializeComponent();
            this.controlStylingService = controlStylingService;

            // WPF raises Validation.Error only for bindings that set NotifyOnValidationError, so
            // only those bindings affect the IsValid value.
            Validation.AddErrorHandler(this, ErrorChangedHandler);
        }

        private AttachmentFormNWBilderViewModel ViewModel
        {
            get { return this.DataContext as AttachmentFormNWBilderViewModel; }
        }

        public FrameworkElement LayoutRoot
        {
            get { return this.formCanvas; }
        }

        private void ErrorChangedHandler(object sender, ValidationErrorEventArgs e)
        {
            // Any action other than Added is treated as a removal. The form counts as valid only
            // when the set is empty.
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
            // Runs an empty delegate at Render priority, which returns only after the dispatcher
            // has worked through its pending layout and render work. This keeps the canvas up to
            // date when it is handed out for printing.
            this.LayoutRoot.Dispatcher.Invoke(EmptyDelegate, DispatcherPriority.Render);

            return LayoutRoot;
        }

        public void FocusFirstControl()
        {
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

        public void SetSignatures()
        {
            SignatureHelper.SetSignatures(LayoutRoot, ViewModel.Unterschriften);
        }

        public void RemoveSignatures()
        {
            FocusFirstControl();
            // The view model's SetWriteProtection is passed along so that SignatureHelper can call
            // it when it takes the signatures off.
            SignatureHelper.RemoveSignatures(LayoutRoot, ViewModel.Unterschriften, ViewModel.SetWriteProtection);
        }

        public void CreateSignature(object sender, EventArgs e)
        {
            SignatureHelper.CreateSignature(sender as ManualSignature, ViewModel.Unterschriften);
        }

        /// <summary>
        /// Decodes the bytes into a bitmap, 900 pixels wide unless another width is given. A null
        /// array leaves the image's current Source as it is, and the sender must be an Image.
        /// </summary>
        private void ImageLoad(object sender, byte[] img, int width = 900)
        {
            if (img != null)
            {
                var image = sender as Image;
                image.Source = CommonUtils.GetBitmapSource(img, width: width);
            }
        }

        private static readonly Action EmptyDelegate = delegate { };

        /// <summary>
        /// Explicit IView implementation that passes reads and writes straight to the element's own
        /// DataContext.
        /// </summary>
        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
