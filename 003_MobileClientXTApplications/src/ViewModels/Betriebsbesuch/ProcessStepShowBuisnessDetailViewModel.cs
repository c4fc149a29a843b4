using MobileClientXT.Applications.Views.Betriebsbesuch;
using System.Waf.Applications;
using System.ComponentModel.Composition;
using System.Windows.Input;

namespace MobileClientXT.Applications.ViewModels.Betriebsbesuch
{
    /// <summary>
    /// viewmodel used by the view, handle all data for the view (gui)
    /// </summary>
    [Export]
    public class ProcessStepShowBuisnessDetailViewModel : ViewModel<IProcessStepShowBuisnessDetailView>
    {
        /// <summary>
        /// detail window (renderd detail uri)
        /// </summary>
        private object betriebDetailView;

        /// <summary>
        /// logical command for back button
        /// </summary>
        private ICommand backCommand;
        
        /// <summary>
        /// logical command for abort current process
        /// </summary>
        private ICommand abortProcessCommand;

        /// <summary>
        /// logical command for starting probenahme (with probenplan)
        /// </summary>
        private ICommand startProbenahmeWithProbenplanCommand;

        /// <summary>
        /// logical command for start documentation create sample
        /// </summary>
        private ICommand createNewSampleDocumentCommand;

        /// <summary> 
        /// logical command for start documentation create hyg sample
        /// </summary>
        private ICommand createNewHygSampleDocumentCommand;

        /// <summary>
        /// logical command for start documentation create nrkp sample
        /// </summary>
        private ICommand createNewNrkpSampleDocumentCommand;

        /// <summary>
        /// logical command for start documentation create controle
        /// </summary>
        private ICommand documentNewKontrolleCommand;

        /// <summary>
        /// Logical Command to Dokument non observations.
        /// </summary>
        private ICommand documentNonConductableKontrolleCommand;

        /// <summary>
        /// logical command for start documentation create risk assessment
        /// </summary>
        private ICommand documentNewRiskAssessmentCommand;

        /// <summary>
        /// logical command for show probenplan
        /// </summary>
        private ICommand showProbenplanCommand;

        /// <summary>
        /// logical command for show nrkp probenplan
        /// </summary>
        private ICommand showNrkpProbenplanCommand;

        /// <summary>
        /// logical command for show hyg probenplan
        /// </summary>
        private ICommand showHygProbenplanCommand;

        /// <summary>
        /// logical command for edit betrieb
        /// </summary>
        private ICommand editBetriebCommand;

        /// <summary>
        /// logical command for start behördl. Tätigkeit
        /// </summary>
        private ICommand startDocumentationWeitereTaetigkeitCommand;

        /// <summary>
        /// indicator that this process step is started for documenting a tätigkeit
        /// </summary>
        private bool isTaetigkeit;

        /// <summary>
        /// viewmodel constructor, used by mef
        /// </summary>
        /// <param name="view">parent view</param>
        [ImportingConstructor]
        public ProcessStepShowBuisnessDetailViewModel(IProcessStepShowBuisnessDetailView view)
            : base(view)
        { }

        /// <summary>
        /// detail window (renderd detail uri)
        /// </summary>
        public object BetriebDetailView
        {
            get
            {
                return this.betriebDetailView;
            }

            set
            {
                // The detail view is compared by reference, so only a newly assigned object
                // updates the view.
                if (this.betriebDetailView != value)
                {
                    this.betriebDetailView = value;
                    this.RaisePropertyChanged("BetriebDetailView");
                }
            }
        }

        /// <summary>
        /// logical command for starting probenahme (with probenplan)
        /// </summary>
        public ICommand StartProbenahmeWithProbenplanCommand
        {
            get
            {
                return this.startProbenahmeWithProbenplanCommand;
            }
            set
            {
                // Command setters notify only when a different command instance is assigned;
                // changes inside the same command reach the view only through
                // PropagateCommandPropertiesChanged.
                if (this.startProbenahmeWithProbenplanCommand != value)
                {
                    this.startProbenahmeWithProbenplanCommand = value;
                    this.RaisePropertyChanged("StartProbenahmeWithProbenplanCommand");
                }
            }
        }

