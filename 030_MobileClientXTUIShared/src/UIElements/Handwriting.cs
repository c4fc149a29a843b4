using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace MobileClientXT.UI.Shared.UIElements
{
    /// <summary>
    /// Mehrzeiliges Schreibfeld für Stifteingabe: Windows erkennt die Handschrift über das Eingabepanel in der
    /// eingestellten <see cref="Culture"/>; der erkannte Text steht in <see cref="Writing"/> und geht bei jeder
    /// Änderung an <see cref="SetWriting"/>.
    /// </summary>
    public class Handwriting : TextBox
    {
        private CultureInfo culture;

        public Handwriting()
        {
            AcceptsReturn = true;
            TextWrapping = TextWrapping.Wrap;
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
        }

        /// <summary>
        /// Erhält den Text nach jeder Änderung.
        /// </summary>
        public Action<string> SetWriting { get; set; }

        public CultureInfo Culture
        {
            get { return culture; }
            set
            {
                culture = value;
                if (culture != null)
                {
                    Language = XmlLanguage.GetLanguage(culture.IetfLanguageTag);
                    InputLanguageManager.SetInputLanguage(this, culture);
                }
            }
        }

        public string Writing
        {
            get { return Text; }
            set { Text = value; }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            SetWriting?.Invoke(Text);
        }
    }
}
