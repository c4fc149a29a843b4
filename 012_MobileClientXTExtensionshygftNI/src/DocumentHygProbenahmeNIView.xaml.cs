/*
 * A WPF view for a document form that feeds binding validation errors into the view model's
 * IsValid flag, switches the layout between input and print styling through the injected styling
 * service, and hands signature work to SignatureHelper along with the view model's Unterschriften
 * collection. When a material radio button is checked, it enables or disables and unchecks the six
 * animal-type radio buttons based on the selected material code and the view model's flag. It
 * stores the last applied state so the controls are touched only when that state changes.
 */
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.UI.Shared.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace MobileClientXT.Extensions.hygftNI
{
	/// <summary>
	/// Interaction logic for DocumentHygProbenahmeNIView.xaml
	/// </summary>
	public partial class DocumentHygProbenahmeNIView : UserControl, IDocumentFormBaseView
	{
		/// <summary>
		/// A set of the current validation errors from this control's bindings; the form counts as
		/// valid exactly when this set is empty.
		/// </summary>
		private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();
		private readonly IControlStylingService controlStylingService;
		/// <summary>
		/// The state last passed to enabledTierArt, which lets RadioMaterial_Checked skip repeat
		/// calls.
		/// </summary>
		private bool isTierArtenEnabled;
		public DocumentHygProbenahmeNIView(IControlStylingService controlStylingService)
		{
			InitializeComponent();
			this.controlStylingService = controlStylingService;
			// WPF only raises this for bindings that have NotifyOnValidationError set.
			Validation.AddErrorHandler(this, ErrorChangedHandler);
		}

		private DocumentHygProbenahmeNIViewModel ViewModel
		{
			get { return this.DataContext as DocumentHygProbenahmeNIViewModel; }
		}

		public FrameworkElement LayoutRoot
		{
			get { return formCanvas; }
		}

		private void ErrorChangedHandler(object sender, ValidationErrorEventArgs e)
		{
			if (e.Action == ValidationErrorEventAction.Added)
				this.errors.Add(e.Error);
			else
				this.errors.Remove(e.Error);
			// The DataContext must be the view model by this point, or this line throws on a null
			// reference.
			this.ViewModel.IsValid = !this.errors.Any();
		}

		public Visual GetPrintableVisual()
		{
			// Invoking an empty delegate at Render priority blocks until all queued work at that
			// priority or higher has run. Pending layout and rendering are therefore finished
			// before the visual is returned for printing.
			LayoutRoot.Dispatcher.Invoke(EmptyDelegate, DispatcherPriority.Render);
			return LayoutRoot;
		}

		/// <summary>A dummy delegate which is used to simulate a 'NOP'.</summary>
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
			SetInputStyle();
			FocusFirstControl();
		}

		public void SetSignatures()
		{
			SignatureHelper.SetSignatures(LayoutRoot, this.ViewModel.Unterschriften);
		}

		public void RemoveSignatures()
		{
			FocusFirstControl();
			// SetWriteProtection is passed as a callback for the helper to use while it removes
			// the signatures.
			SignatureHelper.RemoveSignatures(LayoutRoot, this.ViewModel.Unterschriften, ViewModel.SetWriteProtection);
		}

		public void CreateSignature(object sender, EventArgs e)
		{
			SignatureHelper.CreateSignature(sender as MobileClientXT.UI.Shared.UIElements.ManualSignature, this.ViewModel.Unterschriften);
		}

		private void RadioMaterial_Checked(object sender, RoutedEventArgs routedEventArgs)
		{
			if (null != this.ViewModel.MaterialCatMapper.SelectedEntry)
			{
				// Example: with code "02" or "08" the animal types are enabled. With code "05"
				// they are disabled unless IsProbePlanprobeTierart is true. With no selected entry
				// they are always disabled.
				if (this.ViewModel.MaterialCatMapper.SelectedEntry.Code.Equals("02") || this.ViewModel.MaterialCatMapper.SelectedEntry.Code.Equals("08") ||
					this.ViewModel.IsProbePlanprobeTierart)
				{
					if (!this.isTierArtenEnabled) enabledTierArt(true);
					this.isTierArtenEnabled = true;
					return;
				}
			}
			if (this.isTierArtenEnabled) enabledTierArt(false);
			this.isTierArtenEnabled = false;
		}

		// caution: only sets the activability/color of the UI elements
		private void enabledTierArt(bool isEnabled)
		{
			// When the flag is false, all six buttons follow isEnabled.
			if(!this.ViewModel.IsProbePlanprobeTierart)
			{
				this.RadioRindTierArt.IsEnabled = isEnabled;
				this.RadioSchafTierArt.IsEnabled = isEnabled;
				this.RadioZiegeTierArt.IsEnabled = isEnabled;
				this.RadioSchweinTierArt.IsEnabled = isEnabled;
				this.RadioPferdTierArt.IsEnabled = isEnabled;
				this.RadioWildTierArt.IsEnabled = isEnabled;
			}
			// Unchecking on disable makes sure no animal type stays selected while the buttons are
			// greyed out.
			if (!isEnabled)
			{
				this.RadioRindTierArt.IsChecked = false;
				this.RadioSchafTierArt.IsChecked = false;
				this.RadioZiegeTierArt.IsChecked = false;
				this.RadioSchweinTierArt.IsChecked = false;
				this.RadioPferdTierArt.IsChecked = false;
				this.RadioWildTierArt.IsChecked = false;
			}
			
			if(this.ViewModel.IsProbePlanprobeTierart)
			{
				// With the flag set, enabling turns on only the buttons the view model allows and
				// leaves the others unchanged, while disabling turns off and unchecks all six.
				if (isEnabled)
				{
					if(this.ViewModel.IsRindTierartEnabled) this.RadioRindTierArt.IsEnabled = true;
					if(this.ViewModel.IsSchafTierartEnabled) this.RadioSchafTierArt.IsEnabled = true;
					if(this.ViewModel.IsZiegeTierartEnabled) this.RadioZiegeTierArt.IsEnabled = true;
					if(this.ViewModel.IsSchweinTierartEnabled) this.RadioSchweinTierArt.IsEnabled = true;
					if(this.ViewModel.IsPferdTierartEnabled) this.RadioPferdTierArt.IsEnabled = true;
					if(this.ViewModel.IsWildTierartEnabled) this.RadioWildTierArt.IsEnabled = true;
				}
				else
				{
					this.RadioRindTierArt.IsEnabled = false;
					this.RadioSchafTierArt.IsEnabled = false;
					this.RadioZiegeTierArt.IsEnabled = false;
					this.RadioSchweinTierArt.IsEnabled = false;
					this.RadioPferdTierArt.IsEnabled = false;
					this.RadioWildTierArt.IsEnabled = false;
					
					this.RadioRindTierArt.IsChecked = false;
					this.RadioSchafTierArt.IsChecked = false;
					this.RadioZiegeTierArt.IsChecked = false;
					this.RadioSchweinTierArt.IsChecked = false;
					this.RadioPferdTierArt.IsChecked = false;
					this.RadioWildTierArt.IsChecked = false;
				}
			}
		}

	}
}
