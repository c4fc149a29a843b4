using System;
using System.Linq;
using System.Windows;
using MobileClientXT.Foundation;

namespace MobileClientXT.UI.Shared.Behaviors
{
    /// <summary>
    /// Blendet Elemente abhängig vom aktuellen Fachbereich (<see cref="FbGlobal.Current"/>) ein oder aus.
    /// VisibleForFb nennt die Fachbereiche, durch Komma getrennt (z.B. "LM,FM"), in denen das Element sichtbar ist;
    /// in allen anderen wird es zugeklappt.
    /// </summary>
    public static class VisibleForFbBehavior
    {
        public static readonly DependencyProperty VisibleForFbProperty =
            DependencyProperty.RegisterAttached("VisibleForFb", typeof(string), typeof(VisibleForFbBehavior), new PropertyMetadata(null));

        public static string GetVisibleForFb(DependencyObject obj)
        {
            return (string)obj.GetValue(VisibleForFbProperty);
        }

        public static void SetVisibleForFb(DependencyObject obj, string value)
        {
            obj.SetValue(VisibleForFbProperty, value);
        }

        /// <summary>
        /// Wendet VisibleForFb auf <paramref name="root"/> und alle logischen Kindelemente an.
        /// </summary>
        public static void SetVisibilityForAllElements(DependencyObject root)
        {
            foreach (var element in UIUtils.GetAllLogicalChildren(root).Concat(new[] { root }).OfType<UIElement>())
            {
                var fachbereiche = GetVisibleForFb(element);
                if (string.IsNullOrEmpty(fachbereiche))
                    continue;

                var visible = fachbereiche.Split(',').Any(fb => string.Equals(fb.Trim(), FbGlobal.Current.ToString("F"), StringComparison.OrdinalIgnoreCase));
                element.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
