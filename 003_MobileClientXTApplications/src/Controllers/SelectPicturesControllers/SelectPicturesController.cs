using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Waf.Applications;
using System.Waf.Foundation;
using MobileClientXT.Applications.Controllers.SelectFilesControllers;
using MobileClientXT.Applications.EventArguments;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.ViewModels.Pictures;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Applications.Controllers.ControllerBase;
using WPFLocalizeExtension.Extensions;
using MobileClientXT.Applications.Controllers;
using NHttp;

namespace MobileClientXT.Applications.Controllers.SelectPicturesControllers
{
  /// <summary>
  /// Kontrolliert die Auswahl von Fotos. Ziel ist das Auffinden und die Weitergabe der Fotos an einen übergeordneten Prozess.
  /// </summary>
  public class SelectPicturesController : BaseController
  {
    #region Private Fields

    /// <summary>
    /// Process name passed with each finished, leave and abort event this controller raises, so
    /// listeners can tell which subprocess ended.
    /// </summary>
    public const string PROCESS_SELECT_PICTURES = "SelectPictures";
    /// <summary>
    /// Resource dictionary key used with every LocTextExtension lookup for headings and message
    /// texts.
    /// </summary>
    private const string DICTIONARY = "MobileClientXT.Applications:Loc.SelectPicturesControllerRes";

    /// <summary>
    /// Created on the first OpenFiles call and reused afterwards, so its handlers are attached only
    /// once.
    /// </summary>
    private SelectFilesController selectFilesController;
    private readonly SelectFilesControllerFactory selectFilesControllerFactory;
    private readonly IAttachedFileRepository attachedFileRepository;
    private readonly ICatalogEntryRepository catalogEntryRepository;
    private SelectPicturesViewModel selectPicturesViewModel;
    /// <summary>
    /// Set while one edit dialog is open and reset to null by CloseEditPictures; SaveEditPictures
    /// reads its Image to know which entry to replace.
    /// </summary>
    private ShowEditPicturesViewModel showEditPicturesViewModel;
    private readonly ShellViewModel shellViewModel;

    /// <summary>
    /// Transition that shows the selection view; swiping next stores the pictures, swiping back
    /// leaves.
    /// </summary>
    private ProcessTransition showSelectPicturesTransition;

    /// <summary>
    /// Compared with Environment.OSVersion.Version by CanTakePictures and TakePictures to decide
    /// whether the camera is started through the shell apps folder.
    /// </summary>
    private readonly Version win8Version = new Version(6, 2, 9200, 0);

    private DelegateCommand leaveSelectPicturesCommand;
    private DelegateCommand abortProcessCommand;
    private DelegateCommand storePicturesCommand;
    private DelegateCommand takePicturesCommand;
    private DelegateCommand importPicturesCommand;
    private DelegateCommand openFilesCommand;
    private DelegateCommand showEditPicturesCommand;
    private DelegateCommand closeEditPicturesCommand;
    private DelegateCommand saveEditPicturesCommand;
    private DelegateCommand deletePictureCommand;
    private DelegateCommand addPictureCommand;

    private FileSystemWatcher directoryWatch;

    /// <summary>
    /// Ids of the attached images loaded by StartSelectPictures. StoreSelectedPictures removes each
    /// id that is still selected, and whatever remains is deleted or flagged for deletion; with A,
    /// B and C loaded and B removed by the user, only B is left here at store time.
    /// </summary>
    private IList<string> importedPictureIds;
    /// <summary>
    /// Document type catalog loaded in PrepareSelectPictures; attached images are matched to it by
    /// Code, and the edit dialog offers it as choices.
    /// </summary>
    private List<DokumentArtCatalogEntry> dokumentArten;
    /// <summary>
    /// Owner id of the current run, used whenever an image carries no OwnerId of its own.
    /// </summary>
    private string ownerId;
    /// <summary>
    /// Either empty or the caller's prefix without spaces plus a hyphen, prepended to the names of
    /// newly added pictures.
    /// </summary>
    private string fileNamePrefix;

    /// <summary>
    /// Governs both the abort command and persistence: when true, new pictures are stored as
    /// temporary and dropped imports are deleted outright; when false, new pictures are stored as
    /// normal and dropped imports are only flagged for deletion.
    /// </summary>
    private bool allowAbort;

    #endregion

    #region Public Methods

