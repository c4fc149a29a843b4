/*
 * Generic base for the manage-Kontrolle view models, fixed to one KontrolleBase subtype. It holds
 * SelectPicsCommand, SelectFilesCommand and DocumentNewRiskAssessmentCommand as bindable
 * properties. None of them are created here; they are assigned from outside through the public
 * setters. Each setter raises PropertyChanged only when a different command object is assigned.
 * PropagateCommandPropertiesChanged re-raises all three names so a bound view re-reads them.
 */
using System.Windows.Input;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.ViewModels.Kontrolle
{
    public class ManageKontrolleBaseViewModel<TKontrolleType> : ManagementBaseViewModel<TKontrolleType>
        where TKontrolleType : KontrolleBase
    {
        #region fields

        private ICommand selectPicsCommand;
        private ICommand selectFilesCommand;
        private ICommand documentNewRiskAssessmentCommand;

        #endregion

        public ManageKontrolleBaseViewModel(IManageKontrolleBaseView view)
            : base(view)
        {
        }

        #region properties 

        public ICommand SelectPicsCommand
        {
            get { return this.selectPicsCommand; }
            set
            {
                if (this.selectPicsCommand != value)
                {
                    selectPicsCommand = value;
                    RaisePropertyChanged("SelectPicsCommand");
                }
            }
        }

        public ICommand SelectFilesCommand
        {
            get { return this.selectFilesCommand; }
            set
            {
                if (this.selectFilesCommand != value)
                {
                    this.selectFilesCommand = value;
                    RaisePropertyChanged("SelectFilesCommand");
                }
            }
        }

        public ICommand DocumentNewRiskAssessmentCommand
        {
            get { return this.documentNewRiskAssessmentCommand; }
            set
            {
                if (this.documentNewRiskAssessmentCommand != value)
                {
                    this.documentNewRiskAssessmentCommand = value;
                    RaisePropertyChanged("DocumentNewRiskAssessmentCommand");
                }
            }
        }

        /// <summary>
        /// Raises change notifications for the three commands whether or not they changed, then
        /// lets the base class raise its own.
        /// </summary>
        public override void PropagateCommandPropertiesChanged()
        {
            RaisePropertyChanged("DocumentNewRiskAssessmentCommand");
            RaisePropertyChanged("SelectPicsCommand");
            RaisePropertyChanged("SelectFilesCommand");

            base.PropagateCommandPropertiesChanged();
        }

        #endregion
    }
}
