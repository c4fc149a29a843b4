using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Input;
using System.IO;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.ViewModels.Probenplan;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Settings;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Search;
using WPFLocalizeExtension.Extensions;
using MobileClientXT.Foundation;

namespace MobileClientXT.Applications.Controllers.ProbenplanControllers
{
  public abstract partial class ManageProbenplanBaseController<TProbenplanType> : BaseController, IManageProbenplanControllerBaseFunctions where TProbenplanType : ProbenplanPositionBase
  {
    /// <summary>
    /// Passed as the process name to the continue, leave and abort events, so callers can tell
    /// which process raised them.
    /// </summary>
    public const string PROCESS_MANAGE_PROBENPLAN = "ManageProbenplan";
    private const string DICTIONARY = "MobileClientXT.Applications:Loc.ManageProbenplanControllerRes";
    /// <summary>
    /// One file under the user settings directory, shared by every subclass, so hygiene and residue
    /// lists read and write the same filter settings.
    /// </summary>
    private const string FILTER_SETTINGS_FILENAME = "probenplanlist-filtersettings.xml";

    private readonly IAttachedFileRepository attachedFileRepository;
    private readonly ManageProbenplanPositionViewModel manageProbenplanPositionViewModel;
    private readonly ProbenplanPositionDetailViewModel probenplanPositionDetailViewModel;
    private ProcessTransition showProbenplanPositionViewTransition;
    private ProcessTransition showProbenplanPositionDetailViewTransition;
    private readonly DelegateCommand exitControllerProcessCommand;
    private readonly DelegateCommand selectProbenplanPositionCommand;
    private readonly DelegateCommand backToListCommand;
    private readonly DelegateCommand abortProcessCommand;
    private readonly DelegateCommand continueWithProbenplanPositionCommand;
    private readonly DelegateCommand searchPpCommand;
    private readonly DelegateCommand storeFilterSettingsCommand;

    private Betrieb filterBetrieb;
    /// <summary>
    /// Set once the saved filters have been applied, so returning to the list does not overwrite
    /// filters the user changed since.
    /// </summary>
    private bool filterSettingsLoaded;

    public ManageProbenplanBaseController(CompositionContainer container)
      : base(container)
    {
      attachedFileRepository = container.GetExportedValue<IAttachedFileRepository>();
      exitControllerProcessCommand = new DelegateCommand(ExitControllerProcess);
      // Bound both as the list view's default command and as its swipe-forward command, so its
      // CanExecute governs both.
      selectProbenplanPositionCommand = new DelegateCommand(SelectProbenplanPosition, CanSelectProbenplanPosition);
      backToListCommand = new DelegateCommand(BackToList);
      abortProcessCommand = new DelegateCommand(AbortProcess);
      continueWithProbenplanPositionCommand = new DelegateCommand(ContinueWithProbenplanPosition, CanContinueWithProbenplanPosition);
      storeFilterSettingsCommand = new DelegateCommand(StoreFilterSettings);
      searchPpCommand = new DelegateCommand(SearchProbenPlan);

      manageProbenplanPositionViewModel = ViewFactoryService.CreateViewWithViewModel<ManageProbenplanPositionViewModel>();
      manageProbenplanPositionViewModel.DefaultCommand = selectProbenplanPositionCommand;
      manageProbenplanPositionViewModel.BackCommand = exitControllerProcessCommand;
      manageProbenplanPositionViewModel.SelectProbenplanPositionCommand = selectProbenplanPositionCommand;
      manageProbenplanPositionViewModel.AbortProcessCommand = abortProcessCommand;
      manageProbenplanPositionViewModel.SearchCommand = searchPpCommand;
      manageProbenplanPositionViewModel.IsSearchAllPp = true;
      manageProbenplanPositionViewModel.StoreFilterSettingsCommand = storeFilterSettingsCommand;
      // Any property change on the list view model, including the selection, re-evaluates every
      // command's CanExecute.
      AddWeakEventListener(manageProbenplanPositionViewModel, HandleManageProbenplanPositionViewModelPropertyChanged);

      probenplanPositionDetailViewModel = ViewFactoryService.CreateViewWithViewModel<ProbenplanPositionDetailViewModel>();
      probenplanPositionDetailViewModel.BackCommand = backToListCommand;
      probenplanPositionDetailViewModel.AbortProcessCommand = abortProcessCommand;
      probenplanPositionDetailViewModel.NextCommand = continueWithProbenplanPositionCommand;
    }

