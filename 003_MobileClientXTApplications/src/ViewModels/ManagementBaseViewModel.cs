/*
 * Shared view-model state for list screens over one kind of TaetigkeitBase: the shown element
 * list, a single selected element, a multi-selection collection, counters held as text, a set of
 * commands and a ManagementPerspective. Controllers assign every command and value from outside.
 * Each setter raises PropertyChanged only when the new value differs, so re-assigning the same
 * value does not refresh bindings. PropagateCommandPropertiesChanged is the hook for making bound
 * controls re-read command properties, and subclasses add their own commands to it.
 */
using MobileClientXT.Applications.Controllers;
using MobileClientXT.Applications.ViewModels.Probenahme;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;
using System.Collections.Generic;
using System.Waf.Applications;
using System.Windows.Input;
using MobileClientXT.Applications.Controllers.ControllerBase;

namespace MobileClientXT.Applications.ViewModels
{
    /// <summary>
    /// TTaetigkeitType fixes the type of SelectedElement and SelectedElements, while ElementList
    /// stays typed as DomainType, so the list is not restricted to TTaetigkeitType.
    /// </summary>
    public class ManagementBaseViewModel<TTaetigkeitType> :
		ViewModel<IView>,
		IManagementBaseViewModel
        where TTaetigkeitType : TaetigkeitBase 
	{
		private IEnumerable<DomainType> elementList;
		private TTaetigkeitType selectedElement;
		/// <summary>
		/// Counts are kept as strings, so callers format them before assigning. Strings compare by
		/// value in the setters.
		/// </summary>
		private string anzahlSelectedPics, anzahlSelectedFiles, anzahlSelectedDocuments;
		private ICommand defaultCommand;
		private ICommand backCommand;
		private ICommand abortProcessCommand;
		private ICommand editCommand;
		private ICommand deleteCommand;
		private ICommand setStateOpenCommand;
		private ICommand pauseSyncCommand;
		private ICommand activateSyncCommand;
		private object documentOutputSettingsView;
		private ManagementPerspective perspective;
		public ManagementBaseViewModel(IView view)
			: base(view)
		{
			// Created once here and exposed through an auto-property, so replacing it from outside
			// raises no PropertyChanged and bindings keep the old instance.
			SelectedElements = new ObservableCollectionWithUpdatedTrigger<TTaetigkeitType>();
		}

		public IEnumerable<DomainType> ElementList
		{
			get { return elementList; }
			set
			{
				if (elementList != value)
				{
					elementList = value;
					RaisePropertyChanged("ElementList");
				}
			}
		}

		public TTaetigkeitType SelectedElement
		{
			get { return selectedElement; }
			set
			{
				if (selectedElement != value)
				{
					selectedElement = value;
					RaisePropertyChanged("SelectedElement");
				}
			}
		}

		public string AnzahlSelectedPics
		{
			get { return anzahlSelectedPics; }
			set
			{
				if (anzahlSelectedPics != value)
				{
					anzahlSelectedPics = value;
					RaisePropertyChanged("AnzahlSelectedPics");
				}
			}
		}

		public string AnzahlSelectedFiles
		{
			get { return anzahlSelectedFiles; }
			set
			{
				if (anzahlSelectedFiles != value)
				{
					anzahlSelectedFiles = value;
					RaisePropertyChanged("AnzahlSelectedFiles");
				}
			}
		}

		public string AnzahlSelectedDocuments
		{
			get { return anzahlSelectedDocuments; }
			set
			{
				if (anzahlSelectedDocuments != value)
				{
					anzahlSelectedDocuments = value;
					RaisePropertyChanged("AnzahlSelectedDocuments");
				}
			}
		}

		public ICommand DefaultCommand
		{
			get { return defaultCommand; }
			set
			{
				if (defaultCommand != value)
				{
					defaultCommand = value;
					RaisePropertyChanged("DefaultCommand");
				}
			}
		}

		public ICommand BackCommand
		{
			get { return backCommand; }
			set
			{
				if (backCommand != value)
				{
					backCommand = value;
					RaisePropertyChanged("BackCommand");
				}
			}
		}

        public ICommand AbortProcessCommand
        {
            get { return abortProcessCommand; }
            set
            {
                if (abortProcessCommand != value)
                {
                    abortProcessCommand = value;
                    RaisePropertyChanged("AbortProcessCommand");
                }
            }
        }

        public ICommand EditCommand
		{
			get { return editCommand; }
			set
			{
				if (editCommand != value)
				{
					editCommand = value;
					RaisePropertyChanged("EditCommand");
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

		public ICommand SetStateOpenCommand
		{
			get { return setStateOpenCommand; }
			set
			{
				if (setStateOpenCommand != value)
				{
					setStateOpenCommand = value;
					RaisePropertyChanged("SetStateOpenCommand");
				}
			}
		}

		public ICommand PauseSyncCommand
		{
			get { return pauseSyncCommand; }
			set
			{
				if (pauseSyncCommand != value)
				{
					pauseSyncCommand = value;
					RaisePropertyChanged("PauseSyncCommand");
				}
			}
		}

		public ICommand ActivateSyncCommand
		{
			get { return activateSyncCommand; }
			set
			{
				if (activateSyncCommand != value)
				{
					activateSyncCommand = value;
					RaisePropertyChanged("ActivateSyncCommand");
				}
			}
		}

		/// <summary>
		/// Held as object, so the view model stays independent of the concrete view type the
		/// controller assigns.
		/// </summary>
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
				}
			}
		}

		public ManagementPerspective Perspective
		{
			get { return perspective; }
			set
			{
				if (perspective != value)
				{
					perspective = value;
					RaisePropertyChanged("Perspective");
				}
			}
		}
		public ObservableCollectionWithUpdatedTrigger<TTaetigkeitType> SelectedElements { get; set; }

		/// <summary>
		/// Re-raises PropertyChanged for four of the eight command properties (Edit, Delete,
		/// PauseSync and ActivateSync) even when the references did not change, so bound controls
		/// read them again. Default, Back, AbortProcess and SetStateOpen are not covered and only
		/// refresh when a new command is assigned.
		/// </summary>
		public virtual void PropagateCommandPropertiesChanged()
		{
			RaisePropertyChanged("EditCommand");
			RaisePropertyChanged("DeleteCommand");
			RaisePropertyChanged("PauseSyncCommand");
			RaisePropertyChanged("ActivateSyncCommand");
		}
	}
}
