using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace MobileClientXT.UI.Shared.UIElements
{
    /// <summary>
    /// Zahlenfeld mit Auf-/Ab-Knöpfen; <see cref="Value"/> bleibt zwischen <see cref="MinValue"/> und <see cref="MaxValue"/>.
    /// </summary>
    public class SpinEdit : UserControl
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double?), typeof(SpinEdit),
                new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));

        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(double), typeof(SpinEdit), new PropertyMetadata(double.MinValue, OnLimitChanged));

        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(double), typeof(SpinEdit), new PropertyMetadata(double.MaxValue, OnLimitChanged));

        private readonly TextBox textBox = new TextBox { VerticalContentAlignment = VerticalAlignment.Center };

        public SpinEdit()
        {
            var up = new RepeatButton { Content = "▲", FontSize = 8, Width = 18 };
            var down = new RepeatButton { Content = "▼", FontSize = 8, Width = 18 };
            up.Click += (sender, e) => Value += 1;
            down.Click += (sender, e) => Value -= 1;

            var buttons = new UniformGrid { Rows = 2, Columns = 1 };
            buttons.Children.Add(up);
            buttons.Children.Add(down);
            DockPanel.SetDock(buttons, Dock.Right);

            var panel = new DockPanel();
            panel.Children.Add(buttons);
            panel.Children.Add(textBox);
            Content = panel;

            textBox.Text = FormatValue(Value);
            textBox.LostKeyboardFocus += (sender, e) => TakeText();
            textBox.KeyDown += (sender, e) =>
            {
                if (e.Key == Key.Enter) TakeText();
                else if (e.Key == Key.Up) Value += 1;
                else if (e.Key == Key.Down) Value -= 1;
            };
        }

        public event EventHandler ValueChanged;

        public double? Value
        {
            get { return (double?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public double MinValue
        {
            get { return (double)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        private void TakeText()
        {
            double value;
            if (double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                Value = value;
            textBox.Text = FormatValue(Value);
        }

        private static string FormatValue(double? value)
        {
            return value?.ToString(CultureInfo.CurrentCulture) ?? string.Empty;
        }

        private static object CoerceValue(DependencyObject d, object baseValue)
        {
            var spinEdit = (SpinEdit)d;
            if (baseValue == null) return null;
            return Math.Max(spinEdit.MinValue, Math.Min(spinEdit.MaxValue, (double)baseValue));
        }

        private static void OnLimitChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(ValueProperty);
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var spinEdit = (SpinEdit)d;
            spinEdit.textBox.Text = FormatValue((double?)e.NewValue);
            spinEdit.ValueChanged?.Invoke(spinEdit, EventArgs.Empty);
        }
    }
}
