using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace MobileClientXT.UI.Shared.Behaviors
{
    /// <summary>
    /// Angehängte Auswahl-Liste einer ListBox/ListView (z.B. SelectedElements des ViewModels): bei jeder Änderung der
    /// Auswahl wird sie mit den markierten Einträgen neu befüllt (<see cref="SelectionListExtensions.Refill"/>).
    /// </summary>
    public static class SelectedItemsBehavior
    {
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.RegisterAttached("SelectedItems", typeof(IList), typeof(SelectedItemsBehavior), new PropertyMetadata(null, OnSelectedItemsChanged));

        public static IList GetSelectedItems(DependencyObject obj)
        {
            return (IList)obj.GetValue(SelectedItemsProperty);
        }

        public static void SetSelectedItems(DependencyObject obj, IList value)
        {
            obj.SetValue(SelectedItemsProperty, value);
        }

        private static void OnSelectedItemsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var listBox = obj as ListBox;
            if (listBox == null)
                return;

            listBox.SelectionChanged -= HandleSelectionChanged;
            if (e.NewValue != null)
                listBox.SelectionChanged += HandleSelectionChanged;
        }

        private static void HandleSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged steigt auf: nur die Auswahl der Liste selbst zählt, nicht die eines Elements in einer Zelle.
            if (e.OriginalSource != sender)
                return;

            var listBox = (ListBox)sender;
            GetSelectedItems(listBox).Refill(listBox.SelectedItems);
        }
    }
}
