namespace MobileClientXT.Presentation.Views.Pictures
{

    /// <summary>
    /// SelectPicturesView   
    /// </summary>
    public partial class SelectPicturesView : System.Windows.Controls.UserControl, MobileClientXT.Applications.Views.Pictures.ISelectPicturesView, System.Waf.Applications.IView, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        #region Definitions
        
        private const string DICTIONARY = "Client:Presentation.Views.Pictures.SelectPicturesViewRes";
        
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        
        private readonly MobileClientXT.ExtensionInterface.Shared.IMessageWindowService messageWindowService;
        
        private readonly MobileClientXT.Foundation.UsbTools usbWatching;
        
        private bool isTakingPicture = false;
        
        private double oldScrollPosition = 0;
        
        private double oldLength = 0;
        
        private int usbEventCount = 0;
        
        public SelectPicturesView(MobileClientXT.ExtensionInterface.Shared.IMessageWindowService messageWindowService)
        {
            this.messageWindowService = messageWindowService;
            this.InitializeComponent();
            this.usbWatching = new MobileClientXT.Foundation.UsbTools();
        }
        
        private MobileClientXT.Applications.ViewModels.Pictures.SelectPicturesViewModel ViewModel
        {
            get
            {
                return MobileClientXT.Presentation.Services.ViewHelper.GetMobilViewModel<MobileClientXT.Applications.ViewModels.Pictures.SelectPicturesViewModel>(this);
            }
        }
        
        /// <summary>
        /// Added item index
        /// </summary>
        private long addedImageIndex = -1;
        #endregion

        #region Events

        /// <summary>
        /// Loaded Event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void UserControlLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!MobileClientXT.Foundation.CommonUtils.CanContinueLoading(this.GetType(), this.DataContext))
            {
                return;
            }

