/*
 * Drives a file browser that lists the directories and files under a selected directory and lets
 * the user collect files into a selection. SetAvailableDirectories and SetAvailableFiles each
 * clear and refill one collection from the file system, but they hand that work as a delegate,
 * together with SelectedDirectory, to an animation method of the view. Listing a non-root
 * directory also points two FileSystemWatchers at it and at its parent, and every change they
 * report reruns both listings. Extensions is shared state: the SelectedFile and SelectedDirectory
 * getters copy it onto the returned item, and its active entries decide which files are listed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.Views;
using MobileClientXT.Domain.Catalogs;
using System.Waf.Applications;
using System.Windows.Input;

namespace MobileClientXT.Applications.ViewModels
{
    public class SelectFilesViewModel : ViewModel<ISelectFilesView>
    {
        #region Properties
        #region Commands
        private ICommand abortProcessCommand;
        /// <summary>
        /// Beenden des Vorganges
        /// </summary>
        public ICommand AbortProcessCommand
        {
            get { return abortProcessCommand; }
            set
            {
                if (abortProcessCommand != value)
                {
                    abortProcessCommand = value;
                    RaisePropertyChanged("AbortProcessCommand");
                }
            }
        }

        private ICommand backCommand;
        /// <summary>
        /// Zurück
        /// </summary>
        public ICommand BackCommand
        {
            get { return backCommand; }
            set
            {
                if (backCommand != value)
                {
                    backCommand = value;
                    RaisePropertyChanged("BackCommand");
                }
            }
        }

        private ICommand storeCommand;
        /// <summary>
        /// Speichern nach Änderungen für Adresslisten
        /// </summary>
        public ICommand StoreCommand
        {
            get { return storeCommand; }
            set
            {
                if (storeCommand != value)
                {
                    storeCommand = value;
                    RaisePropertyChanged("StoreCommand");
                }
            }
        }

        private ICommand addFileCommand;
        /// <summary>
        /// Hinzufügen einer Datei in die Liste der ausgewählten Dateien
        /// </summary>
        public ICommand AddFileCommand
        {
            get { return addFileCommand; }
            set
            {
                if (addFileCommand != value)
                {
                    addFileCommand = value;
                    RaisePropertyChanged("AddFileCommand");
                }
            }
        }

        private ICommand deleteFileCommand;
        /// <summary>
        /// Entfernt eine Datei aus der Liste der ausgewählten Dateien
        /// </summary>
        public ICommand DeleteFileCommand
        {
            get { return deleteFileCommand; }
            set
            {
                if (deleteFileCommand != value)
                {
                    deleteFileCommand = value;
                    RaisePropertyChanged("DeleteFileCommand");
                }
            }
        }

        private ICommand deleteDokumentArtZuordnungCommand;
        /// <summary>
        /// Entfernt ein der Datei zugeordnete Dokumentenart
        /// </summary>
        public ICommand DeleteDokumentArtZuordnungCommand
        {
            get { return deleteDokumentArtZuordnungCommand; }
            set
            {
                if (deleteDokumentArtZuordnungCommand != value)
                {
                    deleteDokumentArtZuordnungCommand = value;
                    RaisePropertyChanged("DeleteDokumentArtZuordnungCommand");
                }
            }
        }
        #endregion

        /// <summary>
        /// Indicator ob der Verarbeitungsprozess nach der Datenauswahl fortgesetzt wird
        /// </summary>
        private bool isDataStore;
        public bool IsDataStore
        {
            get { return isDataStore; }
            set { if (isDataStore != value) { isDataStore = value; RaisePropertyChanged("IsDataStore"); } }
        }

        /// <summary>
        /// Indicator ob der Backgroundworker in Aktion ist
        /// </summary>
        private bool isBusy;
        public bool IsBusy
        {
            get { return isBusy; }
            set { if (isBusy != value) { isBusy = value; RaisePropertyChanged("IsBusy"); } }
        }

        /// <summary>
        /// Liste der ein- und ausschließbaren Dateierweiterungen zur aktuellen Suche
        /// </summary>
        private List<DataFileExtensionViewType> extensions;
        public List<DataFileExtensionViewType> Extensions
        {
            get { return extensions; }
            set
            {
                if (extensions != value)
                {
                    extensions = value;
                    RaisePropertyChanged("Extensions");
                }
            }
        }

        /// <summary>
        /// Liste der ein- und ausschließbaren Dokumentenarten
        /// </summary>
        private List<DokumentArtCatalogEntry> dokumentArten;
        public List<DokumentArtCatalogEntry> DokumentArten
        {
            get { return dokumentArten; }
            set
            {
                if (dokumentArten != value)
                {
                    dokumentArten = value;
                    RaisePropertyChanged("DokumentArten");
                }
            }
        }

        private bool isFilterSelect;
        public bool IsFilterSelect
        {
            get { return isFilterSelect; }
            set
            {
                if (isFilterSelect != value)
                {
                    isFilterSelect = value;
                    RaisePropertyChanged("IsFilterSelect");
                }
            }
        }

        /// <summary>
        /// Die zu überprüfende Datei
        /// </summary>
        private DataFileViewType selectedFile;
        /// <summary>
        /// Each read assigns the current Extensions list to the item before returning it, so the
        /// item carries the list held here at read time, even if Extensions was replaced after the
        /// item was selected.
        /// </summary>
        public DataFileViewType SelectedFile
        {
            get
            {
                if (selectedFile != null)
                    selectedFile.Extensions = Extensions;

                return selectedFile;
            }
            set
            {
                // The field is not assigned directly: the assignment, the thumbnail and the
                // notification sit inside the delegate given to the view's FileAnimation, so they
                // take effect only when the view invokes it; until then SelectedFile still returns
                // the previous item.
                if (selectedFile != value)
                    ViewCore.FileAnimation(delegate
                    {
                        selectedFile = value;
                        // A thumbnail is built only for a non-null item, so clearing the selection
                        // passes null through without a call.
                        if (selectedFile != null) selectedFile.SetThumbnail();
                        RaisePropertyChanged("SelectedFile");
                    }, value);
            }
        }

        /// <summary>
        /// Die zu Überprüfende Navigationsdatei/Directory
        /// </summary>
        private DataFileViewType selectedDirectory;
        public DataFileViewType SelectedDirectory
        {
            // Same as SelectedFile: each read pushes the current Extensions onto the directory
            // item, which SetAvailableDirectories then copies to every subdirectory entry.
            get
            {
                if (selectedDirectory != null)
                    selectedDirectory.Extensions = Extensions;

                return selectedDirectory;
            }
            set
            {
                // Setting a new directory only notifies; the listings are refreshed only when
                // SetAvailableDirectories and SetAvailableFiles are called.
                if (selectedDirectory != value)
                {
                    selectedDirectory = value;
                    RaisePropertyChanged("SelectedDirectory");
                }
            }
        }

        /// <summary>
        /// Die Liste der ausgewählten Dateien
        /// </summary>
        private ObservableCollection<DataFileViewType> selectedFiles;
        public ObservableCollection<DataFileViewType> SelectedFiles
        {
            get { return selectedFiles; }
            set
            {
                if (selectedFiles != value)
                {
                    selectedFiles = value;
                    RaisePropertyChanged("SelectedFiles");
                }
            }
        }

        /// <summary>
        /// Die Liste der verfügbaren Dateien
        /// </summary>
        private ObservableCollection<DataFileViewType> availableFiles;
        public ObservableCollection<DataFileViewType> AvailableFiles
        {
            get { return availableFiles; }
            set { if (availableFiles != value) { availableFiles = value; RaisePropertyChanged("AvailableFiles"); } }
        }

        /// <summary>
        /// Die Liste der verfügbaren Navigationsdateien/Directories
        /// </summary>
        private ObservableCollection<DataFileViewType> availableDirectories;
        public ObservableCollection<DataFileViewType> AvailableDirectories
        {
            get { return availableDirectories; }
            set
            {
                if (availableDirectories != value)
                {
                    availableDirectories = value;
                    RaisePropertyChanged("AvailableDirectories");
                }
            }
        }

        /// <summary>
        ///  Zu überwachendes Directory
        /// </summary>
        private FileSystemWatcher fsw;
        /// <summary>
        /// Second watcher, aimed at the parent of the listed directory, so creating, deleting or
        /// renaming the listed directory itself or one of its siblings also refreshes both lists.
        /// </summary>
        private FileSystemWatcher dsw;

        /// <summary>
        /// Mein Dokumentenverzeichnis
        /// </summary>
        public string MyDocuments { get; set; }

        /// <summary>
        /// MyPictures, MyStartupDir and MyDocuments become favourite entries at the top of the
        /// directory list, each only when it is non-empty and the directory exists at the time of
        /// listing.
        /// </summary>
        public string MyPictures { get; set; }

        public string MyStartupDir { get; set; }
        #endregion

        public int MaxImageSize = 1600;

        /// <summary>
        /// Leaves every collection null; AvailableDirectories and AvailableFiles have to be
        /// assigned before either listing method runs, because both start with Clear.
        /// </summary>
        public SelectFilesViewModel(ISelectFilesView view)
            : base(view)
        {

        }

        public void SetAvailableDirectories()
        {
            // The delegate works on the DataFileViewType the view passes back, not on
            // SelectedDirectory read inside it, and errors are written to that item's Remark
            // instead of being thrown.
            ViewCore.DirectoryAnimation(delegate(DataFileViewType dataFile)
            {
                 // Cleared before the null check, so a null item or one with an empty path leaves
                 // an empty list.
                 AvailableDirectories.Clear();

                 if (dataFile == null || string.IsNullOrEmpty(dataFile.Path)) return;
                 var dir = new DirectoryInfo(dataFile.Path);
                try
                {
                    // Windows | Drive(s)
                    if (dir.Parent == null)
                    {
                        // At a drive root Parent is null, so the list shows one Drive entry per
                        // logical drive, e.g. "Drive C:\", instead of subdirectories, and no
                        // watcher is set in this case.
                        foreach (string drive in Directory.GetLogicalDrives())
                            AvailableDirectories.Add(new DataFileViewType(drive, null, DataFileType.Drive) { Name = "Drive " + drive });
                    }
                    else
                    {
                        // Current | Verzeichnis
                        try
                        {
                            // An inaccessible directory makes GetDirectories throw; the inner
                            // catch writes the message to Remark, and the favourites below are
                            // still added.
                            DirectoryInfo[] directorys = dir.GetDirectories();
                            // Each subdirectory entry is typed Standard and receives the browsed
                            // item's Extensions before SetFileInfo(true, null) runs on it.
                            foreach (var dataFileViewType in from d in directorys select new DataFileViewType(d.FullName, null, DataFileType.Standard) { Extensions = dataFile.Extensions })
                            {
                                dataFileViewType.SetFileInfo(true, null);
                                AvailableDirectories.Add(dataFileViewType);
                            }
                            // Entry for the current directory itself, typed Parent.
                            var dirInfo = new DataFileViewType(dir.FullName, null, DataFileType.Parent) { Extensions = dataFile.Extensions };
                            dirInfo.SetFileInfo(true, null);
                            // Watching starts only after the subdirectories were read without
                            // error.
                            SetWatch(dir);
                            // Inserted at index 0, after which GoUp is inserted before it, so the
                            // order becomes GoUp, current directory, subdirectories.
                            AvailableDirectories.Insert(0, dirInfo);
                            // Up | Uebergeordnetes Verzeichnis
                            AvailableDirectories.Insert(0, new DataFileViewType(dir.Parent.FullName, null, DataFileType.GoUp));
                        }
                        catch (Exception e) { dataFile.Remark = e.Message; }
                    }
                    
                    // My Docs | Dokumente Directory
                    if (!string.IsNullOrEmpty(MyDocuments) && Directory.Exists(MyDocuments))
                        AvailableDirectories.Insert(0, new DataFileViewType(MyDocuments, null, DataFileType.Favorit));
                    // Each favourite is inserted at index 0, so the last one ends up first:
                    // MyStartupDir, MyPictures, MyDocuments, followed by GoUp or the drives.
                    if (!string.IsNullOrEmpty(MyPictures) && Directory.Exists(MyPictures))
                        AvailableDirectories.Insert(0, new DataFileViewType(MyPictures, null, DataFileType.Favorit));
                    if (!string.IsNullOrEmpty(MyStartupDir) && Directory.Exists(MyStartupDir))
                        AvailableDirectories.Insert(0, new DataFileViewType(MyStartupDir, null, DataFileType.Favorit));
                }
                catch (Exception e)
                {
                    // A failure here, such as while listing drives, goes to Remark; entries
                    // already added before it stay in the list.
                    dataFile.Remark = e.Message;
                }
            }, SelectedDirectory);
        }

        public void SetAvailableFiles()
        {
            // Built like SetAvailableDirectories: the view receives the delegate with
            // SelectedDirectory and calls it with the item to list.
            ViewCore.DirectoryFileAnimation(delegate(DataFileViewType dataFile)
            {
                AvailableFiles.Clear();

                // Cleared before the check, so a null item or an empty path results in an empty
                // file list.
                if (dataFile == null || string.IsNullOrEmpty(dataFile.Path)) return;
                try
                {
                    // Child Directories
                    foreach (string directory in Directory.GetDirectories(dataFile.Path))
                    {
                        // Subdirectories come first, as Standard entries, before any file.
                        try
                        {
                            AvailableFiles.Add(new DataFileViewType(directory, null, DataFileType.Standard));
                        }
                        catch (Exception e)
                        {
                            // A failing entry is replaced by a placeholder named after the browsed
                            // directory (Path.GetFileName of its path) with the exception message
                            // as Remark, so the listing goes on with the next entry.
                            AvailableFiles.Add(new DataFileViewType(Path.GetFileName(dataFile.Path), null, false) { Remark = e.Message });
                        }
                    }

                    // Akzeptierte Dateien
                    // Leere "zugelassene", aktive Filter uebergangen
                    if (dataFile.Extensions != null && dataFile.Extensions.Any()
                        && dataFile.Extensions.Any(e => e.Type == FileType.All && !e.IsActive))
                    {
                        // The filtered branch runs only when Extensions contains an inactive entry
                        // of type All, meaning "all files" is switched off; then only files of
                        // active user-defined extensions are listed, one extension after another.
                        // A null or empty list, an active All entry or no All entry at all leads
                        // to the else branch with every file.
                        foreach (
                        string file in from extension in dataFile.Extensions.Where(e => e.IsUser && e.IsActive)
                                        from file in Directory.EnumerateFiles(dataFile.Path, extension.Filter, SearchOption.TopDirectoryOnly)
                                        where file.EndsWith(extension.Filter.Substring(1), StringComparison.OrdinalIgnoreCase)
                                        select file
                        )
                        {
                            // The where clause drops names that the three-letter pattern rule of
                            // EnumerateFiles lets through: with Filter "*.htm" EnumerateFiles also
                            // returns page.html, which EndsWith(".htm") then rejects. Substring(1)
                            // assumes a pattern starting with exactly one wildcard character.
                            try
                            {
                                AvailableFiles.Add(new DataFileViewType(file, null, DataFileType.Standard));
                            }
                            catch (Exception e)
                            {
                                AvailableFiles.Add(new DataFileViewType(Path.GetFileName(dataFile.Path), null, false) { Remark = e.Message });
                            }
                        }
                    }
                    else
                    {
                        // Every file directly in the directory, without subfolders, in the order
                        // GetFiles returns them.
                        foreach (string file in Directory.GetFiles(dataFile.Path))
                        {
                            try
                            {
                                AvailableFiles.Add(new DataFileViewType(file, null, DataFileType.Standard));
                            }
                            catch (Exception e)
                            {
                                AvailableFiles.Add(new DataFileViewType(Path.GetFileName(dataFile.Path), null, false) { Remark = e.Message });
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure of the listing itself, such as denied access, goes to the browsed
                    // item's Remark and keeps whatever was added so far.
                    dataFile.Remark = e.Message;
                }
            }, SelectedDirectory);
        }

        /// <summary>
        /// Creates both watchers on first use and then moves them to the directory and its parent;
        /// every event of either watcher reruns both listing methods in full.
        /// </summary>
        private void SetWatch(DirectoryInfo directory)
        {
            if (fsw == null)
            {
                fsw = new FileSystemWatcher();
                fsw.Filter = "*.*";
                // LastWrite is not in the filter, so editing a file's contents does not trigger a
                // refresh; creations, deletions, renames and creation-time changes do.
                fsw.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.CreationTime;
                fsw.Created += (sender, e) =>
                {
                    SetAvailableDirectories();
                    SetAvailableFiles();
                };
                fsw.Changed += (sender, e) =>
                {
                    SetAvailableDirectories();
                    SetAvailableFiles();
                };
                fsw.Deleted += (sender, e) =>
                {
                    SetAvailableDirectories();
                    SetAvailableFiles();
                };
                fsw.Renamed += (sender, e) =>
                {
                    SetAvailableDirectories();
                    SetAvailableFiles();

                };
            }

            if (dsw == null)
            {
                dsw = new FileSystemWatcher();
                dsw.Filter = "*.*";
                dsw.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.CreationTime;
                dsw.Created += (sender, e) =>
                {
                    SetAvailableDirectories();
                    SetAvailableFiles();
                };
                dsw.Changed += (sender, e) =>
                {
                    SetAvailableDirectories();
                    SetAvailableFiles();
                };
                dsw.Deleted += (sender, e) =>
                {
                    SetAvailableDirectories();
                    SetAvailableFiles();
                };

                dsw.Renamed += (sender, e) =>
                {
                    SetAvailableDirectories();
                    SetAvailableFiles();
                };
            }

            try
            {
                // Returns early when the directory no longer exists or fsw already watches it, so
                // listing the same directory again leaves both watchers untouched; string.Equals
                // is case-sensitive here, so C:\Data and c:\data count as different paths.
                if (!directory.Exists || string.Equals(fsw.Path, directory.FullName)) return;
                // Raising is switched off before Path changes and switched on again once the new
                // path is set.
                fsw.EnableRaisingEvents = false;
                fsw.Path = directory.FullName;
                fsw.EnableRaisingEvents = true;

                // dsw is disabled before the parent check, so if the parent is missing it stays
                // off and only fsw keeps watching.
                dsw.EnableRaisingEvents = false;
                if (directory.Parent == null || !directory.Parent.Exists) return;
                // An ArgumentException from a path setter lands in the empty catch below; if it
                // happens after a watcher was disabled, that watcher stays off.
                dsw.Path = directory.Parent.FullName;
                dsw.EnableRaisingEvents = true;

                
            }
            catch (ArgumentException) { }
        }

        /// <summary>
        /// Forwards to the view; called without an argument it passes true.
        /// </summary>
        public void SetIsFileSelection(bool isFileSelection = true)
        {
            ViewCore.SetIsFileSelection(isFileSelection);
        }
    }
}
