/*
 * Holds the bindable state of a control-point assistant view: five navigation and filter commands,
 * the entries of the current level, a breadcrumb trail, a name filter text, an info text and a
 * flag for special functions. Every setter compares the new value with its field and raises
 * PropertyChanged only on a real change, so assigning the same instance again does not refresh
 * bindings. The commands carry no logic here; whoever builds the view model assigns them.
 * IsShowFiltered is worked out from the breadcrumb count and the filter text, and UpdateView asks
 * the view to redraw its filter text.
 */
using System.Collections.ObjectModel;
using System.Waf.Applications;
using System.Windows.Input;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.Views.Kontrolle;

namespace MobileClientXT.Applications.ViewModels.Kontrolle
{
    public class KontrollPunktAssistentViewModel : ViewModel<IKontrollPunktAssistentView>
    {
        #region Commands
        /// <summary>
        /// Command for the Close Method
        /// </summary>
        private ICommand closeCommand;
        public ICommand CloseCommand
        {
            get { return closeCommand; }
            set
            {
                if (closeCommand != value)
                {
                    closeCommand = value;
                    RaisePropertyChanged("CloseCommand");
                }
            }
        }

        /// <summary>
        /// Command for the DrillDown Method
        /// </summary>
        private ICommand drillDownCommand;
        public ICommand DrillDownCommand
        {
            get { return drillDownCommand; }
            set
            {
                if (drillDownCommand != value)
                {
                    drillDownCommand = value;
                    RaisePropertyChanged("DrillDownCommand");
                }
            }
        }

        /// <summary>
        /// Command for the JumpTo Method
        /// </summary>
        private ICommand jumpToLevelCommand;
        public ICommand JumpToLevelCommand
        {
            get { return jumpToLevelCommand; }
            set
            {
                if (jumpToLevelCommand != value)
                {
                    jumpToLevelCommand = value;
                    RaisePropertyChanged("JumpToLevelCommand");
                }
            }
        }

        /// <summary>
        /// Command for the ShowAll Method
        /// </summary>
        private ICommand showTop10Command;
        public ICommand ShowTop10Command
        {
            get { return showTop10Command; }
            set
            {
                if (showTop10Command != value)
                {
                    showTop10Command = value;
                    RaisePropertyChanged("ShowTop10Command");
                }
            }
        }

        /// <summary>
        /// Command for the ShowFiltered Method
        /// </summary>
        private ICommand showFilteredCommand;
        public ICommand ShowFilteredCommand
        {
            get { return showFilteredCommand; }
            set
            {
                if (showFilteredCommand != value)
                {
                    showFilteredCommand = value;
                    RaisePropertyChanged("ShowFilteredCommand");
                }
            }
        }

        /// <summary>
        /// Liste der für die Anzeige durch das Benutzersteuerelement in Frage kommenden Einträge
        /// </summary>
        private ObservableCollection<KontrollPunktAssistentItemViewType> levelItems;
        /// <summary>
        /// Assigning a different collection raises LevelItems; adding or removing items in the
        /// existing collection is reported by the ObservableCollection itself, not by this setter.
        /// </summary>
        public ObservableCollection<KontrollPunktAssistentItemViewType> LevelItems
        {
            get { return levelItems; }
            set
            {
                if (levelItems != value)
                {
                    levelItems = value;
                    RaisePropertyChanged("LevelItems");
                }
            }
        }

        /// <summary>
        /// Liste der für die Breadcrumps für den Punktnavigation
        /// </summary>
        private ObservableCollection<KontrollPunktAssistentItemViewType> breadcrumpList;
        /// <summary>
        /// Must not be null while IsShowFiltered is read, because that getter reads its Count; the
        /// constructor starts it as an empty collection.
        /// </summary>
        public ObservableCollection<KontrollPunktAssistentItemViewType> BreadcrumpList
        {
            get { return breadcrumpList; }
            set
            {
                if (breadcrumpList != value)
                {
                    breadcrumpList = value;
                    RaisePropertyChanged("BreadcrumpList");
                }
            }
        }

        /// <summary>
        /// Text zum filtern auf Namensbasis
        /// </summary>
        private string filterText;
        public string FilterText
        {
            get { return filterText; }
            set
            {
                if (filterText != value)
                {
                    filterText = value;
                    RaisePropertyChanged("FilterText");
                    // IsShowFiltered depends on the filter text, so it is raised here too; a
                    // change to BreadcrumpList does not raise it, so a caller has to assign
                    // IsShowFiltered to refresh it after navigating.
                    RaisePropertyChanged("IsShowFiltered");
                }
            }
        }

        /// <summary>
        /// Infotext (Standard: FILTERN) im unteren Bereich der Buttons
        /// </summary>
        private string infoText;
        public string InfoText
        {
            get { return infoText; }
            set
            {
                if (infoText != value)
                {
                    infoText = value;
                    RaisePropertyChanged("InfoText");
                }
            }
        }

        public bool IsShowFiltered
        {
            // Below the top level (more than one breadcrumb) any non-empty text enables filtering;
            // otherwise more than three characters are needed. Example: with one breadcrumb "abc"
            // gives false and "abcd" gives true; with two breadcrumbs "a" already gives true. A
            // null filter text gives false in both cases.
            get { return breadcrumpList.Count > 1 ? !string.IsNullOrEmpty(filterText) : filterText != null && filterText.Length > 3; }
            // The assigned value is ignored; setting the property only raises the notification so
            // bindings read the computed getter again.
            set { RaisePropertyChanged("IsShowFiltered"); }
        }

        private bool allowSpecialFunctions;
        public bool AllowSpecialFunctions
        {
            get { return allowSpecialFunctions; }
            set
            {
                if (allowSpecialFunctions != value)
                {
                    allowSpecialFunctions = value;
                    RaisePropertyChanged("AllowSpecialFunctions");
                }
            }
        }
        #endregion

        /// <summary>
        /// Konstruktor setzt ViewCore durch MEF
        /// </summary>
        /// <param name="view">The View</param>
        public KontrollPunktAssistentViewModel(IKontrollPunktAssistentView view)
            : base(view)
        {
            // Created before any breadcrumb exists, so IsShowFiltered can read Count from the
            // start; with an empty trail the more-than-three-characters rule applies.
            BreadcrumpList = new ObservableCollection<KontrollPunktAssistentItemViewType>();
        }

        /// <summary>
        /// Setzt die FilterText Anzeige neu, da sich die Abfragebedingung geändert hat
        /// </summary>
        public void UpdateView()
        {
            // Only forwards to the view; the view model keeps no state of its own for this redraw.
            ViewCore.InvalidateFilterText();
        }
    }
}