    /// <summary>
    /// Start
    /// </summary>
    /// <param name="betrieb">Soll der Prozess gestartet werden, um einen Probenplan besonderer Betrieb zu laden?</param>
    public void StartSelectProbenplanPosition(Betrieb betrieb = null)
    {
      // Returns early when the guard refuses the start, leaving the previous process and
      // transitions untouched.
      if (TransitionGuard("StartSelectProbenplanPosition"))
      {
        return;
      }

      #region Initialisieren der UI 

      MobilProcessService.SetProcess(MobilProcessService.MobilProcess.Probenplan, true); //Aktuellen Prozess setzen

      //1. Screen = Liste
      showProbenplanPositionViewTransition = new ProcessTransition(manageProbenplanPositionViewModel.View,
        new LocTextExtension(DICTIONARY, "HEADING_LIST").ResolveValue(), ShowProbenplanPositionView);
      showProbenplanPositionViewTransition.SetSwipeCommand(SwipeFunction.sfNext, manageProbenplanPositionViewModel.DefaultCommand);
      showProbenplanPositionViewTransition.SetSwipeCommand(SwipeFunction.sfBack, manageProbenplanPositionViewModel.BackCommand);

      //2. Screen = Detail
      showProbenplanPositionDetailViewTransition = new ProcessTransition(probenplanPositionDetailViewModel.View,
        new LocTextExtension(DICTIONARY, "HEADING_DETAILS").ResolveValue(), ShowProbenplanPositionDetailView);
      showProbenplanPositionDetailViewTransition.SetSwipeCommand(SwipeFunction.sfNext, probenplanPositionDetailViewModel.NextCommand);
      showProbenplanPositionDetailViewTransition.SetSwipeCommand(SwipeFunction.sfBack, probenplanPositionDetailViewModel.BackCommand);

      // Tells the list view which position type it shows, so one view serves both subclasses.
      manageProbenplanPositionViewModel.ProbenplanType = typeof(TProbenplanType);

      if (betrieb != null)
      {
        filterBetrieb = betrieb;

        //Es wird ein Betrieb übergeben, sobald der Prozess übers Startmenü gestartet wird kann der User den Prozess abbrechen.
        manageProbenplanPositionViewModel.CanAbortProcess = true; 

        //DEV-466 - um Zurück-Animationen zu sehen, führen wir quasi eine Vorwärtsbewegung durch, damit die Backbedienelemente im TransitionService eingestellt sind
        ExecuteForwardTransition(showProbenplanPositionViewTransition);
        // The search runs after the list transition so its results land in the view that is
        // already shown.
        SearchProbenPlan();
      }
      else
      {
        // Clears a business left over from an earlier start; otherwise the search would stay
        // limited to that business.
        filterBetrieb = null;
        manageProbenplanPositionViewModel.CanAbortProcess = false;

        // Initial transition without a backward animation, because there is no earlier screen in
        // this process.
        ExecuteTransition(showProbenplanPositionViewTransition, null, TransitionDirection.tdInitial, true, true, TransitionFuncExecution.tfeInitial);
        SearchProbenPlan();
      }

      SetProbenplanDocuments();
      #endregion
    }

    /// <summary>
    /// !TESTING ONLY!
    /// </summary>
    public void BackToProbenplanPositionDetailView()
    {
      ExecuteBackwardTransition(showProbenplanPositionDetailViewTransition);
    }

