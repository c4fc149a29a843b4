/*
 * View model for the modal Betrieb screen. It holds the commands, the search, detail and edit view
 * objects the bound view displays, and flags about the current Betrieb. It creates none of these
 * itself: callers assign commands and views through the properties, and each property raises
 * PropertyChanged only when the new value differs. The navigation methods only forward to the
 * IBetriebCentralView passed to the constructor, so that view carries out any switch between
 * search, details, edit or a special view.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows;
using System.Windows.Input;
using System.Waf.Applications;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;
using MobileClientXT.Applications.Views;

namespace MobileClientXT.Applications.ViewModels.Betriebe
{
    public class BetriebCentralViewModel : ViewModel<IBetriebCentralView>, IModalContentViewModel
    {
        #region private fields
        private ICommand storeBetriebCommand;
        private ICommand closeBetriebCommand;
        private ICommand selectBetrieBCommand;

        private ICommand showSearchCommand;
        private ICommand showDetailsCommand;
        private ICommand showEditCommand;

        /// <summary>
        /// These backing fields are public, so writing one directly changes the value without
        /// raising PropertyChanged. Bound views only see updates made through the properties.
        /// </summary>
        public object betriebDetailView;
        public object betriebEditView;
        public object betriebSearchView;

        /// <summary>
        /// These two flags start false, and nothing in this class changes them except their own
        /// property setters.
        /// </summary>
        bool isCurrentBetriebSet;
        bool isCurrentBetriebChanged;
        bool isOffProcessBetrieb;
        #endregion

        public BetriebCentralViewModel(IBetriebCentralView view) :
            base(view)
        {
            // The field starts false, so this assignment goes through the setter and raises
            // PropertyChanged for IsOffProcessBetrieb.
            IsOffProcessBetrieb = true;
            
        }

        #region public properties

        public ICommand StoreBetriebCommand
        {
            get { return storeBetriebCommand; }
            set {
                // Commands are compared by reference, so assigning the same instance again raises
                // nothing. The name string passed on must match the property name, or bindings
                // miss the change.
                if (storeBetriebCommand != value)
                {
                    storeBetriebCommand = value;
                    RaisePropertyChanged("StoreBetriebCommand");
                }
            }
        }

        public ICommand CloseBetriebCommand
        {
            get { return closeBetriebCommand; }
            set
            {
                if (closeBetriebCommand != value)
                {
                    closeBetriebCommand = value;
                    RaisePropertyChanged("CloseBetriebCommand");
                }
            }
        }

        public ICommand SelectBetriebCommand
        {
            get { return selectBetrieBCommand; }
            set
            {
                if (selectBetrieBCommand != value)
                {
                    selectBetrieBCommand = value;
                    RaisePropertyChanged("SelectBetriebCommand");
                }
            }
        }

        public ICommand ShowSearchCommand
        {
            get { return showSearchCommand; }
            set
            {
                if (showSearchCommand != value)
                {
                    showSearchCommand = value;
                    RaisePropertyChanged("ShowSearchCommand");
                }
            }
        }

        public ICommand ShowDetailsCommand
        {
            get { return showDetailsCommand; }
            set
            {
                if (showDetailsCommand != value)
                {
                    showDetailsCommand = value;
                    RaisePropertyChanged("ShowDetailsCommand");
                }
            }
        }

        public ICommand ShowEditCommand
        {
            get { return showEditCommand; }
            set
            {
                if (showEditCommand != value)
                {
                    showEditCommand = value;
                    RaisePropertyChanged("ShowEditCommand");
                }
            }
        }

        #region IModalContentViewModel Properties
        /// <summary>
        /// This auto property and the two in the implementation region below raise no
        /// PropertyChanged, so a binding only picks up their current value when it re-reads them.
        /// </summary>
        public Action ShowInfoBoard
        {
            get;
            set;
        }
        #endregion

        public object BetriebDetailView
        {
            get
            {
                return betriebDetailView;
            }

            set
            {
                // The check is object reference inequality, so any different instance replaces the
                // old one and notifies, even if it is equivalent.
                if (betriebDetailView != value)
                {
                    betriebDetailView = value;
                    RaisePropertyChanged("BetriebDetailView");
                }
            }
        }

        public object BetriebEditView
        {
            get
            {
                return betriebEditView;
            }

            set
            {
                if (betriebEditView != value)
                {
                    betriebEditView = value;
                    RaisePropertyChanged("BetriebEditView");
                }
            }
        }

        public object BetriebSearchView
        {
            get
            {
                return betriebSearchView;
            }

            set
            {
                if (betriebSearchView != value)
                {
                    betriebSearchView = value;
                    RaisePropertyChanged("BetriebSearchView");
                }
            }
        }

        #region IModalContentViewModel implementation

        public object ModalContentPresenter { get; set; }

        public bool IsProductLineSwitchVisible { get; set;}

        #endregion

        public bool IsCurrentBetriebSet
        {
            get
            {
                return isCurrentBetriebSet;
            }

            set
            {
                // Boolean flags notify only on an actual change: setting true twice raises one
                // event.
                if (isCurrentBetriebSet != value)
                {
                    isCurrentBetriebSet = value;
                    RaisePropertyChanged("IsCurrentBetriebSet");
                }
            }
        }

        public bool IsCurrentBetriebChanged
        {
            get
            {
                return isCurrentBetriebChanged;
            }

            set
            {
                if (isCurrentBetriebChanged != value)
                {
                    isCurrentBetriebChanged = value;
                    RaisePropertyChanged("IsCurrentBetriebChanged");
                }
            }
        }

        public bool IsOffProcessBetrieb
        {
            get
            {
                return isOffProcessBetrieb;
            }
            set
            {
                if (isOffProcessBetrieb != value)
                {
                    isOffProcessBetrieb = value;
                    RaisePropertyChanged("IsOffProcessBetrieb");
                }
            }
        }

        #endregion
        #region IModalContentViewModel implementation

        public void BeforeShow()
        {
            // Forwards to the view; the view decides what is prepared before showing.
            ViewCore.BeforeShow();
        }

        public void Close()
        {
            ViewCore.Close();
        }

        public void ShowSearch()
        {
            // ShowSearch, ShowEdit and ShowDetails change no view model state and leave all
            // switching to the view.
            ViewCore.ShowSearch();
        }

        public void ShowEdit()
        {
            ViewCore.ShowEdit();
        }

        public void ShowDetails()
        {
            ViewCore.ShowDetails();
        }

        public void ShowSpecialView(object targetView, String processHeading)
        {
            // Passes the target view and heading through unchanged; the view handles a null value
            // for either.
            ViewCore.ShowSpecialView(targetView, processHeading);    
        }

        #endregion
    }
}
