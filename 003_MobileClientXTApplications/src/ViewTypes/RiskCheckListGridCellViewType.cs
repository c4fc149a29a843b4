/*
 * One checkable cell of a risk checklist grid row. It carries a back reference to its row, a
 * column type id, a description and risk points. IsChecked and RiskPoints raise PropertyChanged
 * only when the value changes, so bindings follow selection and scores.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace MobileClientXT.Applications.ViewTypes
{
	public class RiskCheckListGridCellViewType: INotifyPropertyChanged
	{
		#region Constructors ********************************************************
		/// <summary>
		/// Assigns the defaults explicitly; since the values match the field defaults, no event is
		/// raised.
		/// </summary>
		public RiskCheckListGridCellViewType()
		{
			RiskPoints = 0;
			IsChecked = false;
		}
		#endregion ************************************************************
    
		#region Properties ********************************************************
		public RiskCheckListGridRowViewType Parent { get; set; }

		public string ColumnTypeId { get; set; }

		private bool isChecked;
		public bool IsChecked
		{
			get { return isChecked; }
			[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Designentscheidung.")]
			set
			{
				if (isChecked != value)
				{
					isChecked = value;
					RaisePropertyChanged("IsChecked");
				}
			}
		}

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
				}
			}
		}

		public string Description { get; set; }

		#endregion ************************************************************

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
