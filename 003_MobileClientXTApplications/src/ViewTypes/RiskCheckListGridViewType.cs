/*
 * Holds one grid of a risk checklist as column definitions and rows, plus an IsLoaded flag. Both
 * lists are created in the constructor, only their contents change, and this type raises no change
 * notification.
 */
using System.Collections.Generic;

namespace MobileClientXT.Applications.ViewTypes
{
    public class RiskCheckListGridViewType
    {
		#region Constructors ****************************************************
		public RiskCheckListGridViewType()
		{
			  this.Rows = new List<RiskCheckListGridRowViewType>();
			  this.Columns = new List<RiskCheckListGridColumnViewType>();
		}
		#endregion ************************************************************
    
		#region Properties ******************************************************

		public List<RiskCheckListGridColumnViewType> Columns { get; private set; }
    
		public List<RiskCheckListGridRowViewType> Rows { get; private set; }

    public bool IsLoaded { get; set; }
		#endregion ***************************************************************
	}
}
