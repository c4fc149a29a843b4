/*
 * Runs a file-selection screen whose commands, view model, transition and directory watcher are
 * built once in the constructor. One of two StartSelectFiles overloads then prepares the start
 * directory, extension filters and document-type catalog, and shows the view. The directory-only
 * overload clears ownerId, so storing only reports the chosen path to the caller. The owner
 * overload loads the owner's generic attachments; storing then writes new ones and deletes or
 * marks removed ones. ownerId, allowAbort and alreadyAssignedFileIds are set by the Start methods
 * and read by the store, exit and abort handlers, so a Start call must come first.
 */
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using System.Waf.Applications;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.ComponentModel.Composition.Hosting;
using System.Windows;

namespace MobileClientXT.Applications.Controllers.SelectFilesControllers
{
  /// <summary>
  /// Bildet den Dateiauswahlprozess der Anwendung ab
  /// </summary>
  public class SelectFilesController : BaseController
  {
    /// <summary>
    /// Process name passed to every Raise* event so the parent can tell which process is reporting.
    /// </summary>
    public const String PROCESS_SELECT_FILES = "SelectFiles";

    /// <summary>
    /// Source of all localized captions, questions and extension names used below.
    /// </summary>
    private I18N i18N = new I18N("MobileClientXT.Applications:Loc.SelectFilesControllerRes");

    /// <summary>
    /// Null in directory mode; a non-empty value switches StoreSelectedFiles to writing attachments
    /// for this owner.
    /// </summary>
    private String ownerId;
    /// <summary>
    /// Enables the abort command. When storing, it also picks temporary or normal state for new
    /// files, and immediate deletion or marking for removed ones.
    /// </summary>
    private Boolean allowAbort;
    private ICatalogEntryRepository catalogEntryRepository;
    private IAttachedFileRepository attachedFileRepository;
    private SelectFilesViewModel selectFilesViewModel;
    private ProcessTransition showSelectFilesTransition;

    /// <summary>
    /// Objektinitialisierung
    /// </summary>
    /// <param name="container">System-Composition</param>
    public SelectFilesController(CompositionContainer container)
      : base(container)
    {
      // Dateiauswahl initialisieren
      InitializeFileSelection();
      catalogEntryRepository = container.GetExportedValue<ICatalogEntryRepository>();
      attachedFileRepository = container.GetExportedValue<IAttachedFileRepository>();
    }

    #region Dateiauswahl

    private DelegateCommand leaveSelectCommand;
    private DelegateCommand abortProcessCommand;
    private DelegateCommand storeFilesCommand;
    private DelegateCommand addFileCommand;
    private DelegateCommand deleteFileCommand;
    private DelegateCommand deleteDokumentArtCommand;
    private System.IO.FileSystemWatcher fdirectoryWatch;
    /// <summary>
    /// Ids of the attachments loaded for the owner. StoreSelectedFiles removes each id that is
    /// still selected, so the ids left over are the files the user removed.
    /// </summary>
    private IList<String> alreadyAssignedFileIds;