    /// <summary>
    /// Initializes a new instance of the <see cref="SelectPicturesController"/> class.
    /// </summary>
    /// <param name="container">The DI container. Normally the DI container creates new auto exporting instances.</param>
    public SelectPicturesController(CompositionContainer container)
      : base(container)
    {
      // Commands and the view model are built before the services below are fetched; this step
      // uses only services from the base class.
      InitializeSelectPictures();

      shellViewModel = container.GetExportedValue<ShellViewModel>();
      attachedFileRepository = container.GetExportedValue<IAttachedFileRepository>();
      catalogEntryRepository = container.GetExportedValue<ICatalogEntryRepository>();
      selectFilesControllerFactory = new SelectFilesControllerFactory();

      // Detaching before attaching leaves exactly one subscription even if the handler was already
      // registered.
      ConfigurationController cc = Container.GetExportedValue<ConfigurationController>();
      cc.ConfigurationChangedEvent -= this.HandleConfigurationChanged;
      cc.ConfigurationChangedEvent += this.HandleConfigurationChanged;
    }

    private void HandleConfigurationChanged(object sender, EventArgs e)
    {
      // CanImportPictures reads the user settings on every call, so the import button is
      // re-evaluated whenever the configuration changes.
      importPicturesCommand.RaiseCanExecuteChanged();
    }

    private void InitializeSelectPictures()
    {
      leaveSelectPicturesCommand = new DelegateCommand(ExitProcess, CanExitProcess);
      abortProcessCommand = new DelegateCommand(AbortProcess, CanAbortProcess);
      storePicturesCommand = new DelegateCommand(StoreSelectedPictures, CanStoreSelectedPictures);
      takePicturesCommand = new DelegateCommand(TakePictures, CanTakePictures);
      importPicturesCommand = new DelegateCommand(ImportPictures, CanImportPictures);
      openFilesCommand = new DelegateCommand(OpenFiles);
      showEditPicturesCommand = new DelegateCommand(ShowEditPictures, CanShowEditPictures);
      closeEditPicturesCommand = new DelegateCommand(CloseEditPictures);
      saveEditPicturesCommand = new DelegateCommand(SaveEditPictures);
      addPictureCommand = new DelegateCommand(AddSaveListItem, CanAddSaveListItem);
      deletePictureCommand = new DelegateCommand(RemoveSaveListItem, CanRemoveSaveListItem);

      selectPicturesViewModel = ViewFactoryService.CreateViewWithViewModel<SelectPicturesViewModel>();
      selectPicturesViewModel.BackCommand = leaveSelectPicturesCommand;
      selectPicturesViewModel.AbortProcessCommand = abortProcessCommand;
      selectPicturesViewModel.StoreCommand = storePicturesCommand;
      selectPicturesViewModel.TakePictureCommand = takePicturesCommand;
      selectPicturesViewModel.ImportPicturesCommand = importPicturesCommand;
      selectPicturesViewModel.OpenDirectoryCommand = openFilesCommand;
      selectPicturesViewModel.OpenShowEditPicturesCommand = showEditPicturesCommand;
      selectPicturesViewModel.AddPictureCommand = addPictureCommand;
      selectPicturesViewModel.DeletePictureCommand = deletePictureCommand;

      selectPicturesViewModel.PictureViewSize = ConfigurationService.GetUserSettings().PictureViewSize;

      // The folder listing, the watcher and the edit command's availability all depend on this
      // handler.
      selectPicturesViewModel.PropertyChanged += this.HandlePictureViewModelPropertyChanged;

      // Initialize transitions
      showSelectPicturesTransition = new ProcessTransition(selectPicturesViewModel.View);
      showSelectPicturesTransition.SetSwipeCommand(SwipeFunction.sfNext, storePicturesCommand);
      showSelectPicturesTransition.SetSwipeCommand(SwipeFunction.sfBack, leaveSelectPicturesCommand);

      // Set up directory watch
      directoryWatch = new FileSystemWatcher();
      // Only .jpg file events are reported, while the folder listing also includes .png and .tif
      // files.
      directoryWatch.Filter = "*.jpg";
      directoryWatch.NotifyFilter = NotifyFilters.CreationTime | NotifyFilters.FileName;

      // Events stay off here; raising starts only once a folder is set in
      // HandlePictureViewModelPropertyChanged.
      directoryWatch.Created += Image_Created;
      directoryWatch.Deleted += Image_Deleted;
      directoryWatch.Renamed += Image_Renamed;

      // Set default values for process control et al.
      allowAbort = true;
    }

