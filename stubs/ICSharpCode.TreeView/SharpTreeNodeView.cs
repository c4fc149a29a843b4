// Small working replacement for ICSharpCode.TreeView, written for this project: the first cell of a tree row,
// showing the node (its DataContext) indented by level, with an expander button and its Text.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace ICSharpCode.TreeView
{
    public class SharpTreeNodeView : StackPanel
    {
        private const double Indent = 16;
        private readonly FrameworkElement spacer = new FrameworkElement();

        public SharpTreeNodeView()
        {
            Orientation = Orientation.Horizontal;
            var expander = new ToggleButton { Width = Indent, Height = Indent, Padding = new Thickness(0), VerticalAlignment = VerticalAlignment.Center };
            expander.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsExpanded") { Mode = BindingMode.TwoWay });
            expander.SetBinding(ContentControl.ContentProperty, new Binding("IsExpanded") { Converter = new ExpanderSignConverter() });
            expander.SetBinding(VisibilityProperty, new Binding("ShowExpander") { Converter = new ExpanderVisibilityConverter() });
            var text = new ContentPresenter { Margin = new Thickness(4, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center };
            text.SetBinding(ContentPresenter.ContentProperty, new Binding("Text"));
            Children.Add(spacer);
            Children.Add(expander);
            Children.Add(text);
            DataContextChanged += (s, e) => UpdateIndent();
        }

        private void UpdateIndent()
        {
            var node = DataContext as SharpTreeNode;
            if (node == null)
            {
                return;
            }

            var tree = node.FindTree();
            var level = node.Level - (tree != null && !tree.ShowRoot ? 1 : 0);
            spacer.Width = Math.Max(0, level) * Indent;
        }

        private class ExpanderSignConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return true.Equals(value) ? "−" : "+";
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }

        private class ExpanderVisibilityConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return true.Equals(value) ? Visibility.Visible : Visibility.Hidden;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
    }
}
