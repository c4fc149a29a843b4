/*
 * Code-behind of a WPF form view for a DocumentLmProbenahmeBase found in DataContext. It keeps the
 * view model's IsValid in step with binding validation errors, switches the form between input and
 * print styling, and hands signature handling to SignatureHelper. On load, input styling is
 * applied and the first checkbox receives focus.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.UI.Shared.Services;
namespace MobileClientXT.Extensions.braroRo.zusatzstoffe
{
	/// <summary>
	/// Interaktionslogik für AttachmentFormHEZusatzstoffeView.xaml (aufgebaut wie die Anlage Frittierfett)
	/// </summary>
	public partial class AttachmentFormHEZusatzstoffeView : UserControl, ILmProbenahmeView
	{
		private readonly IControlStylingService controlStylingService;
        /// <summary>
        /// Holds the validation errors currently reported; being a set, each error counts once.
        /// </summary>
        private readonly System.Collections.Generic.HashSet<ValidationError> errors = new System.Collections.Generic.HashSet<ValidationError>();

        public AttachmentFormHEZusatzstoffeView(IControlStylingService controlStylingService)
		{
			this.InitializeComponent();
			this.controlStylingService = controlStylingService;

			// Registered on the control itself, so Validation.Error events from child bindings
			// that raise them bubble up to this handler.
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
            // Recomputed on every change; for example, two errors added and one removed leave
            // IsValid false until the second is removed.
            ViewModel.IsValid = !errors.Any();
        }

        public Visual GetPrintableVisual()
        {
            // Invoking an empty delegate at Render priority first lets pending layout and render
            // work run, so the returned visual is current for printing.
            LayoutRoot.Dispatcher.Invoke(EmptyDelegate, System.Windows.Threading.DispatcherPriority.Render);
            return LayoutRoot;
        }

        public void FocusFirstControl()
		{
			Keyboard.Focus(chkKenntlichmachungEins);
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

        /// <summary>
        /// Explicit IView implementation mapped onto the WPF DataContext, which is also what
        /// ViewModel reads.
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
            // A sender that is not a ManualSignature is passed on as null.
            SignatureHelper.CreateSignature(sender as UI.Shared.UIElements.ManualSignature, ViewModel.Unterschriften);
        }

    }
}
