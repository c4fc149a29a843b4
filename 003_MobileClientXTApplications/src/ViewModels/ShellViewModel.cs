/*
 * Provides the main window's view model: WPF bindings read its properties, and other code assigns
 * their values and calls its methods. Navigation, the process area, the note list, the help
 * document lists and the modal area are published as notifying properties. Their commands and
 * content are assigned from outside this class. Every public method only forwards a visual action
 * to the IShellView supplied at construction, so the view decides what expanding, fading or
 * scaling looks like. The view's Closing event is relayed through this class, so listeners can
 * cancel the window closing without holding a reference to the view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Input;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.Views;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Applications.ViewModels
{
    /// <summary>
    /// Represents the main application shell and contains the navigation elements.
    /// </summary>
    [Export]
    public class ShellViewModel : ViewModel<IShellView>
    {
        #region Constructors

        /// <summary>
        /// MEF builds the instance through this constructor and supplies the view, which the
        /// ViewModel base keeps as ViewCore.
        /// </summary>
        [ImportingConstructor]
        public ShellViewModel(IShellView view)
            : base(view)
        {
            // Subscribing here, before anything can call Show, ensures that no close request from
            // the view is missed by the relay in ViewClosing.
            view.Closing += ViewClosing;
            // This is the field's default already and is written without notification, so bindings
            // start with the product line switch hidden.
            isProductLineSwitchVisible = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read straight from ApplicationInfo on every access and not stored, unlike the settable
        /// AppTitle below.
        /// </summary>
        public static string Title
        {
            get { return ApplicationInfo.ProductName; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised with the CancelEventArgs the view passed in, so a handler that sets Cancel to
        /// true changes that same object the view then checks.
        /// </summary>
        public event CancelEventHandler Closing;

        #endregion

        #region Methods

        public void Show()
        {
            ViewCore.Show();
        }

        public void Close()
        {
            ViewCore.Close();
        }

        #endregion

        #region Fields

        /// <summary>
        /// Backing fields for the notifying properties below; each property writes to its field
        /// only through its own setter, so notifications stay in step with the stored value.
        /// </summary>
        private object processNavigatorView;
        private object currentProcessView;
        private string appTitle;
        private string logoTitleText1;
        private string logoTitleText2;
        private int updateResult;
        private ICommand openProductLineChoiceCommand;
        private bool isProductLineSwitchVisible;
        private ICommand exitCommand;
        private ICommand showGeoServicesCommand;
        private ICommand showAppConfigurationCommand;
        private ICommand showBuisnessInfoPaneCommand;
        private ICommand showRechtsnormenCommand;
        private ICommand showSyncDialogCommand;
        private ICommand showHelpCommand;
        private ICommand checkUpdaterCommand;
        private bool isShowClipboard;
        /// <summary>
        /// Each tuple holds a command, the AttachedFile it concerns and a string, in that order, as
        /// listed for HelpDocuments.
        /// </summary>
        private IEnumerable<Tuple<ICommand, AttachedFile, string>> helpDocuments;
        private IEnumerable<Tuple<ICommand, AttachedFile, string>> vademekumDocuments;
        private System.Collections.ObjectModel.ObservableCollection<NotizViewType> notizen;
        private ICommand addNotizCommand;
        private ICommand pasteCommand;
        private ICommand copyToClipboardCommand;
        private ICommand deleteCommand;
        private ICommand saveNotizenCommand;
        private object modalContent;
        private bool isRechtsnormenActive;

        #endregion

        #region Properties     

        /// <summary>
        /// Every setter in this class follows one pattern: compare, store, then raise
        /// PropertyChanged with a literal name that must equal the property name, or bindings will
        /// not refresh.
        /// </summary>
        public string AppTitle
        {
            get { return appTitle; }
            set
            {
                // Strings compare by value here, so assigning an equal text raises no
                // notification.
                if (appTitle != value)
                {
                    appTitle = value;
                    RaisePropertyChanged("AppTitle");
                }
            }
        }       

        public string LogoTitleText1
        {
            get { return logoTitleText1; }
            set
            {
                if (logoTitleText1 != value)
                {
                    logoTitleText1 = value;
                    RaisePropertyChanged("LogoTitleText1");
                }
            }
        }

        public string LogoTitleText2
        {
            get { return logoTitleText2; }
            set
            {
                if (logoTitleText2 != value)
                {
                    logoTitleText2 = value;
                    RaisePropertyChanged("LogoTitleText2");
                }
            }
        }

        /// <summary>
        /// Setting the same number again, for example 0 after 0, raises nothing.
        /// </summary>
        public int UpdateResult
        {
            get { return updateResult; }
            set
            {
                if (updateResult != value)
                {
                    updateResult = value;
                    RaisePropertyChanged("UpdateResult");
                }
            }
        }

        public ICommand OpenProductLineChoiceCommand
        {
            get { return openProductLineChoiceCommand; }
            set
            {
                if (openProductLineChoiceCommand != value)
                {
                    openProductLineChoiceCommand = value;
                    RaisePropertyChanged("OpenProductLineChoiceCommand");
                }
            }
        }

        /// <summary>
        /// Bound visibility of the product line switch, false from construction until someone sets
        /// it.
        /// </summary>
        public bool IsProductLineSwitchVisible
        {
            get { return isProductLineSwitchVisible; }
            set
            {
                if (isProductLineSwitchVisible != value)
                {
                    isProductLineSwitchVisible = value;
                    RaisePropertyChanged("IsProductLineSwitchVisible");
                }
            }
        }

        public ICommand ExitCommand
        {
            get { return exitCommand; }
            set
            {
                if (exitCommand != value)
                {
                    exitCommand = value;
                    RaisePropertyChanged("ExitCommand");
                }
            }
        }

        public ICommand ShowGeoServicesCommand
        {
            get { return showGeoServicesCommand; }
            set
            {
                if (showGeoServicesCommand != value)
                {
                    showGeoServicesCommand = value;
                    RaisePropertyChanged("ShowGeoServicesCommand");
                }
            }
        }
        public ICommand ShowAppConfigurationCommand
        {
            get { return showAppConfigurationCommand; }
            set
            {
                if (showAppConfigurationCommand != value)
                {
                    showAppConfigurationCommand = value;
                    RaisePropertyChanged("ShowAppConfigurationCommand");
                }
            }
        }
        public ICommand ShowBuisnessInfoPaneCommand
        {
            get { return showBuisnessInfoPaneCommand; }
            set
            {
                if (showBuisnessInfoPaneCommand != value)
                {
                    showBuisnessInfoPaneCommand = value;
                    RaisePropertyChanged("ShowBuisnessInfoPaneCommand");
                }
            }
        }

        public ICommand ShowRechtsnormenCommand
        {
            get { return showRechtsnormenCommand; }
            set
            {
                if (showRechtsnormenCommand != value)
                {
                    showRechtsnormenCommand = value;
                    RaisePropertyChanged("ShowRechtsnormenCommand");
                }
            }
        }

        public ICommand ShowSyncDialogCommand
        {
            get { return showSyncDialogCommand; }
            set
            {
                if (showSyncDialogCommand != value)
                {
                    showSyncDialogCommand = value;
                    RaisePropertyChanged("ShowSyncDialogCommand");
                }
            }
        }

        public ICommand ShowHelpCommand
        {
            get { return showHelpCommand; }
            set
            {
                if (showHelpCommand != value)
                {
                    showHelpCommand = value;
                    RaisePropertyChanged("ShowHelpCommand");
                }
            }
        }

        public ICommand CheckUpdaterCommand
        {
            get { return checkUpdaterCommand; }
            set
            {
                if (checkUpdaterCommand != value)
                {
                    checkUpdaterCommand = value;
                    RaisePropertyChanged("CheckUpdaterCommand");
                }
            }
        }

        /// <summary>
        /// Notifies only when the flag actually flips, so repeated true assignments cost nothing.
        /// </summary>
        public bool IsShowClipboard
        {
            get { return isShowClipboard; }
            set
            {
                if (isShowClipboard != value)
                {
                    isShowClipboard = value;
                    RaisePropertyChanged("IsShowClipboard");
                }
            }
        }

        /// <summary>
        /// Compared by reference: only assigning a different sequence object notifies, while
        /// changes made inside the same sequence reach no binding.
        /// </summary>
        public IEnumerable<Tuple<ICommand, AttachedFile, string>> HelpDocuments
        {
            get { return helpDocuments; }
            set
            {
                if (helpDocuments != value)
                {
                    helpDocuments = value;
                    RaisePropertyChanged("HelpDocuments");
                }
            }
        }

        public IEnumerable<Tuple<ICommand, AttachedFile, string>> VademekumDocuments
        {
            get { return vademekumDocuments; }
            set
            {
                if (vademekumDocuments != value)
                {
                    vademekumDocuments = value;
                    RaisePropertyChanged("VademekumDocuments");
                }
            }
        }

        /// <summary>
        /// Swapping the whole collection notifies through this setter, while adding or removing
        /// notes is announced by the ObservableCollection itself.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<NotizViewType> Notizen
        {
            get { return notizen; }
            set
            {
                if (notizen != value)
                {
                    notizen = value;
                    RaisePropertyChanged("Notizen");
                }
            }
        }

        public ICommand AddNotizCommand
        {
            get { return addNotizCommand; }
            set
            {
                if (addNotizCommand != value)
                {
                    addNotizCommand = value;
                    RaisePropertyChanged("AddNotizCommand");
                }
            }
        }

        public ICommand PasteCommand
        {
            get { return pasteCommand; }
            set
            {
                if (pasteCommand != value)
                {
                    pasteCommand = value;
                    RaisePropertyChanged("PasteCommand");
                }
            }
        }

        public ICommand CopyToClipboardCommand
        {
            get { return copyToClipboardCommand; }
            set
            {
                if (copyToClipboardCommand != value)
                {
                    copyToClipboardCommand = value;
                    RaisePropertyChanged("CopyToClipboardCommand");
                }
            }
        }

        public ICommand DeleteCommand
        {
            get { return deleteCommand; }
            set
            {
                if (deleteCommand != value)
                {
                    deleteCommand = value;
                    RaisePropertyChanged("DeleteCommand");
                }
            }
        }

        public ICommand SaveNotizenCommand
        {
            get { return saveNotizenCommand; }
            set
            {
                if (saveNotizenCommand != value)
                {
                    saveNotizenCommand = value;
                    RaisePropertyChanged("SaveNotizenCommand");
                }
            }
        }

        /// <summary>
        /// Typed as object so any view can be placed here; the XAML presenter decides how to
        /// display it.
        /// </summary>
        public object ProcessNavigatorView
        {
            get { return processNavigatorView; }
            set
            {
                if (processNavigatorView != value)
                {
                    processNavigatorView = value;
                    RaisePropertyChanged("ProcessNavigatorView");
                }
            }
        }

        public object CurrentProcessView
        {
            get { return currentProcessView; }
            set
            {
                if (currentProcessView != value)
                {
                    currentProcessView = value;
                    RaisePropertyChanged("CurrentProcessView");
                }
            }
        }

        /// <summary>
        /// Holds the view shown in the modal area; showing it is a separate step through
        /// ShowModalContent.
        /// </summary>
        public object ModalContent
        {
            get { return modalContent; }
            set
            {
                if (modalContent != value)
                {
                    modalContent = value;
                    RaisePropertyChanged("ModalContent");
                }
            }
        }

        public bool IsRechtsnormenActive
        {
            get { return isRechtsnormenActive; }
            set
            {
                if (isRechtsnormenActive != value)
                {
                    isRechtsnormenActive = value;
                    RaisePropertyChanged("IsRechtsnormenActive");
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The null check prevents a NullReferenceException when the view closes and nobody has
        /// subscribed.
        /// </summary>
        protected virtual void OnClosing(CancelEventArgs e)
        {
            if (Closing != null)
            {
                Closing(this, e);
            }
        }

        /// <summary>
        /// Handler wired in the constructor; it passes the view's arguments on unchanged through
        /// the overridable OnClosing.
        /// </summary>
        private void ViewClosing(object sender, CancelEventArgs e)
        {
            OnClosing(e);
        }

        public void ExpandNavigation()
        {
            ViewCore.ExpandNavigationPresenter();
        }

        public void CollapseNavigation()
        {
            ViewCore.CollapseNavigationPresenter();
        }

        public void FadeInOverlay()
        {
            ViewCore.FadeInOverlay();
        }

        public void FadeOutOverlay()
        {
            ViewCore.FadeOutOverlay();
        }

        public void FocusProcessPresenter()
        {
            ViewCore.FocusProcessPresenter();
        }

        public void BringToFront()
        {
            ViewCore.BringToFront();
        }

        /// <summary>
        /// The factor reaches the view as given, so what counts as normal size is the view's rule.
        /// </summary>
        public void ScaleUIByFactor(float factor)
        {
            ViewCore.ScaleUIByFactor(factor);
        }

        /// <summary>
        /// Returns whatever the view reports as its modal presenter, so callers can work with it
        /// directly.
        /// </summary>
        public object GetModalContentPresenter()
        {
            return ViewCore.GetModalContentPresenter();
        }

        public void ShowModalContent()
        {
            ViewCore.ShowModalContent();
        }

        /// <summary>
        /// When called without an argument, null is handed to the view, which then chooses the
        /// text.
        /// </summary>
        public void ShowProductLineChangingIndicator(string customMessage = null)
        {
            ViewCore.ShowProductLineChangingIndicator(customMessage);
        }

        public void CloseProductLineChangingIndicator()
        {
            ViewCore.CloseProductLineChangingIndicator();
        }

        /// <summary>
        /// The enum value picks which indicator the view shows; CloseProgressIndicator ends it.
        /// </summary>
        public void ShowProgessIndicator(ProgessIndicatorType progessIndicatorType)
        {
            ViewCore.ShowProgessIndicator(progessIndicatorType);
        }

        public void CloseProgressIndicator()
        {
            ViewCore.CloseProgressIndicator();
        }

        #endregion
    }
}
