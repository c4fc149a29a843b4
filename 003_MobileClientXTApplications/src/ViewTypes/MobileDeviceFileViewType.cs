/*
 * Wraps a file found on a portable device for display in a list. It carries selection and delete
 * flags, plus a size text and a thumbnail that raise PropertyChanged for bindings. The constructor
 * only copies the file and its name. SetFileInfo must be called afterwards to read the size and
 * thumbnail from ImageFile.Path, and until then Info and Thumbnail stay null.
 */
using System;
using System.Windows.Media.Imaging;
using Balvi.PortableDeviceLib;
using Microsoft.WindowsAPICodePack.Shell;
using System.ComponentModel;
using MobileClientXT.Foundation;


namespace MobileClientXT.Applications.ViewTypes
{
	public class MobileDeviceFileViewType : INotifyPropertyChanged
	{
		#region Fields ********************************************************
		private string info;
		private bool isSelected;
		private bool isDelete;
		private BitmapSource thumbnail;
		#endregion

		/// <summary>
		/// A null file throws ArgumentException, so ImageFile is never null after construction.
		/// Name starts as the file's name but can be changed independently of ImageFile.
		/// </summary>
		public MobileDeviceFileViewType(PortableDeviceFile file)
		{
			if (file == null)
			{
				throw new ArgumentException("Argument 'file' may not be null");
			}
			ImageFile = file;
			this.Name = file.Name;
      
		}
		#region Public Proeprties ***********************************************
		public PortableDeviceFile ImageFile { 
			get; private set;
		}
		public string Name { get; set; }

		public string Info
		{
			get { return info; }
			// Raises Info on every assignment, even when the value is unchanged; IsSelected,
			// IsDelete and Thumbnail behave the same way.
			private set
			{
				if (info != value)
				{
					info = value;
				}
				RaisePropertyChanged("Info");
			}
		}

		public bool IsSelected
		{
			get { return isSelected; }
			set
			{
				isSelected = value;
				RaisePropertyChanged("IsSelected");
			}
		}

		public bool IsDelete
		{
			get { return isDelete; }
			set
			{
				isDelete = value;
				RaisePropertyChanged("IsDelete");
			}
		}

		public BitmapSource Thumbnail
		{
			get { return thumbnail; }
			private set
			{
				if (thumbnail != value)
				{
					thumbnail = value;
				}
				RaisePropertyChanged("Thumbnail");
			}
		}
		#endregion ************************************************************
 
		#region Public Functions ************************************************
		/// <summary>
		/// The size text comes from the file length through CommonUtils.CalculateSize, then the
		/// shell's large thumbnail is taken and the ShellFile is disposed. Any exception in either
		/// step replaces Info with a fixed not-readable message and leaves Thumbnail as it was. A
		/// size already read is therefore overwritten when only the thumbnail fails.
		/// </summary>
		public void SetFileInfo()
		{
			try
			{
				var fileInfo = new System.IO.FileInfo(ImageFile.Path);
				Info = CommonUtils.CalculateSize(fileInfo.Length);
				using (ShellFile so = ShellFile.FromFilePath(ImageFile.Path))
				{
					Thumbnail = so.Thumbnail.LargeBitmapSource;
				}
			}
			catch (Exception)
			{
				Info = "Datei nicht lesbar";
			}
		}

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void RaisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		#endregion ***********************************************************
	}
}