    /// <summary>
    /// Initialisierung der Dateiauswahl
    /// </summary>
    private void InitializeFileSelection()
    {
      // The leave, delete-file and delete-document-type commands have no CanExecute predicate, so
      // the view can always invoke them.
      leaveSelectCommand = new DelegateCommand(ExitProcess);
      abortProcessCommand = new DelegateCommand(AbortProcess, CanAbortProcess);
      storeFilesCommand = new DelegateCommand(StoreSelectedFiles, CanStoreSelectedFiles);
      addFileCommand = new DelegateCommand(AddFile, CanAddFile);
      deleteFileCommand = new DelegateCommand(DeleteFile);
      deleteDokumentArtCommand = new DelegateCommand(DeleteDokumentArt);

      selectFilesViewModel = ViewFactoryService.CreateViewWithViewModel<SelectFilesViewModel>();
      selectFilesViewModel.BackCommand = leaveSelectCommand;
      selectFilesViewModel.AbortProcessCommand = abortProcessCommand;
      selectFilesViewModel.StoreCommand = storeFilesCommand;
      selectFilesViewModel.AddFileCommand = addFileCommand;
      selectFilesViewModel.DeleteFileCommand = deleteFileCommand;
      selectFilesViewModel.DeleteDokumentArtZuordnungCommand = deleteDokumentArtCommand;

      // Lets a new SelectedFile re-check the add command, and lets a new SelectedDirectory reload
      // the file list and move the watcher.
      selectFilesViewModel.PropertyChanged += HandleFileViewModelPropertyChanged;

      showSelectFilesTransition = new ProcessTransition(selectFilesViewModel.View);
      // Swiping forward stores the selection and swiping back leaves, the same as the store and
      // back commands.
      showSelectFilesTransition.SetSwipeCommand(SwipeFunction.sfNext, storeFilesCommand, false);
      showSelectFilesTransition.SetSwipeCommand(SwipeFunction.sfBack, leaveSelectCommand, false);

      selectFilesViewModel.AvailableDirectories = new ObservableCollection<DataFileViewType>();
      selectFilesViewModel.AvailableFiles = new ObservableCollection<DataFileViewType>();
      selectFilesViewModel.SelectedFiles = new ObservableCollection<DataFileViewType>();

      // The watcher gets no Path here and does not raise events yet;
      // HandleFileViewModelPropertyChanged sets its Path and enables it when a directory is
      // selected.
      fdirectoryWatch = new System.IO.FileSystemWatcher();
      fdirectoryWatch.Filter = "*.*";
      // FileName changes cover creating, deleting and renaming files; all three events route to
      // File_Changed.
      fdirectoryWatch.NotifyFilter = System.IO.NotifyFilters.FileName | System.IO.NotifyFilters.CreationTime;
      fdirectoryWatch.Created += new System.IO.FileSystemEventHandler(File_Changed);
      fdirectoryWatch.Deleted += new System.IO.FileSystemEventHandler(File_Changed);
      fdirectoryWatch.Renamed += new System.IO.RenamedEventHandler(File_Changed);
    }

