/*
 * Hosts a WPF form whose view model is whatever DocumentLmProbenahmeBase sits in DataContext, read
 * on each access rather than cached. Binding validation errors raised anywhere inside the control
 * are tracked so that the view model's IsValid flag follows them. Input or print styling is
 * applied to the layout root through the injected styling service. Setting, removing and creating
 * signatures are handed to SignatureHelper together with the view model's Unterschriften
 * collection.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.UI.Shared.Services;
namespace MobileClientXT.Extensions.braroRo.frittierfett
{
	/// <summary>
	/// Interaktionslogik für AttachmentFormHEFrittierfettView.xaml
	/// </summary>
	public partial class AttachmentFormHEFrittierfettView : UserControl, ILmProbenahmeView
	{
		private readonly IControlStylingService controlStylingService;
        /// <summary>
        /// Holds the validation errors that are currently active. Because it is a set, an error
        /// reported twice counts once, and the form is valid only while the set is empty.
        /// </summary>
        private readonly System.Collections.Generic.HashSet<ValidationError> errors = new System.Collections.Generic.HashSet<ValidationError>();

        public AttachmentFormHEFrittierfettView(IControlStylingService controlStylingService)
		{
			this.InitializeComponent();
			this.controlStylingService = controlStylingService;

			Validation.AddErrorHandler(this, ErrorChangedHandler);
        }

        private DocumentLmProbenahmeBase ViewModel
        {
            get { return DataContext as DocumentLmProbenahmeBase; }
        }

        public FrameworkElement LayoutRoot
        {
            get { return formCanvas; }
        }

        private void ErrorChangedHandler(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added) { errors.Add(e.Error); }
            else { errors.Remove(e.Error); }
            // Requires DataContext to be a DocumentLmProbenahmeBase by the time any error is
            // reported. Example: two errors added and then one removed leaves one entry, so
            // IsValid stays false.
            ViewModel.IsValid = !errors.Any();
        }

        public Visual GetPrintableVisual()
        {
            // Runs an empty delegate synchronously at Render priority. Dispatcher work queued at
            // higher priority, such as pending layout, is processed first, so the root is laid out
            // before it is handed out for printing.
            LayoutRoot.Dispatcher.Invoke(EmptyDelegate, System.Windows.Threading.DispatcherPriority.Render);
            return LayoutRoot;
        }

        public void FocusFirstControl()
		{
			Keyboard.Focus(chkGaststaette);
		}

        /// <summary>
        /// Restores input styling every time the control loads, so a view that was switched to
        /// print style becomes editable again before the first field receives focus.
        /// </summary>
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
        /// <summary>
        /// Explicit interface member that forwards to FrameworkElement.DataContext, so setting it
        /// through IView also changes what the ViewModel property returns.
        /// </summary>
        object System.Waf.Applications.IView.DataContext
        {
            get { return this.DataContext; }
            set { this.DataContext = value; }
        }

        private static Action EmptyDelegate = delegate () { };

        /// <summary>
        /// Unterschriften setzen
        /// </summary>
        public void SetSignatures()
        {
            SignatureHelper.SetSignatures(LayoutRoot, ViewModel.Unterschriften);
        }

        /// <summary>
        /// Unterschriften löschen
        /// </summary>
        public void RemoveSignatures()
        {
			FocusFirstControl();
            SignatureHelper.RemoveSignatures(LayoutRoot, ViewModel.Unterschriften, ViewModel.SetWriteProtection);
		}

        /// <summary>
        /// Unterschrift anlegen
        /// </summary>
        public void CreateSignature(object sender, EventArgs e)
        {
            SignatureHelper.CreateSignature(sender as UI.Shared.UIElements.ManualSignature, ViewModel.Unterschriften);
        }

    }
}