        /// <summary>
        /// logical command for start documentation create sample
        /// </summary>
        public ICommand CreateNewSampleDocumentCommand
        {
            get
            {
                return this.createNewSampleDocumentCommand;
            }
            set
            {
                if (this.createNewSampleDocumentCommand != value)
                {
                    this.createNewSampleDocumentCommand = value;
                    this.RaisePropertyChanged("CreateNewSampleDocumentCommand");
                }
            }
        }

        /// <summary>
        /// logical command for start documentation create hyg sample
        /// </summary>
        public ICommand CreateNewHygSampleDocumentCommand
        {
            get
            {
                return this.createNewHygSampleDocumentCommand;
            }
            set
            {
                if (this.createNewHygSampleDocumentCommand != value)
                {
                    this.createNewHygSampleDocumentCommand = value;
                    this.RaisePropertyChanged("CreateNewHygSampleDocumentCommand");
                }
            }
        }

        /// <summary>
        /// logical command for start documentation create nrkp sample
        /// </summary>
        public ICommand CreateNewNrkpSampleDocumentCommand
        {
            get
            {
                return this.createNewNrkpSampleDocumentCommand;
            }
            set
            {
                if (this.createNewNrkpSampleDocumentCommand != value)
                {
                    this.createNewNrkpSampleDocumentCommand = value;
                    this.RaisePropertyChanged("CreateNewNrkpSampleDocumentCommand");
                }
            }
        }

        /// <summary>
        /// logical command for start documentation create controle
        /// </summary>
        public ICommand DocumentNewKontrolleCommand
        {
            get
            {
                return this.documentNewKontrolleCommand;
            }
            set
            {
                if (this.documentNewKontrolleCommand != value)
                {
                    this.documentNewKontrolleCommand = value;
                    this.RaisePropertyChanged("DocumentNewKontrolleCommand");
                }
            }
        }

        /// <summary>
        /// Logical Command to Dokument non observations.
        /// </summary>
        public ICommand DocumentNonConductableKontrolleCommand
        {
            get
            {
                return this.documentNonConductableKontrolleCommand;
            }

            set
            {
                // This setter puts the new value first in the comparison; the outcome is the same
                // reference comparison as in the other setters.
                if (value != this.documentNonConductableKontrolleCommand)
                {
                    this.documentNonConductableKontrolleCommand = value;
                    this.RaisePropertyChanged("DocumentNonConductableKontrolleCommand");
                }
            }
        }

        /// <summary>
        /// logical command for start documentation create risk assessment
        /// </summary>
        public ICommand DocumentNewRiskAssessmentCommand
        {
            get
            {
                return this.documentNewRiskAssessmentCommand;
            }
            set
            {
                if (this.documentNewRiskAssessmentCommand != value)
                {
                    this.documentNewRiskAssessmentCommand = value;
                    this.RaisePropertyChanged("DocumentNewRiskAssessmentCommand");
                }
            }
        }

        /// <summary>
        /// logical command for back button
        /// </summary>
        public ICommand BackCommand
        {
            get
            {
                return this.backCommand;
            }
            set
            {
                if (this.backCommand != value)
                {
                    this.backCommand = value;
                    this.RaisePropertyChanged("BackCommand");
                }
            }
        }

        /// <summary>
        /// logical command for abort current process
        /// </summary>
        public ICommand AbortProcessCommand
        {
            get
            {
                return this.abortProcessCommand;
            }
            set
            {
                if (this.abortProcessCommand != value)
                {
                    this.abortProcessCommand = value;
                    this.RaisePropertyChanged("AbortProcessCommand");
                }
            }
        }

