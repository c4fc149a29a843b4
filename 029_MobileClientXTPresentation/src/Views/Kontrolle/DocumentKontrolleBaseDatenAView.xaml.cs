/*
 * Code-behind for the first base-data page of a control document. The constructor configures the
 * multi-choice pickers for authority staff, business staff and Betriebsarten. It also registers a
 * handler that keeps the current binding errors in a set and writes the set's emptiness to the
 * view model's IsValid. On load, license checks show or hide extension sections, and the
 * Aktenzeichen mask is built from the user-settings template and ViewModel.Betrieb. Other markup
 * handlers clear selections, set filters and pass services to child controls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.ViewModels.Kontrolle;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Settings;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.UI.Shared.FilterEvaluators;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.UI.Shared.UIElements;
using System;
using System.Windows;
using MobileClientXT.Presentation.Services;
using DatePicker = System.Windows.Controls.DatePicker;

namespace MobileClientXT.Presentation.Views.Kontrolle
{
    /// <summary>
    /// Interaktionslogik für DocumentKontrolleBaseDatenAView.xaml
    /// </summary>
    public partial class DocumentKontrolleBaseDatenAView : UserControl, IDocumentKontrolleBaseDatenAView
    {
        private readonly IMessageWindowService messageWindowService;
        private readonly IConfigurationService licenseService;
        /// <summary>
        /// Holds each ValidationError currently reported inside this control. Because it is a set,
        /// a repeated Added for the same error counts once, and a single Removed drops it.
        /// </summary>
        private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();

        private DocumentKontrolleBaseDatenAViewModel ViewModel =>
            ViewHelper.GetMobilViewModel<DocumentKontrolleBaseDatenAViewModel>(this);

        public DocumentKontrolleBaseDatenAView(
            IMessageWindowService messageWindowService, 
            IConfigurationService licenseService)
        {
            InitializeComponent();
            // The handler is registered on the control itself so that Validation.Error events
            // bubbling up from child bindings reach ErrorChangedHandler. WPF raises these events
            // only for bindings with NotifyOnValidationError.
            Validation.AddErrorHandler(this, ErrorChangedHandler);
            this.messageWindowService = messageWindowService;
            this.licenseService = licenseService;

            // Authority-staff entries are identified by their catalog Code, and the cast assumes
            // each entry is a CommonCatalogEntry.
            MultiChoiceControlBehoerdenPersonal.IdFieldValueProviderFunc = entry => (entry as CommonCatalogEntry).Code;
            MultiChoiceControlBehoerdenPersonal.CatalogTreeShowCodeColumn = false;
            MultiChoiceControlBehoerdenPersonal.CatalogTreeShowShortNameColumn = false;
            MultiChoiceControlBehoerdenPersonal.CatalogTreeFilterEvaluator = new NameCatalogFilterEvaluator();

            // Business staff are keyed by DomainType.Id. The converter turns each BetriebsPersonal
            // into a HierarchicalCatalogEntry row that shows KompletterName in the catalog tree.
            mcBetriebsPersonal.IdFieldValueProviderFunc = entry => (entry as DomainType).Id;
            mcBetriebsPersonal.TypeToHierarchicalTypeConverterFunc = o =>
            {
                BetriebsPersonal personal = o as BetriebsPersonal;
                return new HierarchicalCatalogEntry { Id = personal.Id, Name = personal.KompletterName };
            };
            mcBetriebsPersonal.CatalogTreeFilterEvaluator = new NameCatalogFilterEvaluator();
            mcBetriebsPersonal.CatalogTreeShowCodeColumn = false;
            mcBetriebsPersonal.CatalogTreeShowShortNameColumn = false;

            // Betriebsarten are no catalog entries either; the catalog tree shows them by code and name.
            mcBetriebsarten.TypeToHierarchicalTypeConverterFunc = o => new HierarchicalCatalogEntry { Id = (o as Betriebsart).Id, Code = (o as Betriebsart).Code, Name = (o as Betriebsart).Name };
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loading stops before licenseService or ViewModel is used whenever CanContinueLoading
            // returns false.
            if (!CommonUtils.CanContinueLoading(this.GetType(), this.DataContext))
                return;
            grErweiterteAngabenBetriebsPersonal.Visibility = licenseService.GetLicenseInfo().IsKontrolleExtensionLicensed(LicensedKontrolleExtension.TALVATO) ? Visibility.Visible : Visibility.Collapsed;
            // Without the OBRIFEN license, RemoveHVA is called directly with unused null arguments
            // to clear SelectedVerantwortlicher, and tbUeberwacher's bottom margin becomes 12
            // instead of 42.
            if (licenseService.GetLicenseInfo().IsKontrolleExtensionLicensed(LicensedKontrolleExtension.OBRIFEN))
            {
                grAngabenAnsprechpartner.Visibility = Visibility.Visible;
                tbUeberwacher.Margin = new Thickness(12, 0, 0, 42);
            }
            else
            {
                RemoveHVA(null, null);
                grAngabenAnsprechpartner.Visibility = Visibility.Collapsed;
                tbUeberwacher.Margin = new Thickness(12, 0, 0, 12);
            }
            grGewerbetreibender.Visibility = licenseService.GetLicenseInfo().IsKontrolleExtensionLicensed(LicensedKontrolleExtension.BAU_KONTRAKTOR) ? Visibility.Visible : Visibility.Collapsed;
            // The settings template is filled from ViewModel.Betrieb. SetEnableAktenzeichenMask
            // repeats this same step when the mask is enabled again.
            var processor = new SimpleTemplateEngine(licenseService.GetFbUserSettings().AktenzeichenMask);
            tbAktenzeichen.Mask = processor.ProcessTemplate(ViewModel.Betrieb);
            
            // Gives the Schwerpunkte control a callback that reruns the view model's
            // collection-changed handler with null arguments.
            MultiChoiceControlSchwerpunkte.UpdateValidationErrorTemplate(
                () => ViewModel.SelectedSchwerpunkteOnCollectionChanged(null, null));
        }

        private void AutoCompleteTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as AutoCompleteTextBox).Filter = Filter;
        }

        /// <summary>
        /// An entry matches when its Code starts with the typed text or its Name contains it, both
        /// compared in lower case. An entry missing either Code or Name never matches. For example,
        /// "ab" matches Code "AB12" or Name "Labor".
        /// </summary>
        private bool Filter(object obj, string text)
        {
            bool result = false;
            var entry = obj as CommonCatalogEntry;
            if (entry.Code != null && entry.Name != null)
            {
                result = entry.Code.ToLower().StartsWith(text.ToLower()) || entry.Name.ToLower().Contains(text.ToLower());
            }
            return result;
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

            // IsValid stays true only while the set is empty. For example, two errors added and
            // one removed still leaves it false.
            ViewModel.IsValid = !errors.Any();
        }

        private void MultiChoiceControl_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MultiChoiceControl).MessageWindowService = messageWindowService;
            (sender as MultiChoiceControl).ConfigurationService = licenseService;
        }

        private void RemoveHVA(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectedVerantwortlicher = null;
        }

        private void RemoveAnwesender(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectedAnwesender = null;
        }
        
        private void RemoveVorgang(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectedVorgang = null;
        }

        private void SetTextblockContext(object sender, RoutedEventArgs e)
        {
            var tb = sender as PredefinedTextBox;
            if (tb == null) return;

            // Sets a fixed context key for the predefined text box. Senders that are not a
            // PredefinedTextBox are ignored.
            tb.TextblockContext = "Bemerkung";
        }

        private void UIElement_OnLostFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Enabling rebuilds the mask from the current settings template and Betrieb. Disabling
        /// sets Mask to null, which leaves tbAktenzeichen without a mask.
        /// </summary>
        public void SetEnableAktenzeichenMask(bool enable = true)
        {
            if (enable)
            {
                var processor = new SimpleTemplateEngine(licenseService.GetFbUserSettings().AktenzeichenMask);
                tbAktenzeichen.Mask = processor.ProcessTemplate(ViewModel.Betrieb);
            }
            else
            {
                tbAktenzeichen.Mask = null;
            }
        }
    }
}