    /// <summary>
    /// Prepares a new run: resolves the start folder, clears the selection and reloads the document
    /// type catalog.
    /// </summary>
    private void PrepareSelectPictures()
    {
      // Set inital folder for FileDialog

      string localPath = ConfigurationService.GetUserSettings().PictureDirectory;

      // The configured folder is shown as entered, even when the browsed path falls back below.
      selectPicturesViewModel.ConfigPictureDirectory = localPath;
      // Falls back to the user's My Pictures folder when no folder is configured, the folder does
      // not exist, or checking it throws, for example on an invalid path string.
      try
      {
        if (localPath != null)
        {
          DirectoryInfo di = new DirectoryInfo(localPath);
          if (!di.Exists)
          {
            localPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
          }
        }
        else
        {
          localPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        }
      }
      catch (Exception)
      {
        localPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
      }

      // Setting the path triggers HandlePictureViewModelPropertyChanged, which fills the folder
      // list and starts watching.
      selectPicturesViewModel.SelectedPath = localPath;

      selectPicturesViewModel.SelectedPhotos.Clear();

      dokumentArten = catalogEntryRepository.ListAll<DokumentArtCatalogEntry>(CatalogOrder.coCode, true, null).ToList();

    }

    /// <summary>
    /// Start the picture selection process by assigning an owner id (Site or other high level 
    /// object) and reading images from the local device storage. Images that are attached to the owner id are presented for 
    /// selection. If the picturesource is a path on the local device then the user can add these files to the selected photos list.
    /// </summary>
    /// <param name="ownerIdentifier">id of the owner object</param>
    public void StartSelectPictures(string ownerIdentifier, string pictureFileNamePrefix = null, List<string> subOwnerIds = null, List<string> subOwnerHints = null)
    {
      // Must run before the images are added, because it clears SelectedPhotos and loads
      // dokumentArten, which AddSelectedImages uses to match document types.
      PrepareSelectPictures();

      ownerId = ownerIdentifier;
      // "Site 12" becomes "Site12-", while null or "" gives no prefix.
      fileNamePrefix = string.IsNullOrEmpty(pictureFileNamePrefix) ? "" : pictureFileNamePrefix.Replace(" ", "") + "-";

      ExecuteForwardTransition(showSelectPicturesTransition);

      // Recreated on each start, so ids from an earlier run are not deleted by the next store.
      importedPictureIds = new List<string>();

      // Add pictures attached to owner
      AddSelectedImages(attachedFileRepository.FindByOwner(ownerIdentifier).Where(af => af.FileType == AttachedFileType.afImage));

      // Each sub-owner's images get the hint at the same index in subOwnerHints; missing or too
      // few hints fall back to the localized default. With three sub-owner ids and one hint, the
      // first gets that hint and the other two get the default text.
      if (subOwnerIds != null)
      {
        showSelectPicturesTransition.ProcessHeading = new LocTextExtension(DICTIONARY, "HEADING_PICTURE_SELECT").ResolveValue();
        string overlayHintDefault = new LocTextExtension(DICTIONARY, "OverlayImage").ResolveValue();

        for (int i = 0; i < subOwnerIds.Count; i++)
        {
          string overlayHint = (subOwnerHints != null && subOwnerHints.Count > i) ? subOwnerHints[i] : overlayHintDefault;
          AddSelectedImages(attachedFileRepository.FindByOwner(subOwnerIds[i]).Where(af => af.FileType == AttachedFileType.afImage), overlayHint);
        }
      }
      else
      {
        showSelectPicturesTransition.ProcessHeading = new LocTextExtension(DICTIONARY, "HEADING_PICTURE_SELECT_OWNER").ResolveValue();
      }

      // Start automatically with first available image selected.
      selectPicturesViewModel.SelectImage(null, false);

      // Raise CanTakePictures

      takePicturesCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Sets aborting the process allowed or not
    /// </summary>
    public void SetAllowAbort(bool allow)
    {
      allowAbort = allow;
    }

    /// <summary>
    /// Sets showing usage in reports on/off. This parameter is used to initialize the ViewModel setting. The setting can be changed by the user
    /// in the GUI. It determines whether the usage field for the imported pictures can be changed.
    /// </summary>
    /// <param name="show"></param>
    public void SetShowUsageInReports(bool show)
    {
      selectPicturesViewModel.ShowUsageInReports = show;
    }

    /// <summary>
    /// Adds images attached to owner by searching for image file type
    /// </summary>
    private void AddSelectedImages(IEnumerable<AttachedFile> activeAttachedImages, string ownerInfo = null)
    {
      foreach (var doc in activeAttachedImages)
      {
        // The image receives GetAttachedFileContent as its loader, so its content is read from the
        // repository; the owner info travels with it as overlay text.
        ImageFileViewType img = new ImageFileViewType(doc, GetAttachedFileContent, ownerInfo);
        // The stored document type is replaced by the catalog entry with the same Code; no type or
        // no match yields null.
        img.DokumentArt = doc.DokumentArt != null ? dokumentArten.FirstOrDefault(da => string.Equals(doc.DokumentArt.Code, da.Code)) : null;
        img.SetThumbnail();
        selectPicturesViewModel.SelectedPhotos.Add(img);
        // Recorded so StoreSelectedPictures can tell which loaded images the user removed.
        importedPictureIds.Add(doc.Id);
      }
    }

    private byte[] GetAttachedFileContent(AttachedFile attachedFile)
    {
      return attachedFileRepository.LoadContentOfAttachedFile(attachedFile);
    }

    private bool CanImportPictures()
    {
      // Import needs both a configured picture folder and the import-from-mobile setting.
      return !(string.IsNullOrEmpty(ConfigurationService.GetUserSettings().PictureDirectory))
        && ConfigurationService.GetUserSettings().IsImportFromMobile;
    }

    /// <summary>
    /// Starts Selecting files, the selected files will be added to the selectables files list.
    /// </summary>
    private void ImportPictures()
    {
      // When TransitionGuard returns true the call ends at once; otherwise RemoveGuards at the end
      // releases the guard.
      if (TransitionGuard("ExportBetriebeOnMobile")) return;

      selectPicturesViewModel.IsBusy = true;
      MobilPlusCommunicationController communicationController = new MobilPlusCommunicationController(container);

      // Load view and view model 
      MobilPlusCommunicationViewModel viewModel = communicationController.GetCommunicationViewModel();

      // Received files go to the folder being browsed, or to the configured picture folder when
      // none is set.
      viewModel.ImportPath = selectPicturesViewModel.SelectedPath ?? ConfigurationService.GetUserSettings().PictureDirectory;
      // The communication controller calls ImportData for each request it receives.
      communicationController.ImportDataDelegate = new Func<string, HttpRequestEventArgs, string>(ImportData);

      viewModel.ModalContentPresenter = shellViewModel.GetModalContentPresenter();
      viewModel.BeforeShow();
      shellViewModel.ModalContent = viewModel.View;
      shellViewModel.ShowModalContent();

      selectPicturesViewModel.IsBusy = false;
      RemoveGuards();
    }

    /// <summary>
    /// Receives a file over an httprequest from a communication device
    /// </summary>
    /// <param name="identifier"></param>
    /// <param name="e"></param>
    /// <returns></returns>
    private string ImportData(string identifier, HttpRequestEventArgs e)
    {
      // Handles one incoming request and returns a status text; the outcome also goes into the
      // "receipt" response header as ok, alreadythere, no or error. Requests with another
      // identifier or without a filename header are answered without touching any file.
      if (!string.Equals(identifier, "SchickMaPhoddos"))
      {
        return string.Format("Kann ich nicht: {0}", identifier);
      }

      if (string.IsNullOrEmpty(e.Request.Headers["filename"]))
      {
        return string.Format("Kein Dateiname angegeben. Datei nicht gesendet");
      }

      try
      {
        // The sender's file name passes through EnsureSafeFileName before it is used as part of a
        // path.
        string localFilename = CommonUtils.EnsureSafeFileName(e.Request.Headers["filename"], false);

        // The stream is first written to the document cache, replacing any earlier file of the
        // same name, since FileMode.CreateNew below throws when the file exists.
        string pathCache = CommonUtils.GetDocumentCacheDirectory(true);

        FileInfo fileInfo = new FileInfo(Path.Combine(pathCache, localFilename));

        if (fileInfo.Exists)
        {
          fileInfo.Delete();
        }

        using (FileStream fileStream = new FileStream(fileInfo.FullName, FileMode.CreateNew, FileAccess.Write))
        {
          e.Request.InputStream.CopyTo(fileStream);
        }

        // The FileInfo was created before the file was written, so its state is reread before
        // being checked.
        fileInfo.Refresh();

        if (fileInfo.Exists)
        {
          // An existing file in the destination folder is never overwritten; the sender gets
          // "alreadythere" and the cached copy stays.
          string newDestPath = Path.Combine(selectPicturesViewModel.SelectedPath ?? ConfigurationService.GetUserSettings().PictureDirectory, fileInfo.Name);

          FileInfo fi = new FileInfo(newDestPath);
          if (!fi.Exists)
          {
            File.Copy(fileInfo.FullName, newDestPath);
            e.Response.Headers["receipt"] = "ok";
          }
          else
          {
            e.Response.Headers["receipt"] = "alreadythere";
            return string.Format("Datei {0} ist bereits vorhanden", fi.FullName);
          }

          // The reply echoes the sender's filecounter header.
          return string.Format("{0} Dateien gesendet", e.Request.Headers["filecounter"]);
        }
        else
        {
          e.Response.Headers["receipt"] = "no";
          return "Konnte Datei nicht kopieren";
        }
      }
      catch (Exception ex)
      {
        // Any failure while writing or copying is logged and reported as "error".
        logger.Error("Konnte Datei nicht importieren 20171109152615", ex);
        e.Response.Headers["receipt"] = "error";
        return "Datei konnte nicht gesendet werden";
      }
    }

    /// <summary>
    /// Starts the installed camera app to take another photo. The files will be added to the selectable files list
    /// </summary>
    private bool CanTakePictures()
    {
      // check if windows 8.1 system?
      return !(string.IsNullOrEmpty(ConfigurationService.GetUserSettings().PictureAppPath)) || ((Environment.OSVersion.Platform == PlatformID.Win32NT) && (Environment.OSVersion.Version >= win8Version));
    }

    /// <summary>
    /// On systems at or above win8Version the camera app is started through explorer, with the
    /// shell app id chosen by the IsWindows10 setting. Otherwise the configured program is started
    /// in the picture folder if that file exists, and only a log entry is written when neither
    /// applies. Start failures are logged together with the OS version.
    /// </summary>
    private void TakePictures()
    {
      try
      {
        if ((Environment.OSVersion.Platform == PlatformID.Win32NT) && (Environment.OSVersion.Version >= win8Version))
        {
          if (ConfigurationService.GetUserSettings().IsWindows10)
          {
            Process.Start("explorer", "shell:AppsFolder\\Microsoft.WindowsCamera_8wekyb3d8bbwe!App");
          }
          else
          {
            Process.Start("explorer", "shell:AppsFolder\\Microsoft.MoCamera_cw5n1h2txyewy!Microsoft.Camera");
          }
        }
        else if (File.Exists(ConfigurationService.GetUserSettings().PictureAppPath))
        {
          Process.Start(new ProcessStartInfo
          {
            FileName = ConfigurationService.GetUserSettings().PictureAppPath,
            WorkingDirectory = ConfigurationService.GetUserSettings().PictureDirectory
          });
        }
        else
        {
          logger.Info("Es konnte kein Programm zur Erstellung von Fotos gefunden/gestartet werden.");
        }
      }
      catch (Exception ex)
      {
        logger.Info("OSVersion {0}", Environment.OSVersion.VersionString);
        logger.Error("Fehler beim Oeffnen der Photo-App: {0}", ex.Message);
      }
    }

    /// <summary>
    /// Starts Selecting files, the selected files will be added to the selectables files list.
    /// </summary>
    private void OpenFiles()
    {
      // Handlers are attached only when the controller is created, so repeated calls do not stack
      // subscriptions.
      if (selectFilesController == null)
      {
        selectFilesController = selectFilesControllerFactory.GetSelectFilesController(container);
        // Ending the file selection by leaving, aborting or finishing always returns to this view
        // through HandleFinishedSelect.
        selectFilesController.SafeAddLeaveCurrentProcessQueryHandler(HandleFinishedSelect);
        selectFilesController.SafeAddAbortParentProcessHandler(HandleFinishedSelect);
        selectFilesController.SafeAddAfterProcessFinishedHandler(HandleFinishedSelect);

        // Delivers the chosen folder or file to GetPathEvent.
        selectFilesController.ContinueWithObjectEvent += this.GetPathEvent;
      }
      // Only .jpg files are offered, starting in the folder being browsed.
      selectFilesController.StartSelectFiles(selectPicturesViewModel.SelectedPath, new List<DataFileExtensionViewType>
        { 
          new DataFileExtensionViewType("*.jpg", FileType.Image) { IsActive = true},
        });
    }

    private bool CanShowEditPictures(object item)
    {
      ImageFileViewType iftw = item as ImageFileViewType;
      return iftw != null;
    }

    /// <summary>
    /// Starts the PhotoEditor 
    /// </summary>
    private void ShowEditPictures(object item)
    {
      // Opens the editor as a modal dialog for one image; the shell overlay is faded in before
      // ShowDialog and out after it returns.
      ImageFileViewType ivft = item as ImageFileViewType;
      if (ivft == null) return;

      shellViewModel.FadeInOverlay();

      showEditPicturesViewModel = ViewFactoryService.CreateViewWithViewModel<ShowEditPicturesViewModel>();

      showEditPicturesViewModel.AbortProcessCommand = closeEditPicturesCommand;
      showEditPicturesViewModel.StoreCommand = saveEditPicturesCommand;
      // Images already in the selection keep their name and get no prefix; images from the folder
      // get the process prefix for their new name.
      showEditPicturesViewModel.FileNamePrefix = (selectPicturesViewModel.SelectedPhotos.Contains(ivft)) ? "" : this.fileNamePrefix;
      showEditPicturesViewModel.Image = ivft;
      showEditPicturesViewModel.Quality = ConfigurationService.GetUserSettings().PictureQuality;
      showEditPicturesViewModel.ShowUsageInReports = selectPicturesViewModel.ShowUsageInReports;
      showEditPicturesViewModel.DokumentArten = dokumentArten;
      showEditPicturesViewModel.ShowDialog(shellViewModel.View);
      
      shellViewModel.FadeOutOverlay();
    }

    private void CloseEditPictures()
    {
      // Returns at once when no dialog is open, so a second call has no effect.
      if (showEditPicturesViewModel == null) return;

      showEditPicturesViewModel.Close();
      showEditPicturesViewModel = null;
    }

    private void SaveEditPictures(object imageToSave)
    {
      var ifvt = imageToSave as ImageFileViewType;
      if (ifvt != null)
      {
        // The edited result replaces the image the dialog was opened with; if that image came from
        // the folder list, Remove finds nothing and the result is simply added.
        if (showEditPicturesViewModel != null && showEditPicturesViewModel.Image != null) selectPicturesViewModel.SelectedPhotos.Remove(showEditPicturesViewModel.Image);
        selectPicturesViewModel.SelectedPhotos.Add(ifvt);
      }

      // Closing after saving also resets showEditPicturesViewModel to null.
      CloseEditPictures();

    }

    /// <summary>
    /// Removing of pictures on a sitebasis only after the user agreed - maybe add query.
    /// </summary>
    private bool CanRemoveSaveListItem(object arg)
    {
      return arg is ImageFileViewType;
    }

    /// <summary>
    /// Removes an ImageFileViewType from the SelectedPhotos List only of the processcontroller allows abort
    /// </summary>
    private void RemoveSaveListItem(object item)
    {
      ImageFileViewType ivft = item as ImageFileViewType;

      // Removal is refused with an info message when CanStoreSelectedPictures denies storing.
      if (!CanStoreSelectedPictures())
      {
        MessageWindowService.ShowInfoMessage(new LocTextExtension(DICTIONARY, "CantEdit_Title").ResolveValue(),
                                         new LocTextExtension(DICTIONARY, "CantEdit").ResolveValue());

        return;
      }

      // Only the list entry goes; an attached image's id stays in importedPictureIds, so
      // StoreSelectedPictures later deletes or flags it.
      selectPicturesViewModel.SelectedPhotos.Remove(ivft);

      // Passing null selects the first available image again.
      selectPicturesViewModel.SelectImage(null, false);
    }

    /// <summary>
    /// adding of pictures on a sitebasis only after the user agreed - maybe add query.
    /// </summary>
    private bool CanAddSaveListItem(object arg)
    {
      return arg is ImageFileViewType;
    }

    /// <summary>
    /// Adds an ImageFileViewType to the SelectedPhotos List only of the processcontroller allows abort
    /// </summary>
    private void AddSaveListItem(object item)
    {
      if (!CanStoreSelectedPictures())
      {
        MessageWindowService.ShowInfoMessage(new LocTextExtension(DICTIONARY, "CantSelect_Title").ResolveValue(),
                                         new LocTextExtension(DICTIONARY, "CantSelect").ResolveValue());
        return;
      }

      ImageFileViewType ivft = item as ImageFileViewType;
      if (ivft != null)
      {
        // An image that is already selected is opened in the editor instead of being added a
        // second time.
        if (selectPicturesViewModel.SelectedPhotos.Contains(ivft))
        {
          if (CanShowEditPictures(item))
          {
            ShowEditPictures(item);
          }
        }
        else
        {

          // The new name is the configured picture name template applied to prefix plus original
          // name; the data is re-encoded at the configured quality, and the upload preset is taken
          // from the settings.
          SimpleTemplateEngine ste = new SimpleTemplateEngine(ConfigurationService.GetUserSettings().PicturenameTemplate, PlaceholderType.FileName);

          var newImage = new ImageFileViewType(CommonUtils.SetPictureQuality(ivft.ImageData,
                                                                             ConfigurationService.GetUserSettings().PictureQuality),
                                                                             ste.ProcessTemplate(fileNamePrefix + ivft.Name), ConfigurationService.GetUserSettings().IsPresetUploadPictures);

          newImage.SetThumbnail();

          selectPicturesViewModel.SelectedPhotos.Add(newImage);

          // The new image is selected.
          selectPicturesViewModel.SelectImage(newImage.Name, true);
        }

      }
    }
    #endregion

    #region Args Changed

    /// <summary>
    /// Guard used by the store command, the add and remove actions and the exit and abort prompts.
    /// </summary>
    public bool CanStoreSelectedPictures()
    {
      return true;
    }

    /// <summary>
    /// Persists the selection, removes dropped imports, then raises the finished event and resets
    /// the view.
    /// </summary>
    public void StoreSelectedPictures()
    {
      // Store all added pictures.
      foreach (var ivft in selectPicturesViewModel.SelectedPhotos)
      {
        // Images with an ImageFile are already attached; only their usage flag and sync state can
        // change here, and they are stored again only when one of them differs.
        if (ivft.ImageFile != null)
        {
          // Remove pictures that were previously imported but will not be removed
          // from the list of imported pictures
          importedPictureIds.Remove(ivft.ImageFile.Id);

          // already attached and probably modified
          AttachedFile attachedImageFile = attachedFileRepository.FindById(ivft.ImageFile.Id);
          // The stored file counts as synced when its State is among the valid transmission
          // states. An image marked IsSync whose stored state is outside that set is stored again
          // as CLEAN; one not marked IsSync whose state is inside it is stored as CHANGED.
          if ((attachedImageFile.IsUsageInReport != ivft.IsUsageInReport) || Transferable.GetValidTransimissionStates().Any(s => s == attachedImageFile.State) != ivft.IsSync)
          {
            attachedImageFile.IsUsageInReport = ivft.IsUsageInReport;
            attachedImageFile.State = ivft.IsSync ? MutableState.CLEAN : MutableState.CHANGED;
            // The image's own owner takes precedence over the process owner.
            attachedFileRepository.Store(attachedImageFile, ivft.OwnerId ?? this.ownerId);
          }

          continue;
        }

        // New pictures
        var attachedFile = new AttachedFile
        {
          FileName = ivft.Name,
          // When a picture is selected and saved within subprocess (like in StartBetriebskontrolle) we need this: 
          OwnerId = ivft.OwnerId ?? this.ownerId,
          FileType = AttachedFileType.afImage,
          Remark = ivft.Remark,
          Thumbnail = CommonUtils.GetBytesFromBitmapSource(ivft.Thumbnail),
          TemporaryState = allowAbort ? AttachedFileTemporaryState.afTemporary : AttachedFileTemporaryState.afNormal,
          DokumentArt = ivft.DokumentArt,
          IsUsageInReport = ivft.IsUsageInReport,
          State = ivft.IsSync ? MutableState.CLEAN : MutableState.CHANGED
        };

        // New pictures are stored as temporary while the parent may still abort, and as normal
        // otherwise.
        attachedFileRepository.Store(attachedFile, ivft.OwnerId ?? this.ownerId);
        attachedFileRepository.StoreContentOfAttachedFile(ivft.ImageData, attachedFile);
      }

      // Remove pictures that were previously imported but not selected.
      foreach (var importedPictureId in importedPictureIds)
      {
        // Ids left at this point belong to loaded images that the user removed from the selection.
        if (allowAbort)
        {
          attachedFileRepository.DeleteById(importedPictureId);
        }
        else
        {
          attachedFileRepository.SetTemporaryState(importedPictureId, AttachedFileTemporaryState.afDeletion);
        }
      }

      RaiseAfterProcessFinishedEvent(PROCESS_SELECT_PICTURES);
      TodoExit();
    }

    #endregion

    #region Exit Process Members

    public bool CanExitProcess()
    {
      return true;
    }

    /// <summary>
    /// Asks for confirmation while CanStoreSelectedPictures allows storing, then leaves only when
    /// the listeners of the leave query agree; nothing is stored on this path.
    /// </summary>
    public void ExitProcess()
    {
      bool allowExit = true;

      if (CanStoreSelectedPictures())
      {
        allowExit = MessageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "BildauswahlAbbrechen_Title").ResolveValue(),
                                                           new LocTextExtension(DICTIONARY, "BildauswahlAbbrechen").ResolveValue());
      }