            this.usbWatching.WatchForUsbChange(this.HandleDirectoryGone, MobileClientXT.Foundation.UsbTools.UsbEvent.Remove);
            this.usbWatching.WatchForUsbChange(this.HandleDirectoryRestored, MobileClientXT.Foundation.UsbTools.UsbEvent.Create);
            this.ViewModel.UpdateCommands();
        }

        /// <summary>
        /// Unoloaded Event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void UserControlUnloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.usbWatching.StopUsbWatch(MobileClientXT.Foundation.UsbTools.UsbEvent.Both);
        }

        private void TakingPictures(object sender, System.Windows.RoutedEventArgs e)
        {
            this.isTakingPicture = true;
        }

        /// <summary>
        /// Scrollwheel performed within view
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">event arguments</param>
        private void PhotoListBoxScrollChanged(object sender, System.Windows.Controls.ScrollChangedEventArgs e)
        {
            var scrollViewer = e.OriginalSource as System.Windows.Controls.ScrollViewer; // the original ScrollViewer
            if (scrollViewer == null)
            {
                return;
            }

            scrollViewer.IsDeferredScrollingEnabled = this.ViewModel.Photos.Count > 600;

            if (!Equals(scrollViewer.HorizontalOffset, this.oldScrollPosition) || (!Equals(scrollViewer.ExtentWidth, this.oldLength) && Equals(scrollViewer.ExtentWidth, scrollViewer.HorizontalOffset + scrollViewer.ViewportWidth)) || (scrollViewer.HorizontalOffset <= this.addedImageIndex && this.addedImageIndex <= 
                        scrollViewer.HorizontalOffset + scrollViewer.ViewportWidth))
            {
                this.ViewModel.Photos.ShowThumbnails(scrollViewer.HorizontalOffset, scrollViewer.ViewportWidth);
            }
            
            this.oldScrollPosition = scrollViewer.HorizontalOffset;
            this.oldLength = scrollViewer.ExtentWidth;

            this.addedImageIndex = -1;
        }

        /// <summary>
        ///Scrolling to beginning of pictures
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void OpenFolderClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.PhotoListBox.Items.Count > 0)
            {
                this.PhotoListBox.SelectedIndex = 0;
                this.PhotoListBox.ScrollIntoView(this.PhotoListBox.Items[0]);
            }
        }
        #endregion

        #region ISelectPicturesView implementation
        
        /// <summary>
        /// Select image and scroll into view
        /// </summary>
        /// <param name="name">Name of image filename</param>
        /// <param name="selected">Image selected</param>
        public void SelectImage(string name = null, bool selected = false)
        {
            this.LoadingWaitSavedImages.Visibility = System.Windows.Visibility.Visible;
            var isSelected = false;
            if (string.IsNullOrEmpty(name))
            {
                if (this.ViewModel.SelectedPhotos.Count > 0)
                {
                    this.SaveListListBox.SelectedIndex = 0;
                    isSelected = true;
                }
                else if (this.ViewModel.Photos.Count > 0)
                {
                    this.PhotoListBox.SelectedIndex = 0;
                    isSelected = true;
                }
            }
            else
            {
                if (selected)
                {
                    for (var i = 0; i < this.ViewModel.SelectedPhotos.Count; i++)
                    {
                        if (string.Equals(this.ViewModel.SelectedPhotos[i].Name, name))
                        {
                            this.SaveListListBox.SelectedIndex = i;
                            this.SaveListListBox.UpdateLayout();
                            for (int j = 0; j <= i; j++)
                            {
                                if (this.SaveListListBox.Items[j] is MobileClientXT.Applications.ViewTypes.ImageFileViewType item)
                                {
                                    item.SetThumbnail();
                                }
                            }
                            this.SaveListListBox.ScrollIntoView(this.SaveListListBox.Items[i]);
                            isSelected = true;
                            break;
                        }
                    }
                }

                if (!isSelected)
                {
                    for (var i = 0; i < this.ViewModel.Photos.Count; i++)
                    {
                        if (string.Equals(this.ViewModel.Photos[i].Name, name))
                        {
                            this.PhotoListBox.SelectedIndex = i;
                            this.PhotoListBox.UpdateLayout();
                            for (int j = 0; j <= i; j++)
                            {
                                if (this.PhotoListBox.Items[j] is MobileClientXT.Applications.ViewTypes.ImageFileViewType item)
                                {
                                    item.SetThumbnail();
                                }
                            }
                            this.PhotoListBox.ScrollIntoView(this.PhotoListBox.Items[i]);
                            isSelected = true;
                            break;
                        }
                    }
                }
            }

            if (!isSelected)
            {
                var selectedDirectory =
                    new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "AusgewahltesVerzeichnisKeinBild")
                    {
                        FormatSegment1 =
                            this.ViewModel.SelectedPath
                    };
                this.currentPhotoPathLabel.Text = selectedDirectory.ResolveValue();
            }

            this.LoadingWaitSavedImages.Visibility = System.Windows.Visibility.Collapsed;
            this.Cursor = null;
        }

        /// <summary>
        /// Image renamed
        /// </summary>
        /// <param name="name">Name of image</param>
        /// <param name="newName">New name of image</param>
        public void ImageRenamed(string name, string newName)
        {
            this.Dispatcher.Invoke(
                () =>
                {
                    try
                    {
                        if (this.PhotoListBox.SelectedItem is MobileClientXT.Applications.ViewTypes.ImageFileViewType selectedImage)
                        {
                            if (selectedImage.Name.Equals(name))
                            {
                                this.currentPhotoPathLabel.Text = new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "BildEntfernt").ResolveValue();
                            }
                        }

                        var filePath = System.IO.Path.Combine(this.ViewModel.SelectedPath, name);
                        this.ViewModel.Photos.Remove(filePath);

                        var newFilePath = System.IO.Path.Combine(this.ViewModel.SelectedPath, newName);
                        if (System.IO.File.Exists(newFilePath))
                        {
                            this.ViewModel.Photos.Add(this.ViewModel.SelectedPath, newName);
                        }

                        this.Cursor = null;
                    }
                    catch (System.Exception ex)
                    {
                        logger.Error(ex);
                    }
                }, System.Windows.Threading.DispatcherPriority.Background);
        }

        /// <summary>
        /// Image deleted
        /// </summary>
        /// <param name="name">Name of image</param>
        public void ImageDeleted(string name)
        {
            this.Dispatcher.Invoke(
                () =>
                {
                    try
                    {
                        if (this.PhotoListBox.SelectedItem is MobileClientXT.Applications.ViewTypes.ImageFileViewType selectedImage)
                        {
                            if (selectedImage.Name.Equals(name))
                            {
                                this.currentPhotoPathLabel.Text = new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "BildEntfernt").ResolveValue();
                            }
                        }

                        var filePath = System.IO.Path.Combine(this.ViewModel.SelectedPath, name);
                        this.ViewModel.Photos.Remove(filePath);
                        this.Cursor = null;
                    }
                    catch (System.Exception ex)
                    {
                        logger.Error(ex);
                    }
                }, System.Windows.Threading.DispatcherPriority.Background);
        }

        /// <summary>
        /// Image created
        /// </summary>
        /// <param name="name">Name of image</param>
        public void ImageCreated(string name)
        {
            this.Dispatcher.Invoke(
                () =>
                    {
                        try
                        {
                            var filePath = System.IO.Path.Combine(this.ViewModel.SelectedPath, name);
                            if (System.IO.File.Exists(filePath))
                            {
                                this.addedImageIndex = this.ViewModel.Photos.Add(this.ViewModel.SelectedPath, name);
                                if (this.isTakingPicture)
                                {
                                    this.isTakingPicture = false;
                                    this.PhotoListBox.SelectedIndex = (int)this.addedImageIndex;
                                    this.StartEditImage();
                                }

                                if (this.PhotoListBox.SelectedItem == null)
                                {
                                    this.SelectImage();
                                }

                                this.Cursor = null;
                            }
                        }
                        catch (System.Exception ex)
                        {
                            logger.Error(ex);
                        }
                    }, System.Windows.Threading.DispatcherPriority.Background);
        }
        #endregion

        #region Events

        /// <summary>
        /// Handling removal of drive
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Sender</param>
        private void HandleDirectoryGone(object sender, System.EventArgs e)
        {
            this.Dispatcher.Invoke(
                () =>
                    {
                        try
                        {
                            if (!System.IO.Directory.Exists(this.ViewModel.ConfigPictureDirectory))
                            {
                                this.usbEventCount = 0;
                            }

                            if (System.IO.Directory.Exists(this.ViewModel.SelectedPath))
                            {
                                return;
                            }

                            this.ViewModel.Photos.Clear(); // stop loading the not available directory images
                            var unplugCameraMessage = new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "AusgewaehltesVerzeichnisNichtVerfuegbar")
                                                      {
                                                          FormatSegment1 =
                                                              this.ViewModel.SelectedPath
                                                      };

                            this.messageWindowService.ShowInfoMessage(new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "AusgewaehltesVerzeichnisNichtVerfuegbar_Title").ResolveValue(), unplugCameraMessage.ResolveValue());
                            this.ViewModel.SelectedPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
                            this.SelectImage();
                        }
                        catch (System.Exception ex)
                        {
                            logger.Error(ex);
                        }
                    }, System.Windows.Threading.DispatcherPriority.Background);
        }

        /// <summary>
        /// Handling installing of disk
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Sender</param>
        private void HandleDirectoryRestored(object sender, System.EventArgs e)
        {
            this.Dispatcher.Invoke(
                () =>
                    {
                        try
                        {
                            if (!System.IO.Directory.Exists(this.ViewModel.ConfigPictureDirectory))
                            {
                                return;
                            }

                            if (string.Equals(this.ViewModel.ConfigPictureDirectory, this.ViewModel.SelectedPath))
                            {
                                return;
                            }

                            if (this.usbEventCount > 0)
                            {
                                return;
                            }

                            this.usbEventCount++;
                            var replugCameraMessage = new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "VerzeichnisVerfuegbar")
                                                      {
                                                          FormatSegment1 = this.ViewModel.ConfigPictureDirectory
                                                      };

                            bool isYes = this.messageWindowService.ShowQuestionYesNo(new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "VerzeichnisVerfuegbar_Title").ResolveValue(), replugCameraMessage.ResolveValue());
                            
                            if (!isYes)
                            {
                                return;
                            }

                            this.SelectedPathChanged(this.ViewModel.ConfigPictureDirectory);
                        }
                        catch (System.Exception ex)
                        {
                            logger.Error(ex);
                        }
                    }, System.Windows.Threading.DispatcherPriority.Background);
        }

        /// <summary>
        /// Double-Click on entry opens processing of
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void PhotoListDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var list = sender as System.Windows.Controls.ListBox;
            var selected = list.SelectedItem;
            if (selected == null)
            {
                return;
            }

            // Take the selected image and add it
            this.ViewModel.SelectedImageFile = (MobileClientXT.Applications.ViewTypes.ImageFileViewType)selected;
            if (this.ViewModel.AddPictureCommand != null)
            {
                this.ViewModel.AddPictureCommand.Execute(this.ViewModel.SelectedImageFile);
            }

            list.SelectedIndex = list.Items.IndexOf(selected);
        }

        /// <summary>
        /// Select/Save image with Mouse
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void PhotoListMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.PhotoListSelection(sender, e);
        }

        /// <summary>
        /// Opens edit dialog for current photo
        /// </summary>
        private void StartEditImage()
        {
            if (this.ViewModel.OpenShowEditPicturesCommand != null && this.ViewModel.OpenShowEditPicturesCommand.CanExecute(null))
            {
                this.ViewModel.OpenShowEditPicturesCommand.Execute(null);
            }
        }

        /// <summary>
        /// Change image on selection
        /// </summary>
        /// <param name="sender">Sender of event</param>
        /// <param name="e">EventArgs</param>
        private void PhotoListSelection(object sender, System.Windows.RoutedEventArgs e)
        {
            var localList = sender as System.Windows.Controls.ListBox;
            if (localList != null && localList.SelectedIndex > -1)
            {
                this.SaveListListBox.SelectedIndex = -1;
            }

            this.PhotoSelection(sender, e);
        }

        /// <summary>
        /// Change image on selection
        /// </summary>
        /// <param name="sender">Sender of event</param>
        /// <param name="e">EventArgs</param>
        private void PhotoSaveListSelection(object sender, System.Windows.RoutedEventArgs e)
        {
            var localList = sender as System.Windows.Controls.ListBox;
            if (localList != null && localList.SelectedIndex > -1)
            {
                this.PhotoListBox.SelectedIndex = -1;
            }

            this.PhotoSelection(sender, e);
        }

        private void PhotoSelection(object sender, System.Windows.RoutedEventArgs e)
        {
            var photoList = sender as System.Windows.Controls.ListBox;
            var selectedImage = photoList.SelectedItem as MobileClientXT.Applications.ViewTypes.ImageFileViewType;
            this.ViewModel.SelectedImageFile = selectedImage;
            if (selectedImage == null)
            {
                this.currentPhotoPathLabel.Text =
                    new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "BildEntfernt")
                        .ResolveValue();
                return;
            }

            if (this.ViewModel.SelectedImageFile.Path != null)
            {
                // integrity check of selected image
                if (!MobileClientXT.Foundation.CommonUtils.CheckFileAccessible(this.ViewModel.SelectedImageFile.Path, true))
                {
                    this.messageWindowService.ShowInfoMessage(new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "Deleted_Title").ResolveValue(), new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "Deleted").ResolveValue());
                    if (this.ViewModel.OpenDirectoryCommand.CanExecute(null))
                    {
                        this.ViewModel.OpenDirectoryCommand.Execute(null);
                    }

                    this.Cursor = null;
                    return;
                }
                                
                var last = this.ViewModel.SelectedImageFile.Path.LastIndexOf("\\", System.StringComparison.Ordinal) + 1;
                this.currentPhotoPathLabel.Text = new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "AusgewaehltesBild").ResolveValue() + this.ViewModel.SelectedImageFile.Path.Substring(last, this.ViewModel.SelectedImageFile.Path.Length - last);
            }
            else
            {
                this.currentPhotoPathLabel.Text = new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "BereitsZugeordnet").ResolveValue() + this.ViewModel.SelectedImageFile.Name;
            }
        }

        /// <summary>
        /// The picture dir 
        /// </summary>
        /// <param name="selectedImagePath">Selected path</param>
        private void SelectedPathChanged(string selectedImagePath)
        {
            try
            {
                this.ViewModel.SelectedPath = selectedImagePath;
                this.SelectImage();
            }
            catch (System.IO.FileNotFoundException)
            {
                var iDirectoryNotThere = new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "AusgewaehltesVerzeichnisNichtVerfuegbar")
                                             {
                                                 FormatSegment1 = selectedImagePath
                                             };

                this.currentPhotoPathLabel.Text = iDirectoryNotThere.ResolveValue();
            }
            catch (System.Exception ex)
            {
                this.currentPhotoPathLabel.Text = ex.Message;
            }
        }

        /// <summary>
        /// Switch usage in report on and off.
        /// </summary>
        /// <param name="sender">The sender of event.</param>
        /// <param name="e">Event Data.</param>
        private void ToggleReportUsage(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Windows.Controls.ListBoxItem listItem = MobileClientXT.Foundation.UIUtils.FindParent<System.Windows.Controls.ListBoxItem>(sender as System.Windows.Controls.Image);
            MobileClientXT.Applications.ViewTypes.ImageFileViewType ift = listItem.DataContext as MobileClientXT.Applications.ViewTypes.ImageFileViewType;
            if (ift != null)
            {
                ift.IsUsageInReport = !ift.IsUsageInReport;
            }
        }

        /// <summary>
        /// Switch sync property on and off.
        /// </summary>
        /// <param name="sender">The sender of event.</param>
        /// <param name="e">Event Data.</param>
        private void ToggleSync(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Windows.Controls.ListBoxItem listItem = MobileClientXT.Foundation.UIUtils.FindParent<System.Windows.Controls.ListBoxItem>(sender as System.Windows.Controls.Image);
            MobileClientXT.Applications.ViewTypes.ImageFileViewType ift = listItem.DataContext as MobileClientXT.Applications.ViewTypes.ImageFileViewType;
            if (ift != null)
            {
                ift.IsSync = !ift.IsSync;
            }
        }
        #endregion

        /// <summary>
        /// IView.DataContext.
        /// </summary>
        object System.Waf.Applications.IView.DataContext
        {
            get => this.DataContext;

            set => this.DataContext = value;
        }
    }
}
