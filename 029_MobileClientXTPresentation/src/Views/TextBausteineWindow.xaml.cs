using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.Views;
using MahApps.Metro.Controls;

namespace MobileClientXT.Presentation.Views
{
    /// <summary>
    /// Interaction logic for TextBausteineWindow.xaml
    /// </summary>
    public partial class TextBausteineWindow : MetroWindow, ITextBausteineView
    {
        /// <summary>
        /// Set when the controller closes the dialog; any other close takes the cancel path.
        /// </summary>
        private bool isClosing;

        public TextBausteineWindow()
        {
            InitializeComponent();
        }

        private TextBausteineViewModel ViewModel
        {
            get { return DataContext as TextBausteineViewModel; }
        }

        public void ShowDialog(object owner)
        {
            // An owner that is not a Window leaves Owner null and the dialog opens unowned.
            Owner = owner as Window;
            ShowDialog();
        }

        void ITextBausteineView.Close()
        {
            isClosing = true;
            Close();
        }

        public void ScaleUIByFactor(float factor)
        {
            uiScaler.ScaleX = factor;
            uiScaler.ScaleY = factor;
        }

        /// <summary>
        /// Inserts the texts at the caret of the text and the additional text field.
        /// </summary>
        public void InsertText(string text, string alternativText = null)
        {
            Insert(txtText, text);
            Insert(txtAdditionalText, alternativText);
        }

        private static void Insert(TextBox textBox, string text)
        {
            if (string.IsNullOrEmpty(text))
                return;
            int caret = textBox.CaretIndex;
            textBox.Text = (textBox.Text ?? "").Insert(caret, text);
            textBox.CaretIndex = caret + text.Length;
        }

        public void Refresh()
        {
            lstTextBlocks.Items.Refresh();
        }

        private void TargetTextChanged(object sender, TextChangedEventArgs e)
        {
            // The texts the controller sets before the dialog is shown are no change of the user.
            if (IsLoaded && ViewModel != null)
                ViewModel.HasTextChanged = true;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The window's close button goes the way of the cancel button, so the controller
            // asks and closes the dialog itself.
            if (!isClosing)
            {
                e.Cancel = true;
                Dispatcher.BeginInvoke(new Action(() => ViewModel.CancelCommand.Execute(null)));
            }
        }
    }
}
