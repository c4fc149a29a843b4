using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Foundation;

namespace MobileClientXT.Applications.ViewTypes
{
	/// <summary>
	/// One picture of the picture screens: a file in the picture folder (Path), a picture already
	/// attached to a record (ImageFile, content loaded on first use) or a new picture held in memory.
	/// The thumbnail is only held between SetThumbnail and RemoveThumbnail to save memory.
	/// </summary>
	public class ImageFileViewType : INotifyPropertyChanged
	{
		/// <summary>Width in pixels the thumbnail is decoded to.</summary>
		private const int THUMBNAIL_WIDTH = 200;

		#region Fields ********************************************************
		private readonly Func<AttachedFile, byte[]> contentLoader;
		private byte[] imageData;
		private string name;
		private string remark;
		private DokumentArtCatalogEntry dokumentArt;
		private bool isSync;
		private bool isUsageInReport;
		private BitmapSource thumbnail;
		#endregion

		/// <summary>
		/// Picture file on disk; the name defaults to the file name.
		/// </summary>
		public ImageFileViewType(string path, string name = null)
		{
			Path = path;
			this.name = name ?? System.IO.Path.GetFileName(path);
		}

		/// <summary>
		/// Picture already attached to a record; it counts as synchronised when its state is one
		/// that gets transmitted.
		/// </summary>
		public ImageFileViewType(AttachedFile imageFile, Func<AttachedFile, byte[]> contentLoader, string ownerInfo)
		{
			ImageFile = imageFile;
			this.contentLoader = contentLoader;
			name = imageFile.FileName;
			remark = imageFile.Remark;
			OwnerId = imageFile.OwnerId;
			OwnerInfo = ownerInfo;
			isUsageInReport = imageFile.IsUsageInReport;
			isSync = Transferable.GetValidTransimissionStates().Any(s => s == imageFile.State);
		}

		/// <summary>
		/// New picture held in memory, e.g. a copy with the configured quality or an edited picture.
		/// </summary>
		public ImageFileViewType(byte[] imageData, string name, bool isSync, string ownerId = null, string ownerInfo = null)
		{
			this.imageData = imageData;
			this.name = name;
			this.isSync = isSync;
			OwnerId = ownerId;
			OwnerInfo = ownerInfo;
		}

		#region Public Properties ***********************************************
		public string Path { get; private set; }

		public AttachedFile ImageFile { get; private set; }

		public string OwnerId { get; private set; }

		public string OwnerInfo { get; private set; }

		public string Name
		{
			get { return name; }
			set
			{
				name = value;
				RaisePropertyChanged("Name");
			}
		}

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

		public bool IsSync
		{
			get { return isSync; }
			set
			{
				isSync = value;
				RaisePropertyChanged("IsSync");
			}
		}

		public bool IsUsageInReport
		{
			get { return isUsageInReport; }
			set
			{
				isUsageInReport = value;
				RaisePropertyChanged("IsUsageInReport");
			}
		}

		/// <summary>
		/// The picture's bytes: read from the file each time, or loaded once from the attached file.
		/// </summary>
		public byte[] ImageData
		{
			get
			{
				if (imageData != null) return imageData;
				if (!string.IsNullOrEmpty(Path)) return CommonUtils.ReadFileBytes(Path);
				if (ImageFile != null && contentLoader != null) imageData = contentLoader(ImageFile);
				return imageData;
			}
		}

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
		/// Loads the thumbnail once: the stored one of an attached picture, else decoded from the
		/// picture. A picture that cannot be read stays without thumbnail.
		/// </summary>
		public void SetThumbnail()
		{
			if (thumbnail != null) return;
			try
			{
				byte[] data = ImageFile != null && ImageFile.Thumbnail != null ? ImageFile.Thumbnail : ImageData;
				if (data == null) return;
				var image = new BitmapImage();
				using (var stream = new MemoryStream(data))
				{
					image.BeginInit();
					image.CacheOption = BitmapCacheOption.OnLoad;
					image.DecodePixelWidth = THUMBNAIL_WIDTH;
					image.StreamSource = stream;
					image.EndInit();
				}
				image.Freeze();
				Thumbnail = image;
			}
			catch (Exception)
			{
				Thumbnail = null;
			}
		}

		public void RemoveThumbnail()
		{
			if (thumbnail != null) Thumbnail = null;
		}
		#endregion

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
