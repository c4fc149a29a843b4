using System.Windows;
using System.Windows.Input;
using MobileClientXT.Applications.Views;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Presentation.Services;
using MobileClientXT.UI.Shared.Behaviors;
using MahApps.Metro.Controls;
using WPFLocalizeExtension.Extensions;


namespace MobileClientXT.Presentation.Views
{
    /// <summary>
    /// Interaction logic for PasswordInputWindow.xaml
    /// </summary>
    public partial class PasswordInputWindow : MetroWindow, IPasswordInputView
    {
        const string DICTIONARY = "Client:Presentation.Views.PasswordInputWindowRes";
        private readonly IConfigurationService configurationService;
        private int orgHeight = 287;
        private int orgWidth = 464;
        public PasswordInputWindow(IConfigurationService configurationService)
        {
            InitializeComponent();
            this.configurationService = configurationService;
        }

        private Applications.ViewModels.PasswordInputViewModel ViewModel
        {
            get { return ViewHelper.GetMobilViewModel<Applications.ViewModels.PasswordInputViewModel>(this); }
        }

        public void ShowDialog(object owner)
        {

            try
            {
                // An owner that is not a Window leaves Owner null and the dialog opens unowned.
                Owner = owner as Window;
            }
            catch (System.Exception)
            {
            }

            // Scale UI by configuration
            ScaleUIByFactor(configurationService.GetUserSettings().UIScaleFactor);

            Title = new LocTextExtension(DICTIONARY, "Passwort_Title").ResolveValue();
            ShowDialog();
        }
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ViewModel.Password = txtPassword.Password;
        }
        private void OK_Button_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.IsOk = true;
            Close();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The result is ignored: focus is set whether or not loading may continue.
            CommonUtils.CanContinueLoading(GetType(), DataContext);
            Keyboard.Focus(txtPassword);
        }
        private void txtPassword_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return) return;
            e.Handled = true;
            // Enter in the password box acts like OK and sets IsOk before closing.
            OK_Button_Click(sender, e);
        }
        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.IsOk = false;
            Close();
        }

        public void ScaleUIByFactor(float factor)
        {
            // When setting the UI to a bigger factor, we have to take care, that we don't set the window bigger than the working width and height. 
            // So we have to take care, to sett the width and height of the window before scaling the sublayer using transformation.
            // Sublayer could be bigger than the window or the desktop (in Case the scalefactor is set to big)
            this.Height = System.Math.Min(orgHeight * factor, SystemParameters.WorkArea.Height);
            this.Width = System.Math.Min(orgWidth * factor, SystemParameters.WorkArea.Width);

            // The content transform uses the uncapped factor, so text size follows the setting
            // even when the window is capped.
            this.uiScaler.ScaleX = factor;
            this.uiScaler.ScaleY = factor;
       }
        #region IPasswordView method
        void IPasswordInputView.Close()
        {
            Close();
        }
        #endregion
    
    }
}
