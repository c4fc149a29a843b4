/*
 * Builds a DockPanel with a search box on top and a list below. ApplyItemsSource wraps each new
 * ItemsSource in its own collection view whose filter is Matches. Every keystroke refreshes that
 * view, so Matches reruns with the current text. Picking a row copies it to SelectedItem and
 * raises ItemSelectedEvent. Setting SelectedItem from outside selects the row in the list, which
 * runs the same selection handler.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using MobileClientXT.Foundation;
using MobileClientXT.UI.Shared.FilterEvaluators;

namespace MobileClientXT.UI.Shared.UIElements
{
    /// <summary>
    /// Suchfeld über einer Liste: der eingegebene Text filtert <see cref="ItemsSource"/> (über <see cref="FilterEvaluator"/>,
    /// sonst nach ToString()), ein gewählter Eintrag steht in <see cref="SelectedItem"/> und wird mit <see cref="ItemSelectedEvent"/> gemeldet.
    /// </summary>
    public class ChoiceSearchControl : UserControl
    {
        /// <summary>
        /// Each time a new source is assigned, a fresh filtered view is built for it.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ChoiceSearchControl),
                new PropertyMetadata(null, (d, e) => ((ChoiceSearchControl)d).ApplyItemsSource()));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(ChoiceSearchControl),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((ChoiceSearchControl)d).listBox.SelectedItem = e.NewValue));

        private readonly TextBox searchBox = new TextBox();
        private readonly ListBox listBox = new ListBox();

        public ChoiceSearchControl()
        {
            // The search box is docked on top; the list, as last child, fills the remaining space.
            DockPanel.SetDock(searchBox, Dock.Top);
            var panel = new DockPanel();
            panel.Children.Add(searchBox);
            panel.Children.Add(listBox);
            Content = panel;

            // Refresh reruns the view's Filter for every item. The cast yields null when there is
            // no source, so typing then does nothing.
            searchBox.TextChanged += (sender, e) => (listBox.ItemsSource as ICollectionView)?.Refresh();
            listBox.SelectionChanged += (sender, e) =>
            {
                // When the selection is lost, for example because the filter hid the selected row,
                // SelectedItem keeps the last choice and no event is raised.
                if (listBox.SelectedItem == null)
                    return;
                SelectedItem = listBox.SelectedItem;
                ItemSelectedEvent?.Invoke(this, new EventArgs<object>(listBox.SelectedItem));
            };
        }

        public event EventHandler<EventArgs<object>> ItemSelectedEvent;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>Der gewählte Eintrag; er steht fest, bevor <see cref="ItemSelectedEvent"/> gemeldet wird.</summary>
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public IFilterEvaluator FilterEvaluator { get; set; }

        private void ApplyItemsSource()
        {
            // Eine eigene Sicht, damit der Filter andere Anzeigen derselben Liste nicht berührt.
            var view = ItemsSource != null ? new CollectionViewSource { Source = ItemsSource }.View : null;
            // There is no view, and so no filter, when ItemsSource is null.
            if (view != null)
                view.Filter = Matches;
            listBox.ItemsSource = view;
        }

        private bool Matches(object item)
        {
            var text = searchBox.Text;
            // An empty search shows every item, including null entries.
            if (string.IsNullOrEmpty(text))
                return true;
            // Without an evaluator this is a case-insensitive substring test on ToString(); null
            // items are hidden once text is entered.
            return FilterEvaluator != null
                ? FilterEvaluator.Evaluate(item, text)
                : item != null && item.ToString().IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }
    }
}
