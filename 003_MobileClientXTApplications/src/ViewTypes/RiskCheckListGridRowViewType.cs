/*
 * One row of a risk checklist grid, with its cells, points and a remark that can be required.
 * Validation runs through DataErrorSupport, which calls ValidateRemark for Remark. The remark is
 * required only when ValidateRemarkOnModification is on and RiskPoints differ from InitialPoints.
 * Because that depends on the points, changing RiskPoints also notifies Remark so bound validation
 * re-runs. InitialPoints must hold the starting score for the comparison to reflect a real change.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MobileClientXT.Foundation;
using System.Diagnostics.CodeAnalysis;

namespace MobileClientXT.Applications.ViewTypes
{
	public class RiskCheckListGridRowViewType:INotifyPropertyChanged, IDataErrorInfo
  {
		#region Fields **********************************************************
		private readonly DataErrorSupport dataErrorSupport;
		#endregion ************************************************************

    #region Constructors ****************************************************
    public RiskCheckListGridRowViewType()
        {
            // Registers ValidateRemark as the rule for Remark. InitialPoints starts at -1, so with
            // the default RiskPoints of 0 the row counts as changed until InitialPoints is set.
            this.dataErrorSupport = new DataErrorSupport(this)
                .AddValidationRule("Remark", this.ValidateRemark);
            Cells = new List<RiskCheckListGridCellViewType>();
            ValidateRemarkOnModification = false;
            CanEditRemark = false;
            InitialPoints = -1;
        }
		#endregion ************************************************************

		#region IDataErrorInfo implementation ***********************************

		string IDataErrorInfo.Error
		{
			get { return this.dataErrorSupport.Error; }
		}

		string IDataErrorInfo.this[string memberName]
		{
			get { return this.dataErrorSupport[memberName]; }
		}
		protected DataErrorSupport DataErrorSupport
		{
			get { return this.dataErrorSupport; }
		}
		#endregion ************************************************************

    #region Properties ******************************************************
    public string Title { get; set; }

    public string RowDefinitionId { get; set; }

		public bool IsKontrollbarometerRelevant { get; set; }

    public List<RiskCheckListGridCellViewType> Cells { get; private set;  }
   
    private double riskPoints;
    public double RiskPoints
    {
      get { return riskPoints; }
      set
      {
        if (riskPoints != value)
        {
          riskPoints = value;
					RaisePropertyChanged("RiskPoints");
					// Remark's validity depends on the points, so bindings must re-read its error.
					RaisePropertyChanged("Remark");
        }
      }
    }

    private string remark;
    public string Remark
    {
      get { return remark; }
			[SuppressMessage("Microsoft.Performance", "CA1502:AvoidExcessiveComplexity", Justification = "Designentscheidung.")]
			set
			{
				if (remark != value)
				{
					remark = value;
					RaisePropertyChanged("Remark");
				}
			}
    }

    public bool IsCellSelected { get; set; }

    public bool ValidateRemarkOnModification { get; set; }

    public bool CanEditRemark { get; set; }

    /// <summary>
    /// Write-only from outside; read only by HasRowSelectionChanged.
    /// </summary>
    public double InitialPoints { private get; set; }

    /// <summary>
    /// Example: InitialPoints 3 and RiskPoints 5 give true, and both at 3 give false.
    /// </summary>
    public bool HasRowSelectionChanged
    {
      get
      {
        return (this.riskPoints != this.InitialPoints);
      }
    }

		private string description;
		public string Description
		{
			get { return description; }
			set
			{
				if (description != value)
				{
					description = value;
					RaisePropertyChanged("Description");
				}
			}
		}
    #endregion ***************************************************************

    #region Validation *******************************************************
    /// <summary>
    /// Returns an error message only when the remark is null or empty, validation is on and the
    /// points changed. An empty string means valid.
    /// </summary>
    private string ValidateRemark(object objectInstance, string memberName)
    {
			if (string.IsNullOrEmpty(this.remark) && this.ValidateRemarkOnModification && this.HasRowSelectionChanged)
			{
				return "Bemerkung muss angegeben werden.";
			}
			return "";
    }
    #endregion ***************************************************************

    #region INotifyPropertyChanged ******************************************
    public event PropertyChangedEventHandler PropertyChanged;

    private void RaisePropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion ************************************************************
  }
}
