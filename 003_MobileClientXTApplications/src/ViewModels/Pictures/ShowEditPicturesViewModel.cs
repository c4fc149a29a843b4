/*
 * Backs the picture edit dialog. A caller assigns Image, which copies the image's name (with
 * FileNamePrefix in front), its remark and its document kind into editable properties. Changing
 * Quality recompresses the current image data only to show the resulting file size. CreateImage
 * takes the edited bitmap, carries over the original's metadata and color contexts, and encodes at
 * the chosen quality. It then builds a new image object from the edited properties rather than
 * changing Image. ShowDialog and Close simply forward to the view.
 */
using System;
using System.Waf.Applications;
using System.Windows.Input;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.Views.Pictures;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Foundation;
using System.Windows.Media.Imaging;
using System.Collections.Generic;
using NLog;

namespace MobileClientXT.Applications.ViewModels.Pictures
{
    public class ShowEditPicturesViewModel : ViewModel<IShowEditPicturesView>
    {
        #region Fields
        /// <summary>
        /// Shared by all instances. CreateImage uses it when encoding with the carried-over
        /// metadata fails.
        /// </summary>
        public static Logger logger = LogManager.GetCurrentClassLogger();
        private ICommand abortProcessCommand;
        private ICommand storeCommand;
        #endregion

        #region Fields - Properties
        private ImageFileViewType image;
        private int undoCount;
        private string imageName;
        private string imageRemark;
        /// <summary>
        /// Encoding quality used both for the size preview in the Quality setter and for the final
        /// encode in CreateImage. It stays 0 until a caller sets it.
        /// </summary>
        private int quality;
        private string imageSize;
        private DokumentArtCatalogEntry dokumentArt;
        private List<DokumentArtCatalogEntry> dokumentArten;
        #endregion

        #region Constructors
        public ShowEditPicturesViewModel(IShowEditPicturesView view)
            : base(view)
        {
        }
        #endregion

        #region Properties
        public ICommand AbortProcessCommand
        {
            get { return this.abortProcessCommand; }
            set { if (this.abortProcessCommand != value) { this.abortProcessCommand = value; RaisePropertyChanged("AbortProcessCommand"); } }
        }
        public ICommand StoreCommand
        {
            get { return this.storeCommand; }
            set { if (this.storeCommand != value) { this.storeCommand = value; RaisePropertyChanged("StoreCommand"); } }
        }
        /// <summary>
        /// Read only when Image is assigned, so it must be set before Image to take effect.
        /// Changing it afterwards does not update ImageName.
        /// </summary>
        public string FileNamePrefix { get; set; }
        public ImageFileViewType Image 
        {
            get { return this.image; }
            // Has no equality check and raises no PropertyChanged for Image itself; the view
            // learns of the change through ImageName, ImageRemark and DokumentArt. For example,
            // with prefix "A_" and image name "photo.jpg", ImageName becomes "A_photo.jpg".
            // Assigning null clears the field but leaves those three values as they were.
            set
            {
                this.image = value;
                if (this.image != null)
                {
                    this.ImageName = FileNamePrefix + this.image.Name;
                    this.ImageRemark = this.image.Remark;
                    this.DokumentArt = this.image.DokumentArt;
                    Image.IsUsageInReport = image.IsUsageInReport;
                    Image.IsSync = image.IsSync;
                }
            }  
        }
        public int UndoCount
        {
            get { return this.undoCount; }
            set { if (this.undoCount != value) { this.undoCount = value; RaisePropertyChanged("UndoCount"); } }
        }
        public string ImageName
        {
            get { return this.imageName; }
            set { if (this.imageName != value) { this.imageName = value; RaisePropertyChanged("ImageName"); } }
        }
        public string ImageRemark
        {
            get { return this.imageRemark; }
            set { if (this.imageRemark != value) { this.imageRemark = value; RaisePropertyChanged("ImageRemark"); } }
        }
        /// <summary>
        /// Plain auto-property, so changes are not announced to the view.
        /// </summary>
        public bool ShowUsageInReports { get; set; }
        public int Quality
        {
            get { return this.quality; }
            set 
            {
                if (this.quality != value)
                {
                    this.quality = value;
                    RaisePropertyChanged("Quality");
                    // The recompressed bytes are discarded and only their length is turned into a
                    // size text for display. Each change of quality therefore recompresses the
                    // whole image again.
                    if (this.Image != null && this.Image.ImageData != null)
                    {
                        byte[] compressedResult = CommonUtils.SetPictureQuality(this.Image.ImageData, this.quality);
                        this.ImageSize = CommonUtils.CalculateSize(compressedResult.Length);
                    }
                }
            }
        }
        public string ImageSize
        {
            get { return this.imageSize; }
            set
            {
                if (this.imageSize != value) { this.imageSize = value; RaisePropertyChanged("ImageSize"); }
            }
        }
        public DokumentArtCatalogEntry DokumentArt
        {
            get { return this.dokumentArt; }
            set { if (this.dokumentArt != value) { this.dokumentArt = value; RaisePropertyChanged("DokumentArt"); } }
        }
        public List<DokumentArtCatalogEntry> DokumentArten
        {
            get { return this.dokumentArten; }
            set { if (this.dokumentArten != value) { this.dokumentArten = value; RaisePropertyChanged("DokumentArten"); } }
        }

