using System.ComponentModel;
using System.Windows;

namespace MobileClientXT.UI.Shared.Behaviors
{
    /// <summary>
    /// Angehängte Sortierangaben einer GridViewColumn: der Ausdruck, nach dem die Spalte sortiert
    /// (Eigenschaftspfad der Zeilenobjekte), und die aktuelle Richtung (null = unsortiert).
    /// </summary>
    public static class SortBehavior
    {
        public static readonly DependencyProperty SortExpressionProperty =
            DependencyProperty.RegisterAttached("SortExpression", typeof(string), typeof(SortBehavior), new PropertyMetadata(null));

        public static string GetSortExpression(DependencyObject obj)
        {
            return (string)obj.GetValue(SortExpressionProperty);
        }

        public static void SetSortExpression(DependencyObject obj, string value)
        {
            obj.SetValue(SortExpressionProperty, value);
        }

        public static readonly DependencyProperty SortDirectionProperty =
            DependencyProperty.RegisterAttached("SortDirection", typeof(ListSortDirection?), typeof(SortBehavior), new PropertyMetadata(null));

        public static ListSortDirection? GetSortDirection(DependencyObject obj)
        {
            return (ListSortDirection?)obj.GetValue(SortDirectionProperty);
        }

        public static void SetSortDirection(DependencyObject obj, ListSortDirection? value)
        {
            obj.SetValue(SortDirectionProperty, value);
        }
    }
}
