/*
 * Code-behind for a modal picture editor. When a data context arrives, it loads the view model's
 * image bytes into the photo control and attaches a rubberband adorner for choosing a crop area.
 * Rotate and Crop push the current bitmap onto an undo stack and replace the shown image through
 * UpdateSource, and Undo pops the previous bitmap back. Each of these hides the rubberband and
 * disables the crop button until the adorner reports again. On OK, the view model turns the
 * displayed bitmap into an image file, the name in the text box is checked and normalized, the
 * user may be asked whether to replace the existing image, and the view model's store command
 * receives the file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using MahApps.Metro.Controls;
using MobileClientXT.Applications.ViewModels.Pictures;
using MobileClientXT.Applications.Views.Pictures;
using MobileClientXT.Domain.Sys;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Presentation.Adorners;
using MobileClientXT.Presentation.Services;
using MobileClientXT.UI.Shared.Behaviors;
using NLog;

namespace MobileClientXT.Presentation.Views.Pictures
{
    /// <summary>
    /// Interaktionslogik für ShowEditPicturesWindow.xaml.
    /// </summary>
    public partial class ShowEditPicturesWindow : MetroWindow, IShowEditPicturesView
    {
        /// <summary>
        /// Resource dictionary key for every localized text used in name validation and in the
        /// replace-image question.
        /// </summary>
        private const string DICTIONARY = "Client:Presentation.Views.Pictures.SelectPicturesViewRes";

        private readonly IConfigurationService configurationService;
        private readonly IMessageWindowService messageWindowService;

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Earlier bitmaps for Undo. Rotate and Crop push onto it, Undo pops from it, and unload
        /// clears it. After each change its Count is copied into ViewModel.UndoCount.
        /// </summary>
        private readonly MaxStack<BitmapSource> undoStack;

        /// <summary>
        /// Created in DataContextOnLoaded for each non-null data context that has an image, and set
        /// to null again on unload.
        /// </summary>
        private RubberbandAdorner cropSelector;

        public ShowEditPicturesWindow(IConfigurationService configurationService, IMessageWindowService messageWindowService)
        {
            this.InitializeComponent();
            this.configurationService = configurationService;
            this.messageWindowService = messageWindowService;
            // Setup is deferred until the data context is set, because the image comes from the
            // view model.
            this.DataContextChanged += this.DataContextOnLoaded;
            this.undoStack = new MaxStack<BitmapSource>(3);
        }

        private void DataContextOnLoaded(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A data context reset to null skips all setup.
            if (this.DataContext == null)
            {
                return;
            }

            if (this.ViewModel.Image == null)
            {
                // With no image, the window stays open without a photo and without a crop adorner.
                this.messageWindowService.ShowInfoMessage("Kein Bild ausgewählt", "Es wurde kein Bild zur Bearbeitung ausgewählt.");
                return;
            }

            // The adorner does not exist yet, so UpdateSource skips its SetBrushImage step here,
            // and the brush is set explicitly below.
            this.UpdateSource(CommonUtils.GetBitmapFrame(this.ViewModel.Image.ImageData));
                
                // creates rubberbandAdorner

            var layer = AdornerLayer.GetAdornerLayer(this.CurrentPhoto);
            this.cropSelector = new RubberbandAdorner(this.CurrentPhoto);
            this.cropSelector.SetBrushImage(this.CurrentPhoto.Source as BitmapSource);
            this.cropSelector.Update -= this.CropSelectorUpdate;
            this.cropSelector.Update += this.CropSelectorUpdate;

            layer.Add(this.cropSelector);
            // Stays hidden until a mouse-down on the photo starts a selection.
            this.cropSelector.Rubberband.Visibility = Visibility.Hidden;
        }

        private ShowEditPicturesViewModel ViewModel
        {
            get
            {
                // Casts the current DataContext to the typed view model on every access. Callers
                // use the result without a null check.
                return this.GetMobilViewModel<ShowEditPicturesViewModel>();
            }
        }

        
        public void ShowDialog(object owner)
        {
            // A non-Window owner leaves Owner null, so the dialog opens without an owner.
            this.Owner = owner as Window;
            this.ShowDialog();
        }

        private void ShowEditPicturesWindowOnLoaded(object sender, RoutedEventArgs e)
        {
            this.tbRemark.Focus();
        }

        
        private void SetVisibility()
        {
            if (!CommonUtils.CanContinueLoading(this.GetType(), this.DataContext))
            {
                return;
            }

            VisibleForFbBehavior.SetVisibilityForAllElements(this);
        }

        /// <summary>
        /// resets buttonstate according to selector
        /// </summary>
        private void CropSelectorUpdate(object sender, RubberbandAdornerEventArgs e)
        {
            // The crop button's state comes from the adorner's Update event. Rotate, Crop and Undo
            // switch it off again.
            this.btnCrop.IsEnabled = e.ButtonEnabled;
        }

        private void ShowEditPicturesWindowOnUnloaded(object sender, RoutedEventArgs e)
        {
            // ClearUndoStack also writes ViewModel.UndoCount, so it runs while the view model is
            // still reachable.
            this.ClearUndoStack();

            if (this.cropSelector != null)
            {
                this.cropSelector.Update -= this.CropSelectorUpdate;
                this.cropSelector = null;
            }

            // Drops the reference to the displayed bitmap.
            this.CurrentPhoto.Source = null;
        }

        private void ShowEditPicturesWindowClosed(object sender, EventArgs e)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        #region Select

        private void OnCurrentPhotoMouseDown(object sender, MouseButtonEventArgs e)
        {
            this.CurrentPhoto.Focus();

            // A left double-click returns before mouse capture, so it starts no selection. Any
            // other button or click count starts a rubberband at the click point.
            if (e.ChangedButton == MouseButton.Left)
            {
                // doubleclick makes no selection > shortcut
                if (e.ClickCount == 2)
                {
                    return;
                }
            }

            var currentMouseDownPosition = e.GetPosition(this.CurrentPhoto);
            this.cropSelector.CaptureMouse();
            this.cropSelector.StartSelection(currentMouseDownPosition);
        }
        #endregion

        private void BtnOk_OnClick(object sender, RoutedEventArgs e)
        {
            this.StoreImage();
        }

        private void DeleteDokumentArtClick(object sender, RoutedEventArgs e)
        {
            this.ViewModel.DokumentArt = null;
        }

        private void StoreImage()
        {
            if (this.CurrentPhoto.Source == null)
            {
                return;
            }

            // The bitmap is converted before the name is checked, so CreateImage runs even when
            // validation then fails.
            var newImageFile = this.ViewModel.CreateImage((BitmapSource)this.CurrentPhoto.Source);
            if (!this.GetIsImageNameOk(newImageFile))
            {
                return;
            }

            // When the user declines the replacement, ViewModel.Image is cleared before the store
            // command runs.
            if (!this.GetIsOverwriteImage())
            {
                this.ViewModel.Image = null;
            }

            // Without a command, or when it cannot execute, OK does nothing further.
            if ((this.ViewModel.StoreCommand != null) && this.ViewModel.StoreCommand.CanExecute(null))
            {
                this.ViewModel.StoreCommand.Execute(newImageFile);
            }
        }

        private bool GetIsImageNameOk(Applications.ViewTypes.ImageFileViewType newImageFile)
        {
            // The trimmed text is written back, so the user sees the normalized name.
            this.currentPhotoTextBox.Text = this.currentPhotoTextBox.Text.Trim();

            if (this.currentPhotoTextBox.Text.Equals(string.Empty))
            {
                // An empty name is replaced by the localized prompt. Each further OK with the
                // prompt still in the box appends another "!" and fails again.
                this.currentPhotoTextBox.Text = new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "NameEingeben").ResolveValue();
                return false;
            }

            if (this.currentPhotoTextBox.Text.StartsWith(new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "NameEingeben").ResolveValue()))
            {
                this.currentPhotoTextBox.Text += "!";
                return false;
            }

            // Filenames may not contain following chars, which have special meaning on FileSystems or are special chars in SQL databases
            var notAllowedChars = new[] { "'", "?", "!" };
            // Only the first forbidden character found is reported, and the name is left
            // unchanged.
            foreach (var notAllowedChar in notAllowedChars)
            {
                if (this.currentPhotoTextBox.Text.Contains(notAllowedChar))
                {
                    var headerLocTextExtension = new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "NotAllowed_Title");
                    var messageLocTextExtension = new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "NotAllowed_Text") { FormatSegment1 = notAllowedChar };
                    this.messageWindowService.ShowInfoMessage(headerLocTextExtension.ResolveValue(), messageLocTextExtension.ResolveValue());
                    return false;
                }
            }

            // The comparison ignores case, so "Foto.JPG" is kept as is while "Foto.png" becomes
            // "Foto.png.jpg".
            if (!this.currentPhotoTextBox.Text.ToLower().EndsWith(".jpg"))
            {
                this.currentPhotoTextBox.Text = this.currentPhotoTextBox.Text.Trim() + ".jpg";
            }

            // The check runs after ".jpg" is added, so the suffix counts toward the limit. A
            // 300-character name is cut to its first 251 characters, and the user must press OK
            // again.
            if (this.currentPhotoTextBox.Text.Length > 255)
            {
                var headerLocTextExtension = new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "Uberlange_Title");
                var messageLocTextExtension = new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "Uberlange") { FormatSegment1 = 255.ToString(CultureInfo.InvariantCulture) };
                this.messageWindowService.ShowInfoMessage(headerLocTextExtension.ResolveValue(), messageLocTextExtension.ResolveValue());
                this.currentPhotoTextBox.Text = this.currentPhotoTextBox.Text.Substring(0, 251);
                return false;
            }

            return true;
        }

        private bool GetIsOverwriteImage()
        {
            // && binds tighter than ||. When the image has no ImageFile but a non-empty Path, the
            // result is true without asking; otherwise the yes/no answer decides.
            return this.ViewModel.Image.ImageFile == null && !string.IsNullOrEmpty(this.ViewModel.Image.Path) ||
                   this.messageWindowService.ShowQuestionYesNo(new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "BildErsetzen_Title").ResolveValue(), new WPFLocalizeExtension.Extensions.LocTextExtension(DICTIONARY, "BildErsetzen_Text").ResolveValue());
        }

        private void UpdateSource(BitmapSource source)
        {
            // A full collection and wait for finalizers runs before every image swap, including
            // when source is null.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            if (source == null)
            {
                return;
            }

            // The wait cursor covers the assignment and layout pass. UpdateLayout refreshes
            // ActualWidth and ActualHeight, which the next Crop reads.
            this.Cursor = Cursors.Wait;
            this.CurrentPhoto.Source = source;
            this.CurrentPhoto.UpdateLayout();

            if (this.cropSelector != null)
            {
                // Keeps the adorner's brush image in step with the displayed bitmap.
                this.cropSelector.SetBrushImage(source);
            }

            this.Cursor = null;
        }

        private void ClearUndoStack()
        {
            this.undoStack.Clear();
            this.btnUndo.IsEnabled = false;
            this.ViewModel.UndoCount = 0;
        }

        private void Rotate(object sender, RoutedEventArgs e)
        {
            if (this.CurrentPhoto.Source != null)
            {
                var source = (BitmapSource)this.CurrentPhoto.Source;
                // The bitmap before rotation is pushed, so Undo returns to it.
                this.undoStack.Push(source);
                this.ViewModel.UndoCount = this.undoStack.Count;
                this.UpdateSource(CommonUtils.RotateBitmapSource(source, 90));

                if (!this.btnUndo.IsEnabled)
                {
                    this.btnUndo.IsEnabled = true;
                }

                this.HideRubberband();

                //reset buttonstate
                this.btnCrop.IsEnabled = false;
            }
        }

        private void BlackAndWhite(object sender, RoutedEventArgs e)
        {
        }

        private void Crop(object sender, RoutedEventArgs e)
        {
            if (this.CurrentPhoto.Source != null)
            {
                var source = this.CurrentPhoto.Source as BitmapSource;

                this.undoStack.Push(source);
                this.ViewModel.UndoCount = this.undoStack.Count;

                // Maps the selection from display units to source pixels, truncating through the
                // int casts. Example: the photo is shown 400 wide and the source is 1600 pixels
                // wide, so a selection at X 50 with width 100 becomes X 200 with width 400.
                var cropRectangle = new Int32Rect();
                cropRectangle.X = (int)(this.cropSelector.SelectRect.X * source.PixelWidth / this.CurrentPhoto.ActualWidth);
                cropRectangle.Y = (int)(this.cropSelector.SelectRect.Y * source.PixelHeight / this.CurrentPhoto.ActualHeight);
                cropRectangle.Width = (int)(this.cropSelector.SelectRect.Width * source.PixelWidth / this.CurrentPhoto.ActualWidth);
                cropRectangle.Height = (int)(this.cropSelector.SelectRect.Height * source.PixelHeight / this.CurrentPhoto.ActualHeight);

                var cb = new CroppedBitmap(source, cropRectangle);
                this.UpdateSource(cb);

                // Splits the name on '.' and rebuilds it from the first two parts, adding "jpg"
                // when there is no dot. Example: "Haus.jpg" cropped at 200,100 with size 400x300
                // becomes "Haus_200_100_400_300.jpg".
                var tmp = this.currentPhotoTextBox.Text.Contains(".") ? this.currentPhotoTextBox.Text.Split('.') : new[] { this.currentPhotoTextBox.Text, "jpg" };
                // Built from the CroppedBitmap's SourceRect, so the name records the pixel
                // rectangle that was actually used.
                var extension = "_" +
                                cb.SourceRect.X + "_" +
                                cb.SourceRect.Y + "_" +
                                cb.SourceRect.Width + "_" +
                                cb.SourceRect.Height;

                this.currentPhotoTextBox.Text = tmp[0] + extension + "." + tmp[1];

                this.HideRubberband();

                //reset buttonstate
                this.btnCrop.IsEnabled = false;

                if (!this.btnUndo.IsEnabled)
                {
                    this.btnUndo.IsEnabled = true;
                }
            }
        }

        private void Undo(object sender, RoutedEventArgs e)
        {
            if (this.undoStack.Count > 0)
            {
                // Each pop restores one earlier bitmap. The file name set by Crop stays as it is.
                this.UpdateSource(this.undoStack.Pop());
            }

            if (this.undoStack.Count == 0)
            {
                this.btnUndo.IsEnabled = false;
            }

            // Runs even when the stack was already empty, keeping UndoCount in step with the
            // stack.
            this.ViewModel.UndoCount = this.undoStack.Count;

            this.HideRubberband();

            //reset buttonstate
            this.btnCrop.IsEnabled = false;
        }

        #region private helpmethods

        private void HideRubberband()
        {
            // The adorner is absent before an image is loaded and after unload.
            if (this.cropSelector == null)
            {
                return;
            }

            if (this.cropSelector.Rubberband.Visibility == Visibility.Visible)
            {
                this.cropSelector.Rubberband.Visibility = Visibility.Hidden;
            }
        }

        #endregion

        void IShowEditPicturesView.Close()
        {
            // Goes through Window.Close, so the Closed handler's collection also runs when the
            // view model closes the window.
            this.Close();
        }
    }
}
