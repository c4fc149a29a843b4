/*
 * Holds the state of a screen that lists BetriebsBesuch items: the list, the selected entry,
 * commands assigned from outside, an untyped object for a document output settings view and a text
 * giving the number of selected documents. Every setter stores and notifies only when the value
 * differs, by reference for objects. Beyond these setters, the only logic is
 * PropagateCommandPropertiesChanged, which lets callers make bindings re-read two of the commands.
 */
using System.Collections.Generic;
using System.Windows.Input;
using MobileClientXT.Applications.Views.Betriebsbesuch;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;

namespace MobileClientXT.Applications.ViewModels.Betriebsbesuch
{
    public class ManageBetriebsBesuchViewModel : System.Waf.Applications.ViewModel<IManageBetriebsBesuchView>
    {
        private ICommand defaultCommand;
        private ICommand backCommand;
        private ICommand editCommand;
        private ICommand addCommand;
        private ICommand toggleRepeatStateCommand;

        private IList<BetriebsBesuch> betriebsBesuchList;
        private BetriebsBesuch selectedBetriebsBesuch;

        /// <summary>
        /// Typed as object, so any view instance can be placed here. This class never inspects it.
        /// </summary>
        private object documentOutputSettingsView;

        /// <summary>
        /// Kept as a ready-to-display string rather than a count. This class neither computes nor
        /// parses it.
        /// </summary>
        private string anzahlSelectedDocuments;

        public ManageBetriebsBesuchViewModel(IManageBetriebsBesuchView view)
            : base(view)
        {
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

        public ICommand EditCommand
        {
            get
            {
                return editCommand;
            }
            set
            {
                if (editCommand != value)
                {
                    editCommand = value;
                    RaisePropertyChanged("EditCommand");
                };
            }
        }

        public ICommand AddCommand
        {
            get
            {
                return addCommand;
            }
            set
            {
                if (addCommand != value)
                {
                    addCommand = value;
                    RaisePropertyChanged("AddCommand");
                };
            }
        }

        public ICommand ToggleRepeatStateCommand
        {
            get
            {
                return toggleRepeatStateCommand;
            }
            set
            {
                if (toggleRepeatStateCommand != value)
                {
                    toggleRepeatStateCommand = value;
                    RaisePropertyChanged("ToggleRepeatStateCommand");
                };
            }
        }

        /// <summary>
        /// Replacing the list raises a notification. Changes inside the same list do not, because
        /// the setter compares references.
        /// </summary>
        public IList<BetriebsBesuch> BetriebsBesuchList
        {
            get
            {
                return betriebsBesuchList;
            }
            set
            {
                if (betriebsBesuchList != value)
                {
                    betriebsBesuchList = value;
                    RaisePropertyChanged("BetriebsBesuchList");
                };
            }
        }

        /// <summary>
        /// Changing the selection raises only SelectedBetriebsBesuch. No command notification
        /// follows from it here.
        /// </summary>
        public BetriebsBesuch SelectedBetriebsBesuch
        {
            get
            {
                return selectedBetriebsBesuch;
            }
            set
            {
                if (selectedBetriebsBesuch != value)
                {
                    selectedBetriebsBesuch = value;
                    RaisePropertyChanged("SelectedBetriebsBesuch");
                };
            }
        }

        public object DocumentOutputSettingsView
        {
            get
            {
                return documentOutputSettingsView;
            }
            set
            {
                if (documentOutputSettingsView != value)
                {
                    documentOutputSettingsView = value;
                    RaisePropertyChanged("DocumentOutputSettingsView");
                };
            }
        }

        public string AnzahlSelectedDocuments
        {
            get
            {
                return anzahlSelectedDocuments;
            }
            set
            {
                if (anzahlSelectedDocuments != value)
                {
                    anzahlSelectedDocuments = value;
                    RaisePropertyChanged("AnzahlSelectedDocuments");
                };
            }
        }

        /// <summary>
        /// Raises the change events for EditCommand and ToggleRepeatStateCommand without replacing
        /// the commands. Their setters stay silent when given the same instance, so this method is
        /// how bindings are made to fetch them again.
        /// </summary>
        public void PropagateCommandPropertiesChanged()
        {
            RaisePropertyChanged("EditCommand");
            RaisePropertyChanged("ToggleRepeatStateCommand");
        }
    }
}
