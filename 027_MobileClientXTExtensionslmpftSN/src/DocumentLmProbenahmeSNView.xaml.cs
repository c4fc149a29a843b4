/*
 * Code-behind for a WPF sample-taking form that implements ILmProbenahmeView. It styles the form
 * through the injected styling service, puts focus on the first input and keeps the view model's
 * IsValid flag in step with the binding validation errors raised inside the view. When the
 * sample-type radio buttons are clicked, it adjusts the view model's fee and follow-up flags.
 * Signature handling is passed to SignatureHelper, and signature controls get the injected device
 * manager when they request it.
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
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.UI.Shared.Services;

namespace MobileClientXT.Extensions.lmpftSN
{
    /// <summary>
    /// Interaction logic for DocumentLmProbenahmeSNView.xaml
    /// </summary>
    public partial class DocumentLmProbenahmeSNView : ILmProbenahmeView
	{
	    private readonly IControlStylingService controlStylingService;
	    private readonly ISignatureDeviceManager signatureDeviceManager;
	    /// <summary>
	    /// Holds the validation errors that are currently active. Because it is a set, an error
	    /// reported twice is stored only once, and removing it once clears it.
	    /// </summary>
	    private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();

        public DocumentLmProbenahmeSNView(IControlStylingService controlStylingService, ISignatureDeviceManager signatureDeviceManager)
		{
		    InitializeComponent();
		    this.controlStylingService = controlStylingService;
		    this.signatureDeviceManager = signatureDeviceManager;
		    // WPF raises Validation.Error only for bindings that set NotifyOnValidationError.
		    // Those events bubble up to this handler.
		    Validation.AddErrorHandler(this, ErrorChangedHandler);
		}

	    /// <summary>
	    /// Returns null if the DataContext is unset or of another type, and the members below use
	    /// it without a null check.
	    /// </summary>
	    private DocumentLmProbenahmeSNViewModel ViewModel
	    {
	        get
	        {
	            return DataContext as DocumentLmProbenahmeSNViewModel;
	        }
	    }

        public FrameworkElement LayoutRoot
        {
            get { return formCanvas; }
        }

        public void FocusFirstControl()
        {
            Keyboard.Focus(ZEBSWarencode);
            // Puts the caret after the first character and selects nothing.
            ZEBSWarencode.Select(1, 0);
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

            // IsValid becomes true again only after every error that was added has been removed.
            ViewModel.IsValid = !errors.Any();
        }

        public Visual GetPrintableVisual()
        {
            // Invoke blocks until the dispatcher has worked down to Render priority. Queued work
            // with higher priority runs first, so the visual returned is up to date.
            LayoutRoot.Dispatcher.Invoke(EmptyDelegate, DispatcherPriority.Render);
            return LayoutRoot;
        }

        private void HandleProbenartRadioClicked(object sender, RoutedEventArgs e)
        {
            // Validation runs before any of the flags below are changed.
            ViewModel.ForceValidationNachprobeZuNummer();

            // IsChecked is a nullable bool, and null is treated as not checked.
            if (radioVerdachtsProbe.IsChecked.HasValue && radioVerdachtsProbe.IsChecked.Value)
            {
                // When Verdacht is selected and the sample already has an Id, IsGebuehrenpflichtig
                // is left as it was.
                if (string.IsNullOrEmpty(ViewModel.CurrentLmProbenahme.Id)) // nach dem senden eine frischen Formular muss das gebuehrenpflichtig handchen nicht gesetzt werden (setzen damit aus Displayname verschwindet)
                    ViewModel.IsGebuehrenpflichtig = true;
            }
            else
                ViewModel.IsGebuehrenpflichtig = false;

            //nach erneutem klick auf UAuftragsProbeButton muss der newFlag zurueckgesetz werden, sonst liegt auf dem Server nur das Label, ohne Schrift
            if (!radioPlanProbe.IsChecked.HasValue || !radioPlanProbe.IsChecked.Value)
            {
                // Both flags are cleared whenever the Plan radio is not checked, whichever other
                // option was chosen.
                ViewModel.IsUAuftragNachprobe = false;
                ViewModel.IsUAuftragFreieProbe = false;
            }
        }

        public void SetSignatures()
        {
            SignatureHelper.SetSignatures(LayoutRoot, ViewModel.Unterschriften);
        }

        public void RemoveSignatures()
        {
            FocusFirstControl();
            // SetWriteProtection is passed as a callback that SignatureHelper can call.
            SignatureHelper.RemoveSignatures(LayoutRoot, ViewModel.Unterschriften, ViewModel.SetWriteProtection);
        }

        public void CreateSignature(object sender, EventArgs e)
        {
            SignatureHelper.CreateSignature(sender as UI.Shared.UIElements.ManualSignature, ViewModel.Unterschriften);
        }

        private void ManualSignature_OnRequestSignatureDeviceManagerEvent(object sender, Foundation.EventArgs<ISignatureDeviceManager> e)
        {
            // Answers the request by writing the device manager injected in the constructor back
            // into the event args.
            e.Value = signatureDeviceManager;
        }

	    /// <summary>
	    /// A shared no-op that is used only to wait on the dispatcher.
	    /// </summary>
	    private static Action EmptyDelegate = delegate { };

        /// <summary>
        /// Explicit interface implementation that reads and writes the element's own DataContext.
        /// </summary>
        object IView.DataContext
        {
            get
            {
                return DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
    }
}