      if (!allowExit)
        return;

      if (RaiseLeaveCurrentProcessQueryEvent(PROCESS_SELECT_PICTURES))
        TodoExit();
    }

    /// <summary>
    /// Availability follows allowAbort, set through SetAllowAbort.
    /// </summary>
    private bool CanAbortProcess()
    {
      return allowAbort;
    }

    private void AbortProcess()
    {
      bool allowExit = true;

      if (CanStoreSelectedPictures())
      {
        allowExit = MessageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "ProzessAbbrechen_Title").ResolveValue(),
                                                           new LocTextExtension(DICTIONARY, "ProzessAbbrechen").ResolveValue());
      }

      // Same confirmation as ExitProcess, but asks the listeners whether the parent process may be
      // aborted.
      if (allowExit && RaiseAbortParentProcessQueryEvent(PROCESS_SELECT_PICTURES))
        TodoExit();
    }

    /// <summary>
    /// Reset shared by storing, leaving and aborting; the watcher is stopped before the lists are
    /// cleared, and the current view size is saved to the user settings.
    /// </summary>
    private void TodoExit()
    {
      //Stop watching the folder
      directoryWatch.EnableRaisingEvents = false;

      //Setting Back to default
      selectPicturesViewModel.SelectedPhotos.Clear();
      selectPicturesViewModel.SelectedImageFile = null;

      ConfigurationService.GetUserSettings().PictureViewSize = selectPicturesViewModel.PictureViewSize;
    }

    #endregion

    #region Private Event Handler

    private void HandleFinishedSelect(object sender, ProcessEventArgs e)
    {
      // Runs for every end of the file selection subprocess and brings this view back.
      ExecuteIntermediateOutTransition(showSelectPicturesTransition);
    }

    private void GetPathEvent(object sender, ContinueWithObjectEventArgs e)
    {
      // A folder becomes the browsed path; a file makes its folder the browsed path and, if it is
      // an image, selects it by name.
      string result = e.Value as string;

      if (!string.IsNullOrEmpty(result))
      {
        if (Directory.Exists(result))
        {
          selectPicturesViewModel.SelectedPath = result;
        }
        else
        {
          selectPicturesViewModel.SelectedPath = Path.GetDirectoryName(result);

          if (CommonUtils.IsImage(result))
          {
            // A result ending in "\Bilder\a.jpg" sets SelectedPath to its folder and selects
            // "a.jpg".
            string fileName = result.Substring(result.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            selectPicturesViewModel.SelectImage(fileName, false);
          }
        }
      }
    }
    #endregion
    #region Handler selectPicturesViewModel

    private void HandlePictureViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "SelectedImageFile")
      {
        // The edit command's availability depends on the selected image.
        showEditPicturesCommand.RaiseCanExecuteChanged();
      }

      if (e.PropertyName == "SelectedPath")
      {
        try
        {
          // The watcher is paused while the list is rebuilt and only restarts after its path has
          // been moved to the new folder.
          directoryWatch.EnableRaisingEvents = false;
          selectPicturesViewModel.Photos.Clear();

          // Only the top folder is listed, with .jpg, .png and .tif files.
          foreach (var file in CommonUtils.GetFiles(selectPicturesViewModel.SelectedPath, "*.jpg|*.png|*.tif", SearchOption.TopDirectoryOnly))
          {
            selectPicturesViewModel.Photos.Add(new ImageFileViewType(file));
          }

          // Set thumbnails of the top 20 pictures.
          foreach (var picture in selectPicturesViewModel.Photos.Take(Math.Min(20, selectPicturesViewModel.Photos.Count)))
          {
            // Thumbnails are made only for the first 20 entries; with 35 files, the remaining 15
            // get none here.
            picture.SetThumbnail();
          }

          // Select the first picture when available
          selectPicturesViewModel.SelectImage(null, false);

          // An invalid or missing folder makes this throw ArgumentException, which is logged and
          // leaves the watcher off.
          directoryWatch.Path = selectPicturesViewModel.SelectedPath;
          directoryWatch.EnableRaisingEvents = true;
        }
        catch (ArgumentException ex)
        {
          logger.Error("Ordnerueberwachung abgeschaltet. {0}", ex.Message);
        }
        catch (FileNotFoundException)
        {
          // A missing folder only clears the busy flag, without logging.
          selectPicturesViewModel.IsBusy = false;
        }
        catch (Exception ex)
        {
          logger.Error(ex);
        }
      }
    }

    private void Image_Renamed(object sender, RenamedEventArgs e)
    {
      // Names are relative to the watched folder; the view model updates its list by name.
      selectPicturesViewModel.ImageRenamed(e.OldName, e.Name);
    }

    private void Image_Deleted(object sender, FileSystemEventArgs e)
    {
      selectPicturesViewModel.ImageRemoved(e.Name);
    }

    private void Image_Created(object sender, FileSystemEventArgs e)
    {
      selectPicturesViewModel.ImageCreated(e.Name);
    }

    #endregion
  }

}
