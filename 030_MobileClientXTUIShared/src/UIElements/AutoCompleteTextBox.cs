/*
 * Keeps a popup with a ListBox under the text box. Typing runs OnTextChanged, which drops a
 * SelectedItem whose display text no longer equals the text, filters ItemsSource through Matches
 * and opens the popup with the hits. Arrow keys move within the list, and Enter, Tab or a click
 * call Choose. Choose sets SelectedItem, whose change callback writes the display text back while
 * isUpdatingText is set, so that write neither reruns the search nor clears the selection.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using MobileClientXT.Foundation;
using MobileClientXT.UI.Shared.FilterEvaluators;

namespace MobileClientXT.UI.Shared.UIElements
{
    /// <summary>
    /// Textfeld mit Vorschlagsliste: zur Eingabe passende Einträge aus <see cref="ItemsSource"/> (höchstens
    /// <see cref="MaxCompletions"/>) erscheinen unter dem Feld; der gewählte Eintrag wird <see cref="SelectedItem"/> und
    /// sein Anzeigetext (Eigenschaftspfad <see cref="Binding"/>, sonst ToString()) der Text.
    /// Passend ist, was <see cref="Filter"/>, sonst <see cref="FilterEvaluator"/>, sonst "Anzeigetext enthält die Eingabe" sagt.
    /// </summary>
    public class AutoCompleteTextBox : TextBox
    {
        /// <summary>
        /// A new source has no immediate effect; it is only read at the next text change.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(AutoCompleteTextBox), new PropertyMetadata(null));

        /// <summary>
        /// Two-way by default, so a plain binding writes the chosen item back; the callback only
        /// acts on non-null values.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(AutoCompleteTextBox),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((AutoCompleteTextBox)d).OnSelectedItemChanged()));

        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(AutoCompleteTextBox), new PropertyMetadata(null));

        public static readonly DependencyProperty BindingProperty =
            DependencyProperty.Register("Binding", typeof(string), typeof(AutoCompleteTextBox), new PropertyMetadata(null));

        public static readonly DependencyProperty MaxCompletionsProperty =
            DependencyProperty.Register("MaxCompletions", typeof(int), typeof(AutoCompleteTextBox), new PropertyMetadata(10));

        /// <summary>
        /// Popup and list are created once in the constructor and reused for every search.
        /// </summary>
        private readonly Popup popup;
        private readonly ListBox listBox;
        /// <summary>
        /// True only while OnSelectedItemChanged writes Text, so OnTextChanged can skip its own
        /// echo.
        /// </summary>
        private bool isUpdatingText;

        public AutoCompleteTextBox()
        {
            listBox = new ListBox { MaxHeight = 300 };
            // ContainerFromElement walks up from the clicked element to its ListBoxItem; clicks on
            // the scrollbar or on empty space find none and are ignored.
            listBox.PreviewMouseLeftButtonUp += (sender, e) =>
            {
                if (ItemsControl.ContainerFromElement(listBox, e.OriginalSource as DependencyObject) is ListBoxItem item)
                    Choose(item.DataContext);
            };
            // With StaysOpen false a click outside the popup closes it.
            popup = new Popup
            {
                Child = listBox,
                PlacementTarget = this,
                Placement = PlacementMode.Bottom,
                StaysOpen = false
            };
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        /// <summary>
        /// Eigenschaftspfad des Anzeigetexts eines Eintrags, z.B. "Name".
        /// </summary>
        public string Binding
        {
            get { return (string)GetValue(BindingProperty); }
            set { SetValue(BindingProperty, value); }
        }

        public int MaxCompletions
        {
            get { return (int)GetValue(MaxCompletionsProperty); }
            set { SetValue(MaxCompletionsProperty, value); }
        }

        public Func<object, string, bool> Filter { get; set; }

        public IFilterEvaluator FilterEvaluator { get; set; }

        public void HidePopup()
        {
            popup.IsOpen = false;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (isUpdatingText)
                return;

            // Example: with "Berlin" selected, deleting the last letter gives "Berli", which no
            // longer equals the display text, so SelectedItem becomes null.
            if (SelectedItem != null && !string.Equals(GetDisplayText(SelectedItem), Text))
                SelectedItem = null;

            // Text changed without keyboard focus, for example by a binding, never opens the
            // popup.
            if (!IsKeyboardFocusWithin || string.IsNullOrEmpty(Text) || ItemsSource == null)
            {
                HidePopup();
                return;
            }

            // Math.Max keeps at least one hit; MaxCompletions 0 still shows the first match, and
            // the default of 10 shows up to ten.
            var matches = ItemsSource.Cast<object>().Where(item => Matches(item, Text)).Take(Math.Max(1, MaxCompletions)).ToList();
            listBox.ItemTemplate = ItemTemplate;
            // An ItemsControl cannot have both DisplayMemberPath and ItemTemplate, so the path is
            // used only when there is no template.
            listBox.DisplayMemberPath = ItemTemplate == null ? Binding : null;
            listBox.ItemsSource = matches;
            popup.MinWidth = ActualWidth;
            // With no hits the popup stays closed.
            popup.IsOpen = matches.Count > 0;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Keys are intercepted only while the popup is open; otherwise the box behaves like a
            // normal TextBox.
            if (popup.IsOpen)
            {
                switch (e.Key)
                {
                    case Key.Down:
                        // SelectedIndex starts at -1, so the first Down selects index 0; the index
                        // then stops at the last item.
                        listBox.SelectedIndex = Math.Min(listBox.SelectedIndex + 1, listBox.Items.Count - 1);
                        listBox.ScrollIntoView(listBox.SelectedItem);
                        e.Handled = true;
                        return;
                    case Key.Up:
                        listBox.SelectedIndex = Math.Max(listBox.SelectedIndex - 1, 0);
                        listBox.ScrollIntoView(listBox.SelectedItem);
                        e.Handled = true;
                        return;
                    // Enter is consumed, but Tab stays unhandled so focus still moves on. Without
                    // a highlighted row both keys pass through unchanged.
                    case Key.Enter:
                    case Key.Tab:
                        if (listBox.SelectedItem != null)
                        {
                            Choose(listBox.SelectedItem);
                            e.Handled = e.Key == Key.Enter;
                        }
                        break;
                    case Key.Escape:
                        HidePopup();
                        e.Handled = true;
                        return;
                }
            }
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Filter wins over FilterEvaluator, which wins over the default substring test.
        /// </summary>
        private bool Matches(object item, string text)
        {
            if (Filter != null)
                return Filter(item, text);
            if (FilterEvaluator != null)
                return FilterEvaluator.Evaluate(item, text);
            var displayText = GetDisplayText(item);
            // Case-insensitive substring test in the current culture; e.g. "mül" matches "Müller".
            // An item without display text never matches.
            return displayText != null && displayText.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        private void Choose(object item)
        {
            // SelectedItem is set first so the text is filled in. SelectAll then lets the next
            // keystroke replace the chosen text.
            SelectedItem = item;
            HidePopup();
            SelectAll();
        }

        private void OnSelectedItemChanged()
        {
            // Clearing the selection leaves the typed text as it is.
            if (SelectedItem == null)
                return;

            // Setting Text raises OnTextChanged synchronously, so the flag must already be set at
            // that moment.
            isUpdatingText = true;
            Text = GetDisplayText(SelectedItem);
            isUpdatingText = false;
        }

        private string GetDisplayText(object item)
        {
            if (item == null)
                return null;
            // Binding may be a dotted path such as "Adresse.Ort". Convert.ToString turns a null
            // property value into an empty string.
            return string.IsNullOrEmpty(Binding)
                ? item.ToString()
                : Convert.ToString(CommonUtils.GetNestedPropertyValue(item, Binding, '.'));
        }
    }
}