    private void PrepareSelectFiles(String selectedDirectory = null, List<DataFileExtensionViewType> extensions = null)
    {
      // The requested directory is used only if it is non-empty, exists and passes CheckAccess.
      // Otherwise the configured FileDirectory is tried, and finally the Personal folder.
      if (String.IsNullOrEmpty(selectedDirectory) ||
          (new DirectoryInfo(selectedDirectory)).Exists == false ||
          CommonUtils.CheckAccess(selectedDirectory, true) == false)
      {
        selectedDirectory = ConfigurationService.GetUserSettings().FileDirectory;
        try
        {
          if (selectedDirectory != null)
          {
            DirectoryInfo di = new DirectoryInfo(selectedDirectory);
            if (!di.Exists)
            {
              selectedDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
          }
          else
          {
            selectedDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
          }
        }
        catch
        {
          selectedDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }
      }

      // A caller-supplied list is returned as is, with its entries' Name and Description
      // overwritten by PrepareExtensions.
      selectFilesViewModel.Extensions = PrepareExtensions(extensions);
      selectFilesViewModel.DokumentArten = catalogEntryRepository.ListAll<DokumentArtCatalogEntry>().ToList();
      selectFilesViewModel.SelectedDirectory = new DataFileViewType(selectedDirectory, null, DataFileType.Standard);
      selectFilesViewModel.SetAvailableDirectories();
      // SelectedFile starts as the directory entry, so storing before a file is picked returns the
      // directory path.
      selectFilesViewModel.SelectedFile = selectFilesViewModel.SelectedDirectory;
      // Each shortcut falls back to its special folder when the configured directory does not
      // exist.
      selectFilesViewModel.MyDocuments = Directory.Exists(ConfigurationService.GetUserSettings().DocumentDirectory) ? ConfigurationService.GetUserSettings().DocumentDirectory : Environment.GetFolderPath(Environment.SpecialFolder.Personal);
      selectFilesViewModel.MyPictures = Directory.Exists(ConfigurationService.GetUserSettings().PictureDirectory) ? ConfigurationService.GetUserSettings().PictureDirectory : Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

      // String.Equals compares ordinally and case-sensitively, so paths differing only in letter
      // case count as different. The start directory becomes MyStartupDir only if it exists and
      // differs from both shortcuts; otherwise MyStartupDir is null.
      if (Directory.Exists(selectedDirectory) &&
          !String.Equals(selectFilesViewModel.MyDocuments, selectedDirectory) &&
          !String.Equals(selectFilesViewModel.MyPictures, selectedDirectory))
      {
        selectFilesViewModel.MyStartupDir = selectedDirectory;
      }
      else
      {
        selectFilesViewModel.MyStartupDir = null;
      }
    }

    /// <summary>
    /// Befüllung der verfügbaren Dateik Endungen
    /// </summary>
    /// <param name="extensions"></param>
    private List<DataFileExtensionViewType> PrepareExtensions(List<DataFileExtensionViewType> extensions)
    {
      // With no list given, the defaults are three group entries with null filters (All, Office,
      // Image), then ten concrete patterns.
      if (extensions == null)
      {
        extensions = new List<DataFileExtensionViewType>();

        // The group entries must keep IsUser false, because the loop below would call Substring on
        // their null Filter.
        extensions.Add(new DataFileExtensionViewType(null, FileType.All) { IsUser = false });
        extensions.Add(new DataFileExtensionViewType(null, FileType.Office) { IsUser = false, IsActive = true });
        extensions.Add(new DataFileExtensionViewType(null, FileType.Image) { IsUser = false, IsActive = true });
        extensions.Add(new DataFileExtensionViewType("*.bmp", FileType.Image) { IsActive = true });
        extensions.Add(new DataFileExtensionViewType("*.doc", FileType.Office) { IsActive = true });
        extensions.Add(new DataFileExtensionViewType("*.docx", FileType.Office) { IsActive = true });
        extensions.Add(new DataFileExtensionViewType("*.jpg", FileType.Image) { IsActive = true });
        extensions.Add(new DataFileExtensionViewType("*.jpeg", FileType.Image) { IsActive = true });
        extensions.Add(new DataFileExtensionViewType("*.pdf", FileType.Office) { IsActive = true });
        extensions.Add(new DataFileExtensionViewType("*.png", FileType.Image) { IsActive = true });
        extensions.Add(new DataFileExtensionViewType("*.txt", FileType.Office) { IsActive = true });
        extensions.Add(new DataFileExtensionViewType("*.xls", FileType.Office) { IsActive = true });
        extensions.Add(new DataFileExtensionViewType("*.xlsx", FileType.Office) { IsActive = true });
      }

      foreach (DataFileExtensionViewType ext in extensions)
      {
        if (ext.IsUser)
        {
          // Substring(2) strips the leading "*." from the filter, so "*.docx" yields the name
          // argument "DOCX" and the description argument "docx".
          ext.Name = i18N.Loc("File_Name", ext.Filter.Substring(2).ToUpper());
          ext.Description = i18N.Loc("File_Description", ext.Filter.Substring(2), i18N.Loc(ext.Type.ToString()));
        }
        else
        {
          // Group entries use resource keys built from the type, for example "Office_Name" and
          // "Office_Description".
          ext.Name = i18N.Loc(ext.Type.ToString() + "_Name");
          ext.Description = i18N.Loc(ext.Type.ToString() + "_Description");
        }
      }

      return extensions;
    }

    /// <summary>
    /// Startet den Dateiauswahlprozess
    /// </summary>
    public void StartSelectFiles(String initialDirectory = null, List<DataFileExtensionViewType> extensions = null)
    {
      // Directory-only mode: the caller passes an optional start directory and extension list.
      PrepareSelectFiles(initialDirectory, extensions);

      // With ownerId null, StoreSelectedFiles skips all persistence; with allowAbort false, the
      // abort command is disabled.
      ownerId = null;
      allowAbort = false;

      selectFilesViewModel.IsDataStore = false;
      alreadyAssignedFileIds = new List<String>();
      showSelectFilesTransition.ProcessHeading = i18N.Loc("HEADING_DIRECTORY_SELECT");
      // This mode opens the view with an intermediate transition; the owner overload uses a
      // forward transition.
      ExecuteIntermediateTransition(showSelectFilesTransition);
      selectFilesViewModel.SetIsFileSelection(false);
      // Filter selection is offered only when the default extension list is in use.
      selectFilesViewModel.IsFilterSelect = (extensions == null);
    }

    /// <summary>
    /// Startet den Dateiauswahlprozess und arbeitet im Kontext der übergebenen OwnerId.
    /// Der Dateien werden nach erfolgreicher Bestätigung der Auswahl dieser OwnerId zugewiesen und verknüpft.
    /// </summary>
    /// <param name="ownerId"></param>
    public void StartSelectFiles(String ownerId, Boolean allowAbort)
    {
      // No arguments, so the start directory comes from the user settings or falls back to the
      // Personal folder.
      PrepareSelectFiles();

      this.ownerId = ownerId;
      this.allowAbort = allowAbort;

      selectFilesViewModel.IsDataStore = true;
      showSelectFilesTransition.ProcessHeading = i18N.Loc("HEADING_FILE_SELECT");
      ExecuteForwardTransition(showSelectFilesTransition);
      selectFilesViewModel.SetIsFileSelection(true);

      alreadyAssignedFileIds = new List<String>();

      // Only generic attachments are loaded. Other attachment types never enter
      // alreadyAssignedFileIds, so storing leaves them untouched.
      var files = from af in attachedFileRepository.FindByOwner(ownerId)
                  where af.FileType == AttachedFileType.afGeneric
                  select af;

      selectFilesViewModel.SelectedFiles = new ObservableCollection<DataFileViewType>();
      foreach (AttachedFile attachedFile in files)
      {
        // The stored DokumentArt is swapped for the catalog entry with the same Code from
        // DokumentArten, loaded just before by PrepareSelectFiles, or null if no code matches.
        DataFileViewType selectFile = new DataFileViewType(attachedFile, attachedFileRepository.GetContentSize(attachedFile))
        {
          DokumentArt = attachedFile.DokumentArt == null ? null : selectFilesViewModel.DokumentArten.FirstOrDefault(da => String.Equals(attachedFile.DokumentArt.Code, da.Code))
        };
        selectFilesViewModel.SelectedFiles.Add(selectFile);
        alreadyAssignedFileIds.Add(attachedFile.Id);
      }
      selectFilesViewModel.IsFilterSelect = true;
    }

    /// <summary>
    /// Löscht Elemente (DataFileViewType) aus der Auswahl
    /// </summary>
    /// <param name="dataFile"></param>
    private void DeleteFile(Object dataFile)
    {
      // A non-DataFileViewType argument becomes null, and Remove(null) then simply finds nothing.
      DataFileViewType dfvt = dataFile as DataFileViewType;

      selectFilesViewModel.SelectedFiles.Remove(dfvt);
      // Removing a file can let the same name be added again, so the add command re-checks itself.
      addFileCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Löscht Dokumentart vom Element (DataFileViewType) aus der Auswahl
    /// </summary>
    /// <param name="dataFile"></param>
    private void DeleteDokumentArt(Object dataFile)
    {
      DataFileViewType dfvt = dataFile as DataFileViewType;
      if (dfvt == null)
        return;

      dfvt.DokumentArt = null;
    }

    /// <summary>
    /// Prüft ob das ausgwählte Element aktuell hinzugefügt werden kann
    /// </summary>
    /// <returns></returns>
    private Boolean CanAddFile()
    {
      // Only an available Standard entry can be added, and only if no selected file has the same
      // name. The name comparison is ordinal and case-sensitive.
      return (selectFilesViewModel.SelectedFile != null
               && selectFilesViewModel.SelectedFile.IsAvailable
               && selectFilesViewModel.SelectedFile.Type == DataFileType.Standard
               && !(selectFilesViewModel.SelectedFiles.Any(sf => String.Equals(sf.Name, selectFilesViewModel.SelectedFile.Name))));
    }
    /// <summary>
    /// Fügt das ausgewählt Element der Auswahlliste hinzu
    /// </summary>
    private void AddFile()
    {
      Boolean fileConfirmed = true;
      // With an integer FileSize, the chained division is non-zero from 10 MiB upward. For
      // example, 12,000,000 bytes gives 11 MiB, divided by 10 is 1, so the user is asked;
      // 9,000,000 bytes gives 8, then 0, so there is no question.
      if ((selectFilesViewModel.SelectedFile.FileSize / 1024 / 1024 / 10) > 0)
      {
        fileConfirmed = MessageWindowService.ShowQuestionYesNo(i18N.Loc("BigData_Title"), i18N.Loc("BigData"));
      }

      if (fileConfirmed)
      {
        // Hinzugefügte Datei automatisch umbenennen
        SimpleTemplateEngine templateEngine = new SimpleTemplateEngine(ConfigurationService.GetUserSettings().FilenameTemplate, PlaceholderType.FileName);
        // The template renames the browsed entry itself, and that same object is added to
        // SelectedFiles.
        selectFilesViewModel.SelectedFile.Name = templateEngine.ProcessTemplate(selectFilesViewModel.SelectedFile.Name);

        selectFilesViewModel.SelectedFiles.Add(selectFilesViewModel.SelectedFile);
        // The entry is now in SelectedFiles, so CanAddFile's duplicate check disables adding it
        // again.
        addFileCommand.RaiseCanExecuteChanged();
      }
    }

    private void HandleFileViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "SelectedFile")
      {
        addFileCommand.RaiseCanExecuteChanged();
      }
      if (e.PropertyName == "SelectedDirectory")
      {
        selectFilesViewModel.SetAvailableFiles();
        if (selectFilesViewModel.SelectedDirectory != null && selectFilesViewModel.SelectedDirectory.IsAvailable)
        {
          try
          {
            // Events are switched off before changing Path. If the Path setter throws
            // ArgumentException, for example for a directory that no longer exists, the watcher
            // stays disabled and only a log entry is written.
            fdirectoryWatch.EnableRaisingEvents = false;
            fdirectoryWatch.Path = selectFilesViewModel.SelectedDirectory.Path;
            fdirectoryWatch.EnableRaisingEvents = true;
          }
          catch (ArgumentException ex)
          {
            logger.Error("Ordnerueberwachung abgeschaltet. {0}", ex.Message);
          }
        }
      }
    }

