/*
 * Holds the state of a modal credential prompt. ShowDialog and Close pass straight through to the
 * wrapped view, and the bound properties carry the entered user name, password and two
 * session-password flags. Each setter raises a change notification only when the new value
 * differs, so the view is not refreshed for assignments that change nothing. IsOk is a plain
 * auto-property and raises no notification, so controls bound to it will not see later changes.
 */
using MobileClientXT.Applications.Views;
using System.Waf.Applications;

namespace MobileClientXT.Applications.ViewModels
{
    public class PasswordInputViewModel : ViewModel<IPasswordInputView>
    {
        private string userName;
        private string password;
        private bool isSessionPassword;
        private bool isSessionPasswordCapable;


        public PasswordInputViewModel(IPasswordInputView view) : base(view) 
        {
            // The capability flag starts true while IsSessionPassword starts false, so a caller
            // has to clear the capability explicitly.
            this.isSessionPasswordCapable = true;
        }

        public void ShowDialog(object owner)
        {
            // The owner is handed unchanged to the view.
            this.ViewCore.ShowDialog(owner);
        }

        public void Close()
        {
            this.ViewCore.Close();
        }


        public bool IsOk { set; get; }



        public string UserName
        {
            get { return userName; }
            set
            {
                if (userName != value)
                {
                    userName = value;
                    RaisePropertyChanged("UserName");
                }
            }
        }


        public string Password
        {
            get { return password; }
            set
            {
                if (password != value)
                {
                    password = value;
                    RaisePropertyChanged("Password");
                }
            }
        }

        public bool IsSessionPassword
        {
            get { return isSessionPassword; }
            set
            {
                if (isSessionPassword != value)
                {
                    isSessionPassword = value;
                    RaisePropertyChanged("IsSessionPassword");
                }
            }
        }

        public bool IsSessionPasswordCapable
        {
            get { return isSessionPasswordCapable; }
            set
            {
                if (isSessionPasswordCapable != value)
                {
                    isSessionPasswordCapable = value;
                    RaisePropertyChanged("IsSessionPasswordCapable");
                }
            }
        }

    }
}
