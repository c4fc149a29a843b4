/*
 * A WPF user control that hosts the form canvas, tracks binding validation errors, styles the
 * canvas and hands it out for printing. Validation.Error events from descendant bindings bubble to
 * one handler, which keeps the current errors in a set and copies "no errors left" into the view
 * model's IsValid flag. Styling is delegated to the injected IControlStylingService, with input
 * style applied when the control loads. The print path first flushes the dispatcher at Render
 * priority so the returned canvas reflects pending layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.UI.Shared.UIElements;

namespace MobileClientXT.Extensions.lmpattSN.zusatzangabenprobe
{
    public partial class AttachmentFormSNZusatzAngabenProbeView : UserControl, IDocumentFormBaseView, IView, IPrintableView
    {
        /// <summary>
        /// Errors currently reported by child bindings; a HashSet means a repeated Added for the
        /// same error object counts once, and removing an error that is not present does nothing.
        /// </summary>
        private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();
        private readonly IControlStylingService controlStylingService;

        public AttachmentFormSNZusatzAngabenProbeView(IControlStylingService controlStylingService)
        {
            this.InitializeComponent();
            this.controlStylingService = controlStylingService;

            // Routed Validation.Error events from any descendant binding bubble up to this control
            // and reach ErrorChangedHandler.
            Validation.AddErrorHandler(this, ErrorChangedHandler);
        }

        private AttachmentFormSNZusatzAngabenProbeViewModel ViewModel
        {
            // Null when DataContext is not this view model type; ErrorChangedHandler dereferences
            // it, so the DataContext must be set before any validation error fires.
            get { return this.DataContext as AttachmentFormSNZusatzAngabenProbeViewModel; }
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

            // Example: two errors added gives a count of 2 and IsValid false; removing one leaves
            // 1, still false; removing the second empties the set and IsValid becomes true.
            this.ViewModel.IsValid = !this.errors.Any();
        }

        #region IPrintableView Members
        private static Action EmptyDelegate = () => { };
        public Visual GetPrintableVisual()
        {
            // Synchronously invoking an empty delegate at Render priority makes queued dispatcher
            // work of equal or higher priority, such as pending layout, run before the canvas is
            // returned.
            this.LayoutRoot.Dispatcher.Invoke(EmptyDelegate, DispatcherPriority.Render);
            return this.LayoutRoot;
        }
        #endregion


        /// <summary>
        /// Explicit IView implementation that forwards to the FrameworkElement DataContext, so
        /// setting it through the interface also feeds the ViewModel property.
        /// </summary>
        object IView.DataContext
        {
            get { return this.DataContext; }

            set { this.DataContext = value; }
        }


        #region IDocumentFormBaseView Members

        public void FocusFirstControl()
        {

        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Input styling comes before focusing, so the control is styled for editing once it is
            // shown.
            SetInputStyle();
            FocusFirstControl();
        }

        public void SetPrintStyle()
        {
            // The service walks the canvas and applies the method passed as the second argument,
            // here its print-style method.
            controlStylingService.SetStyles(LayoutRoot, controlStylingService.SetPrintStyle);
        }

        public void SetInputStyle()
        {
            controlStylingService.SetStyles(LayoutRoot, controlStylingService.SetInputStyle);
        }
        public void SetSignatures()
        {
            
        }

        public void RemoveSignatures()
        {
            
        }
        #endregion

        public void CreateSignature(object sender, EventArgs e)
        {
           
        }
    }
}
