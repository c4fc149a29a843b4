using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Media.Imaging;
using Microsoft.WindowsAPICodePack.Shell;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Foundation;

namespace MobileClientXT.Applications.ViewTypes
{
	/// <summary>
	/// One entry of the file selection screen: a drive, directory or file on disk, or a file that is
	/// already attached (then Id is the attached file's id and Path is empty).
	/// </summary>
	public class DataFileViewType : INotifyPropertyChanged
	{
		#region Fields ********************************************************
		private string name;
		private string remark;
		private DokumentArtCatalogEntry dokumentArt;
		private BitmapSource thumbnail;
		#endregion

		/// <summary>
		/// Entry for a path on disk. A directory given as Standard becomes a Directory entry; size
		/// and availability are read from the file system.
		/// </summary>
		public DataFileViewType(string path, BitmapSource thumbnail, DataFileType type)
		{
			Path = path;
			Name = path == null ? null : (System.IO.Path.GetFileName(path.TrimEnd(System.IO.Path.DirectorySeparatorChar)) is string n && n.Length > 0 ? n : path);
			Type = type;
			this.thumbnail = thumbnail;
			IsAvailable = File.Exists(path) || Directory.Exists(path);
			if (type == DataFileType.Standard && Directory.Exists(path))
			{
				Type = DataFileType.Directory;
			}
			else if (File.Exists(path))
			{
				FileSize = path.GetFileSize();
			}
		}

		/// <summary>
		/// Entry that only carries a name, e.g. for a directory that could not be read.
		/// </summary>
		public DataFileViewType(string name, BitmapSource thumbnail, bool isAvailable)
		{
			Name = name;
			Type = DataFileType.Standard;
			this.thumbnail = thumbnail;
			IsAvailable = isAvailable;
		}

		/// <summary>
		/// Entry for a file that is already attached to the record.
		/// </summary>
		public DataFileViewType(AttachedFile attachedFile, long fileSize)
		{
			Id = attachedFile.Id;
			Name = attachedFile.FileName;
			Remark = attachedFile.Remark;
			Type = DataFileType.Standard;
			FileSize = fileSize;
			IsAvailable = true;
			if (attachedFile.Thumbnail != null)
			{
				thumbnail = ToBitmapSource(attachedFile.Thumbnail);
			}
		}

		#region Public Properties ***********************************************
		public string Id { get; private set; }

		public string Name
		{
			get { return name; }
			set
			{
				name = value;
				RaisePropertyChanged("Name");
			}
		}

		public string Path { get; private set; }

		public string Remark
		{
			get { return remark; }
			set
			{
				remark = value;
				RaisePropertyChanged("Remark");
			}
		}

		public DokumentArtCatalogEntry DokumentArt
		{
			get { return dokumentArt; }
			set
			{
				dokumentArt = value;
				RaisePropertyChanged("DokumentArt");
			}
		}

		public List<DataFileExtensionViewType> Extensions { get; set; }

		public DataFileType Type { get; private set; }

		public long FileSize { get; private set; }

		public bool IsAvailable { get; private set; }

		public BitmapSource Thumbnail
		{
			get { return thumbnail; }
			private set
			{
				thumbnail = value;
				RaisePropertyChanged("Thumbnail");
			}
		}
		#endregion ************************************************************

		#region Public Functions ************************************************
		/// <summary>
		/// Reads the shell thumbnail of the file once; an attached file keeps the stored one.
		/// A failure leaves the entry without a thumbnail.
		/// </summary>
		public void SetThumbnail()
		{
			if (thumbnail != null || string.IsNullOrEmpty(Path))
			{
				return;
			}
			try
			{
				using (ShellFile so = ShellFile.FromFilePath(Path))
				{
					Thumbnail = so.Thumbnail.LargeBitmapSource;
				}
			}
			catch (Exception)
			{
				Thumbnail = null;
			}
		}

		/// <summary>
		/// Reads the entry again from the file system (from fileInfo, else from Path): availability,
		/// and the size of a file. A Standard entry read as directory becomes a Directory entry.
		/// </summary>
		public void SetFileInfo(bool isDirectory, FileSystemInfo fileInfo)
		{
			if (fileInfo == null && !string.IsNullOrEmpty(Path))
			{
				fileInfo = isDirectory ? (FileSystemInfo)new DirectoryInfo(Path) : new FileInfo(Path);
			}
			IsAvailable = fileInfo != null && fileInfo.Exists;
			if (isDirectory)
			{
				if (Type == DataFileType.Standard) Type = DataFileType.Directory;
			}
			else if (IsAvailable)
			{
				FileSize = ((FileInfo)fileInfo).Length;
			}
			RaisePropertyChanged("IsAvailable");
		}
		#endregion

		private static BitmapSource ToBitmapSource(byte[] data)
		{
			var image = new BitmapImage();
			using (var stream = new MemoryStream(data))
			{
				image.BeginInit();
				image.CacheOption = BitmapCacheOption.OnLoad;
				image.StreamSource = stream;
				image.EndInit();
			}
			image.Freeze();
			return image;
		}

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		private void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}
