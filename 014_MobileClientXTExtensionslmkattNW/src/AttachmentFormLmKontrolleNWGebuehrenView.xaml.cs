/*
 * Hosts the fee form as a WPF control and keeps the view model's IsValid in step with the binding
 * validation errors raised by its child controls. The canvas named formCanvas is the layout root
 * for all visual work. The injected styling service switches that root between input and print
 * styles. SignatureHelper attaches, removes and creates signatures on it from the view model's
 * Unterschriften. Printing forces a render pass and then hands out the same root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.UI.Shared.Services;
using MobileClientXT.UI.Shared.UIElements;

namespace MobileClientXT.Extensions.lmkattNW.gebuehren
{
    /// <summary>
    /// Interaction logic for AttachmentFormLmKontrolleNWGebuehrenView.xaml
    /// </summary>
    public partial class AttachmentFormLmKontrolleNWGebuehrenView : UserControl, IDocumentFormBaseView
    {
        /// <summary>
        /// Holds the binding errors that are currently active. Because it is a set, an error
        /// reported as added twice counts once, and a removal drops it.
        /// </summary>
        private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();

        private readonly IControlStylingService controlStylingService;

        public AttachmentFormLmKontrolleNWGebuehrenView(IControlStylingService controlStylingService)
            : base()
        {
            this.InitializeComponent();
            this.controlStylingService = controlStylingService;
            // Subscribes to the Validation.Error attached event routed from descendants. Bindings
            // raise it only when NotifyOnValidationError is set on them.
            Validation.AddErrorHandler(this, this.ErrorChangedHandler);
        }

        /// <summary>
        /// Null when the DataContext is not this view model type. The members below that
        /// dereference it assume it has been assigned.
        /// </summary>
        private AttachmentFormLmKontrolleNWGebuehrenViewModel ViewModel
        {
            get => this.DataContext as AttachmentFormLmKontrolleNWGebuehrenViewModel;
        }

        public System.Windows.FrameworkElement LayoutRoot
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
            // Recomputed after every add or remove, so IsValid is true exactly when no error
            // remains in the set.
            this.ViewModel.IsValid = !this.errors.Any();
        }

        private static Action EmptyDelegate = delegate { };
        public Visual GetPrintableVisual()
        {
            // A synchronous Invoke of an empty delegate at Render priority returns only after
            // queued dispatcher work of higher priority, such as layout and data binding, has run.
            // The returned visual therefore shows current values.
            this.LayoutRoot.Dispatcher.Invoke(EmptyDelegate, System.Windows.Threading.DispatcherPriority.Render);
            return this.LayoutRoot;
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

        private void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            SetInputStyle();
            FocusFirstControl();
        }

        public void SetSignatures()
        {
            SignatureHelper.SetSignatures(this.LayoutRoot, this.ViewModel.Unterschriften);
        }

        public void RemoveSignatures()
        {
            this.FocusFirstControl();
            // SetWriteProtection is passed along so the helper can call back into the view model
            // while removing signatures.
            SignatureHelper.RemoveSignatures(this.LayoutRoot, this.ViewModel.Unterschriften, this.ViewModel.SetWriteProtection);
        }

        public void CreateSignature(object sender, EventArgs e)
        {
            SignatureHelper.CreateSignature(sender as ManualSignature, this.ViewModel.Unterschriften);
        }

        #region IView members
        object System.Waf.Applications.IView.DataContext
        {
            get
            {
                return this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
        #endregion
    }
}
