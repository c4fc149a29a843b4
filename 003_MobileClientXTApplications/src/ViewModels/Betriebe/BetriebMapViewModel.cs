/*
 * Holds the state of a map showing a collection of Betrieb items: the list drawn as markers, a
 * current position, the zoom level, the selected item and commands supplied from outside. Two
 * setters push changes straight into the view. A new CurrentBetriebe makes the view redraw its
 * markers, and a new CurrentPosition makes it center the selection, each after the change
 * notification. All setters store and notify only when the new value differs, by reference for
 * objects, so assigning the same list instance again does not refresh the markers.
 */
using System.Collections.Generic;
using System.Windows.Input;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;
using MobileClientXT.Applications.Views;

namespace MobileClientXT.Applications.ViewModels.Betriebe
{
    public class BetriebMapViewModel : System.Waf.Applications.ViewModel<IBetriebMapView>
        {
        private Betrieb currentPosition;
        private double zoomLevel;
        private bool centerSelection;
        private Betrieb selectedBetrieb;

        private IEnumerable<Betrieb> currentBetriebsList;
        private ICommand selectBetriebOnMapCommand;
        private ICommand defaultCommand;
        private ICommand abortProcessCommand;
        private ICommand backCommand;

        public BetriebMapViewModel(IBetriebMapView view)
                 : base(view)
        {
            // Starting zoom. The setter raises ZoomLevel because the field starts at 0.
            ZoomLevel = 11;
        }

        public Betrieb CurrentPosition
        {
            get
            {
                return currentPosition;
            }
            set
            {
                if (currentPosition != value)
                {
                    currentPosition = value;
                    RaisePropertyChanged("CurrentPosition");
                    // Runs after the notification, so the view centers on the already updated
                    // position.
                    ViewCore.CenterSelection();
                };
            }
        }

        public double ZoomLevel
        {
            get
            {
                return zoomLevel;
            }
            set
            {
                if (zoomLevel != value)
                {
                    zoomLevel = value;
                    RaisePropertyChanged("ZoomLevel");
                };
            }
        }

        /// <summary>
        /// Only stores and notifies. Unlike the CurrentPosition setter, it does not call the view's
        /// CenterSelection method.
        /// </summary>
        public bool CenterSelection
        {
            get
            {
                return centerSelection;
            }
            set
            {
                if (centerSelection != value)
                {
                    centerSelection = value; 
                    RaisePropertyChanged("CenterSelection");
                };
            }
        }

        public Betrieb SelectedBetrieb
        {
            get
            {
                return selectedBetrieb;
            }
            set
            {
                if (selectedBetrieb != value)
                {
                    selectedBetrieb = value;
                    RaisePropertyChanged("SelectedBetrieb");
                };
            }
        }

        public IEnumerable<Betrieb> CurrentBetriebe
        {
            get
            {
                return currentBetriebsList;
            }
            set
            {
                if (currentBetriebsList != value)
                {
                    currentBetriebsList = value;
                    RaisePropertyChanged("CurrentBetriebe");
                    // An updated list must arrive as a new instance to reach this call. Changes
                    // inside the same list are not noticed here.
                    ViewCore.SetMapMarker();
                };
            }
        }

        /// <summary>
        /// Commands stay null until assigned from outside. This class never creates or runs them.
        /// </summary>
        public ICommand SelectBetriebOnMapCommand
        {
            get
            {
                return selectBetriebOnMapCommand;
            }
            set
            {
                if (selectBetriebOnMapCommand != value)
                {
                    selectBetriebOnMapCommand = value;
                    RaisePropertyChanged("SelectBetriebOnMapCommand");
                };
            }
        }

        public ICommand DefaultCommand
        {
            get
            {
                return defaultCommand;
            }
            set
            {
                if (defaultCommand != value)
                {
                    defaultCommand = value;
                    RaisePropertyChanged("DefaultCommand");
                };
            }
        }

        public ICommand AbortProcessCommand
        {
            get
            {
                return abortProcessCommand;
            }
            set
            {
                if (abortProcessCommand != value)
                {
                    abortProcessCommand = value;
                    RaisePropertyChanged("AbortProcessCommand");
                };
            }
        }

        public ICommand BackCommand
        {
            get
            {
                return backCommand;
            }
            set
            {
                if (backCommand != value)
                {
                    backCommand = value;
                    RaisePropertyChanged("BackCommand");
                };
            }
        }
    }
}
