/*
 * Extends the management view model for ProbenahmeBase types with four more controller-assigned
 * commands, for picture and file selection and for copying a Probenahme, and chains them into the
 * shared command refresh.
 */
using MobileClientXT.Applications.Views.Probenahme;
using MobileClientXT.Domain;
using System.Windows.Input;

namespace MobileClientXT.Applications.ViewModels.Probenahme
{
	public class ManageProbenahmeBaseViewModel<TProbeType> : ManagementBaseViewModel<TProbeType> where TProbeType : ProbenahmeBase
    {
        private ICommand selectPicsCommand;
        private ICommand selectFilesCommand;
        private ICommand copyAndEditProbenahmeCommand;
        private ICommand copyAndAssignProbenplanCommand;
		/// <summary>
		/// Takes the narrower IManageProbenahmeBaseView, so only views of that kind can host this
		/// model, although the base class holds it as IView.
		/// </summary>
		public ManageProbenahmeBaseViewModel(IManageProbenahmeBaseView view) :
            base(view)
        { }

        public ICommand SelectPicsCommand
        {
            get { return selectPicsCommand; }
            set
            {
                if (selectPicsCommand != value)
                {
                    selectPicsCommand = value;
                    RaisePropertyChanged("SelectPicsCommand");
                }
            }
        }
		
		public ICommand SelectFilesCommand
		{
			get { return selectFilesCommand; }
			set
			{
				if (selectFilesCommand != value)
				{
					selectFilesCommand = value;
					RaisePropertyChanged("SelectFilesCommand");
				}
			}
		}

        public ICommand CopyAndEditProbenahmeCommand
        {
            get { return copyAndEditProbenahmeCommand; }
            set
            {
                if (copyAndEditProbenahmeCommand != value)
                {
                    copyAndEditProbenahmeCommand = value;
                    RaisePropertyChanged("CopyAndEditProbenahmeCommand");
                }
            }
        }

        public ICommand CopyAndAssignProbenplanCommand
        {
            get { return copyAndAssignProbenplanCommand; }
            set
            {
                if (copyAndAssignProbenplanCommand != value)
                {
                    copyAndAssignProbenplanCommand = value;
                    RaisePropertyChanged("CopyAndAssignProbenplanCommand");
                }
            }
        }

        /// <summary>
        /// Raises its own four command properties first, then calls the base version for Edit,
        /// Delete, PauseSync and ActivateSync, so one call refreshes eight command bindings. An
        /// override in a subclass must call base to keep all eight.
        /// </summary>
        public override void PropagateCommandPropertiesChanged()
        {
            RaisePropertyChanged("CopyAndEditProbenahmeCommand");
            RaisePropertyChanged("CopyAndAssignProbenplanCommand");
            RaisePropertyChanged("SelectPicsCommand");
            RaisePropertyChanged("SelectFilesCommand");
            base.PropagateCommandPropertiesChanged();
        }
    }
}
