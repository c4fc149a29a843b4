/*
 * Tracks one synchronization job for display: its type, progress counters, activity text,
 * completion and success flags, and an icon. Every property except the icon ones raises
 * PropertyChanged only when its value changes, so bound views follow progress as it is updated.
 */
using System.ComponentModel;

namespace MobileClientXT.Applications.ViewTypes
{
    public class SyncDescriptorViewType : INotifyPropertyChanged
    {
			/// <summary>
			/// The defaults show the count and use the small sync image at 48 by 48 pixels.
			/// </summary>
			public SyncDescriptorViewType()
			{
				isCountVisible = true;
				iconFileName = "sync_small.png";
				IconWidth = 48;
				IconHeight = 48;
			}

			#region Fields ********************************************************
			/// <summary>
			/// Backs SyncDescriptorType despite the different name.
			/// </summary>
			private SyncDescriptorType syncTokenType;
			private bool isJobCompleted;
			private bool isSuccesful;
			private string name;
			private bool isActive;
			private string activity;
			private int count;
			private int totalTasks;
			private int currentTaskIndex;
			private string iconFileName;
			private bool isCountVisible;
			#endregion

			#region Public Properties ********************************************************
			public SyncDescriptorType SyncDescriptorType
			{
				get { return syncTokenType; }
				set
				{
					if (syncTokenType != value)
					{
						syncTokenType = value;
						RaisePropertyChanged("SyncDescriptorType");
					}
				}
			}

			public bool IsJobCompleted
			{
				get { return isJobCompleted; }
				set
				{
					if (isJobCompleted != value)
					{
						isJobCompleted = value;
						RaisePropertyChanged("IsJobCompleted");
					}
				}
			}

			public bool IsSuccesful
			{
				get { return isSuccesful; }
				set
				{
					if (isSuccesful != value)
					{
						isSuccesful = value;
						RaisePropertyChanged("IsSuccesful");
					}
				}
			}
    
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

			public bool IsActive
			{
				get { return isActive; }
				set
				{
					if (isActive != value)
					{
						isActive = value;
						RaisePropertyChanged("IsActive");
					}
				}
			}

			public string Activity
			{
				get { return activity; }
				set
				{
					if (activity != value)
					{
						activity = value;
						RaisePropertyChanged("Activity");
					}
				}
			}

			public int Count
			{
				get { return count; }
				set
				{
					if (count != value)
					{
						count = value;
						RaisePropertyChanged("Count");
					}
				}
			}

			public int TotalTasks
			{
				get { return totalTasks; }
				set
				{
					if (totalTasks != value)
					{
						totalTasks = value;
						RaisePropertyChanged("TotalTasks");
					}
				}
			}

			public int CurrentTaskIndex
			{
				get { return currentTaskIndex; }
				set
				{
					if (currentTaskIndex != value)
					{
						currentTaskIndex = value;
						RaisePropertyChanged("CurrentTaskIndex");
					}
				}
			}

			/// <summary>
			/// The getter turns the stored file name into a pack URI in the Resources/Images folder
			/// of the MobileClientXT.UI.Shared assembly. For example, sync_small.png becomes the
			/// full pack path ending in Images/sync_small.png. The setter stores a bare file name
			/// and raises no event, so a change after binding is not shown until the value is read
			/// again.
			/// </summary>
			public string IconFileName
			{
				get { return @"pack://application:,,,/MobileClientXT.UI.Shared;component/Resources/Images/" + iconFileName; }
				set { iconFileName = value; }
			}

			/// <summary>
			/// IconWidth and IconHeight are plain auto-properties without notification.
			/// </summary>
			public int IconWidth { get; set; }

			public int IconHeight { get; set; }

			#endregion

			#region INotifyPropertyChanged  ********************************************************
			public event PropertyChangedEventHandler PropertyChanged;

			private void RaisePropertyChanged(string propertyName)
			{
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				}
			}
			#endregion

			#region public bool IsCountVisible ***************************/
			public bool IsCountVisible
			{
				get { return isCountVisible; }
				set
				{
					if (isCountVisible != value)
					{
						isCountVisible = value;
						RaisePropertyChanged("IsCountVisible");
					}
				}
			}
			#endregion ********************************************************
    }
}
