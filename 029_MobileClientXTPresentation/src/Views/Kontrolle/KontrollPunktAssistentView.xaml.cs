/*
 * Code-behind for a view that lists control-point items, filters them from a search box and
 * animates them in. Typing in tbFilter copies the text into the view model and installs or clears
 * a filter predicate on the items view. Each change to the visible items, through filtering or new
 * data, calls InvalidateFilterText, which sets the view model's InfoText to an empty-list message
 * or to null. Between Loaded and Unloaded, replacing ItemsSource triggers a staggered fade and
 * slide-in. A sticky toggle keeps the search text when a reset is requested.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Artefact.Animation;
using MobileClientXT.Applications.ViewModels.Kontrolle;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Foundation;
using MobileClientXT.UI.Shared;
using MobileClientXT.UI.Shared.Services;
using MobileClientXT.UI.Shared.UIElements;

namespace MobileClientXT.Presentation.Views.Kontrolle
{
    public partial class KontrollPunktAssistentView : IKontrollPunktAssistentView
    {
        /// <summary>
        /// Links the search box to its watermark text block.
        /// </summary>
        private WatermarkHelper watermarkHelper;

        /// <summary>
        /// Flipped by SetStickyFilter; while true, ResetFilter leaves the search text in place.
        /// </summary>
        private bool isStickyFilter;

        /// <summary>
        /// Supplies the two empty-list messages chosen in InvalidateFilterText.
        /// </summary>
        private readonly Applications.Services.I18N i18N =
               new Applications.Services.I18N(
                              "Client:Presentation.Views.Kontrolle.KontrollPunktAssistentViewRes");

        public KontrollPunktAssistentView()
        {
            // The collection-changed hook that follows watches the filtered view, not the source,
            // so hiding items through the filter also refreshes InfoText.
            InitializeComponent();

            ((INotifyCollectionChanged)KpItemsControl.Items).CollectionChanged += KpItemsControl_CollectionChanged;

            watermarkHelper = new WatermarkHelper();
            watermarkHelper.AddPair(tbFilter, TextBlockSearchWatermark);

            // The ItemsSource watcher that is added on Loaded is detached here.
            Unloaded += KontrollPunktAssistentView_OnUnloaded;
        }

        private KontrollPunktAssistentViewModel ViewModel
        {
            // The as cast gives null for any other DataContext, and the handlers below use the
            // result without checking it.
            get { return DataContext as KontrollPunktAssistentViewModel; }
        }

        private void KontrollPunktAssistentView_OnLoaded(object sender, RoutedEventArgs e)
        {
            CommonUtils.CanContinueLoading(GetType(), DataContext);

            // Hooked on every Loaded event; an earlier subscription is removed first so the handler runs once.
            var dpd = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(ItemsControl));
            if (dpd != null)
            {
                dpd.RemoveValueChanged(KpItemsControl, KpItemsControlItemsChanged);
                dpd.AddValueChanged(KpItemsControl, KpItemsControlItemsChanged);
            }

            TabletHelper.SetPanning(ScrollViewerItems, PanningMode.VerticalOnly, 1, 2);
        }

        private void KontrollPunktAssistentView_OnUnloaded(object sender, RoutedEventArgs e)
        {
            var dpd = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(ItemsControl));
            if (dpd != null)
            {
                dpd.RemoveValueChanged(KpItemsControl, KpItemsControlItemsChanged);
            }
        }

        void KpItemsControl_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            InvalidateFilterText();
        }

        private void KpItemsControlItemsChanged(object sender, EventArgs e)
        {
            double currentDelay = 0;
            foreach (var item in KpItemsControl.Items)
            {
                // Items that have no generated container yet are skipped and do not add to the
                // stagger delay.
                var presenter = KpItemsControl.ItemContainerGenerator.ContainerFromItem(item) as ContentPresenter;
                if (presenter != null)
                {
                    // Each container starts invisible and offset 50 to the right, then eases to
                    // opacity 1 and offset 0 over 0.25. The start delays grow by 0.06 per item: 0,
                    // 0.06, 0.12, so the fifth item starts at 0.24.
                    presenter.Opacity = 0;

                    var tt = new TranslateTransform(50, 0);
                    presenter.RenderTransform = tt;
                    presenter.RenderTransformOrigin = new Point(0.5, 0.5);

                    ArtefactAnimator.AddEase(presenter, "alpha", 1, 0.25, AnimationTransitions.CubicEaseIn, currentDelay);
                    ArtefactAnimator.AddEase(tt, "offsetx", 0, 0.25, AnimationTransitions.CubicEaseOut, currentDelay);
                    currentDelay += 0.06;
                }
            }
        }

        private void FiltertextChanged(object sender, TextChangedEventArgs e)
        {
            ViewModel.FilterText = tbFilter.Text;

            // Precedence is (LevelItems non-null and Count < 50) OR filter longer than 3 chars, so
            // long lists are only filtered from the fourth character on. Otherwise the filter is
            // removed; it reads ViewModel.FilterText live.
            if (ViewModel.LevelItems != null && ViewModel.LevelItems.Count < 50 || ViewModel.FilterText.Length > 3)
            {
                // Assigning Filter refreshes the view, and that raises CollectionChanged.
                KpItemsControl.Items.Filter = kpaItem =>
                {
                    return TextBlocksFilter(kpaItem, ViewModel.FilterText);
                };
            }
            else
            {
                KpItemsControl.Items.Filter = null;
            }

            InvalidateFilterText();
        }

        private bool TextBlocksFilter(object kpaItem, string text)
        {
            var kpaIvt = kpaItem as KontrollPunktAssistentItemViewType;
            // Items of another type, and items without a Name, always pass.
            if (string.IsNullOrEmpty(text) || kpaIvt == null || kpaIvt.Name == null)
            {
                // no filter value
                return true;
            }

            // Every space-separated word must occur in Name or TextPreview, ignoring case. For
            // "milch probe", an item passes only if both "milch" and "probe" are found. Doubled
            // spaces yield empty words, and Contains("") is true, so they filter nothing.
            var conditions = text.ToLower().Split(' ');
            var ret = true;
            // Split always returns at least one element, so the aggregate never runs over an empty
            // sequence.
            ret &= conditions.Select(condition =>
                        kpaIvt.Name.ToLower().Contains(condition) ||
                        (kpaIvt.TextPreview != null && kpaIvt.TextPreview.ToLower().Contains(condition)))
                        .Aggregate(true, (current, tmp) => current & tmp);

            return ret;
        }

        private void ResetFilter(object sender, RoutedEventArgs e)
        {
            if (!isStickyFilter)
            {
                // Clearing the text raises TextChanged, so FiltertextChanged runs again and
                // removes or relaxes the filter.
                tbFilter.Text = "";
            }
        }

        public void InvalidateFilterText()
        {
            // Count is taken on the filtered view, so a filter that hides every item selects the
            // filtered-empty message while the box has text.
            if (KpItemsControl.Items.Count == 0)
            {
                ViewModel.InfoText = !string.IsNullOrEmpty(tbFilter.Text) ? i18N.Loc("KeinGefiltertesElement") : i18N.Loc("KeinElement");
            }
            else
                ViewModel.InfoText = null;
        }

        private void SetStickyFilter(object sender, RoutedEventArgs e)
        {
            isStickyFilter = !isStickyFilter;
            // The icon's opacity shows whether sticky mode is on.
            iStickyFilter.Opacity = isStickyFilter ? 0.7 : 0.4;
        }

        private void FilterKeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the command only once the text has more than 3 characters; otherwise the
            // key is left unhandled.
            if (e.Key == Key.Enter && tbFilter.Text.Length > 3)
            {
                ViewModel.ShowFilteredCommand.Execute(null);
                e.Handled = true;
            }
        }
    }
}
