/*
 * Holds the editable remark of a risk assessment result together with an include flag, and copies
 * them between the model and the screen through the model binder interface. BindToViewModel reads
 * both values from the result, and BindToModel writes the remark back only when it is included.
 */
using System.Windows.Input;
using System.Waf.Applications;
using System.Waf.Foundation;
using MobileClientXT.Applications.Views.Risikobeurteilung;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.ViewModels.Risikobeurteilung
{
    public class RiskRemarkViewModel : ViewModel<IRiskRemarkView>, IModelBinder<RiskAssessmentResult>
    {
        // Methods
        public RiskRemarkViewModel(IRiskRemarkView view) : base(view)
        {
        }

        // ModelBinder-Interface
        public void BindToViewModel(RiskAssessmentResult instance)
        {
            // instance must not be null. Both values are replaced, and each setter raises
            // PropertyChanged only if its value differs.
            this.Remark = instance.RiskRemark;
            this.IsRemarkIncluded = instance.IsRemarkIncluded;
        }

        public RiskAssessmentResult BindToModel(RiskAssessmentResult instance)
        {
            // An excluded remark is stored as null rather than kept. For example, with Remark
            // "Check ladder" and IsRemarkIncluded false, the result gets RiskRemark null. The same
            // instance is returned.
            instance.RiskRemark = this.IsRemarkIncluded ? this.Remark : null;
            return instance;
        }

        // Properties
        public ICommand StoreCommand
        {
            get { return this.storeCommand; }
            set { if (this.storeCommand != value) { this.storeCommand = value; RaisePropertyChanged("StoreCommand"); } }
        }
        public string Remark
        {
            get { return this.remark; }
            set { if (this.remark != value) { this.remark = value; RaisePropertyChanged("Remark"); } }
        }
        public bool IsRemarkIncluded
        {
            get { return this.isRemarkIncluded; }
            set { if (this.isRemarkIncluded != value) { this.isRemarkIncluded = value; RaisePropertyChanged("IsRemarkIncluded"); } }
        }
        /// <summary>
        /// Stored and announced only; nothing in this class reads it.
        /// </summary>
        public bool IsRechtschreibung
        {
            get { return this.isRechtschreibung; }
            set { if (this.isRechtschreibung != value) { this.isRechtschreibung = value; RaisePropertyChanged("IsRechtschreibung"); } }
        }
        public ICommand AbortProcessCommand
        {
            get { return this.abortProcessCommand; }
            set { if (this.abortProcessCommand != value) { this.abortProcessCommand = value; RaisePropertyChanged("AbortProcessCommand"); } }
        }
        public ICommand BackCommand
        {
            get { return this.backCommand; }
            set { if (this.backCommand != value) { this.backCommand = value; RaisePropertyChanged("BackCommand"); } }
        }

        // Fields
        ICommand storeCommand;
        string remark;
        bool isRemarkIncluded;
        bool isRechtschreibung;
        ICommand abortProcessCommand;
        ICommand backCommand;
    }
}
