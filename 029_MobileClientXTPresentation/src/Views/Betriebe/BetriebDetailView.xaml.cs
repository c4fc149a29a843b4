/*
 * Code-behind for a WPF user control that shows a detail page and hands its data work to
 * BetriebDetailViewModel. On Loaded it hides the grids and expanders that the license does not
 * cover, and it sets the expander column's width to zero when none of them is left visible. The
 * toggle handlers switch per-section item counts on the view model between -1 and MaxShowItems and
 * then ask it to refresh. The timeline "more" button copies entries from TimelineList into
 * TimelineVisibleList in fixed-size steps. UpdateView and StartStopWait are the public entry
 * points exposed through IBetriebDetailView.
 */
namespace MobileClientXT.Presentation.Views.Betriebe {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Waf.Applications;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Applications.Views;
    using Domain.Settings;
    using ExtensionInterface.Shared;
    using Foundation;
    using Persistence.Services;
    using Presentation.Services;
    using UI.Shared.Behaviors;
    using WPFLocalizeExtension.Extensions;
    using BetriebDetailViewModel = Applications.ViewModels.Betriebe.BetriebDetailViewModel;

    /// <summary>
    ///     Interaction logic for BetriebDetailView.xaml
    /// </summary>
    public partial class BetriebDetailView : UserControl, IBetriebDetailView {
        /// <summary>
        /// Resource dictionary key used by every LocTextExtension lookup in this view.
        /// </summary>
        private const string DICTIONARY = "Client:Presentation.Views.Betriebe.BetriebDetailViewRes";

        /// <summary>
        /// The name says license, but the type is IConfigurationService; GetLicenseInfo() is called
        /// again on each use, so the result is never cached here.
        /// </summary>
        private readonly IConfigurationService licenseService;

        /// <summary>
        ///     Merker für die Anzahl der Zeitleisten-Einträgen, die schon angezeigt werden.
        ///     So kann nach und nach eigentlich unendlich viele Einträge eingeblendet werden.
        /// </summary>
        private int numberOfAddedItems;

        /// <summary>
        /// The license service must be set before Loaded fires, because UserControl_Loaded and
        /// SetLicensedVisibility read it.
        /// </summary>
        public BetriebDetailView(IConfigurationService licenseService) {
            InitializeComponent();
            this.licenseService = licenseService;
        }

        // Zugriff auf das konkrete ViewModel
        private BetriebDetailViewModel ViewModel {
            // The view model is looked up again on every access rather than stored, so it always
            // follows the control's current context.
            get { return ViewHelper.GetMobilViewModel<BetriebDetailViewModel>(this); }
        }

        public string LocBehebung {
            // Each read makes a new lookup, so the text is resolved at the moment the binding or
            // caller asks for it.
            get { return new LocTextExtension(DICTIONARY, "Behebung").ResolveValue(); }
        }

        public string LocKennzeichnungskontrolle
            {
            get { return new LocTextExtension(DICTIONARY, "Kennzeichnungskontrolle").ResolveValue(); }
        }

        public string LocFuttermittel
            {
            get { return new LocTextExtension(DICTIONARY, "Futtermittel").ResolveValue(); }
        }

        /// <summary>
        /// The element stays visible only if it is licensed and already Visible; an element that is
        /// already Collapsed or Hidden ends up Collapsed, so this can only hide elements, never
        /// show them.
        /// </summary>
        private void SetLicensedVisibility(UIElement uiElement, LicensedBetriebsDetail betriebsDetail) {
            uiElement.Visibility = licenseService.GetLicenseInfo().IsBetriebsDetailLicensed(betriebsDetail) && uiElement.Visibility == Visibility.Visible
                                     ? Visibility.Visible
                                     : Visibility.Collapsed;
        }

        // Sichtbarkeiten der GUI-Elemente anpassen, wenn im Code gesetzt
        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            // The return value of this call is not used here.
            CommonUtils.CanContinueLoading(this.GetType(), DataContext);

