/*
 * Hosts the form canvas as a WPF user control, tracks the binding validation errors raised inside
 * it and reports validity to its data context. The handler registered in the constructor keeps a
 * set of active errors and sets IsValid after each change. Styling of the canvas for input or
 * print goes through the injected styling service. Before the canvas is handed out for printing,
 * pending dispatcher work is flushed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;

namespace MobileClientXT.Extensions.lmkattHE.datenschutz
{
	/// <summary>
	/// Interaktionslogik für AttachmentFormHEDatenschutzView.xaml
	/// </summary>
	public partial class AttachmentFormHEDatenschutzView : UserControl, ILmProbenahmeView, IDocumentFormBaseView, IView, IPrintableView
	{
		/// <summary>
		/// Holds the errors that are active now; a HashSet ignores an error that is added twice,
		/// and validity is true only while the set is empty.
		/// </summary>
		private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();
		private readonly IControlStylingService controlStylingService;

		public AttachmentFormHEDatenschutzView(IControlStylingService controlStylingService)
		{
            InitializeComponent();
			this.controlStylingService = controlStylingService;
			
			// Receives the routed Validation.Error event that bubbles up from bindings inside this
			// control.
			Validation.AddErrorHandler(this, ErrorChangedHandler);
		}

		private DocumentLmProbenahmeBase ViewModel
		{
			get { return DataContext as DocumentLmProbenahmeBase; }
		}
		

		public FrameworkElement LayoutRoot
		{
			get
			{
				return this.formCanvas;
			}
		}

		private void ErrorChangedHandler(object sender, ValidationErrorEventArgs e)
		{
		    if (e.Action == ValidationErrorEventAction.Added)
		        errors.Add(e.Error);
		    else
				errors.Remove(e.Error);

			// Validity is recomputed from the whole set, not from the single event. Example: two
			// errors are added and one is removed, so one error is left and IsValid stays false.
			ViewModel.IsValid = !errors.Any();
		}

		public Visual GetPrintableVisual()
		{
			// A synchronous Invoke at Render priority returns only after queued work of higher
			// priority has run, so layout is current before the canvas is returned.
			LayoutRoot.Dispatcher.Invoke(EmptyDelegate, System.Windows.Threading.DispatcherPriority.Render);
			return LayoutRoot;
		}

		/// <summary>
		/// A no-op whose only use is to pump the dispatcher in GetPrintableVisual.
		/// </summary>
		private static Action EmptyDelegate = delegate() { };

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
            // Input styling is applied on load, so the form starts with its editing look until
            // SetPrintStyle is called.
            SetInputStyle();
            FocusFirstControl();
        }

	    public void SetSignatures()
	    {
          
	    }

	    public void RemoveSignatures()
	    {
	        
	    }

	    public void CreateSignature(object sender, System.EventArgs e)
	    {
	   
	    }
	}
}
