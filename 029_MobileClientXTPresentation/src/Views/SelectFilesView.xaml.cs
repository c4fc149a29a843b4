/*
 * Lets the user browse directories and files. List selections and double-clicks set SelectedFile
 * or SelectedDirectory on SelectFilesViewModel and ask it to rebuild its lists. Fade animations
 * give the view model a moment to swap content while the target is invisible. A double-click on a
 * file entry hands the add-file command to a BackgroundWorker that waits for the last
 * FileAnimation fade-out before running it. A filter popup edits the view model's Extensions, and
 * the lists are rebuilt only when the popup closes after a change.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Artefact.Animation;
using MobileClientXT.Applications.Views;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Foundation;
using MobileClientXT.Presentation.Services;

namespace MobileClientXT.Presentation.Views
{
    /// <summary>
    /// Interaction logic for SelectFilesView.xaml
    /// </summary>
    public partial class SelectFilesView : UserControl, ISelectFilesView
    {
        /// <summary>
        /// Runs Wait4Animation2Finish in the background, then the passed action in DoFinishAction;
        /// while it is busy, further double-clicks are ignored.
        /// </summary>
        private readonly BackgroundWorker animationWaitor;

        /// <summary>
        /// Only FileAnimation sets this to false, and any completed fade-out sets it to true. It
        /// also starts false, so a double-click before the first fade-out waits for one.
        /// </summary>
        private bool animCompleted;

        /// <summary>
        /// Lets FilterPopup_Closed rebuild the lists once per closing, and only if a filter box
        /// changed.
        /// </summary>
        private bool filterChanged = false;

        private SelectFilesViewModel ViewModel
        {
            get { return this.GetMobilViewModel<SelectFilesViewModel>(); }
        }

        /// <summary>
        /// False while FilterCheckedChanged applies its own IsActive changes, so nested calls skip
        /// the cascade.
        /// </summary>
        private bool isRaiseCheckedChanged = true;

        /// <summary>
        /// ctor
        /// </summary>
        public SelectFilesView()
        {
            InitializeComponent();

            animationWaitor = new BackgroundWorker();
            animationWaitor.DoWork += Wait4Animation2Finish;
            animationWaitor.RunWorkerCompleted += DoFinishAction;
        }

        /// <summary>
        /// The action comes back through e.Result from the DoWork handler; a missing or non-Action
        /// argument leaves Result null, and nothing runs.
        /// </summary>
        private void DoFinishAction(object sender, RunWorkerCompletedEventArgs e)
        {
            Action doAction = e.Result as Action;
            if (doAction != null)
            {
                doAction();            
            }
        }

        private void Wait4Animation2Finish(object sender, DoWorkEventArgs e)
        {
            e.Result = e.Argument as Action;
            // Polls every 10 ms on the worker thread with no timeout, so the action waits for as
            // long as no fade-out completes.
            while (!animCompleted)
            {
                Thread.Sleep(10);
            }
        }

        private void FileView_OnLoaded(object sender, RoutedEventArgs e)
        {
            CommonUtils.CanContinueLoading(GetType(), DataContext);
        }

        /// <summary>
        /// FadeIn/Out Animation
        /// </summary>
        /// <param name="fadeObject">object to animate</param>
        /// <param name="changeAction">Action for object changing</param>
        /// <param name="dataFile">data to change</param>
        private void FadeInOutAnimation(object fadeObject, Action<DataFileViewType> changeAction, DataFileViewType dataFile)
        {
            // Fades alpha to 0 over 0.2; the change runs only once the target is invisible, and
            // then the target fades back to 1.
            var f = ArtefactAnimator.AddEase(fadeObject, "alpha", 0, 0.2);
            f.Complete += (easeobject, percent) =>
            {
                if (changeAction != null)
                {
                    changeAction(dataFile);
                }

                animCompleted = true;
                ArtefactAnimator.AddEase(fadeObject, "alpha", 1, 0.2);
            };
        }
        #region ISelectFilesView Member
        /// <summary>
        /// Animates the file view and loads the view model
        /// </summary>
        /// <param name="changeAction">Load Viewmodel action</param>
        /// <param name="dataFile">DataModel</param>
        public void FileAnimation(Action<DataFileViewType> changeAction, DataFileViewType dataFile)
        {
            // Resetting the flag makes a pending or later double-click wait until this fade-out
            // has finished and the change has run.
            animCompleted = false;
            FadeInOutAnimation(gFileView, changeAction, dataFile);
        }

        /// <summary>
        /// Unlike FileAnimation, this leaves animCompleted as it is, although its fade-out still
        /// sets it to true.
        /// </summary>
        public void DirectoryFileAnimation(Action<DataFileViewType> changeAction, DataFileViewType dataFile)
        {
            FadeInOutAnimation(lbFilesDirectories, changeAction, dataFile);
        }

        public void DirectoryAnimation(Action<DataFileViewType> changeAction, DataFileViewType dataFile)
        {
            FadeInOutAnimation(lbDirectories, changeAction, dataFile);
        }

        public void SetIsFileSelection(bool isFileSelect = true)
        {         
            // The selected-files column and row get a star share only when SelectedFiles is not
            // null and file selection is on; otherwise both collapse to zero.
            selectedFilesColumn.Width = ViewModel.SelectedFiles != null && isFileSelect
               ? new GridLength(1, GridUnitType.Star)
               : new GridLength(0);

            selectedFilesRow.Height = ViewModel.SelectedFiles != null && isFileSelect
                ? new GridLength(1, GridUnitType.Star)
                : new GridLength(0);

            btnAddFile.Visibility = isFileSelect ? Visibility.Visible : Visibility.Collapsed; 
        }

        #endregion

        private void lbDirectories_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox lb = sender as ListBox;
            // An empty selection clears SelectedFile, so the file view shows nothing.
            if (lb == null || lb.SelectedItem == null)
            {
                 ViewModel.SelectedFile = null;
                 return;
            }

            DataFileViewType file = lb.SelectedItem as DataFileViewType;
            if (file != null)
            {
                ViewModel.SelectedDirectory = file;     //set directory path
                // Only directories and drives rebuild the lists; any other entry just becomes the
                // directory path and the selected file.
                if (file.Type == DataFileType.Directory || file.Type == DataFileType.Drive)
                {
                    ViewModel.SetAvailableDirectories();  //ajust view
                }
            }

            //set file view path             
            ViewModel.SelectedFile = file;
        }

        private void lbFilesDirectories_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox lb = sender as ListBox;
            if (lb == null || lb.SelectedItem == null)
            {
                ViewModel.SelectedFile = null;
                return;                
            }

            DataFileViewType file = lb.SelectedItem as DataFileViewType;
            if (file != null)
            {
                // Only available standard or image files become the directory path and rebuild the
                // lists; other items only become SelectedFile.
                if (file.Type == DataFileType.Standard || file.Type == DataFileType.Image)
                {
                    if (file.IsAvailable)
                    {
                        ViewModel.SelectedDirectory = file;                     //set directory path
                        ViewModel.SetAvailableDirectories();  //ajust view
                    }
                }
            }

            //Set file to view
            ViewModel.SelectedFile = file;            
        }

        private void gFilesItem_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The file is read at click time, so the command acts on it even if the selection
            // changes while the worker waits.
            DataFileViewType file = ViewModel.SelectedFile;
            if (e.ClickCount == 2)
            {
                //fire add file command
                if (!animationWaitor.IsBusy)
                {
                    animationWaitor.RunWorkerAsync(new Action(() =>
                        {
                            // Runs when the worker completes, after the fade-out, so CanExecute is
                            // checked then and not at click time.
                            if (ViewModel.AddFileCommand != null && ViewModel.AddFileCommand.CanExecute(file))
                            {
                                ViewModel.AddFileCommand.Execute(file);
                            }
                        }));
                }
            }
        }

        private void gFileItem_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Starts the selected path through the shell, maximised, so the system's default
            // handler for that file opens it.
            if (e.ClickCount == 2 && ViewModel.SelectedFile != null)
            {
               //open file in external application to view
               System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(ViewModel.SelectedFile.Path)
               {
                   WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized
               });                
            }
        }

        private void gDirectoryItem_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking an entry whose type is neither Standard nor None makes it the
            // directory path and rebuilds the lists.
            if (e.ClickCount == 2 && 
                ViewModel.SelectedFile != null && 
                ViewModel.SelectedFile.Type != DataFileType.Standard && 
                ViewModel.SelectedFile.Type != DataFileType.None)
            {
                ViewModel.SelectedDirectory = ViewModel.SelectedFile;   //set directory path
                ViewModel.SetAvailableDirectories();                    //ajust view
            }
        }

        private void ButtonShowFilter_OnClick(object sender, RoutedEventArgs e)
        {
            FilterPopup.IsOpen = true;
        }

        private void ButtonCloseFilter_OnClick(object sender, RoutedEventArgs e)
        {
            FilterPopup.IsOpen = false;
            e.Handled = true;
        }

        private void FilterCheckedChanged(object sender, RoutedEventArgs e)
        {
            CheckBox fileTypeCheckBox = sender as CheckBox;
            // This is set before the guard, so changes made by the cascade below also count.
            filterChanged = true;
            if (fileTypeCheckBox != null && isRaiseCheckedChanged)
            {
                isRaiseCheckedChanged = false;
                DataFileExtensionViewType filter = fileTypeCheckBox.DataContext as DataFileExtensionViewType;
                if (filter != null)
                {
                    // Unchecking a user filter turns off the built-in filters of its type and the
                    // All filter; checking one changes nothing else.
                    if (filter.IsUser)
                    {
                        if (!filter.IsActive)
                        {
                            foreach (DataFileExtensionViewType t in
                                ViewModel.Extensions.Where(f => !f.IsUser && (f.Type == filter.Type || f.Type == FileType.All)))
                            {
                                t.IsActive = false;
                            }   
                        }
                    }
                    else
                    {
                        // For a built-in filter, the user filters of its type follow the box, and
                        // the All entry joins when filter.IsActive is false; if the box is All
                        // itself, every extension follows. For example, with Image unchecked and
                        // inactive, the user Image filters and All are turned off.
                        foreach (DataFileExtensionViewType t in
                                ViewModel.Extensions.Where(f => (f.IsUser && f.Type == filter.Type) || (f.Type == FileType.All && filter.IsActive == false) || filter.Type == FileType.All))
                        {
                            t.IsActive = fileTypeCheckBox.IsChecked == true;
                        }

                    }
                }
                isRaiseCheckedChanged = true;
            }
        }

        private void FilterPopup_Closed(object sender, EventArgs e)
        {
            // The flag is cleared first, and both lists are rebuilt only if a box changed while
            // the popup was open.
            if (filterChanged)
            {
                filterChanged = false;
                ViewModel.SetAvailableDirectories();
                ViewModel.SetAvailableFiles();                
            }
        }
    }
}