            // This must run before the license checks below, because SetLicensedVisibility
            // combines the license with whatever visibility this step leaves behind.
            VisibleForFbBehavior.SetVisibilityForAllElements(this);

            // The license info is read once here for the expanders below; the grids get it again
            // through SetLicensedVisibility.
            LicenseSettings licenseInfo = licenseService.GetLicenseInfo();

            // Betrieb
            SetLicensedVisibility(btnBetreiber, LicensedBetriebsDetail.Betrieb);
            // Each grid is hidden when its license detail is missing. Several grids share one
            // detail value, so they appear or disappear together.
            SetLicensedVisibility(GridBetriebsarten, LicensedBetriebsDetail.Betriebsart);
            SetLicensedVisibility(GridTrivialbezeichnung, LicensedBetriebsDetail.Trivialbezeichnung);
            SetLicensedVisibility(GridZulassungsnummern, LicensedBetriebsDetail.Zulassungsnummern);
            SetLicensedVisibility(GridTermine, LicensedBetriebsDetail.Verfahrensdaten);
            SetLicensedVisibility(GridVertriebsorganisation, LicensedBetriebsDetail.Trivialbezeichnung);
            SetLicensedVisibility(GridBetriebsmerkmale, LicensedBetriebsDetail.Trivialbezeichnung);
            SetLicensedVisibility(GridSortiment, LicensedBetriebsDetail.Sortiment);
            SetLicensedVisibility(GridBemerkung, LicensedBetriebsDetail.Bemerkung);
            SetLicensedVisibility(GridAusgangsStoffe, LicensedBetriebsDetail.AusgangsStoffe);

            // Untergruppen
            expProbenergebnisse.Visibility = licenseInfo.IsBetriebsDetailLicensed(LicensedBetriebsDetail.Probenahmen) ? Visibility.Visible : Visibility.Collapsed;
            // Unlike the grids above, each expander's visibility is set from the license alone,
            // overwriting any earlier value. The column width that follows is then computed from
            // the result of these lines.
            expKontrollen.Visibility = licenseInfo.IsBetriebsDetailLicensed(LicensedBetriebsDetail.Kontrollen) ? Visibility.Visible : Visibility.Collapsed;
            expRisikobeurteilungen.Visibility = licenseInfo.IsBetriebsDetailLicensed(LicensedBetriebsDetail.Gefaehrdungsbeurteilung) ? Visibility.Visible : Visibility.Collapsed;
            expMassnahmen.Visibility = licenseInfo.IsBetriebsDetailLicensed(LicensedBetriebsDetail.Massnahmen) ? Visibility.Visible : Visibility.Collapsed;
            expWeitere.Visibility = licenseInfo.IsBetriebsDetailLicensed(LicensedBetriebsDetail.WeitereTaetigkeiten) ? Visibility.Visible : Visibility.Collapsed;

            // Spaltenbreite für Expander-Spalte setzen
            // Breite auf 0 setzen, wenn keiner der Expander sichtbar ist
            ColumnDetailExpanders.Width = ScrollViewerExpanders.FindVisualChildren<Expander>().Any(exp => exp.Visibility == Visibility.Visible) ? new GridLength(1, GridUnitType.Star) : new GridLength(0);

            // Reset as the last step of loading, after all visibilities have been decided.
            MobilProcessService.SetProcess(MobilProcessService.MobilProcess.None, false);
        }

