/*
 * WPF code-behind for a view that shows control areas and control points side by side, with a
 * detail control (fvControl) bound to whichever entry is selected. The constructor and Loaded
 * handlers pass the message, configuration and legal-norm services into child controls. On load,
 * the user setting AlternativeVerstossErfassung picks one of two layouts: tiles in wrap panels
 * with fullscreen switching between areas and points, or stacked lists with shared columns. The
 * view also animates an assistant overlay in and out, and hosts a popup whose confirm paths run
 * the view model's prefill command. The kbFullscreen field carries the current fullscreen state
 * between the switching methods.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MobileClientXT.Applications.Controllers.Rechtsnormen;
using MobileClientXT.Applications.ViewModels.Kontrolle;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.UI.Shared;
using MobileClientXT.UI.Shared.Behaviors;
using MobileClientXT.UI.Shared.UIElements;
using Artefact.Animation;

namespace MobileClientXT.Presentation.Views.Kontrolle
{
    public partial class DocumentKontrolleBasePunktView : IDocumentKontrolleBasePunktView
    {
        private const string DICTIONARY = "Client:Presentation.Views.Kontrolle.DocumentKontrolleBasePunktViewRes";

        /// <summary>
        /// Kept so that controls created later from templates can be given the service in their
        /// Loaded handlers.
        /// </summary>
        private readonly IMessageWindowService messageWindowService;

        private readonly IConfigurationService configurationService;

        /// <summary>
        /// InitializeComponent must run before fvControl is touched, because the named element only
        /// exists after it.
        /// </summary>
        public DocumentKontrolleBasePunktView(IMessageWindowService messageWindowService, IConfigurationService configurationService, RechtsnormenController rechtsnormenController)
        {
            InitializeComponent();

            this.messageWindowService = messageWindowService;

            this.configurationService = configurationService;

            fvControl.MessageWindowService = messageWindowService;
            fvControl.ConfigurationService = configurationService;
            fvControl.RechtsnormenController = rechtsnormenController;
        }

        /// <summary>
        /// Returns null when DataContext is unset or of another type; the handlers below
        /// dereference it directly.
        /// </summary>
        private DocumentKontrolleBasePunktViewModel ViewModel
        {
            get
            {
                return (DataContext as DocumentKontrolleBasePunktViewModel);
            }
        }
        private void HandleKpDescriptionOpen(object sender, RoutedEventArgs e)
        {
           kpDescriptionPopup.IsOpen = true;
        }

        /// <summary>
        /// True while the areas list fills the view; ShowKontrollPunkteFullscreen only switches the
        /// layout when this is true, and then clears it.
        /// </summary>
        private bool kbFullscreen = false;
        /// <summary>
        /// Shared by both list boxes, which are told apart by Name. A selection that is not a
        /// KontrollPunktBaseViewType leaves fvControl's previous DataContext in place.
        /// </summary>
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox lb = sender as ListBox;
            if (lb == null)
                return;

            KontrollPunktBaseViewType item = lb.SelectedItem as KontrollPunktBaseViewType;
            if (item != null)
            {
                fvControl.DataContext = item;
            }

            // Scrolls to the view model's selection rather than the event's item, so the list
            // follows selections that were set in code.
            if (ViewModel.SelectedKontrollPunkt != null && lb.Name.Equals(lbKontrollpunkt.Name))
                lb.ScrollIntoView(ViewModel.SelectedKontrollPunkt);

            if (ViewModel.SelectedKontrollBereich != null && lb.Name.Equals(lbKontrollbereich.Name))
                lb.ScrollIntoView(ViewModel.SelectedKontrollBereich);
        }



        /// <summary>
        /// Template-created MultiChoiceControls receive the message service only once they are
        /// loaded, since they do not exist when the constructor runs.
        /// </summary>
        private void MultiChoiceControl_Loaded(object sender, RoutedEventArgs e)
        {
            var multiChoice = sender as MultiChoiceControl;
            multiChoice.MessageWindowService = messageWindowService;
        }

        private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
        {
            var behebungszeitraum = sender as BehebungsZeitraumControl;
            behebungszeitraum.ConfigurationService = configurationService;
        }

        /// <summary>
        /// Visibility and layout are only applied after CommonUtils.CanContinueLoading accepts the
        /// DataContext, because the layout setup writes tile widths into the view model.
        /// </summary>
        private void DocumentKontrolleBasePunktView_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (!CommonUtils.CanContinueLoading(GetType(), DataContext))
                return;

            VisibleForFbBehavior.SetVisibilityForAllElements(this);

            this.CheckAndInitAlternativeView();
        }

        /// <summary>
        /// Disables the areas list so the area cannot change while the overlay is open. Assumes
        /// RenderTransform is a ScaleTransform. The overlay starts invisible at 0.7 scale, then
        /// grows to 1 with a back ease that briefly overshoots, while fading in over a longer 0.5.
        /// </summary>
        public void ShowKontrollPunkteAssistent()
        {
            lbKontrollbereich.IsEnabled = false;
            ContentControlKontrollPunkteAssistent.Opacity = 0;
            ScaleTransform scaleTransform = ContentControlKontrollPunkteAssistent.RenderTransform as ScaleTransform;
            scaleTransform.ScaleX = 0.7;
            scaleTransform.ScaleY = 0.7;
            ContentControlKontrollPunkteAssistent.Visibility = Visibility.Visible;
            ArtefactAnimator.AddEase(scaleTransform, new object[] { "scalex", "scaley" }, new object[] { 1,1 }, 0.3, AnimationTransitions.BackEaseOut);
            ArtefactAnimator.AddEase(ContentControlKontrollPunkteAssistent, "alpha", 1, 0.5, AnimationTransitions.ExpoEaseOut);
        }

        /// <summary>
        /// Shrinks to 0.95 while fading out over 0.2. The overlay is only collapsed when the fade
        /// completes, so the fade-out stays visible. In alternative mode, adding a point switches
        /// to the points view, which only happens if kbFullscreen is still true.
        /// </summary>
        public void CloseKontrollPunkteAssistent(bool kpAdded)
        {
            lbKontrollbereich.IsEnabled = true;
            ScaleTransform scaleTransform = ContentControlKontrollPunkteAssistent.RenderTransform as ScaleTransform;
            ArtefactAnimator.AddEase(scaleTransform, new object[] { "scalex", "scaley" }, new object[] { 0.95, 0.95}, 0.3, AnimationTransitions.ExpoEaseOut);
            EaseObject fadeOutEase = ArtefactAnimator.AddEase(ContentControlKontrollPunkteAssistent, "alpha", 0, 0.2, AnimationTransitions.CircEaseOut);
            fadeOutEase.Complete += (EaseObject easeObject, double percent) =>
            {
                ContentControlKontrollPunkteAssistent.Visibility = Visibility.Collapsed;
            };

            if (configurationService.GetFbUserSettings().AlternativeVerstossErfassung)
            {
                if (kpAdded)
                    ShowKontrollPunkteFullscreen();
            }
        }

        public void ShowPrefillPopup()
        {
            SelectKontrollePopup.IsOpen = true;
        }

        /// <summary>
        /// The button, double click and Return key all confirm the popup the same way: close it,
        /// then prefill.
        /// </summary>
        private void HandleCloseAndPrefillPopup(object sender, RoutedEventArgs e)
        {
            ClosePopup(e);
            PrefillKontrolle();
        }

        private void HandleItemsDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ClosePopup(e);
            PrefillKontrolle();
        }

        /// <summary>
        /// Any key other than Return is ignored and leaves the popup open.
        /// </summary>
        private void ItemKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
            {
                return;
            }

            ClosePopup(e);
            PrefillKontrolle();
        }

        private void HandleClosePopup(object sender, RoutedEventArgs e)
        {
            ClosePopup(e);
        }

        /// <summary>
        /// Marks the event handled so that a double click or key press does not travel on to parent
        /// elements after the popup closes.
        /// </summary>
        private void ClosePopup(RoutedEventArgs e)
        {
            e.Handled = true;
            SelectKontrollePopup.IsOpen = false;
        }

        /// <summary>
        /// Runs the prefill command with a null argument, whereas PrefillKontrolle passes the
        /// selected instance.
        /// </summary>
        private void HandleResetKontrolle(object sender, RoutedEventArgs e)
        {
            ClosePopup(e);
            //setzt die Feststellung zurueck!
            ViewModel.PrefillVerstoesseCommand.Execute(null);
        }

        /// <summary>
        /// Does nothing unless an instance is selected and the list of recent instances exists.
        /// </summary>
        private void PrefillKontrolle()
        {
            if ((ViewModel.SelectedKontrollInstance == null) ||
                (ViewModel.LastKontrollInstances == null))
            {
                return;
            }

            ViewModel.PrefillVerstoesseCommand.Execute(ViewModel.SelectedKontrollInstance);
        }

        /// <summary>
        /// Keeps the selected recent instance scrolled into view in the popup list.
        /// </summary>
        private void LastKontrollinstanceItemChanged(object sender, SelectionChangedEventArgs e)
        {
            lstPrefillKontrollen.ScrollIntoView(ViewModel.SelectedKontrollInstance);
        }

        /// <summary>
        /// Starts the assistant for the selected area only when the command allows it for that
        /// argument.
        /// </summary>
        private void StartAssistentClick(object sender, RoutedEventArgs e)
        {
            if (ViewModel.StartKontrollPunkteAssistentCommand.CanExecute(ViewModel.SelectedKontrollBereich))
                ViewModel.StartKontrollPunkteAssistentCommand.Execute(ViewModel.SelectedKontrollBereich);
        }

        /// <summary>
        /// Alternative mode uses wrap-panel tiles with fixed widths of 300 for areas and 250 for
        /// points, and opens with the areas in fullscreen. Classic mode uses stacked lists,
        /// auto-sized entries and even star columns, and hides the fullscreen and assistant
        /// buttons.
        /// </summary>
        private void CheckAndInitAlternativeView()
        {
            if (configurationService.GetFbUserSettings().AlternativeVerstossErfassung)
            {
                ButtonKontrollpunkteFullscreen.Visibility = Visibility.Visible;
                ButtonKontrollBereicheFullscreen.Visibility = Visibility.Visible;

                lbKontrollbereich.ItemsPanel = GetWrapItemsPanel();
                lbKontrollpunkt.ItemsPanel = GetWrapItemsPanel();

                ViewModel.KbTileWidth = 300;
                ViewModel.KpTileWidth = 250;

                ShowKontrollBereicheFullscreen();
            }
            else
            {
                ButtonKontrollpunkteFullscreen.Visibility = Visibility.Collapsed;
                ButtonKontrollBereicheFullscreen.Visibility = Visibility.Collapsed;
                ButtonAssistentStarten.Visibility = Visibility.Collapsed;

                lbKontrollbereich.ItemsPanel = GetStackItemsPanel();
                lbKontrollpunkt.ItemsPanel = GetStackItemsPanel();

                // NaN resets the width to automatic sizing, undoing the fixed tile widths.
                ViewModel.KbTileWidth = double.NaN;
                ViewModel.KpTileWidth = double.NaN;

                #region reset layout properties
                RespGridCol2.Width = new GridLength(1, GridUnitType.Star);
                RespGridRow2.Height = new GridLength(1, GridUnitType.Star);
                ColKontrollPunkte.Width = new GridLength(1, GridUnitType.Star);
                ColKontrollBereiche.Width = new GridLength(1, GridUnitType.Star);
                #endregion

                #region buttons 
                ButtonVorbelegung.Visibility = Visibility.Visible;
                ButtonVorlage.Visibility = Visibility.Visible;
                ButtonAlleKontrolliert.Visibility = Visibility.Visible;
                #endregion
            }
        }

        /// <summary>
        /// The template is built in code so the panel type can be chosen at runtime. IsItemsHost
        /// must be true, otherwise the panel does not receive the list's generated items.
        /// </summary>
        private ItemsPanelTemplate GetWrapItemsPanel()
        {
            FrameworkElementFactory itemsHostFactory = new FrameworkElementFactory(typeof(WrapPanel));
            itemsHostFactory.SetValue(Panel.IsItemsHostProperty, true);

            return new ItemsPanelTemplate
            {
                VisualTree = itemsHostFactory
            };
        }

        private ItemsPanelTemplate GetStackItemsPanel()
        {
            FrameworkElementFactory itemsHostFactory = new FrameworkElementFactory(typeof(StackPanel));
            itemsHostFactory.SetValue(Panel.IsItemsHostProperty, true);

            return new ItemsPanelTemplate
            {
                VisualTree = itemsHostFactory
            };
        }

        /// <summary>
        /// Sets the flag first so the switch to points always happens, even if the view is not
        /// currently in areas fullscreen.
        /// </summary>
        private void BtnJumpToKp_OnClick(object sender, RoutedEventArgs e)
        {
            kbFullscreen = true;
            ShowKontrollPunkteFullscreen();
        }

        private void ButtonKontrollBereicheFullscreen_OnClick(object sender, RoutedEventArgs e)
        {
            ShowKontrollBereicheFullscreen();
        }

        /// <summary>
        /// Collapses the second responsive column and row and the points column to zero, so the
        /// areas column takes all remaining width. It then shows the prefill, template and
        /// all-checked buttons, and hides the assistant button.
        /// </summary>
        private void ShowKontrollBereicheFullscreen()
        {
            RespGridCol2.Width = new GridLength(0);
            RespGridRow2.Height = new GridLength(0);

            ColKontrollPunkte.Width = new GridLength(0);
            ColKontrollBereiche.Width = new GridLength(1, GridUnitType.Star);

            kbFullscreen = true;

            ButtonVorbelegung.Visibility = Visibility.Visible;
            ButtonVorlage.Visibility = Visibility.Visible;
            ButtonAlleKontrolliert.Visibility = Visibility.Visible;

            ButtonAssistentStarten.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Restores the star-sized layout, narrows the areas column to a fixed 47, and swaps which
        /// buttons are shown. Calling it again while kbFullscreen is false does nothing.
        /// </summary>
        private void ShowKontrollPunkteFullscreen()
        {
            if (kbFullscreen)
            {
                RespGridCol2.Width = new GridLength(1, GridUnitType.Star);
                RespGridRow2.Height = new GridLength(1, GridUnitType.Star);

                ColKontrollPunkte.Width = new GridLength(1, GridUnitType.Star);
                ColKontrollBereiche.Width = new GridLength(47);

                kbFullscreen = false;

                ButtonVorbelegung.Visibility = Visibility.Collapsed;
                ButtonVorlage.Visibility = Visibility.Collapsed;
                ButtonAlleKontrolliert.Visibility = Visibility.Collapsed;

                ButtonAssistentStarten.Visibility = Visibility.Visible;
            }
        }
    }
}