        /// <summary>
        /// logical command for show probenplan
        /// </summary>
        public ICommand ShowProbenplanCommand
        {
            get
            {
                return this.showProbenplanCommand;
            }
            set
            {
                if (this.showProbenplanCommand != value)
                {
                    this.showProbenplanCommand = value;
                    this.RaisePropertyChanged("ShowProbenplanCommand");
                }
            }
        }

        /// <summary>
        /// logical command for show nrkp probenplan
        /// </summary>
        public ICommand ShowNrkpProbenplanCommand
        {
            get
            {
                return this.showNrkpProbenplanCommand;
            }
            set
            {
                if (this.showNrkpProbenplanCommand != value)
                {
                    this.showNrkpProbenplanCommand = value;
                    this.RaisePropertyChanged("ShowNrkpProbenplanCommand");
                }
            }
        }

        /// <summary>
        /// logical command for show hyg probenplan
        /// </summary>
        public ICommand ShowHygProbenplanCommand
        {
            get
            {
                return this.showHygProbenplanCommand;
            }
            set
            {
                if (this.showHygProbenplanCommand != value)
                {
                    this.showHygProbenplanCommand = value;
                    this.RaisePropertyChanged("ShowHygProbenplanCommand");
                }
            }
        }
        
        /// <summary>
        /// logical command for edit betrieb
        /// </summary>
        public ICommand EditBetriebCommand
        {
            get
            {
                return this.editBetriebCommand;
            }
            set
            {
                if (this.editBetriebCommand != value)
                {
                    this.editBetriebCommand = value;
                    this.RaisePropertyChanged("EditBetriebCommand");
                }
            }
        }

        /// <summary>
        /// logical command for start behördl. Tätigkeit
        /// </summary>
        public ICommand StartDocumentationWeitereTaetigkeitCommand
        {
            get
            {
                return this.startDocumentationWeitereTaetigkeitCommand;
            }
            set
            {
                if (this.startDocumentationWeitereTaetigkeitCommand != value)
                {
                    this.startDocumentationWeitereTaetigkeitCommand = value;
                    this.RaisePropertyChanged("StartDocumentationWeitereTaetigkeitCommand");
                }
            }
        }

        /// <summary>
        /// indicator that this process step is started for documenting a tätigkeit
        /// </summary>
        public bool IsTaetigkeit
        {
            get
            {
                return this.isTaetigkeit;
            }
            set
            {
                // Only a real change of this flag raises a notification to the bindings that
                // depend on it.
                if (this.isTaetigkeit != value)
                {
                    this.isTaetigkeit = value;
                    this.RaisePropertyChanged("IsTaetigkeit");
                }
            }
        }

        /// <summary>
        /// Informates (to the default controle command) that the commands of the view changed.
        /// </summary>
        public void PropagateCommandPropertiesChanged()
        {
            // Raises change notifications for the command properties without replacing them, so
            // bindings read them again even when the command instances are unchanged.
            this.RaisePropertyChanged("StartProbenahmeWithProbenplanCommand");
            this.RaisePropertyChanged("CreateNewSampleDocumentCommand");
            // CreateNewHygSampleDocumentCommand, CreateNewNrkpSampleDocumentCommand, BackCommand
            // and AbortProcessCommand are not in this list and are refreshed only when assigned
            // anew.
            this.RaisePropertyChanged("DocumentNewKontrolleCommand");
            this.RaisePropertyChanged("DocumentNonConductableKontrolleCommand");
            this.RaisePropertyChanged("DocumentNewRiskAssessmentCommand");
            this.RaisePropertyChanged("ShowProbenplanCommand");
            this.RaisePropertyChanged("ShowNrkpProbenplanCommand");
            this.RaisePropertyChanged("ShowHygProbenplanCommand");
            this.RaisePropertyChanged("StartDocumentationWeitereTaetigkeitCommand");
            // Each name must match its property exactly; a misspelled name raises a notification
            // that no binding receives.
            this.RaisePropertyChanged("EditBetriebCommand");
        }
    }
}
