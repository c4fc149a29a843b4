/*
 * Backs the picture selection screen: it exposes the commands for storing, taking, importing,
 * adding, deleting and opening pictures, the photo list and a grouped selection list, the selected
 * image and path, and display settings. The constructor creates both photo lists and turns
 * ShowUsageInReports on, so bindings do not see those lists as null at start. Changes reach the
 * view in two ways. Property setters raise PropertyChanged, while SelectImage, ImageRenamed,
 * ImageRemoved and ImageCreated call methods on the view directly, leaving the view to update its
 * own image display. UpdateCommands re-announces only the take and import commands.
 */
using System;
using System.Waf.Applications;
using System.Waf.Foundation;
using System.Windows.Input;
using MobileClientXT.Applications.Views.Pictures;
using MobileClientXT.Applications.ViewTypes;

namespace MobileClientXT.Applications.ViewModels.Pictures
{
    public class SelectPicturesViewModel : ViewModel<ISelectPicturesView>
    {
        #region Fields
        private ICommand abortProcessCommand;
        private ICommand backCommand;
        private ICommand storeCommand;
        private ICommand openDirectoryCommand;
        private ICommand takePictureCommand;
        private ICommand importPicturesCommand;
        private ICommand openShowEditPicturesCommand;
        private ICommand addPictureCommand;
        private ICommand deletePictureCommand;
        #endregion

        #region Fields - Properties
        /// <summary>
        /// Both lists are created in the constructor as separate instances, and only the selection
        /// list is marked as grouped.
        /// </summary>
        private PhotoListViewType photos;
        private PhotoListViewType selectedPhotos;
        private ImageFileViewType selectedImageFile;
        private string selectedPath;
        private bool isBusy;
        /// <summary>
        /// Holds the size value the view binds to for picture display. Setting the same number
        /// again raises nothing.
        /// </summary>
        private int pictureViewSize;
        private bool showUsageInReports;
        #endregion

        #region Constructors
        public SelectPicturesViewModel(ISelectPicturesView view) : base(view)
        {
            this.SelectedPhotos = new PhotoListViewType();
            this.SelectedPhotos.IsGrouped = true;
            this.Photos = new PhotoListViewType();
            // Report usage display starts switched on, so a caller must set it to false to hide
            // it.
            this.ShowUsageInReports = true;
        }
        #endregion