    public Boolean CanStoreSelectedFiles()
    {
      // True in owner mode for any non-empty ownerId, and in directory mode when the selected
      // directory has a path. An empty-string ownerId fails both tests and returns false.
      return (ownerId == null && !String.IsNullOrEmpty(selectFilesViewModel.SelectedDirectory.Path)) || !String.IsNullOrEmpty(ownerId);
    }

    /// <summary>
    /// Überträgt die ausgewählten Dateien an den Aufrufer
    /// </summary>
    public void StoreSelectedFiles()
    {
      // Attachments angehängt mittels StartSelectFiles(Ownerid, Allowabort)
      if (!String.IsNullOrEmpty(ownerId))
      {
        // Daten in Datenbank ablegen

        foreach (DataFileViewType selectFile in selectFilesViewModel.SelectedFiles)
        {
          // Files not loaded for the owner are new and get stored. Files loaded for the owner are
          // already stored, so their ids are only crossed off the list.
          if (!alreadyAssignedFileIds.Contains(selectFile.Id))
          {
            // A new attachment is temporary when abort is allowed and normal otherwise, and the
            // thumbnail is stored as bytes when there is one.
            AttachedFile attachedFile = new AttachedFile()
            {
              FileName = selectFile.Name,
              FileType = AttachedFileType.afGeneric,
              OwnerId = ownerId,
              Remark = selectFile.Remark,
              DokumentArt = selectFile.DokumentArt,
              Thumbnail = selectFile.Thumbnail != null ? CommonUtils.GetBytesFromBitmapSource(selectFile.Thumbnail) : null,
              TemporaryState = allowAbort ? AttachedFileTemporaryState.afTemporary : AttachedFileTemporaryState.afNormal
            };

            attachedFileRepository.Store(attachedFile, ownerId);
            // The file content is read from disk at the entry's path after the attachment record
            // has been stored.
            attachedFileRepository.StoreContentOfAttachedFile(CommonUtils.ReadFileBytes(selectFile.Path), attachedFile);
          }
          else
          {
            alreadyAssignedFileIds.Remove(selectFile.Id);
          }
        }

        // The ids left over are files the user removed. Example: loaded a, b, c, kept a and c, so
        // b is deleted at once when allowAbort is set, and otherwise only marked for deletion.
        foreach (String id in alreadyAssignedFileIds)
        {
          if (allowAbort)
          {
            attachedFileRepository.DeleteById(id);
          }
          else
          {
            attachedFileRepository.SetTemporaryState(id, AttachedFileTemporaryState.afDeletion);
          }
        }
      }

      // Liste der Attachments zurückgeben
      String selectedDirectory = (selectFilesViewModel.SelectedFile == null || selectFilesViewModel.SelectedFile.Path == null) ? selectFilesViewModel.SelectedDirectory.Path : selectFilesViewModel.SelectedFile.Path;
      // Runs in both modes: the caller receives the selected entry's path when it has one, else
      // the directory path. Then the process reports that it has finished, and the watcher is
      // stopped.
      RaiseContinueWithObjectEvent(selectedDirectory, PROCESS_SELECT_FILES);
      RaiseAfterProcessFinishedEvent(PROCESS_SELECT_FILES);
      TodoExit();
    }