        /// <summary>
        /// Führt die Kompression des Bildes und das Zusammenfügen mit den Metadaten durch.
        /// </summary>
        /// <param name="imageSource">Das Bild das gespeichert werden soll.</param>
        /// <returns>ImageFileViewType mit dem gewünschten Bild.</returns>
        public ImageFileViewType CreateImage(BitmapSource imageSource)
        {
            // Requires Image to be set and to carry image data. The original frame supplies the
            // metadata and color contexts that are copied onto the edited bitmap.
            BitmapFrame imageFrame = CommonUtils.GetBitmapFrame(this.Image.ImageData);

            // The second argument is built by re-reading imageSource's own bytes through
            // GetBitmapSource. It is handed, together with the original metadata, to
            // SetMobilMetadata.
            BitmapFrame imageFrameResult = CommonUtils.SetMobilMetadata(imageSource, CommonUtils.GetBitmapSource(CommonUtils.GetBytesFromBitmapSource(imageSource), 200), imageFrame.Metadata as BitmapMetadata, imageFrame.ColorContexts);

            byte[] imageBytes;
            try {
                imageBytes = CommonUtils.EncodePicture(imageFrameResult, this.quality);
            } catch (Exception)
            {
                // If encoding with the carried-over metadata throws, the edited bitmap is encoded
                // on its own instead, so the output keeps the edits but lacks the original metadata.
                logger.Info("Das Bild {0} konnte nicht gespeichert werden - es wird ohne Änderung der Metadaten gespeichert.", this.ImageName);
                imageBytes = CommonUtils.EncodePicture(BitmapFrame.Create(imageSource), this.quality);
            }

            // Name, remark and document kind come from the edited properties. Sync state, owner
            // and report usage are taken from the original Image.
            var result = new ImageFileViewType(imageBytes, this.ImageName, this.Image.IsSync, this.Image.OwnerId, this.Image.OwnerInfo)
            { 
                Remark = this.ImageRemark,
                DokumentArt = this.DokumentArt,
                IsUsageInReport = this.Image.IsUsageInReport,
                IsSync = this.Image.IsSync,
            };
            // The thumbnail is built from the new bytes before returning.
            result.SetThumbnail();
            return result;
        }
        #endregion

        #region Dialog
        public void ShowDialog(object owner)
        {
            this.ViewCore.ShowDialog(owner);
        }

        public void Close()
        {
            this.ViewCore.Close();
        }
        #endregion
    }
}