        /// <summary>
        ///     Behebt die sonst sehr unschönen Sprünge zwischen den Subexpandern. 
        ///     Auf Grund der Teilung des Bereichs in 4-5 Teilbereiche entstehen auch immer solche Sprünge, wenn nach dem Öffnen der letzte Expander im Sichtbereich liegt.
        ///     Im Klick-Event werden die Höhen deshalb zurückgesetzt und das Layout jeweils neu berechnet.
        /// </summary> 
        private void ResizeExpander(object sender, RoutedEventArgs e) {
            // Only reacts when the button has just been unchecked; a null (indeterminate) state is
            // ignored.
            if (sender is ToggleButton && (sender as ToggleButton).IsChecked == false)
                {
                    ToggleButton currentButton = sender as ToggleButton;

                    // The nearest Expander above the toggle button is the one whose height gets
                    // reset.
                    DependencyObject child = FindExpanderParent(currentButton);
                    // Setting the height to 0 and running layout, then setting it to NaN (Auto)
                    // and running layout again, makes WPF measure the expander afresh instead of
                    // reusing its last size.
                    if (child != null) {
                        (child as Expander).Height = 0;
                        (child as Expander).UpdateLayout();
                        (child as Expander).Height = double.NaN;
                        (child as Expander).UpdateLayout();
                    }
                }
        }

        /// <summary>
        /// Walks up the visual tree one parent at a time and returns the first Expander found, or
        /// null once the root is passed. The starting element itself is never returned, even if it
        /// is an Expander.
        /// </summary>
        private DependencyObject FindExpanderParent(DependencyObject child) {
            // Get parent item.
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);

            // we’ve reached the end of the tree
            if (parentObject == null)
                {
                    return null;
                }

            // check if the parent matches the type we're looking for
            if (parentObject is Expander)
                {
                    return parentObject;
                }