    /// <summary>
    /// Genutzt für Filtereinstellungen
    /// </summary>
    /// <param name="param"></param>
    /// <returns></returns>
    private object ShowProbenplanPositionView(object param)
    {
      // The list transition's function runs on each visit, but saved filters are loaded only the
      // first time.
      if (!filterSettingsLoaded)
      {
        //Lädt eventuell gespeicherte Filtereinstellungen
        ApplyProbenplanFilterSettings();
        filterSettingsLoaded = true;
      }
      return null;
    }

    /// <summary>
    /// Bedingungsprüfung Button "Weiter"
    /// </summary>
    /// <returns></returns>
    private bool CanSelectProbenplanPosition()
    {
      // When the detail view is enabled, selecting also needs the active licence and the sampling
      // plugin; otherwise any selection is enough.
      if (GetIsViewProbenplanDetail())
      {
        return manageProbenplanPositionViewModel.SelectedProbenplanPosition != null &&
               ConfigurationService.IsProbenahmeEnabled() && // - Ist die Dauerlizenz aktiv?
               ExtensionManager.ExtensionExists(ConfigurationService.GetLicenseInfo().GetFachbereichSettings().ProbenahmeForm) != null; //prüfen ob Proben-Plugin existiert
      }

      //Wenn im UserSettings-Dlg das Ansehen des Detailviews deaktiviert ist, kann der Prozess laufen,
      //solange ein Eintrag gewählt ist
      return manageProbenplanPositionViewModel.SelectedProbenplanPosition != null;
    }

    /// <summary>
    /// Analog der Protokollerstellung von MobileClient laden wir die Dokumenten-Metadaten aus der Trackingdatenbank, indem wir
    /// den Links in der Probenplan/Ausweich-Liste folgen und danach deren Dokumente laden, die dem Subtyp der Links entsprechen.
    ///
    /// Wert des Remark wird als Anzeigetext des Links verwendet.
    /// </summary>
    private void SetProbenplanDocuments()
    {
      //Lade Dokumente anhand des Links
      List<AttachedFile> attachedFiles = attachedFileRepository.FindByType(
          typeof(TProbenplanType) == typeof(NrkpProbenplanPosition) ? AttachedFileType.afProbenplandokumentNrkp :
          typeof(TProbenplanType) == typeof(HygProbenplanPosition) ? AttachedFileType.afProbenplandokumentHyg :
          AttachedFileType.afProbenplandokument);

      //Mache aus den Dokumenten DelegateCommands, die das StartDisplayCommand aufrufen
      List<Tuple<ICommand, AttachedFile, string>> attachedFilesCommands = attachedFiles.Select(
        attachedFile => new Tuple<ICommand, AttachedFile, string>(
          new DelegateCommand(StartDisplayDocument), attachedFile, attachedFile.Remark)).ToList();

      //Sofern Link/Dokument(en) existieren aktivieren wir dies im Probeplan-View
      manageProbenplanPositionViewModel.ProbenplanDocuments = attachedFilesCommands.Count > 0 ? attachedFilesCommands : null;
    }

    /// <summary>
    /// Lädt Plan aus dem Anhang-Repository und öffnet dieses.
    /// </summary>
    /// <param name="param"></param>
    public void StartDisplayDocument(object param)
    {
      AttachedFile attachedFile = param as AttachedFile;
      if (attachedFile == null)
      {
        return;
      }

      string filename = attachedFile.FileName;
      // Prefixes the file name with the attachment id so documents with the same name do not
      // overwrite each other in the cache.
      string pathToDocument = Path.Combine(CommonUtils.GetDocumentCacheDirectory(), attachedFile.Id + filename);

      try
      {
        // Writing and opening share one try block; a failure in either is only logged and the user
        // gets no message.
        File.WriteAllBytes(pathToDocument, attachedFileRepository.LoadContentOfAttachedFile(attachedFile));

        // Dokument im Anzeigeprogramm öffnen
        CommonUtils.OpenFileFromShell(pathToDocument);
      }
      catch (Exception e)
      {
        logger.Error("Konnte Datei nicht speichern und öffnen! (20160331093725)" + e.Message);
      }
    }

