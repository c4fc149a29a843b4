/*
 * User control for the allergene form. It tracks validation errors raised inside it and reports
 * overall validity to the view model it finds through DataContext. It exposes formCanvas as
 * LayoutRoot, which is used for printing, styling and signatures. When loaded, it applies input
 * styling and focuses the first control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using System.Windows.Threading;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.UI.Shared.Services;

namespace MobileClientXT.Extensions.lmpattSN.allergene
{
    /// <summary>
    /// Interaktionslogik für DocumentSNAllergeneView.xaml
    /// </summary>
    public partial class DocumentSNAllergeneView : UserControl, IDocumentFormBaseView
    {
        private readonly IControlStylingService controlStylingService;
        /// <summary>
        /// Holds the errors that are currently active; the view model is valid only while this set
        /// is empty.
        /// </summary>
        private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();

        public DocumentSNAllergeneView(IControlStylingService controlStylingService)
        {
            InitializeComponent();
            this.controlStylingService = controlStylingService;

            // Receives Validation.Error events that bubble up from child bindings, which raise
            // them only when NotifyOnValidationError is enabled.
            Validation.AddErrorHandler(this, ErrorChangedHandler);
        }

        /// <summary>
        /// Null when DataContext is not this view model type.
        /// </summary>
        private DocumentSNAllergeneViewModel ViewModel
        {
            get { return DataContext as DocumentSNAllergeneViewModel; }
        }

        public FrameworkElement LayoutRoot
        {
            get { return this.formCanvas; }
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

            // For example, if two errors are added and one is removed, the set still holds one and
            // IsValid stays false.
            ViewModel.IsValid = !errors.Any();
        }

        #region IPrintableView interface

        public Visual GetPrintableVisual()
        {
            // The blocking Invoke of an empty delegate at Render priority lets pending layout and
            // render work run first, so the returned visual is up to date for printing.
            LayoutRoot.Dispatcher.Invoke(EmptyDelegate, DispatcherPriority.Render);
            return LayoutRoot;
        }

        private static Action EmptyDelegate = delegate() { };

        #endregion IPrintableView interface

        public void FocusFirstControl()
        {
            Keyboard.Focus(ChkSchild);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            SetInputStyle();
            FocusFirstControl();
        }

        public void SetPrintStyle()
        {
            // Passes the service's own style method as the callback that is applied across the
            // layout root.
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
            // Focus is moved first, then the signatures are removed, with SetWriteProtection
            // passed as the callback.
            SignatureHelper.RemoveSignatures(LayoutRoot, ViewModel.Unterschriften, ViewModel.SetWriteProtection);
        }

        public void CreateSignature(object sender, EventArgs e)
        {
            // A sender that is not a ManualSignature reaches the helper as null.
            SignatureHelper.CreateSignature(sender as MobileClientXT.UI.Shared.UIElements.ManualSignature,
                                            ViewModel.Unterschriften);
        }
    }
}
