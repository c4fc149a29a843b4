/*
 * Code-behind for a WPF form view that gathers binding validation errors from its child controls
 * and reports form validity to the view model taken from DataContext. Styling goes through the
 * injected styling service, and signature work goes to SignatureHelper with the view model's
 * Unterschriften. The view hands its own canvas out as the printable visual. When loaded, it
 * applies input styles first and then focuses the first text box.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.UI.Shared.Services;
using MobileClientXT.UI.Shared.UIElements;

namespace MobileClientXT.Extensions.zalnoRia
{
	public partial class DocumentFmProbenahmeBBView : UserControl, IDocumentFormBaseView, IPrintableView
	{
		/// <summary>
		/// Invoked synchronously at Render priority, so work already queued at a higher priority,
		/// such as layout, runs before the caller continues.
		/// </summary>
		private static Action EmptyDelegate = () => { };

		/// <summary>
		/// Holds the validation errors currently active; the form counts as valid only while this
		/// set is empty.
		/// </summary>
		private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();
		private readonly IControlStylingService controlStylingService;

		private readonly ISignatureDeviceManager signatureDeviceManager;

		public DocumentFmProbenahmeBBView(IControlStylingService controlStylingService, ISignatureDeviceManager signatureDeviceManager)
		{
			InitializeComponent();
			this.controlStylingService = controlStylingService;
			this.signatureDeviceManager = signatureDeviceManager;

			// Receives Validation.Error events that bubble up from child bindings, which is how
			// the errors set is filled and emptied.
			Validation.AddErrorHandler(this, ErrorChangedHandler);
		}

		private DocumentFmProbenahmeBBViewModel ViewModel
		{
			// Is null whenever DataContext is not this view model type.
			get { return DataContext as DocumentFmProbenahmeBBViewModel; }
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

			// Example: two errors are added and one is removed, so one remains and IsValid becomes
			// false.
			ViewModel.IsValid = !errors.Any();
		}

		public Visual GetPrintableVisual()
		{
			// Blocks until pending layout and render work has run, so the returned visual shows
			// current values.
			this.LayoutRoot.Dispatcher.Invoke(EmptyDelegate, DispatcherPriority.Render);

			return this.LayoutRoot;
		}

		public void FocusFirstControl()
		{
			Keyboard.Focus(this.txtBezeichnung);
			// Puts the caret at the start without selecting any text.
			this.txtBezeichnung.Select(0, 0);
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

		private void ManualSignature_OnRequestSignatureDeviceManagerEvent(object sender, EventArgs<ISignatureDeviceManager> e)
		{
			// Answers the control's request by handing it the injected signature device manager.
			e.Value = this.signatureDeviceManager;
		}

		public void SetSignatures()
		{
			SignatureHelper.SetSignatures(this.LayoutRoot, this.ViewModel.Unterschriften);
		}

		public void RemoveSignatures()
		{
			// Set keyboard focus elsewhere, so that a control, evtl. being edited, will lose focus and update its data source.
			// This avoids problems, which arise when the control stays focused which its data source has been removed.
			FocusFirstControl();

			// The callback lets SignatureHelper switch write protection on the view model.
			SignatureHelper.RemoveSignatures(LayoutRoot, this.ViewModel.Unterschriften, (value)=>this.ViewModel.SetWriteProtection(value));
		}

		public void CreateSignature(object sender, System.EventArgs e)
		{
			(sender as ManualSignature).CreateSignature(this.ViewModel.Unterschriften);
		}

		private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
		{
			txGefundentGesamtPackung.Text = "";
		}

		void HandleSollTextBoxTextChanged(object sender, TextChangedEventArgs e)
		{
			var txt = sender as TextBox;

			// An empty box gets one background colour and a filled box gets another; the
			// lost-focus handler applies the same rule.
			if(string.IsNullOrEmpty(txt.Text))
			{
				(sender as TextBox).Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
			}else{
				(sender as TextBox).Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
			}
		}
		void HandleSollTextBoxGotFocus(object sender, RoutedEventArgs e)
		{
			var txt = sender as TextBox;
			// Only empty boxes change colour on focus, so a filled box keeps its filled colour.
			if(string.IsNullOrEmpty(txt.Text))
			{
				(sender as TextBox).Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFBEF5AC"));
			}
		}
		void HandleSollTextBoxLostFocus(object sender, RoutedEventArgs e)
		{
			var txt = sender as TextBox;
			if(string.IsNullOrEmpty(txt.Text))
			{
				(sender as TextBox).Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF80"));
			}else{
				(sender as TextBox).Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE6E9F7"));
			}
		}
	}
}
