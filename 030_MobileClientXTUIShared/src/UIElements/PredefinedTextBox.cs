using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MobileClientXT.ExtensionInterface.EventArguments;
using MobileClientXT.ExtensionInterface.Shared;

namespace MobileClientXT.UI.Shared.UIElements
{
    /// <summary>
    /// Textfeld mit Textbausteinen: ein Doppelklick (oder F2) öffnet, wenn Textbausteine freigeschaltet sind, den
    /// Textbaustein-Dialog über <see cref="TextBlockService"/> im Kontext <see cref="TextblockContext"/>. Den gewählten
    /// Text setzt die Anwendung ein und ruft danach <see cref="Continue"/>. Dazu optional eine Eingabemaske
    /// (<see cref="Mask"/>, Syntax von <see cref="MaskedTextProvider"/>), Rechtschreibprüfung und Alles-Markieren beim Betreten.
    /// </summary>
    public class PredefinedTextBox : TextBox
    {
        public static readonly DependencyProperty TextblockContextProperty =
            DependencyProperty.Register("TextblockContext", typeof(string), typeof(PredefinedTextBox), new PropertyMetadata(null));

        public static readonly DependencyProperty IsSelectAllProperty =
            DependencyProperty.Register("IsSelectAll", typeof(bool), typeof(PredefinedTextBox), new PropertyMetadata(true));

        public static readonly DependencyProperty IsSpellCheckProperty =
            DependencyProperty.Register("IsSpellCheck", typeof(bool), typeof(PredefinedTextBox),
                new PropertyMetadata(false, (d, e) => ((PredefinedTextBox)d).SpellCheck.IsEnabled = (bool)e.NewValue));

        public static readonly DependencyProperty MaskProperty =
            DependencyProperty.Register("Mask", typeof(string), typeof(PredefinedTextBox),
                new PropertyMetadata(null, (d, e) => ((PredefinedTextBox)d).ApplyMask()));

        private Action<TextEventArgs> continueAfterTextblockAction;
        private TextBox additionalTextBox;
        private MaskedTextProvider maskProvider;

        public string TextblockContext
        {
            get { return (string)GetValue(TextblockContextProperty); }
            set { SetValue(TextblockContextProperty, value); }
        }

        public bool IsSelectAll
        {
            get { return (bool)GetValue(IsSelectAllProperty); }
            set { SetValue(IsSelectAllProperty, value); }
        }

        public bool IsSpellCheck
        {
            get { return (bool)GetValue(IsSpellCheckProperty); }
            set { SetValue(IsSpellCheckProperty, value); }
        }

        public string Mask
        {
            get { return (string)GetValue(MaskProperty); }
            set { SetValue(MaskProperty, value); }
        }

        /// <summary>
        /// <paramref name="action"/> läuft, nachdem ein Textbaustein übernommen wurde (mit dessen Argumenten).
        /// <paramref name="additionalTextBox"/> ist das zweite Feld des Bausteins (AdditionalText).
        /// </summary>
        public void SetContinueAfterTextblockAction(Action<TextEventArgs> action, TextBox additionalTextBox)
        {
            continueAfterTextblockAction = action;
            this.additionalTextBox = additionalTextBox;
        }

        /// <summary>
        /// Wird von der Anwendung aufgerufen, wenn der Textbaustein-Dialog einen Text für dieses Feld geliefert hat.
        /// </summary>
        public void Continue(TextEventArgs e)
        {
            continueAfterTextblockAction?.Invoke(e);
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            StartTextBlock();
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                StartTextBlock();
                e.Handled = true;
                return;
            }
            if (maskProvider != null && (e.Key == Key.Back || e.Key == Key.Delete))
            {
                // In einer Maske wird nicht gelöscht, sondern die Stelle wieder frei gemacht.
                var position = e.Key == Key.Back ? CaretIndex - 1 : CaretIndex;
                if (SelectionLength > 0)
                    maskProvider.RemoveAt(SelectionStart, SelectionStart + SelectionLength - 1);
                else if (position >= 0 && position < maskProvider.Length)
                    maskProvider.Replace(maskProvider.PromptChar, position);
                ShowMaskText(Math.Max(0, e.Key == Key.Back ? position : CaretIndex));
                e.Handled = true;
                return;
            }
            base.OnPreviewKeyDown(e);
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (maskProvider == null)
            {
                base.OnPreviewTextInput(e);
                return;
            }

            // Überschreibmodus: jedes Zeichen besetzt die nächste freie Stelle der Maske ab dem Cursor.
            var position = SelectionStart;
            foreach (var c in e.Text)
            {
                int testPosition;
                MaskedTextResultHint hint;
                if (maskProvider.Replace(c, position, out testPosition, out hint))
                    position = testPosition + 1;
            }
            ShowMaskText(position);
            e.Handled = true;
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (IsSelectAll)
                SelectAll();
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Der erste Klick in ein Feld ohne Fokus markiert alles, statt den Cursor zu setzen.
            if (IsSelectAll && !IsKeyboardFocusWithin)
            {
                Focus();
                e.Handled = true;
            }
            base.OnPreviewMouseLeftButtonDown(e);
        }

        private void StartTextBlock()
        {
            if (!TextBlockService.IsTextBlockEnabled || IsReadOnly || !IsEnabled)
                return;

            TextBlockService.RaiseStartTextBlockEvent(this, new TextEventArgs(null, MaxLength)
            {
                Text = Text,
                AdditionalText = additionalTextBox?.Text,
                AdditionalMaxLength = additionalTextBox?.MaxLength ?? 0,
                IsSpellcheck = IsSpellCheck,
                Context = TextblockContext,
                Process = TextBlockService.ProcessString
            });
        }

        private void ApplyMask()
        {
            if (string.IsNullOrEmpty(Mask))
            {
                maskProvider = null;
                return;
            }

            maskProvider = new MaskedTextProvider(Mask) { PromptChar = '_' };
            if (!string.IsNullOrEmpty(Text))
                maskProvider.Set(Text);
            ShowMaskText(0);
        }

        private void ShowMaskText(int caretIndex)
        {
            Text = maskProvider.ToDisplayString();
            CaretIndex = Math.Min(caretIndex, Text.Length);
        }
    }
}
