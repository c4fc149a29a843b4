using System.ComponentModel;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;

namespace MobileClientXT.Applications.ViewTypes
{
	/// <summary>
	/// Base of one position of the labelling check: the trade name, the check point it is bound to
	/// (kpViewType, created with the position), and the assortment position or sample it was
	/// created from. Subclasses add their validation rules to dataErrorSupport.
	/// </summary>
	public abstract class KennzeichnungsKontrollPositionBaseViewType : INotifyPropertyChanged, IDataErrorInfo
	{
		#region Fields **********************************************************
		protected readonly DataErrorSupport dataErrorSupport;
		protected KontrollPunktBaseViewType kpViewType;
		private string handelsBezeichnung;
		private SortimentsPositionBase sortimentsPosition;
		private ProbenahmeBase probenahme;
		#endregion ************************************************************

		protected KennzeichnungsKontrollPositionBaseViewType()
		{
			dataErrorSupport = new DataErrorSupport(this);
			kpViewType = new KontrollPunktBaseViewType();
		}

		#region IDataErrorInfo implementation ***********************************
		string IDataErrorInfo.Error
		{
			get { return this.dataErrorSupport.Error; }
		}

		string IDataErrorInfo.this[string memberName]
		{
			get { return this.dataErrorSupport[memberName]; }
		}
		#endregion ************************************************************

		#region Properties ******************************************************
		public string HandelsBezeichnung
		{
			get { return handelsBezeichnung; }
			set
			{
				if (handelsBezeichnung != value)
				{
					handelsBezeichnung = value;
					RaisePropertyChanged("HandelsBezeichnung");
				}
			}
		}

		/// <summary>
		/// The check point this position documents; null once the position is removed.
		/// </summary>
		public KontrollPunktBaseViewType KpViewType
		{
			get { return kpViewType; }
			set
			{
				if (kpViewType != value)
				{
					kpViewType = value;
					RaisePropertyChanged("KpViewType");
				}
			}
		}

		public SortimentsPositionBase SortimentsPosition
		{
			get { return sortimentsPosition; }
			set
			{
				if (sortimentsPosition != value)
				{
					sortimentsPosition = value;
					RaisePropertyChanged("SortimentsPosition");
				}
			}
		}

		public ProbenahmeBase Probenahme
		{
			get { return probenahme; }
			set
			{
				if (probenahme != value)
				{
					probenahme = value;
					RaisePropertyChanged("Probenahme");
				}
			}
		}
		#endregion ************************************************************

		/// <summary>
		/// Shallow copy: the clone shares the check point and the linked objects.
		/// </summary>
		public KennzeichnungsKontrollPositionBaseViewType Clone()
		{
			return (KennzeichnungsKontrollPositionBaseViewType)MemberwiseClone();
		}

		#region INotifyPropertyChanged Members
		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
	}
}