    /// <summary>
    /// CanExecute of continue command.
    /// </summary>
    private bool CanContinueWithProbenplanPosition()
    {
      return ConfigurationService.IsProbenahmeEnabled() && //- Ist die Dauerlizenz aktiv?
             ExtensionManager.ExtensionExists(ConfigurationService.GetLicenseInfo().GetFachbereichSettings().ProbenahmeForm) != null; //prüfen ob Proben-Plugin existiert
    }

    /// <summary>
    /// Gewählte Probenplanposition an den aufrufenden Prozess weitergeben.
    /// </summary>
    private void ContinueWithProbenplanPosition()
    {
      // Guards against a command run without a selection; nothing is handed on in that case.
      if (manageProbenplanPositionViewModel.SelectedProbenplanPosition == null)
      {
        logger.Error("manageProbenplanPositionViewModel.SelectedProbenplanPosition is null, gracefull return... 20180625092253");
        return;
      }

      RaiseContinueWithObjectEvent(manageProbenplanPositionViewModel.SelectedProbenplanPosition, PROCESS_MANAGE_PROBENPLAN);
    }

    /// <summary>
    /// Bedingung um zur Liste zurückzukehren
    /// </summary>
    private void BackToList()
    {
      ExecuteBackwardTransition(showProbenplanPositionViewTransition);
    }

    /// <summary>
    /// Prozess abbrechen.
    /// </summary>
    private void AbortProcess()
    {
      // Exits only if the parent process agrees to the abort.
      if (RaiseAbortParentProcessQueryEvent(PROCESS_MANAGE_PROBENPLAN))
      {
        InternalExit();
      }
    }

    public abstract IList<TProbenplanType> GetProbenplanpositions(SearchRequest searchRequest, Betrieb filterBetrieb,
      DateTime? from = null, DateTime? to = null, string ueberwacher = null, bool excludeUeberwacher = false);

    /// <summary>
    /// Suche starten
    /// </summary>
    private void SearchProbenPlan()
    {
      SearchRequest searchRequest = new SearchRequest(manageProbenplanPositionViewModel.SearchText);

      // When neither the period filter nor the today filter is set, both dates stay null and the
      // search is not limited by date.
      DateTime? from = null, to = null;
      string ueberwacher = null;

      if (manageProbenplanPositionViewModel.IsSearchPeriod)
      {
        from = manageProbenplanPositionViewModel.FromDate;
        to = manageProbenplanPositionViewModel.ToDate;
      }
      else if (manageProbenplanPositionViewModel.IsSearchToday)
      {
        // The today filter passes the same date as both bounds, e.g. from = to = today at 00:00.
        from = to = DateTime.Today;
      }

      // Both "my" and "not my" filters use the user's last name; IsSearchNotMyPp, passed to the
      // query, decides whether it includes or excludes.
      if (manageProbenplanPositionViewModel.IsSearchMyPp || manageProbenplanPositionViewModel.IsSearchNotMyPp)
      {
        // Read here on the UI thread, before the background task starts.
        ueberwacher = ConfigurationService.GetFbUserSettings().Account.Personal.Nachname;
      }

      manageProbenplanPositionViewModel.ShowLoadingScreen(true);

      // Captured before the task starts so the continuation updates the view model on the UI
      // thread.
      var uiContext = TaskScheduler.FromCurrentSynchronizationContext();
      var task = new Task<IList<TProbenplanType>>(
        param => GetProbenplanpositions(searchRequest, filterBetrieb, from, to, ueberwacher, manageProbenplanPositionViewModel.IsSearchNotMyPp), null);
      task.ContinueWith(t =>
      {
        // A failed query is logged and the list keeps its current content; the loading screen is hidden either way.
        if (t.IsFaulted)
        {
          logger.Error("Cannot load probenplan positions", t.Exception);
        }
        else
        {
          manageProbenplanPositionViewModel.ProbenplanpositionList = t.Result;
        }
        manageProbenplanPositionViewModel.ShowLoadingScreen(false);
      }, uiContext);
      task.Start();
    }


