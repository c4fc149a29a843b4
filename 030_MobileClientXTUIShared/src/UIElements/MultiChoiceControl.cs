/*
 * Combines an AutoCompleteTextBox and a "…" tree button above a ListBox of the chosen items.
 * ItemsSource feeds the search box, and SelectedItems is shown by selectedList. The list is
 * changed in place through Add, RemoveSelected and ChooseFromCatalogTree, never replaced. Each
 * change ends in SelectionChanged, which refreshes the list and redraws the validation template
 * with the last action given to UpdateValidationErrorTemplate. GetId decides both duplicates and
 * the mapping of tree results back to source items.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.UI.Shared.CatalogEntryTree;
using MobileClientXT.UI.Shared.FilterEvaluators;

namespace MobileClientXT.UI.Shared.UIElements
{
    /// <summary>
    /// Mehrfachauswahl: <see cref="SelectedItems"/> listet die gewählten Einträge aus <see cref="ItemsSource"/>. Neue Einträge
    /// kommen über das Suchfeld (gefiltert mit <see cref="FilterEvaluator"/>) oder über den Katalogbaum ("…",
    /// <see cref="CatalogEntryTreeWindow"/> mit <see cref="CatalogTreeFilterEvaluator"/>) hinzu; Doppelklick oder Entf entfernt
    /// einen Eintrag (nach Rückfrage, wenn ein <see cref="MessageWindowService"/> gesetzt ist).
    /// Einträge gelten als gleich, wenn <see cref="IdFieldValueProviderFunc"/> (Standard: Id) denselben Wert liefert.
    /// </summary>
    public class MultiChoiceControl : UserControl
    {
        /// <summary>
        /// The candidates are handed straight to the search box.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(MultiChoiceControl),
                new PropertyMetadata(null, (d, e) => ((MultiChoiceControl)d).searchBox.ItemsSource = (IEnumerable)e.NewValue));

        /// <summary>
        /// The bound list is shown as is and later modified through IList.Add, Remove and Clear.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof(IList), typeof(MultiChoiceControl),
                new PropertyMetadata(null, (d, e) => ((MultiChoiceControl)d).selectedList.ItemsSource = (IList)e.NewValue));

        private readonly AutoCompleteTextBox searchBox = new AutoCompleteTextBox();
        private readonly ListBox selectedList = new ListBox { MinHeight = 40 };
        /// <summary>
        /// Null until UpdateValidationErrorTemplate is called; afterwards it is passed to UIUtils
        /// on every selection change.
        /// </summary>
        private Action afterValidationUpdateAction;

        public MultiChoiceControl()
        {
            // The button is docked right before the search box is added, so the box fills the rest
            // of the row.
            var treeButton = new Button { Content = "…", Width = 28, Margin = new Thickness(2, 0, 0, 0) };
            treeButton.Click += (sender, e) => ChooseFromCatalogTree();
            DockPanel.SetDock(treeButton, Dock.Right);

            var searchRow = new DockPanel { Margin = new Thickness(0, 0, 0, 2) };
            searchRow.Children.Add(treeButton);
            searchRow.Children.Add(searchBox);
            DockPanel.SetDock(searchRow, Dock.Top);

            var panel = new DockPanel();
            panel.Children.Add(searchRow);
            panel.Children.Add(selectedList);
            Content = panel;

            // The empty binding path binds each row's TextBlock to the item itself, which the
            // converter turns into GetDisplayText.
            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding { Converter = new DisplayTextConverter(this) });
            selectedList.ItemTemplate = new DataTemplate { VisualTree = text };

            // AutoCompleteTextBox prefers Filter, so its own default matching is bypassed. Without
            // an evaluator, the catalog Name from GetDisplayText is searched instead of the box's
            // Binding path.
            searchBox.Filter = (item, filterText) => FilterEvaluator != null
                ? FilterEvaluator.Evaluate(item, filterText)
                : GetDisplayText(item).IndexOf(filterText, StringComparison.CurrentCultureIgnoreCase) >= 0;
            // Reacts to each pick in the search box by adding it and resetting the box. Setting
            // SelectedItem to null re-enters this handler, which then returns at the null check.
            DependencyPropertyDescriptor.FromProperty(AutoCompleteTextBox.SelectedItemProperty, typeof(AutoCompleteTextBox)).AddValueChanged(searchBox, (sender, e) =>
            {
                if (searchBox.SelectedItem == null)
                    return;
                Add(searchBox.SelectedItem);
                searchBox.SelectedItem = null;
                searchBox.Text = string.Empty;
            });
            // A double click anywhere in the list removes the currently highlighted row.
            selectedList.MouseDoubleClick += (sender, e) => RemoveSelected();
            selectedList.KeyDown += (sender, e) =>
            {
                if (e.Key == Key.Delete)
                    RemoveSelected();
            };
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public IList SelectedItems
        {
            get { return (IList)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        public IMessageWindowService MessageWindowService { get; set; }

        public IConfigurationService ConfigurationService { get; set; }

        /// <summary>
        /// Liefert den Wert, an dem ein Eintrag erkannt wird (Standard: die Id des DomainType).
        /// </summary>
        public Func<object, object> IdFieldValueProviderFunc { get; set; }

        /// <summary>
        /// Macht aus einem Eintrag, der kein Katalogeintrag ist, einen Eintrag für den Katalogbaum.
        /// </summary>
        public Func<object, HierarchicalCatalogEntry> TypeToHierarchicalTypeConverterFunc { get; set; }

        public IFilterEvaluator CatalogTreeFilterEvaluator { get; set; }

        public IFilterEvaluator FilterEvaluator { get; set; }

        public bool CatalogTreeShowCodeColumn { get; set; } = true;

        public bool CatalogTreeShowShortNameColumn { get; set; } = true;

        /// <summary>
        /// Baut die Fehleranzeige neu auf und ruft <paramref name="afterUpdateAction"/>; das geschieht danach bei jeder
        /// Änderung der Auswahl erneut.
        /// </summary>
        public void UpdateValidationErrorTemplate(Action afterUpdateAction)
        {
            afterValidationUpdateAction = afterUpdateAction;
            UIUtils.UpdateValidationErrorTemplate(this, afterValidationUpdateAction);
        }

        private object GetId(object item)
        {
            // Precedence: the provider function, then the Id of a DomainType, then the item
            // itself. A null Id falls back to the item.
            return IdFieldValueProviderFunc != null ? IdFieldValueProviderFunc(item) : (item as DomainType)?.Id ?? item;
        }

        private bool IsSelected(object item)
        {
            var id = GetId(item);
            // Static Equals compares the ids, so two different instances with Id 7 count as the
            // same entry.
            return SelectedItems != null && SelectedItems.Cast<object>().Any(s => Equals(GetId(s), id));
        }

        private void Add(object item)
        {
            // A duplicate is ignored silently, and nothing happens without a bound list.
            if (SelectedItems == null || IsSelected(item))
                return;
            SelectedItems.Add(item);
            SelectionChanged();
        }

        private void RemoveSelected()
        {
            var item = selectedList.SelectedItem;
            if (item == null || SelectedItems == null)
                return;
            // With a message service, answering No keeps the entry; without one, removal is
            // immediate.
            if (MessageWindowService != null && !MessageWindowService.ShowQuestionYesNo("Eintrag entfernen", GetDisplayText(item) + " aus der Auswahl entfernen?"))
                return;
            // Removes the displayed instance itself, which came from SelectedItems.
            SelectedItems.Remove(item);
            SelectionChanged();
        }

        private void SelectionChanged()
        {
            // Listen ohne Änderungsmeldung zeigen die neue Auswahl erst nach dem Auffrischen.
            selectedList.Items.Refresh();
            UIUtils.UpdateValidationErrorTemplate(this, afterValidationUpdateAction);
        }

        private HierarchicalCatalogEntry ToHierarchical(object item)
        {
            // A given converter wins even for items that already are HierarchicalCatalogEntry.
            // Items that cannot be converted yield null and are left out of the tree.
            if (TypeToHierarchicalTypeConverterFunc != null)
                return TypeToHierarchicalTypeConverterFunc(item);
            var entry = item as HierarchicalCatalogEntry;
            if (entry != null)
                return entry;
            var commonEntry = item as CommonCatalogEntry;
            return commonEntry != null ? HierarchicalCatalogEntry.FromCommonCatalogEntry(commonEntry) : null;
        }

        private void ChooseFromCatalogTree()
        {
            // The tree needs both the candidates and a list to write the result into.
            if (ItemsSource == null || SelectedItems == null)
                return;

            // The materialized list serves both for building the tree and for mapping the result
            // back.
            var items = ItemsSource.Cast<object>().ToList();
            var entries = items.Select(ToHierarchical).Where(e => e != null).ToList();
            var preselection = SelectedItems.Cast<object>().Select(ToHierarchical).Where(e => e != null).ToList();
            var window = new CatalogEntryTreeWindow(ConfigurationService, entries, CatalogTreeFilterEvaluator, null, preselection,
                true, CatalogTreeShowCodeColumn, CatalogTreeShowShortNameColumn);
            // Cancelling the window leaves the selection unchanged.
            if (window.ShowDialog() != true)
                return;

            // Die gewählten Baumeinträge werden über die Id wieder den ursprünglichen Einträgen zugeordnet.
            var chosenIds = window.SelectedEntries.Select(GetId).ToList();
            // The whole selection is replaced in ItemsSource order. E.g. if the chosen entries
            // give ids 3 and 1 and ItemsSource holds A(1), B(2), C(3), the result is A, C. Earlier
            // choices missing from ItemsSource are dropped.
            SelectedItems.Clear();
            foreach (var item in items.Where(i => chosenIds.Contains(GetId(i))))
                SelectedItems.Add(item);
            SelectionChanged();
        }

        private string GetDisplayText(object item)
        {
            if (item == null)
                return string.Empty;
            // A catalog entry shows its Name, or an empty string when Name is null. Other items go
            // through the converter if one is set, else ToString().
            var entry = item as CommonCatalogEntry ?? (TypeToHierarchicalTypeConverterFunc != null ? TypeToHierarchicalTypeConverterFunc(item) : null);
            return entry != null ? entry.Name ?? string.Empty : item.ToString();
        }

        /// <summary>
        /// Holds its owner to reach the private GetDisplayText from a data template.
        /// </summary>
        private class DisplayTextConverter : IValueConverter
        {
            private readonly MultiChoiceControl owner;

            public DisplayTextConverter(MultiChoiceControl owner)
            {
                this.owner = owner;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return owner.GetDisplayText(value);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // The row TextBlocks only display text, so this direction is never needed.
                throw new NotSupportedException();
            }
        }
    }
}