            // use recursion to proceed with next level
            return FindExpanderParent(parentObject);
        }

        public void StartStopWait() {
            // Works as a toggle: a Collapsed overlay counts as not visible and gets shown.
            if (LoadingWait.Visibility == Visibility.Visible)
                {
                    // Hidden keeps the overlay's layout space; the z-index drops back to 0 so it
                    // no longer sits above its siblings.
                    LoadingWait.Visibility = Visibility.Hidden;
                    LoadingWait.SetValue(Panel.ZIndexProperty, 0);
                }
                else
                {
                    LoadingWait.Visibility = Visibility.Visible;
                    // A z-index of 999 draws the overlay above the other children of the same
                    // panel while it is shown.
                    LoadingWait.SetValue(Panel.ZIndexProperty, 999);
                }
        }

        /// <summary>
        /// With closeExpander set, all five section expanders are closed and every checked toggle
        /// button under ScrollViewerExpanders is unchecked. The timeline button texts are then
        /// brought up to date.
        /// </summary>
        public void UpdateView(bool closeExpander = false) {
            // Expander schließen
            if (closeExpander) {
                // Expanders auf false setzen (es wird global auf sichtbar geschalten der Buttons)
                expProbenergebnisse.IsExpanded = false;
                expKontrollen.IsExpanded = false;
                expRisikobeurteilungen.IsExpanded = false;
                expMassnahmen.IsExpanded = false;
                expWeitere.IsExpanded = false;

                // Only buttons that are currently checked are collected, so buttons that are
                // already unchecked are not set again.
                IEnumerable<ToggleButton> toggleButtons = ScrollViewerExpanders.FindVisualChildren<ToggleButton>().Where(tb => tb.IsChecked == true);
                foreach (ToggleButton tb in toggleButtons) {
                    tb.IsChecked = false;
                }
            }

            // Bezeichnung des Timeline-Buttons ändern
            btnTimeline.Content = ViewModel.IsTimeline ? new LocTextExtension(DICTIONARY, "btnTimelineTextActive").ResolveValue() : new LocTextExtension(DICTIONARY, "btnTimelineTextInactive").ResolveValue();

            // Wenn nicht alle Einträge angezeigt werden ( MaxShowItems ), Schaltfläche aktivieren
            if (ViewModel.TimelineVisibleList != null && ViewModel.TimelineList != null && ViewModel.TimelineVisibleList.Count < ViewModel.TimelineList.Count) {
                // This only ever shows the button; hiding it is left to Show_Ergebnisse once the
                // lists are the same length.
                btnTimelineMore.Visibility = Visibility.Visible;
            }

            // A synchronous Invoke of a no-op at Render priority waits until work queued at that
            // priority or higher has run, so pending layout and rendering are done before
            // UpdateView returns.
            Dispatcher.Invoke(EmptyDelegate, DispatcherPriority.Render);
        }

        /// <summary>
        /// A shared no-op delegate, used only as the payload of the Render-priority Invoke above.
        /// </summary>
        private static Action EmptyDelegate = delegate { };

        /// <summary>
        ///     Anzeige der Zeitleiste
        /// </summary>
        private void Show_Ergebnisse(object sender, RoutedEventArgs e) {
            // Merker nur einmal setzen
            if (numberOfAddedItems == 0) {
                // The step size is fixed at the first click to the initial visible count and is
                // not reset afterwards.
                numberOfAddedItems = ViewModel.TimelineVisibleList.Count;
            }

            // Anzufügende Einträge maximal bis Anzahl gesammter Einträge
            int endPosition = ViewModel.TimelineVisibleList.Count + numberOfAddedItems;

            // Example: with 5 visible and 12 in total, the first click copies indices 5 to 9 (10
            // visible) and the second copies 10 to 11. The end is capped at TimelineList.Count, so
            // the index never runs past the list.
            for (int i = ViewModel.TimelineVisibleList.Count; i < System.Math.Min(endPosition, ViewModel.TimelineList.Count); i++) {
                ViewModel.TimelineVisibleList.Add(ViewModel.TimelineList[i]);
            }

            // Once everything has been copied, the clicked button is collapsed so it cannot add
            // more.
            if (ViewModel.TimelineVisibleList.Count == ViewModel.TimelineList.Count) {
                // Button für mehr-Anzeigen ausblenden
                (sender as Button).Visibility = Visibility.Collapsed;
            }

            // ViewModel informieren zum Neuen rendern, teilweise auch aktualisieren von aggregierten Strings
            ViewModel.UpdateView();
        }

        private void Show_Probenergebnisse(object sender, RoutedEventArgs e) {
            // Ignores senders that are not toggle buttons.
            ToggleButton currentButton = sender as ToggleButton;
            if (currentButton == null) {
                return;
            }

            // A checked button sets every sample count to -1; an unchecked or null state falls
            // through to the else branch and restores MaxShowItems.
            if (currentButton.IsChecked != null && (bool)currentButton.IsChecked) {
                ViewModel.ProbenahmeVisibleItems = -1 ;
                ViewModel.LmProbenahmeVisibleItems = -1;
                ViewModel.HygProbenahmeVisibleItems = -1;
                ViewModel.NrkpProbenahmeVisibleItems = -1;
                ViewModel.FmProbenahmeVisibleItems = -1;
            }
            else {
                ViewModel.ProbenahmeVisibleItems = ViewModel.MaxShowItems;
                ViewModel.LmProbenahmeVisibleItems = ViewModel.MaxShowItems;
                ViewModel.HygProbenahmeVisibleItems = ViewModel.MaxShowItems;
                ViewModel.NrkpProbenahmeVisibleItems = ViewModel.MaxShowItems;
                ViewModel.FmProbenahmeVisibleItems = ViewModel.MaxShowItems;
            }

            // ViewModel informieren zum Neuen rendern, teilweise auch aktualisieren von aggregierten Strings
            ViewModel.UpdateView();
        }

        /// <summary>
        /// Same pattern as Show_Probenergebnisse, applied to the three control-related counts.
        /// </summary>
        private void Show_Kontrollen(object sender, RoutedEventArgs e) {
            ToggleButton currentButton = sender as ToggleButton;
            if (currentButton == null) {
                return;
            }

            if (currentButton.IsChecked != null && (bool)currentButton.IsChecked) {
                ViewModel.TamKontrolleVisibleItems = -1;
                ViewModel.FmKontrolleVisibleItems = -1;
                ViewModel.LmKontrolleVisibleItems = -1;
            }
            else {
                ViewModel.TamKontrolleVisibleItems = ViewModel.MaxShowItems;
                ViewModel.FmKontrolleVisibleItems = ViewModel.MaxShowItems;
                ViewModel.LmKontrolleVisibleItems = ViewModel.MaxShowItems;
            }

            // ViewModel informieren zum Neuen rendern, teilweise auch aktualisieren von aggregierten Strings
            ViewModel.UpdateView();
        }

        /// <summary>
        /// Same checked/unchecked pattern, applied to the single risk assessment count.
        /// </summary>
        private void Show_Risikobeurteilungen(object sender, RoutedEventArgs e) {
            ToggleButton currentButton = sender as ToggleButton;
            if (currentButton == null) {
                return;
            }

            if (currentButton.IsChecked != null && (bool)currentButton.IsChecked) {
                ViewModel.RisikoBeurteilungVisibleItems = -1;
            }
            else {
                ViewModel.RisikoBeurteilungVisibleItems = ViewModel.MaxShowItems;
            }

            // ViewModel informieren zum Neuen rendern, teilweise auch aktualisieren von aggregierten Strings
            ViewModel.UpdateView();
        }

        /// <summary>
        /// Same checked/unchecked pattern, applied to the measures list count.
        /// </summary>
        private void Show_Massnahmen(object sender, RoutedEventArgs e) {
            ToggleButton currentButton = sender as ToggleButton;
            if (currentButton == null) {
                return;
            }

            if (currentButton.IsChecked != null && (bool)currentButton.IsChecked) {
                ViewModel.MassnahmeListVisibleItems = -1;
            }
            else {
                ViewModel.MassnahmeListVisibleItems = ViewModel.MaxShowItems;
            }

            // ViewModel informieren zum Neuen rendern, teilweise auch aktualisieren von aggregierten Strings
            ViewModel.UpdateView();
        }

        /// <summary>
        /// Same checked/unchecked pattern, applied to the further-activities list count.
        /// </summary>
        private void Show_Weitere(object sender, RoutedEventArgs e) {
            ToggleButton currentButton = sender as ToggleButton;
            if (currentButton == null) {
                return;
            }

            if (currentButton.IsChecked != null && (bool)currentButton.IsChecked) {
                ViewModel.WeitereTaetigkeitListVisibleItems = -1;
            }
            else {
                ViewModel.WeitereTaetigkeitListVisibleItems = ViewModel.MaxShowItems;
            }

            // ViewModel informieren zum Neuen rendern, teilweise auch aktualisieren von aggregierten Strings
            ViewModel.UpdateView();
        }

        private void btnAttachedDocuments_Click(object sender, RoutedEventArgs e) {
            // Only opens the popup; nothing in this class closes it.
            SelectionPopup.IsOpen = true;
        }

        //Event for grouping Probenahmen by type
        private void GroupProbenahmenByType(object sender, RoutedEventArgs routedEventArgs)
        {
            // Each click flips the flag, so two clicks bring back the starting state.
            ViewModel.IsGroupProbenahmen = !ViewModel.IsGroupProbenahmen;
        }

        /// <summary>
        ///     Blendet den Zeitleisten-Button aus, wenn ans Ende gescrollt wurde und keine weiteren Einträge nachgeladen werden können.
        /// </summary>
        private void ExpandersTimeline_OnScrollChanged(object sender, ScrollChangedEventArgs e) {
            // Assumes the handler is attached to a ScrollViewer; any other sender throws an
            // InvalidCastException on this cast.
            var scrollViewer = (ScrollViewer)sender;
            // The button is hidden only when all three hold: the offset exactly equals the
            // scrollable height, there is something to scroll, and the "more" button is not shown.
            // Hidden rather than Collapsed keeps its layout space, so the scroll extent does not
            // change.
            btnTimeline.Visibility = scrollViewer.VerticalOffset == scrollViewer.ScrollableHeight && scrollViewer.ScrollableHeight > 0 && !btnTimelineMore.IsVisible ? Visibility.Hidden : Visibility.Visible;
        }
    }
}
