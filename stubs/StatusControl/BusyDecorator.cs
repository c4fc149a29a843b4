// A small working replacement written for this project: a Decorator that lays a busy overlay
// (indeterminate progress bar) over its child while IsBusyIndicatorShowing is true.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace StatusControl
{
    public class BusyDecorator : Decorator
    {
        public static readonly DependencyProperty IsBusyIndicatorShowingProperty =
            DependencyProperty.Register("IsBusyIndicatorShowing", typeof(bool), typeof(BusyDecorator),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsMeasure, OnIsBusyIndicatorShowingChanged));

        private readonly ProgressBar indicator = new ProgressBar
        {
            IsIndeterminate = true,
            Width = 200,
            Height = 16,
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
            Visibility = Visibility.Collapsed
        };

        public BusyDecorator()
        {
            AddVisualChild(indicator);
            AddLogicalChild(indicator);
        }

        public bool IsBusyIndicatorShowing
        {
            get { return (bool)GetValue(IsBusyIndicatorShowingProperty); }
            set { SetValue(IsBusyIndicatorShowingProperty, value); }
        }

        private static void OnIsBusyIndicatorShowingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var decorator = (BusyDecorator)d;
            decorator.indicator.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
        }

        protected override int VisualChildrenCount
        {
            get { return Child == null ? 1 : 2; }
        }

        protected override Visual GetVisualChild(int index)
        {
            if (Child != null && index == 0)
                return Child;
            return indicator;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            var size = base.MeasureOverride(constraint);
            indicator.Measure(constraint);
            return size;
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            base.ArrangeOverride(arrangeSize);
            indicator.Arrange(new Rect(arrangeSize));
            return arrangeSize;
        }
    }
}