        #region Properties
        public ICommand AbortProcessCommand
        {
            get { return this.abortProcessCommand; }
            set { if (this.abortProcessCommand != value) { this.abortProcessCommand = value; RaisePropertyChanged("AbortProcessCommand"); } }
        }
        public ICommand BackCommand
        {
            get { return this.backCommand; }
            set { if (this.backCommand != value) { this.backCommand = value; RaisePropertyChanged("BackCommand"); } }
        }
        public ICommand StoreCommand
        {
            get { return this.storeCommand; }
            set { if (this.storeCommand != value) { this.storeCommand = value; RaisePropertyChanged("StoreCommand"); } }
        }
        public ICommand OpenDirectoryCommand
        {
            get { return this.openDirectoryCommand; }
            set { if (this.openDirectoryCommand != value) { this.openDirectoryCommand = value; RaisePropertyChanged("OpenDirectoryCommand"); } }
        }
        public ICommand TakePictureCommand
        {
            get { return this.takePictureCommand; }
            set { if (this.takePictureCommand != value) { this.takePictureCommand = value; RaisePropertyChanged("TakePictureCommand"); } }
        }
        public ICommand ImportPicturesCommand
        {
            get { return this.importPicturesCommand; }
            set { if (this.importPicturesCommand != value) { this.importPicturesCommand = value; RaisePropertyChanged("ImportPicturesCommand"); } }
        }
        public ICommand OpenShowEditPicturesCommand
        {
            get { return this.openShowEditPicturesCommand; }
            set { if (this.openShowEditPicturesCommand != value) { this.openShowEditPicturesCommand = value; RaisePropertyChanged("OpenShowEditPicturesCommand"); } }
        }
        public ICommand AddPictureCommand
        {
            get { return this.addPictureCommand; }
            set { if (this.addPictureCommand != value) { this.addPictureCommand = value; RaisePropertyChanged("AddPictureCommand"); } }
        }
        public ICommand DeletePictureCommand
        {
            get { return this.deletePictureCommand; }
            set { if (this.deletePictureCommand != value) { this.deletePictureCommand = value; RaisePropertyChanged("DeletePictureCommand"); } }
        }
        public PhotoListViewType Photos
        {
            get { return this.photos; }
            set { if (this.photos != value) { this.photos = value; RaisePropertyChanged("Photos"); } }
        }
        public PhotoListViewType SelectedPhotos
        {
            get { return this.selectedPhotos; }
            set { if (this.selectedPhotos != value) { this.selectedPhotos = value; RaisePropertyChanged("SelectedPhotos"); } }
        }
        public ImageFileViewType SelectedImageFile
        {
            get { return this.selectedImageFile; }
            set { if (this.selectedImageFile != value) { this.selectedImageFile = value; RaisePropertyChanged("SelectedImageFile"); } }
        }
        public string SelectedPath
        {
            get { return this.selectedPath; }
            set
            {
                // Null or empty values are ignored, so the last non-empty path stays. Any other
                // value is stored and announced even when it equals the current path, because this
                // setter has no equality check. For example, assigning "" keeps "C:\Bilder" and
                // raises nothing, while assigning "C:\Bilder" again raises SelectedPath.
                if (String.IsNullOrEmpty(value))
                    return;
                this.selectedPath = value;
                RaisePropertyChanged("SelectedPath");
            }
        }
        /// <summary>
        /// A plain flag with a value comparison. Nothing in this class sets it, so callers toggle
        /// it around their own work.
        /// </summary>
        public bool IsBusy
        {
            get { return this.isBusy; }
            set { if (this.isBusy != value) { this.isBusy = value; RaisePropertyChanged("IsBusy"); } }
        }

        // Die benutzerverzeichnisabhängige Konfigurationsvariable "pictureDirectory"
        // ist für die Implementierung des Selection-Controllers unzugänglich
        public string ConfigPictureDirectory { get; set; }

        /// <summary>
        /// Raises PropertyChanged for TakePictureCommand and ImportPicturesCommand without
        /// replacing them, so bound controls re-read the same instances. The other seven commands
        /// are not refreshed here.
        /// </summary>
        public void UpdateCommands()
        {
            base.RaisePropertyChanged("TakePictureCommand");
            base.RaisePropertyChanged("ImportPicturesCommand");
        }

        /// <summary>
        /// Passes both optional arguments unchanged to the view. Called with no arguments, the view
        /// receives a null name and false.
        /// </summary>
        public void SelectImage(string name = null, bool added = false)
        {
            this.ViewCore.SelectImage(name, added);
        }

        public void ImageRenamed(string name, string newName)
        {
            this.ViewCore.ImageRenamed(name, newName);
        }

        /// <summary>
        /// Forwards to the view's ImageDeleted method. Unlike the property setters it raises no
        /// PropertyChanged, so only the view reflects the removal.
        /// </summary>
        public void ImageRemoved(string name)
        {
            this.ViewCore.ImageDeleted(name);
        }

        public void ImageCreated(string name)
        {
            this.ViewCore.ImageCreated(name);
        }

        public int PictureViewSize
        {
            get { return this.pictureViewSize; }
            set { if (this.pictureViewSize != value) { this.pictureViewSize = value; RaisePropertyChanged("PictureViewSize"); } }
        }

        public bool ShowUsageInReports
        {
            get { return this.showUsageInReports; }
            set { if (this.showUsageInReports != value) { this.showUsageInReports = value; RaisePropertyChanged("ShowUsageInReports"); } }
        }
        #endregion
    }
}