    #region Finish Process

    /// <summary>
    /// Beendet den Controller
    /// </summary>
    private void ExitControllerProcess()
    {

      if (RaiseLeaveCurrentProcessQueryEvent(PROCESS_MANAGE_PROBENPLAN))
      {
        InternalExit();
      }
    }

    /// <summary>
    /// Interne Beendigungsfunktion.
    /// </summary>
    private void InternalExit()
    {
    }

    #endregion

    #region Commands

    /// <summary>
    /// EventHandler für Änderung des manageProbenplanPositionViewModel
    /// Commands werden aktualisiert.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="eventArgs"></param>
    private void HandleManageProbenplanPositionViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
    {
      UpdateCommands();
    }

    /// <summary>
    /// Aktualisiert die Commands für ViewModels
    /// </summary>
    private void UpdateCommands()
    {
      exitControllerProcessCommand.RaiseCanExecuteChanged();
      selectProbenplanPositionCommand.RaiseCanExecuteChanged();
      backToListCommand.RaiseCanExecuteChanged();
      abortProcessCommand.RaiseCanExecuteChanged();
      continueWithProbenplanPositionCommand.RaiseCanExecuteChanged();
    }

    #endregion

    #region Filtereinstellungen laden und speichern
    /// <summary>
    /// Lädt die Filtereinstellungen aus der XML, sofern die View schon im Cache ist und aktualisiert diese.
    /// </summary>
    public void ApplyProbenplanFilterSettings()
    {
      // Filter settings that cannot be read are logged, and the list keeps its current filters.
      if (manageProbenplanPositionViewModel != null)
      {
        try
        {
          string filename = Path.Combine(CommonUtils.GetUserSettingsDirectory(), FILTER_SETTINGS_FILENAME);
          ManageProbenplanPositionViewFilterSettings filterSettings =
              AdvancedSerializationService<ManageProbenplanPositionViewFilterSettings>.LoadFromFile(filename);
          manageProbenplanPositionViewModel.ApplyFilterSettings(filterSettings);
        }
        catch (Exception e)
        {
          logger.Error("Cannot load probenplanfilter Settings", e);
        }
      }
    }

    /// <summary>
    /// Speichert FilterSettings in eine XML
    /// </summary>
    private void StoreProbenplanFilterSettings(ManageProbenplanPositionViewFilterSettings ppViewFilterSettings)
    {
      try
      {
        string filename = Path.Combine(CommonUtils.GetUserSettingsDirectory(), FILTER_SETTINGS_FILENAME);
        AdvancedSerializationService<ManageProbenplanPositionViewFilterSettings>.SaveToFile(filename, ppViewFilterSettings);
      }
      catch (Exception e)
      {
        logger.Error("Cannot store probanplanfilter Settings", e);
      }
    }

    /// <summary>
    /// Schreibt die aktuellen Filtereinstellungen in die User-Settings-XML
    /// </summary>
    private void StoreFilterSettings()
    {
      StoreProbenplanFilterSettings(manageProbenplanPositionViewModel.GetFilterSettings());
    }

    #endregion

    /// <summary>
    /// Reloads the full position for the detail view; both subclasses return null when no position
    /// is given.
    /// </summary>
    public abstract ProbenplanPositionBase LoadDetailsForView(TProbenplanType selectedProbenplanPosition, ProbenplanPositionDetailViewModel probenplanPositionDetailViewModel);

    public abstract bool GetIsViewProbenplanDetail();
  }
}
