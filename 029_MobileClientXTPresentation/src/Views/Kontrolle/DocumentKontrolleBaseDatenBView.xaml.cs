/*
 * Code-behind for the second base-data page of a control document. Like the first page, it
 * collects validation errors raised inside the control into a set, writes IsValid back to the view
 * model, and gives child multi-choice controls its injected services as they load. It also sizes
 * the Anmerkung row when the grid's visibility changes and applies VisibleForFbBehavior on load.
 * Two buttons compute a sample count or a duration.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.ViewModels.Kontrolle;
using MobileClientXT.Applications.ViewModels.Kontrolle.Fm;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.UI.Shared.Behaviors;
using MobileClientXT.UI.Shared.UIElements;

namespace MobileClientXT.Presentation.Views.Kontrolle
{
    /// <summary>
    /// Interaktionslogik für DocumentKontrolleBaseDatenBView.xaml
    /// </summary>
    public partial class DocumentKontrolleBaseDatenBView : UserControl, IDocumentKontrolleBaseDatenBView
    {
        private readonly IMessageWindowService messageWindowService;
        private readonly IConfigurationService configurationService;
        private const string DICTIONARY = "Client:Presentation.Views.Kontrolle.DocumentKontrolleBaseDatenBViewRes";
        /// <summary>
        /// Supplies the localized texts for the overwrite question asked by
        /// ButtonCalcDuration_OnClick.
        /// </summary>
        private I18N i18N = new I18N(DICTIONARY);

        private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();

        private DocumentKontrolleBaseDatenBViewModel ViewModel => DataContext as DocumentKontrolleBaseDatenBViewModel;

        public DocumentKontrolleBaseDatenBView(
            IMessageWindowService messageWindowService, 
            IConfigurationService configurationService)
        {
            InitializeComponent();
            this.messageWindowService = messageWindowService;
            this.configurationService = configurationService;
            
            Validation.AddErrorHandler(this, ErrorChangedHandler);
        }

        private void MultiChoiceControl_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MultiChoiceControl).MessageWindowService = messageWindowService;
            (sender as MultiChoiceControl).ConfigurationService = configurationService;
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
            ViewModel.IsValid = !errors.Any();
        }

        private void Grid_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // With IsAnmerkungBericht set, a star height of 2 gives the Anmerkung row two shares
            // of the leftover space. Otherwise Auto sizes the row to its content.
            rowAnmerkung.Height = ViewModel.IsAnmerkungBericht ? new GridLength(2, GridUnitType.Star) : new GridLength(0, GridUnitType.Auto);
        }

        private void DocumentKontrolleBaseDatenBView_OnLoaded(object sender, RoutedEventArgs e)
        {
            CommonUtils.CanContinueLoading(this.GetType(), this.DataContext);
            // Applies the VisibleForFbBehavior visibility rule to the elements of this control.
            VisibleForFbBehavior.SetVisibilityForAllElements(this);
        }

        private void SetTextblockContext(object sender, RoutedEventArgs e)
        {
            var tb = sender as PredefinedTextBox;
            if (tb == null) return;

            tb.TextblockContext = "Bemerkung";
        }

        private void ButtonCalcProbenAnzahl_OnClick(object sender, RoutedEventArgs e)
        {
            (ViewModel as DocumentFmKontrolleDatenBViewModel)?.CalcProbenanzahl();
        }


        private void ButtonCalcDuration_OnClick(object sender, RoutedEventArgs e)
        {
            // CalcZeitaufwand is a delegate that may be unset, in which case nothing is computed.
            // An existing Zeitaufwand is overwritten only after the user answers yes to the
            // localized question.
            if (ViewModel.CalcZeitaufwand == null) return;
            if (ViewModel.Zeitaufwand != null)
            {
                if(!messageWindowService.ShowQuestionYesNo(i18N.Loc("Vorhanden"), i18N.Loc("Ueberschreiben"))) return;
            }

            ViewModel.Zeitaufwand = ViewModel.CalcZeitaufwand();
        }
    }
}