    private byte[] CreateFileByteZip(DataFileViewType file)
    {
      // Both usings are nested, so the file stays open until CreateZipFromStream has read it. The
      // zip holds one entry named after file.Name, and its bytes are read back from the memory
      // stream.
      using (FileStream fs = new FileStream(file.Path, FileMode.Open, FileAccess.Read))
      {
        List<Tuple<string, Stream>> objToZip = new List<Tuple<string, Stream>>();
        objToZip.Add(new Tuple<string, Stream>(file.Name, fs));

        using (var zipStream = new MemoryStream())
        {
          CommonUtils.CreateZipFromStream(objToZip, zipStream);
          return CommonUtils.ReadFully(zipStream, 0);
        }
      }
    }

    /// <summary>
    /// Prueft Moeglichkeit Prozess zu beenden
    /// </summary>
    /// <returns>Prozess beenden Flag</returns>
    public Boolean CanExitProcess()
    {
      return true;
    }

    /// <summary>
    /// Beendet den Dateiauswahlprozess
    /// </summary>
    public void ExitProcess()
    {
      // In owner mode, leaving asks for confirmation whenever storing would be possible, even if
      // nothing changed; directory mode leaves without a question.
      if (selectFilesViewModel.IsDataStore)
      {
        Boolean confirmed = true;
        if (CanStoreSelectedFiles())
        {
          confirmed = MessageWindowService.ShowQuestionYesNo(i18N.Loc("DateiauswahlAbbrechen_Title"), i18N.Loc("DateiauswahlAbbrechen"));
        }
        if (!confirmed)
          return;
      }
      // The watcher is stopped only if the parent agrees to leave; otherwise the view stays active
      // and keeps watching.
      if (RaiseLeaveCurrentProcessQueryEvent(PROCESS_SELECT_FILES))
      {
        TodoExit();
      }
    }


    private void TodoExit()
    {
      // The only cleanup on the store, exit and abort paths: it stops directory-change events
      // without disposing the watcher.
      fdirectoryWatch.EnableRaisingEvents = false;
    }

    private Boolean CanAbortProcess()
    {
      return allowAbort;
    }

    private void AbortProcess()
    {
      Boolean confirmed = true;
      if (CanStoreSelectedFiles())
      {
        confirmed = MessageWindowService.ShowQuestionYesNo(i18N.Loc("ProzessAbbrechen_Title"), i18N.Loc("ProzessAbbrechen"));
      }
      // If the user declines, && skips the parent query entirely, and the watcher keeps running.
      if (confirmed && RaiseAbortParentProcessQueryEvent(PROCESS_SELECT_FILES))
      {
        TodoExit();
      }
    }

    private void File_Changed(object sender, System.IO.FileSystemEventArgs e)
    {
      // Any create, delete or rename in the watched directory reloads the whole list of available
      // files.
      selectFilesViewModel.SetAvailableFiles();
    }

    #endregion
  }
}
