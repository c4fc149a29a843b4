/*
 * Carries the chosen printer's name and an error flag for binding; each setter raises
 * PropertyChanged only when its value changes.
 */
using System.ComponentModel;

namespace MobileClientXT.Applications.ViewTypes
{
	public class SelectedPrinterViewType : INotifyPropertyChanged
	{
		#region Fields *************************************************
		private string name;
		private bool hasErrors;
		#endregion ***************************************************

		#region Properties *************************************************
		public string Name
		{
			get { return name; }
			set
			{
				if (name != value)
				{
					name = value;
					RaisePropertyChanged("Name");
				}
			}
		}
		public bool HasErrors
		{
			get { return hasErrors; }
			set
			{
				if (hasErrors != value)
				{
					hasErrors = value;
					RaisePropertyChanged("HasErrors");
				}
			}
		}
		#endregion ***************************************************

		#region INotifyPropertyChanged ******************************************
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the event only when a handler is attached. The names passed must match the
		/// property names for bindings to refresh.
		/// </summary>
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
