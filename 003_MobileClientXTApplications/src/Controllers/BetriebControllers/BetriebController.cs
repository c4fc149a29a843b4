/*
 * Drives the Betrieb process steps: picking a Betrieb from a searchable list or map, editing its
 * data with nested Abteilungen, Personal and Sortiment positions, and filling the detail view with
 * activities, documents and a timeline. List searches run on a BackgroundWorker that fills
 * CurrentBetriebe and the printable betriebsListe, while a second worker with the same DoWork
 * loads the map's AvailableBetriebe and then starts the GPS watcher. Editing begins with
 * InitEditForBetrieb, which loads catalogs and child lists into EditBetriebViewModel, and
 * StoreBetrieb writes the marked changes back before SetBetrieb reloads the entity. Detail lists
 * load through cold tasks started one after another on a background task, and each result is
 * applied to BetriebDetailViewModel on the UI context. Whenever loading, selection or validity
 * changes, UpdateCommands and UpdateEditCommands make the bound commands ask their CanExecute
 * again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.Device.Location;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.EventArguments;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.Services.ExportProcessors.OnMobile;
using MobileClientXT.Applications.Services.Reporting;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.ViewModels.Betriebe;
using MobileClientXT.Applications.ViewModels.Betriebsbesuch;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Reports;
using MobileClientXT.Domain.Settings;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.EntityFramework;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Search;
using MobileClientXT.Persistence.Services;
using System.Waf.Applications;
using WPFLocalizeExtension.Extensions;

namespace MobileClientXT.Applications.Controllers.BetriebControllers
{
    /// <summary>
    /// Gets its services and repositories from the MEF container in the constructor, creates its
    /// own views through ViewFactoryService, and reports results to the parent process through the
    /// Raise... events of BaseController together with one of the PROCESS_ names below.
    /// </summary>
    public class BetriebController : ControllerBase.BaseController
    {
        /// <summary>
        /// Process names passed to the Raise... events so the parent process can tell which step
        /// reported the continue, leave or abort; PROCESS_SELECT_BETRIEB serves both the list step
        /// and the map step.
        /// </summary>
        public const string PROCESS_SELECT_BETRIEB = "SelectBetrieb";
        public const string PROCESS_EDIT_BETRIEB = "EditBetrieb";
        private const string DICTIONARY = "MobileClientXT.Applications:Loc.BetriebControllerRes";
        /// <summary>
        /// Id given to the in-memory Betrieb that SetPosition creates for the device position, so
        /// this entry can be told apart from stored Betriebe in AvailableBetriebe and on the map.
        /// </summary>
        public const string GPS_LOCATION_BETRIEB_ID = "gpsSearchBetrieb";

        /// <summary>
        /// Combined with the user settings directory: ApplyBetriebFilterSettings reads the file and
        /// StoreBetriebFilterSettings writes it on every search or explicit store.
        /// </summary>
        private const string FILTER_SETTINGS_FILENAME = "betrieblist-filtersettings.xml";

        /// <summary>
        /// Raised from HandleEditBetriebPropertyChanged whenever the edit view model reports
        /// IsBetriebChanged; the sender is the view model, not this controller.
        /// </summary>
        public event EventHandler<EventArgs> EditBetriebChangedEvent;

        /// <summary>
        /// Entity handed to InitEditForBetrieb; StoreBetrieb binds the view model's values onto it,
        /// and AddBetriebsSortimentPosition reads its RisikoBetriebsart to preselect a Betriebsart.
        /// </summary>
        private Betrieb editBetrieb;
        /// <summary>
        /// Copy of editBetriebViewModel.IsValid. It is set to true at the start of each edit and to
        /// false whenever the list selection changes, and it gates the store and add commands.
        /// </summary>
        private bool isEditBetriebVmValid ;

        private readonly BetriebViewModel betriebViewModel;
        private readonly BetriebDetailViewModel betriebDetailViewModel;
        private readonly BetriebMapViewModel betriebMapViewModel;
        private readonly SelectBetriebViewModel selectBetriebViewModel;
        private readonly EditBetriebViewModel editBetriebViewModel;
        private readonly ShellViewModel shellViewModel;
        private readonly BetriebListQrViewModel betriebListQrViewModel;

        private readonly IORMappingService orMappingService;
        private readonly IBetriebRepository betriebRepository;
        private readonly IBetriebsAbteilungRepository betriebAbteilungRepository;
        private readonly IBetriebsPersonalRepository betriebPersonalRepository;
        private readonly IFmSortimentsPositionRepository fmSortimentsPositionRepository;
        private readonly ICatalogEntryRepository catalogEntryRepository;
        private readonly IAttachedDocumentRepository attachedDocumentRepository;
        private readonly IAttachedFileRepository attachedFileRepository;

        /// <summary>
        /// All exported non-generic repositories; ShowTaetigkeitAttachedDocuments picks the one
        /// whose SupportsType matches a Kontrolle's runtime type in order to reload it with its
        /// members.
        /// </summary>
        private readonly List<INonGenericBasicRepository> genericBasicRepositories;
        private readonly SyncController syncController;
        private readonly ConfigurationController configurationController;
        /// <summary>
        /// Two preview controllers created as singletons in the constructor; when either finishes,
        /// it returns to the select step or to the peek step.
        /// </summary>
        private readonly DocumentPreviewController betriebslistPreviewController;
        private readonly DocumentPreviewController peekDocumentsPreviewController;
        /// <summary>
        /// Collects the documents and files of one activity for BetriebDetailViewModel; it is reset
        /// and refilled each time ShowTaetigkeitAttachedDocuments runs.
        /// </summary>
        private readonly DocumentOutputSettingsController DocumentOutputSettingsControllerQuickSelection;
        private readonly ProcessStepShowBuisnessDetailViewModel processStepShowBuisnessDetailViewModel;

        private readonly DelegateCommand searchBetriebCommand;
        private readonly DelegateCommand selectBetriebCommand;
        private readonly DelegateCommand stepBackSelectBetriebCommand;
        private readonly DelegateCommand selectBetriebOnMapCommand;
        private readonly DelegateCommand showBetriebMapCommand;
        private readonly DelegateCommand stepBackBetriebMapCommand;
        private readonly DelegateCommand printBetriebslistCommand;
        private readonly DelegateCommand abortProcessCommand;
        private readonly DelegateCommand storeFilterSettingsCommand;

        private readonly DelegateCommand toggleBegehungslisteCommand;
        private readonly DelegateCommand showTaetigkeitDocumentsCommand;
        private readonly DelegateCommand abortEditBetriebCommand;
        private readonly DelegateCommand stepBackEditBetriebCommand;
        private readonly DelegateCommand storeBetriebCommand;
        private readonly DelegateCommand toggleDeleteCommand;
        private readonly DelegateCommand toggleEditCommand;
        private readonly DelegateCommand addBetriebPersonalCommand;
        private readonly DelegateCommand addBetriebsAbteilungCommand;
        private readonly DelegateCommand addBetriebsArtikelCommand;

        private readonly DelegateCommand addAbteilungsFavoritenCommand;
        private readonly DelegateCommand sortUpCommand;
        private readonly DelegateCommand sortDownCommand;
        private readonly DelegateCommand exportBetriebslistCommand;

        /// <summary>
        /// Children removed entirely while editing (local-only and unused). They are replaced by
        /// new lists in each InitEditForBetrieb, and StoreBetrieb deletes them from the repository
        /// after the changed items have been stored.
        /// </summary>
        private List<BetriebsAbteilung> deleteBetriebsabteilungen;
        private List<BetriebsPersonal> deleteBetriebsPersonal;

        /// <summary>
        /// Both workers share BetriebLoaderDoWork. betriebLoader feeds the list through
        /// BetriebLoaderCompleted, and betriebSearchLoader feeds the map through
        /// BetriebSearchLoaderCompleted, so the two searches can run side by side.
        /// </summary>
        private readonly BackgroundWorker betriebLoader;
        private readonly BackgroundWorker betriebSearchLoader;
        /// <summary>
        /// Source of the detail load that is currently running. LoadBetriebsDetailLists replaces it
        /// for each load, AbortLoading cancels it, and the load's continuation disposes it.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;

        private bool isLoadingInternal;
        /// <summary>
        /// Last non-null list selection; PreselectBetrieb looks it up by Id in a newly loaded list
        /// so the same Betrieb stays selected after a reload.
        /// </summary>
        private Betrieb lastSelectedBetrieb;
        /// <summary>
        /// Set by StartShowSelectBetrieb; CanAbortProcess returns true only when this is true and
        /// no list search is running.
        /// </summary>
        private bool canAbortLocal;
        /// <summary>
        /// Printable and exportable result of the latest list search. InternalSearchBetrieb creates
        /// it with a filter description, and BetriebLoaderCompleted fills its Betriebe.
        /// </summary>
        private BetriebsListe betriebsListe;
        /// <summary>
        /// Null when location info is switched off in the user settings or when creating the
        /// watcher failed; it is started only after the map search has finished.
        /// </summary>
        private readonly GeoCoordinateWatcher location;
        /// <summary>
        /// In-memory Betrieb for the device position. It is created on the first fix and inserted
        /// at the front of AvailableBetriebe, and later fixes only update its coordinates.
        /// </summary>
        private Betrieb gps;

        /// <summary>
        /// Each transition pairs a view with a heading and a function that prepares the view model;
        /// peekBetriebTransition has no such function and is used only as the step that peek
        /// document previews return to.
        /// </summary>
        private readonly ProcessTransition selectBetriebTransition;
        private readonly ProcessTransition betriebMapTransition;
        private readonly ProcessTransition editBetriebTransition;
        private readonly ProcessTransition peekBetriebTransition;

        /// <summary>
        /// Makes Run load the saved filter settings only once per controller.
        /// </summary>
        private bool filterSettingsLoaded;
        /// <summary>
        /// Set by SearchBetrieb so that Run repeats the last search when the step is shown again; a
        /// new quick search clears it.
        /// </summary>
        private bool alreadySearched;
        /// <summary>
        /// Saved before the asynchronous render starts, because HandleRenderingComplete needs the
        /// report title to name the resulting document.
        /// </summary>
        private string currentPrintBetriebListReportTitle;

        /// <summary>
        /// Keeps the controller in step with the edit view model. A change of IsValid is copied
        /// into isEditBetriebVmValid so that store and add commands are enabled or disabled, and a
        /// change of IsBetriebChanged is passed on to subscribers of EditBetriebChangedEvent.
        /// </summary>
        private void HandleEditBetriebPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.Equals(e.PropertyName, "IsValid"))
            {
                isEditBetriebVmValid = editBetriebViewModel.IsValid;
                UpdateEditCommands();
            }
            else if (string.Equals(e.PropertyName, "IsBetriebChanged"))
            {
                if (EditBetriebChangedEvent != null)
                    EditBetriebChangedEvent(sender, e);
            }
        }

        #region EditBetriebController

        /// <summary>
        /// Asks the parent to abort the whole edit process. The answer of the query is not checked,
        /// so the change flag is cleared whether or not the parent actually aborts.
        /// </summary>
        private void AbortEditBetrieb()
        {
            RaiseAbortParentProcessQueryEvent(PROCESS_EDIT_BETRIEB);
            editBetriebViewModel.IsBetriebChanged = false;
        }

        /// <summary>
        /// Leaves the edit step and clears the change flag, the selected Abteilung and the view
        /// model's errors, so a later edit starts without leftovers from this one.
        /// </summary>
        private void StepBackEditBetrieb()
        {
            RaiseLeaveCurrentProcessQueryEvent(PROCESS_EDIT_BETRIEB);
            editBetriebViewModel.IsBetriebChanged = false;
            editBetriebViewModel.SelectedBetriebsAbteilung = null;
            EditBetriebViewModel.RemoveErrors();
        }

        /// <summary>
        /// Prepares EditBetriebViewModel for one Betrieb. It loads the catalogs, the Abteilungen,
        /// the Personal and, for FM, the Sortiment; it resets the pending delete lists and stores
        /// the entity in editBetrieb. Must run before the edit transition, because
        /// StartEditBetriebTransitionFunc binds to the view model filled here and StoreBetrieb
        /// relies on editBetrieb and the delete lists.
        /// </summary>
        public void InitEditForBetrieb(Betrieb betrieb)
        {
            isEditBetriebVmValid = true;
            editBetriebViewModel.IsBetriebChanged = false;
            editBetriebViewModel.SetInfoMessage = SetInfoMessage;

            var months = new List<MonateCatalogEntry>(catalogEntryRepository.ListAll<MonateCatalogEntry>(order: CatalogOrder.coCode));
            // An empty entry is inserted at index 0 so the month selection offers a blank choice;
            // the Anreden list below gets one in the same way.
            months.Insert(0, new MonateCatalogEntry());
            editBetriebViewModel.Months = months;

            var anreden = catalogEntryRepository.ListAll<AnredenCatalogEntry>(order: CatalogOrder.coCode).ToList();
            anreden.Insert(0, new AnredenCatalogEntry());
            editBetriebViewModel.Anreden = anreden;

            // Catalog entries flagged IsGesamteBetriebsStaette are left out, so they cannot be
            // picked for an Abteilung.
            editBetriebViewModel.EntnahmePlatzCatalog = catalogEntryRepository.ListAll<EntnahmeplatzCatalogEntry>(order: CatalogOrder.coName, filterExpression: (epce) => !epce.IsGesamteBetriebsStaette);
            editBetriebViewModel.BetriebsartList = betrieb.BetriebsartList;

            // Each Sortiment position asks the current license's Fachbereich settings whether a
            // field is mandatory; positions added later get the same delegate in
            // AddBetriebsSortimentPosition.
            foreach (var sid in betrieb.SortimentsPositionList)
            {
                sid.GetIsMandatoryField = s =>
                {
                    return ConfigurationService.GetLicenseInfo().GetFachbereichSettings().GetIsMandatoryField(s);
                };
            }

            switch (FbGlobal.Current)
            {
                case FbGlobal.MobilFachbereich.LM:
                case FbGlobal.MobilFachbereich.FM:
                    // Abteilungen are shown in Position order. Each one's catalog entry is then
                    // replaced by the equal instance from EntnahmePlatzCatalog, so the selection
                    // in the view refers to the same object as the catalog list; an entry with no
                    // equal catalog item becomes null.
                    var betriebsAbteilungen = new ObservableCollection<BetriebsAbteilung>(betriebAbteilungRepository.ListByBetrieb(betrieb).OrderBy(ba => ba.Position));
                    foreach (var betriebsAbteilung in betriebsAbteilungen)
                    {
                        betriebsAbteilung.EntnahmeplatzCatalogEntry = editBetriebViewModel.EntnahmePlatzCatalog.FirstOrDefault(ep => betriebsAbteilung.EntnahmeplatzCatalogEntry.Equals(ep));
                    }

                    editBetriebViewModel.BetriebsAbteilungen = betriebsAbteilungen;
                    
                    // Sortiment is sorted by Futtermittel name, then by the name of the first
                    // Betriebsart. A missing key is a null string, which the default comparer puts
                    // first, so positions without Futtermittel or Betriebsart head the list.
                    betrieb.SortimentsPositionList = betrieb.SortimentsPositionList.OrderBy(e => (e as FmSortimentsPosition).FuttermittelArt == null ? (string)null : (e as FmSortimentsPosition).FuttermittelArt.Name).ThenBy(e => !e.Betriebsarten.Any() ? null : e.Betriebsarten.First().Name).ToList();
                    break;
                default:
                    editBetriebViewModel.BetriebsAbteilungen = new ObservableCollection<BetriebsAbteilung>();
                    break;
            }

            // Ordering by !IsSealed puts sealed Personal (key false) before the rest. An Anrede is
            // matched to the catalog by name ignoring case, and entries without a Nachname open in
            // edit mode so they can be completed.
            var betriebsPersonalList = new ObservableCollection<BetriebsPersonal>(betriebPersonalRepository.ListByBetrieb(betrieb).OrderBy(bp => !bp.IsSealed));
            foreach (var betriebsPersonal in betriebsPersonalList)
            {
                betriebsPersonal.Anrede2 = editBetriebViewModel.Anreden.FirstOrDefault(ar => string.Equals(ar.Name, betriebsPersonal.Anrede, StringComparison.CurrentCultureIgnoreCase));
                betriebsPersonal.IsEdit = string.IsNullOrEmpty(betriebsPersonal.Nachname) ;
            }
            editBetriebViewModel.BetriebsPersonal = betriebsPersonalList;
            editBetriebViewModel.PersonalFunktionCatalog = catalogEntryRepository.ListAll<PersonalFunktionCatalogEntry>(order: CatalogOrder.coName);
            editBetriebViewModel.SachkundeNachweisCatalog = catalogEntryRepository.ListAll<SachkundeNachweisCatalogEntry>(order: CatalogOrder.coName);

            // A fresh data context is wrapped in a unit of work; every catalog query ends in
            // ToList inside the using block, so the lists are loaded before the unit of work is
            // disposed.
            var dctx = orMappingService.GetNewDataContext();
            using (var uow = new UnitOfWork(dctx))
            {
                editBetriebViewModel.VertriebsOrtanisationsList = uow.Repository<VertriebsOrganisationCatalogEntry>().Query().Get().OrderBy(n => n.Name).ToList();
                editBetriebViewModel.JahresUmsatzList = uow.Repository<JahresUmsatzCatalogEntry>().Query().Get().OrderBy(n => n.Name).ToList();
                editBetriebViewModel.LaenderCatalog = uow.Repository<LaenderCatalogEntry>().Query().Get().OrderBy(n => n.Name).ToList();

                switch (FbGlobal.Current)
                {
                    case FbGlobal.MobilFachbereich.FM:
                        editBetriebViewModel.TierartenCatalog = uow.Repository<TierartenCatalogEntry>().Query().Get().OrderBy(n => n.Name).ToList();
                        editBetriebViewModel.FuttermittelCatalog = uow.Repository<FuttermittelartCatalogEntry>().Query().Get().OrderBy(n => n.Name).ToList();
                        // Zusatzstoffe are the subset of the Futtermittel catalog whose Code
                        // starts with "04"; the other FM catalogs are loaded in full and sorted by
                        // name.
                        editBetriebViewModel.ZusatzStoffeCatalog = editBetriebViewModel.FuttermittelCatalog.Where(z => z.Code.StartsWith("04")).ToList();
                        editBetriebViewModel.BetriebsSortiment = new ObservableCollection<SortimentsPositionBase>(betrieb.SortimentsPositionList);
                        editBetriebViewModel.BetriebsartKategorieList = uow.Repository<BetriebsartKategorieCatalogEntry>().Query().Get().OrderBy(n => n.Name).ToList();
                        editBetriebViewModel.ProbenplanJahrList = uow.Repository<ProbenplanJahrCatalogEntry>().Query().Get().OrderBy(n => n.Name).ToList();
                        editBetriebViewModel.HandelCatalog = uow.Repository<HandelCatalogEntry>().Query().Get().OrderBy(n => n.Name).ToList();
                        editBetriebViewModel.LagerungCatalog = uow.Repository<LagerungCatalogEntry>().Query().Get().OrderBy(n => n.Name).ToList();
                        editBetriebViewModel.TransportCatalog = uow.Repository<TransportCatalogEntry>().Query().Get().OrderBy(n => n.Name).ToList();

                        break;

                    default:
                        // Outside FM there is no Sortiment. SetInfoMessage skips the null
                        // collection, and StoreBetrieb touches Sortiment only for FM.
                        editBetriebViewModel.BetriebsSortiment = null;
                        break;
                }
            }

            editBetriebViewModel.IsEmailPruefbericht = ConfigurationService.GetLicenseInfo().GetFachbereichSettings().IsEmailAdresseKontrollbericht;

            // New lists for each edit, so children queued for deletion in an earlier, unsaved edit
            // are not deleted by this one.
            deleteBetriebsPersonal = new List<BetriebsPersonal>();
            deleteBetriebsabteilungen = new List<BetriebsAbteilung>();

            this.editBetrieb = betrieb;

            // Builds the initial error summary and refreshes the edit commands once every
            // collection has been set.
            SetInfoMessage();
            UpdateEditCommands();

        }

        /// <summary>
        /// Entry point for the edit step. It registers the EditBetrieb process, offers the abort
        /// command only when canAbort is true, prepares the view model, uses the localized default
        /// heading when none is given, and runs the transition with the Betrieb as its parameter.
        /// </summary>
        public void StartEditBetrieb(string heading, Betrieb betrieb, TransitionDirection transitionDirection = TransitionDirection.tdInitial, bool canAbort = true)
        {
            MobilProcessService.SetProcess(MobilProcessService.MobilProcess.EditBetrieb);
            editBetriebViewModel.AbortProcessCommand = canAbort ? abortEditBetriebCommand : null;
            InitEditForBetrieb(betrieb);

            UpdateCommands();

            editBetriebTransition.ProcessHeading = !string.IsNullOrEmpty(heading) ? heading : new LocTextExtension(DICTIONARY, "HEADING_EDIT_BETRIEB").ResolveValue();
            ExecuteTransition(editBetriebTransition, betrieb, transitionDirection);
        }

        /// <summary>
        /// Runs as the transition's prepare function and copies the Betrieb's values into the edit
        /// view model; a parameter that is not a Betrieb reaches BindToViewModel as null.
        /// </summary>
        private object StartEditBetriebTransitionFunc(object param)
        {
            var bet = param as Betrieb;
            editBetriebViewModel.BindToViewModel(bet);
            return null;
        }


        private bool CanStoreBetrieb()
        {
            return isEditBetriebVmValid;
        }

        /// <summary>
        /// After a confirmation, the Betrieb is stored first so children can refer to it, and only
        /// Touched Abteilungen and Personal are stored. Personal marked deleted keeps its names
        /// untrimmed but is still stored, so the Deleted flag is persisted. For FM, all Sortiment
        /// positions of the Betrieb are deleted by Id and every remaining one is stored again, so
        /// positions removed from the collection disappear. Finally SetBetrieb reloads the Betrieb
        /// into the detail view, and that reloaded instance is passed to the parent.
        /// </summary>
        private void StoreBetrieb()
        {
            if (MessageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "BetriebsangabenSpeichern_Title").ResolveValue(),
                new LocTextExtension(DICTIONARY, "BetriebsangabenSpeichern").ResolveValue()))
            {
                var betrieb = editBetriebViewModel.BindToModel(editBetrieb);
                betrieb.State = MutableState.Modified;
                betrieb.IsBetriebDatenChanged = true;
                betriebRepository.Store(betrieb);
                foreach (var betriebsAbteilung in editBetriebViewModel.BetriebsAbteilungen.Where(ba => ba.Touched))
                {
                    betriebsAbteilung.Betrieb = betrieb;
                    betriebsAbteilung.Name = betriebsAbteilung.Name!= null ? betriebsAbteilung.Name.Trim() : null;
                    betriebAbteilungRepository.Store(betriebsAbteilung);
                }
                foreach (var abteilungToDelete in deleteBetriebsabteilungen)
                {
                    betriebAbteilungRepository.Delete(abteilungToDelete);
                }
                foreach (var betriebsPersonal in editBetriebViewModel.BetriebsPersonal.Where(bp => bp.Touched))
                {
                    betriebsPersonal.Betrieb = betrieb;
                    if (betriebsPersonal.Deleted == 0)
                    {
                        betriebsPersonal.Nachname = betriebsPersonal.Nachname != null ? betriebsPersonal.Nachname.Trim() : null ;
                        betriebsPersonal.Vorname = betriebsPersonal.Vorname!= null ? betriebsPersonal.Vorname.Trim(): null;
                    }

                    betriebPersonalRepository.Store(betriebsPersonal);
                }
                foreach (var personalToDelete in deleteBetriebsPersonal)
                {
                    betriebPersonalRepository.Delete(personalToDelete);
                }
                if (FbGlobal.Current == FbGlobal.MobilFachbereich.FM)
                {
                    fmSortimentsPositionRepository.DeleteAllSortimentsPositionenByBetriebId(betrieb.Id);
                    foreach (var sortimentsPosition in editBetriebViewModel.BetriebsSortiment.Cast<FmSortimentsPosition>())
                    {
                        sortimentsPosition.Betrieb = betrieb;
                        // The second argument is true for positions that were edited or marked
                        // deleted; the other positions are stored with false.
                        fmSortimentsPositionRepository.Store(sortimentsPosition, sortimentsPosition.Touched || sortimentsPosition.Deleted == 1);
                    }
                }

                betrieb = SetBetrieb(betrieb);
                RaiseContinueWithObjectEvent(betrieb, PROCESS_EDIT_BETRIEB);
            }
        }

        /// <summary>
        /// Sealed Personal cannot be deleted; any other parameter, including null, lets the command
        /// run.
        /// </summary>
        private bool CanToggleDeleteDomaintype(object param)
        {
            return !(param is BetriebsPersonal) || !((BetriebsPersonal)param).IsSealed;
        }

        /// <summary>
        /// Handles two kinds of deletion. An item without ExternalId that nothing uses is removed
        /// from the view after confirmation and, for Personal and Abteilungen, queued for deletion
        /// on store. Any other item only has its Deleted flag flipped between 0 and 1 and is marked
        /// Touched, so pressing the command twice restores it. Sortiment positions skip the usage
        /// check, and a removed one is dropped from the collection without being queued, since
        /// StoreBetrieb rewrites the whole Sortiment.
        /// </summary>
        private void ToggleDeleteDomaintype(object param)
        {
            if (param is BetriebsPersonal)
            {
                var betriebsPersonal = param as BetriebsPersonal;
                var usageCount = betriebPersonalRepository.GetUsageCount(betriebsPersonal);
                if (string.IsNullOrEmpty(betriebsPersonal.ExternalId) && usageCount == 0)
                {
                    if (MessageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "DeletePersonal_Title").ResolveValue(),
                       new LocTextExtension(DICTIONARY, "DeletePersonal").ResolveValue()))
                    {
                        betriebsPersonal.DisableValidation();
                        editBetriebViewModel.BetriebsPersonal.Remove(betriebsPersonal);
                        deleteBetriebsPersonal.Add(betriebsPersonal);
                    }
                }
                else
                {
                    betriebsPersonal.Deleted = betriebsPersonal.Deleted != 0 ? 0 : 1;
                    betriebsPersonal.Touched = true;
                }
            }
            else if (param is BetriebsAbteilung)
            {
                var betriebsAbteilung = param as BetriebsAbteilung;
                var usageCount = betriebAbteilungRepository.GetUsageCount(betriebsAbteilung);
                if (string.IsNullOrEmpty(betriebsAbteilung.ExternalId) && usageCount == 0)
                {
                    if (MessageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "DeleteAbteilung_Title").ResolveValue(),
                        new LocTextExtension(DICTIONARY, "DeleteAbteilung").ResolveValue()))
                    {
                        betriebsAbteilung.DisableValidation();
                        editBetriebViewModel.BetriebsAbteilungen.Remove(betriebsAbteilung);
                        deleteBetriebsabteilungen.Add(betriebsAbteilung);
                    }
                }
                else
                {
                    betriebsAbteilung.Deleted = betriebsAbteilung.Deleted != 0 ? 0 : 1;
                    betriebsAbteilung.Touched = true;
                }

                // SelectedBetriebsAbteilung follows the edit state: it is the one Abteilung still
                // in edit mode, or null when zero or more than one are, for example null after two
                // Abteilungen are opened.
                var editItems = editBetriebViewModel.BetriebsAbteilungen.Where(b => b.IsEdit).ToList();

                editBetriebViewModel.SelectedBetriebsAbteilung = editItems.Count() == 1 ? editItems.FirstOrDefault() : null;
            }
            else if (param is SortimentsPositionBase)
            {
                var sortimentsPosition = param as SortimentsPositionBase;

                if (string.IsNullOrEmpty(sortimentsPosition.ExternalId))
                {
                    if (MessageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "DeleteSortimentsPosition_Title").ResolveValue(),
                        new LocTextExtension(DICTIONARY, "DeleteSortimentsPosition").ResolveValue()))
                    {
                        sortimentsPosition.DisableValidation();
                        editBetriebViewModel.BetriebsSortiment.Remove(sortimentsPosition);
                    }
                }
                else
                {
                    sortimentsPosition.Deleted = sortimentsPosition.Deleted != 0 ? 0 : 1;
                    sortimentsPosition.Touched = true;
                }

            }

            // Any delete toggle counts as a change and rebuilds the error summary, which also
            // refreshes the edit commands.
            editBetriebViewModel.IsBetriebChanged = true;
            SetInfoMessage();
        }

        private bool CanToggleEditDomainType(object param)
        {
            // && binds tighter than ||, so this means Abteilung, or Sortiment position, or
            // Personal that is not sealed.
            return param is BetriebsAbteilung || param is SortimentsPositionBase || param is BetriebsPersonal && !((BetriebsPersonal)param).IsSealed;
        }

        /// <summary>
        /// Flips edit mode for one child item. For Abteilungen it also updates the single selected
        /// Abteilung, as the delete toggle does. message stays empty, so the summary is rebuilt
        /// without an extra line.
        /// </summary>
        private void ToggleEditDomainType(object param)
        {
            var message = "";

            if (param is BetriebsPersonal)
            {
                var betriebsPersonal = param as BetriebsPersonal;
                betriebsPersonal.IsEdit = !betriebsPersonal.IsEdit;
            }
            else if (param is BetriebsAbteilung)
            {
                var betriebsAbteilung = param as BetriebsAbteilung;
                betriebsAbteilung.IsEdit = !betriebsAbteilung.IsEdit;

                var editItems = editBetriebViewModel.BetriebsAbteilungen.Where(ba => ba.IsEdit).ToList();

                editBetriebViewModel.SelectedBetriebsAbteilung = editItems.Count() == 1 ? editItems.FirstOrDefault() : null;
            }
            else if (param is SortimentsPositionBase)
            {
                var sortimentsPosition = param as SortimentsPositionBase;
                sortimentsPosition.IsEdit = !sortimentsPosition.IsEdit;
            }

            editBetriebViewModel.IsBetriebChanged = true;
            SetInfoMessage(message);
        }

        /// <summary>
        /// Moves an Abteilung one place up or down and swaps the two Position values so that the
        /// stored order matches the view. The target index is clamped to the list: in a list of
        /// three, moving index 1 down gives index 2, and the Positions, for example 2 and 3, are
        /// exchanged. Moving the first item up targets itself, so both Touched flags are set but
        /// nothing visible changes. An empty list yields no neighbour, and the method returns.
        /// </summary>
        private void SwapPositions(DomainType fromDomainType, bool up)
        {
            if (fromDomainType is BetriebsAbteilung)
            {
                var currentIndex = editBetriebViewModel.BetriebsAbteilungen.IndexOf((BetriebsAbteilung)fromDomainType);
                var nextIndex = up ?
                    Math.Max(0, currentIndex - 1) :
                    Math.Min(editBetriebViewModel.BetriebsAbteilungen.Count - 1, currentIndex + 1);
                var nextBetriebsabteilung = editBetriebViewModel.BetriebsAbteilungen.ElementAtOrDefault(nextIndex);
                if (nextBetriebsabteilung == null)
                {
                    return;
                }

                editBetriebViewModel.BetriebsAbteilungen.Move(currentIndex, nextIndex);
                ((BetriebsAbteilung)(fromDomainType)).Touched = true;
                // Both items are marked Touched so that StoreBetrieb writes both new Position
                // values.
                nextBetriebsabteilung.Touched = true;

                var temp = nextBetriebsabteilung.Position;
                nextBetriebsabteilung.Position = ((BetriebsAbteilung)fromDomainType).Position;
                ((BetriebsAbteilung)fromDomainType).Position = temp;
            }
        }

        /// <summary>
        /// A parameter that is not a DomainType becomes null, and SwapPositions ignores it because
        /// it is not a BetriebsAbteilung.
        /// </summary>
        private void SortUpDomaintype(object param)
        {
            SwapPositions(param as DomainType, true);
        }

        private void SortDownDomainType(object param)
        {
            SwapPositions(param as DomainType, false);
        }

        /// <summary>
        /// Adding children is allowed only while the edit view model is valid, so a new row cannot
        /// be opened while another one still has errors.
        /// </summary>
        private bool CanAddDomainType(object arg)
        {
            return isEditBetriebVmValid;
        }

        /// <summary>
        /// The new Personal goes to the top of the list in edit mode so it is visible straight
        /// away.
        /// </summary>
        private void AddBetriebsPersonal(object obj)
        {
            var newBetriebsPersonal = new BetriebsPersonal
            {
                IsEdit = true
            };
            editBetriebViewModel.BetriebsPersonal.Insert(0, newBetriebsPersonal);
            editBetriebViewModel.IsBetriebChanged = true;
            SetInfoMessage();
        }

        /// <summary>
        /// A new Abteilung is appended with the next free Position and today's date as start of
        /// validity, then selected and scrolled into view.
        /// </summary>
        private void AddBetriebsAbteilung(object arg)
        {
            var newBetriebsAbteilung = new BetriebsAbteilung
            {
                IsEdit = true,
                GueltigVon = DateTime.Now,
                Position = GetNeueAbteilungsNummer(editBetriebViewModel.BetriebsAbteilungen)
            };
            editBetriebViewModel.BetriebsAbteilungen.Add(newBetriebsAbteilung);
            editBetriebViewModel.SelectedBetriebsAbteilung = newBetriebsAbteilung;
            editBetriebViewModel.IsBetriebChanged = true;
            SetInfoMessage();

            editBetriebViewModel.ScrollIntoView(newBetriebsAbteilung);
        }

        /// <summary>
        /// Returns one more than the highest Position; the extra 0 makes the result at least 1.
        /// Positions 1, 4 and 2 give 5, and an empty or null list gives 1.
        /// </summary>
        private int GetNeueAbteilungsNummer(IList<BetriebsAbteilung> betriebsAbteilungen)
        {
            if (betriebsAbteilungen == null || betriebsAbteilungen.Count == 0)
            {
                return 1;
            }
            return betriebsAbteilungen.Select(ba => ba.Position).Concat(new[] { 0 }).Max() + 1;
        }

        /// <summary>
        /// Only FM creates a Sortiment position, and in any other Fachbereich the command does
        /// nothing. When the edited Betrieb has a RisikoBetriebsart, the entry of the view model's
        /// Betriebsart list with the same catalog entry is attached to the new position.
        /// </summary>
        private void AddBetriebsSortimentPosition(object obj)
        {
            SortimentsPositionBase sortimentsPosition = null;
            if (FbGlobal.Current == FbGlobal.MobilFachbereich.FM)
            {
                sortimentsPosition = new FmSortimentsPosition {GetIsMandatoryField = s => ConfigurationService.GetLicenseInfo().GetFachbereichSettings().GetIsMandatoryField(s)};
            }

            if (sortimentsPosition == null)
            {
                return;
            }

            sortimentsPosition.IsEdit = true;
            if (editBetrieb.RisikoBetriebsart != null)
            {
                var betriebsart = editBetriebViewModel.BetriebsartList.FirstOrDefault(b => b.BetriebsartenCatalogEntry.Equals(editBetrieb.RisikoBetriebsart.BetriebsartenCatalogEntry));
                if (betriebsart != null)
                {
                    sortimentsPosition.Betriebsarten.Add(betriebsart);
                }
            }
            editBetriebViewModel.BetriebsSortiment.Insert(0, sortimentsPosition);
            editBetriebViewModel.IsBetriebChanged = true;
            SetInfoMessage();
        }

        /// <summary>
        /// Creates one Abteilung for each prefill catalog entry, linked to the equal instance in
        /// EntnahmePlatzCatalog. Each is marked Touched so StoreBetrieb writes it even if it is
        /// never edited; no Position is assigned here, and the error summary is not rebuilt.
        /// </summary>
        private void AddAbteilungsFavoriten()
        {
            if (editBetriebViewModel.PrefillAbteilungList != null)
            {
                foreach (var entnahmeplatzCatalogEntry in editBetriebViewModel.PrefillAbteilungList)
                {
                    var newBetriebsAbteilung = new BetriebsAbteilung
                    {
                        Name = entnahmeplatzCatalogEntry.Name,
                        EntnahmeplatzCatalogEntry = editBetriebViewModel.EntnahmePlatzCatalog.FirstOrDefault(ep => ep.Equals(entnahmeplatzCatalogEntry))
                    };
                    newBetriebsAbteilung.Touched = true;
                    editBetriebViewModel.BetriebsAbteilungen.Add(newBetriebsAbteilung);
                    editBetriebViewModel.IsBetriebChanged = true;
                }
            }
        }


        /// <summary>
        /// Builds the text shown above the edit form. Every Abteilung, Personal or Sortiment item
        /// that is in edit mode or has a validation error adds a line of newline, tab, localized
        /// label and the item's name, followed by its indented errors. The localized
        /// "InBearbeitung" header comes after the given message only when at least one such line
        /// exists, so with nothing in edit and no errors Errors is just the message.
        /// </summary>
        private void SetInfoMessage(string message = "")
        {
            var myErrors = editBetriebViewModel.BetriebsAbteilungen != null ? editBetriebViewModel.BetriebsAbteilungen
                .Where(i => i.IsEdit || !string.IsNullOrEmpty(i.DataErrorSupport.Error))
                .Aggregate("", (current, ba) => current + System.Environment.NewLine + "\t" +
                                                new LocTextExtension (DICTIONARY, "Betriebsabteilung").ResolveValue()  + ba.Name + GetError(ba.DataErrorSupport)) : "";

            myErrors += editBetriebViewModel.BetriebsPersonal != null ? editBetriebViewModel.BetriebsPersonal
                .Where(i => i.IsEdit || !string.IsNullOrEmpty(i.DataErrorSupport.Error))
                .Aggregate("", (current, bp) => current + System.Environment.NewLine + "\t" +
                                                new LocTextExtension (DICTIONARY, "Betriebspersonal").ResolveValue() + bp.KompletterName + GetError(bp.DataErrorSupport)) : "";

            myErrors += editBetriebViewModel.BetriebsSortiment != null ? editBetriebViewModel.BetriebsSortiment
                .Where(i => i.IsEdit || !string.IsNullOrEmpty(i.DataErrorSupport.Error))
                .Aggregate("", (current, bs) => current + System.Environment.NewLine + "\t" +
                                                new LocTextExtension (DICTIONARY, "BetriebsSortiment").ResolveValue() + bs.Bezeichnung + GetError(bs.DataErrorSupport)) : "";

            editBetriebViewModel.Errors = message + (string.IsNullOrEmpty(myErrors) ? "" :
                                                System.Environment.NewLine + new LocTextExtension (DICTIONARY, "InBearbeitung").ResolveValue() + myErrors);

            editBetriebViewModel.Refresh();

            UpdateEditCommands();
        }

        /// <summary>
        /// Indents a multi-line error under its item: "A\r\nB" becomes " \n\t\tA\r\n\t\tB". A null
        /// support object or an empty error gives an empty string.
        /// </summary>
        private string GetError(DataErrorSupport dataError)
        {
            if (dataError == null || string.IsNullOrEmpty(dataError.Error))
            {
                return "";
            }

            return string.Format(" \n\t\t{0}", dataError.Error.Replace("\r\n", "\r\n\t\t"));
        }

        /// <summary>
        /// Makes every edit command ask its CanExecute again; it is called after validity,
        /// selection or content changes.
        /// </summary>
        private void UpdateEditCommands()
        {
            addBetriebPersonalCommand.RaiseCanExecuteChanged();
            addBetriebsAbteilungCommand.RaiseCanExecuteChanged();
            addBetriebsArtikelCommand.RaiseCanExecuteChanged();
            toggleEditCommand.RaiseCanExecuteChanged();
            abortEditBetriebCommand.RaiseCanExecuteChanged();
            stepBackEditBetriebCommand.RaiseCanExecuteChanged();
            storeBetriebCommand.RaiseCanExecuteChanged();
            sortUpCommand.RaiseCanExecuteChanged();
            sortDownCommand.RaiseCanExecuteChanged();
        }

        #endregion

        /// <summary>
        /// Switching the loading state also shows or hides the list's loading screen and refreshes
        /// the commands, because search, select, step back, abort and map depend on it.
        /// </summary>
        private bool isLoading
        {
            get { return isLoadingInternal; }
            set
            {
                isLoadingInternal = value;
                if (betriebViewModel != null)
                {
                    betriebViewModel.ShowLoadingScreen(value);
                }
                UpdateCommands();
            }
        }
       
        /// <summary>
        /// Wires the controller before first use. It resolves the services, creates all commands
        /// before the view models they are assigned to, creates the views, hooks the change events,
        /// sets up both workers, builds the four transitions with their swipe commands, and creates
        /// the preview controllers. When prepareSelectView is true, the list view is embedded in
        /// the select view.
        /// </summary>
        public BetriebController(CompositionContainer container, bool prepareSelectView) :
            base(container)
        {
            syncController = Container.GetExportedValue<SyncController>();
            configurationController = Container.GetExportedValue<ConfigurationController>();
            shellViewModel = Container.GetExportedValue<ShellViewModel>();
            orMappingService = Container.GetExportedValue<IORMappingService>();
            betriebRepository = Container.GetExportedValue<IBetriebRepository>();
            betriebAbteilungRepository = Container.GetExportedValue<IBetriebsAbteilungRepository>();
            betriebPersonalRepository = Container.GetExportedValue<IBetriebsPersonalRepository>();
            fmSortimentsPositionRepository = container.GetExportedValue<IFmSortimentsPositionRepository>();
            catalogEntryRepository = Container.GetExportedValue<ICatalogEntryRepository>();
            attachedDocumentRepository = Container.GetExportedValue<IAttachedDocumentRepository>();
            attachedFileRepository = Container.GetExportedValue<IAttachedFileRepository>();
            genericBasicRepositories = Container.GetExportedValues<INonGenericBasicRepository>().ToList();
            processStepShowBuisnessDetailViewModel = Container.GetExportedValue<ProcessStepShowBuisnessDetailViewModel>();


            searchBetriebCommand = new DelegateCommand(SearchBetrieb, CanSearchBetrieb);
            selectBetriebCommand = new DelegateCommand(SelectBetrieb, CanSelectBetrieb);
            stepBackSelectBetriebCommand = new DelegateCommand(StepBackSelectBetrieb, CanStepBackSelectBetrieb);
            selectBetriebOnMapCommand = new DelegateCommand(SelectBetriebOnMap, CanSelectBetriebOnMap);
            stepBackBetriebMapCommand = new DelegateCommand(StepBackBetriebMap);
            showBetriebMapCommand = new DelegateCommand(ShowBetriebMap, CanShowBetriebMap);
            storeFilterSettingsCommand = new DelegateCommand(StoreFilterSettings);

            toggleBegehungslisteCommand = new DelegateCommand(ToggleBegehungsliste, CanToggleBegehungsliste);
            printBetriebslistCommand = new DelegateCommand(PrintBetriebslist, CanPrintBetriebslist);
            exportBetriebslistCommand = new DelegateCommand(ExportOnMobile, CanExportOnMobile);
            abortProcessCommand = new DelegateCommand(AbortProcess, CanAbortProcess);
            showTaetigkeitDocumentsCommand = new DelegateCommand(ShowTaetigkeitAttachedDocuments, CanShowTaetigkeitAttachtedDocuments);
            abortEditBetriebCommand = new DelegateCommand(AbortEditBetrieb);
            stepBackEditBetriebCommand = new DelegateCommand(StepBackEditBetrieb);
            storeBetriebCommand = new DelegateCommand(StoreBetrieb, CanStoreBetrieb);

            toggleDeleteCommand = new DelegateCommand(ToggleDeleteDomaintype, CanToggleDeleteDomaintype);
            toggleEditCommand = new DelegateCommand(ToggleEditDomainType, CanToggleEditDomainType);
            addBetriebPersonalCommand = new DelegateCommand(AddBetriebsPersonal, CanAddDomainType);
            addBetriebsAbteilungCommand = new DelegateCommand(AddBetriebsAbteilung, CanAddDomainType);
            addBetriebsArtikelCommand = new DelegateCommand(AddBetriebsSortimentPosition, CanAddDomainType);
            addAbteilungsFavoritenCommand = new DelegateCommand(AddAbteilungsFavoriten);
            sortUpCommand = new DelegateCommand(SortUpDomaintype);
            sortDownCommand = new DelegateCommand(SortDownDomainType);

            betriebViewModel = ViewFactoryService.CreateViewWithViewModel<BetriebViewModel>();
            betriebDetailViewModel = ViewFactoryService.CreateViewWithViewModel<BetriebDetailViewModel>();
            betriebMapViewModel = ViewFactoryService.CreateViewWithViewModel<BetriebMapViewModel>();
            betriebMapViewModel.PropertyChanged += BetriebMapViewModelPropertyChanged;
            selectBetriebViewModel = ViewFactoryService.CreateViewWithViewModel<SelectBetriebViewModel>();
            editBetriebViewModel = ViewFactoryService.CreateViewWithViewModel<EditBetriebViewModel>();
            betriebListQrViewModel = ViewFactoryService.CreateViewWithViewModel<BetriebListQrViewModel>();

            // Selecting several rows changes what select and Begehungsliste may do, so any change
            // of the multi-selection refreshes the commands.
            betriebViewModel.SelectedBetriebsList.CollectionChanged += (sender, args) => UpdateCommands();
            betriebDetailViewModel.ShowTaetigkeitDocumentsCommand = showTaetigkeitDocumentsCommand;

            editBetriebViewModel.BackCommand = stepBackEditBetriebCommand;
            editBetriebViewModel.StoreBetriebCommand = storeBetriebCommand;
            editBetriebViewModel.ToggleDeleteCommand = toggleDeleteCommand;
            editBetriebViewModel.ToggleEditCommand = toggleEditCommand;
            editBetriebViewModel.AddBetriebsPersonalCommand = addBetriebPersonalCommand;
            editBetriebViewModel.AddBetriebsAbteilungCommand = addBetriebsAbteilungCommand;
            editBetriebViewModel.AddAbteilungsFavoritenCommand = addAbteilungsFavoritenCommand;
            editBetriebViewModel.AddBetriebsSortimentCommand = addBetriebsArtikelCommand;
            editBetriebViewModel.SortDownCommand = sortDownCommand;
            editBetriebViewModel.SortUpCommand = sortUpCommand;

            configurationController.ConfigurationChangedEvent += OnConfigurationChanged;
            editBetriebViewModel.PropertyChanged += HandleEditBetriebPropertyChanged;

            if (prepareSelectView)
            {
                selectBetriebViewModel.BetriebView = betriebViewModel.View;
            }

            betriebViewModel.PropertyChanged += BetriebViewModelPropertyChanged;

            betriebViewModel.SearchBetriebCommand = searchBetriebCommand;
            betriebViewModel.StoreFilterSettingsCommand = storeFilterSettingsCommand;
            // The list view starts with searching in all fields switched on.
            betriebViewModel.IsSearchAll = true;

            betriebLoader = new BackgroundWorker();
            betriebLoader.DoWork += BetriebLoaderDoWork;
            betriebLoader.RunWorkerCompleted += BetriebLoaderCompleted;

            betriebSearchLoader = new BackgroundWorker();
            betriebSearchLoader.DoWork += BetriebLoaderDoWork;
            betriebSearchLoader.RunWorkerCompleted += BetriebSearchLoaderCompleted;

            syncController.SyncStateChangedEvent += SyncStateChangedHandler;

            selectBetriebTransition = new ProcessTransition(selectBetriebViewModel.View,
                                                            new LocTextExtension(DICTIONARY, "HEADING_SELECT_BETRIEB")
                                                            .ResolveValue(),
                                                            StartShowSelectBetriebTransitionFunc);

            selectBetriebTransition.SetSwipeCommand(SwipeFunction.sfNext, selectBetriebCommand);
            selectBetriebTransition.SetSwipeCommand(SwipeFunction.sfBack, stepBackSelectBetriebCommand);


            betriebMapTransition = new ProcessTransition(betriebMapViewModel.View, new LocTextExtension(DICTIONARY, "HEADING_SELECT_BETRIEB_MAP").ResolveValue(),
                                                         StartShowBetriebMapTransitionFunc);
            betriebMapTransition.SetSwipeCommand(SwipeFunction.sfNext, selectBetriebOnMapCommand);
            betriebMapTransition.SetSwipeCommand(SwipeFunction.sfBack, stepBackBetriebMapCommand);

            editBetriebTransition = new ProcessTransition(editBetriebViewModel.View, new LocTextExtension(DICTIONARY, "HEADING_EDIT_BETRIEB").ResolveValue(),
                                                          StartEditBetriebTransitionFunc);
            editBetriebTransition.SetSwipeCommand(SwipeFunction.sfNext, storeBetriebCommand);
            editBetriebTransition.SetSwipeCommand(SwipeFunction.sfBack, stepBackEditBetriebCommand);

            peekBetriebTransition = new ProcessTransition(processStepShowBuisnessDetailViewModel.View, new LocTextExtension(DICTIONARY, "HEADING_EDIT_BETRIEB").ResolveValue(),
                                                          null);

            betriebslistPreviewController = CreateSingleton(betriebslistPreviewController);
            // When a Betriebsliste preview closes, control returns to the select step; peek
            // previews return to the peek step below.
            betriebslistPreviewController.AfterProcessFinishedEvent +=
                (sender, args) => ExecuteIntermediateOutTransition(selectBetriebTransition);

            peekDocumentsPreviewController = CreateSingleton(peekDocumentsPreviewController);
            peekDocumentsPreviewController.AfterProcessFinishedEvent +=
                (sender, args) => ExecuteIntermediateOutTransition(peekBetriebTransition);

            DocumentOutputSettingsControllerQuickSelection = new DocumentOutputSettingsController(container);

            // GeoCoordinateWatcher with high accuracy reports positions through SetPosition. It is
            // only created here; BetriebSearchLoaderCompleted starts it once the map list exists,
            // so SetPosition has a list to add the position to.
            if (ConfigurationService.GetUserSettings().ProvideLocationInfo)
            {
                try
                {
                    logger.Info("Enable location info...");

                    location = new GeoCoordinateWatcher(GeoPositionAccuracy.High);
                    location.PositionChanged += SetPosition;
                }
                catch (Exception e)
                {
                    logger.Error("Konnte geo-service nicht aktivieren: {0}", e.Message);
                }

                // If creating the watcher failed, location is still null and stays unused.
                if (location != null)
                    location.MovementThreshold = 100;
            }
        }

        /// <summary>
        /// A configuration change can alter columns and licensed features, so the list view is
        /// redrawn and the commands are evaluated again.
        /// </summary>
        private void OnConfigurationChanged(object sender, EventArgs e)
        {
            betriebViewModel.UpdateView();
            UpdateCommands();
        }

        /// <summary>
        /// Adds the device position to the map list. Nothing is changed until AvailableBetriebe has
        /// been loaded and the fix is known. The first fix creates the GPS Betrieb and inserts it
        /// at index 0, and later fixes only update its coordinates. CurrentPosition is cleared
        /// before it is set again, so the map sees a change even though the same instance is
        /// assigned. The position also becomes the search centre while none is chosen.
        /// </summary>
        private void SetPosition(object Sender, GeoPositionChangedEventArgs<GeoCoordinate> e)
        {
            if (betriebViewModel.AvailableBetriebe != null && !location.Position.Location.IsUnknown)
            {
                betriebMapViewModel.CurrentPosition = null;
                if (gps == null)
                {
                    gps = new Betrieb
                    {
                        Id = GPS_LOCATION_BETRIEB_ID,
                        Bezeichnung = new LocTextExtension(DICTIONARY, "Position").ResolveValue(),
                        Breite = location.Position.Location.Latitude,
                        Laenge = location.Position.Location.Longitude,
                    };
                    betriebViewModel.AvailableBetriebe.Insert(0, gps);
                }
                else
                {
                    gps.Breite = location.Position.Location.Latitude;
                    gps.Laenge = location.Position.Location.Longitude;
                }
                betriebMapViewModel.CurrentPosition = gps;

                if (betriebViewModel.SelectedSearchBetrieb == null)
                {
                    betriebViewModel.SelectedSearchBetrieb = gps;
                }
            }

            logger.Info(
                string.Format("Position wurde bestimmt: Länge({0}), Breite({1})", location.Position.Location.Longitude,
                              location.Position.Location.Latitude));
        }

        /// <summary>
        /// Runs on a worker thread for both searches. The argument is the tuple of search request
        /// and search parameters, and the list returned by the repository is handed to the matching
        /// completion handler through e.Result.
        /// </summary>
        private void BetriebLoaderDoWork(object sender, DoWorkEventArgs e)
        {
            var request = e.Argument as Tuple<SearchRequest, BetriebSearchParam>;
            var intialLoad = new MemberLoadOptions<Betrieb>().AddExclusiveMember(ex => ex.TerminList);
            e.Result = betriebRepository.ListAll(request.Item1, request.Item2, intialLoad);
        }

        /// <summary>
        /// Runs on the UI thread. The result is copied into the view's collection and into
        /// betriebsListe for printing and export. After preselection, isLoading is cleared, which
        /// hides the loading screen and enables the commands again.
        /// </summary>
        private void BetriebLoaderCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            betriebViewModel.CurrentBetriebe = new ObservableCollection<Betrieb>(e.Result as IList<Betrieb>);
            this.betriebsListe.Betriebe = new List<Betrieb>(betriebViewModel.CurrentBetriebe);
            PreselectBetrieb();
            isLoading = false;

        }

        /// <summary>
        /// With the alphabetical filter and no date range, it picks the Betrieb whose next
        /// Kontrolle is closest to today without lying in the past, and otherwise the first one.
        /// Given A without a date, B in 10 days, C in 3 days and D two days ago, C is chosen; if
        /// none has an upcoming date, A is chosen. With any other filter, the previous selection is
        /// looked up by Id, and SelectedBetrieb becomes null when it is no longer in the list.
        /// </summary>
        private void PreselectBetrieb()
        {
            //wenn kein termin ausgewählt ist, dann den Betrieb mit dem kleinsten differenzabstand zu heute auswählen
            if (betriebViewModel.SearchParams.FilterTermin == FilterTermin.FilterAplahabetisch
                && betriebViewModel.SearchParams.FromDate == null && betriebViewModel.SearchParams.ToDate == null)
            {
                Betrieb aktBetrieb = null;
                var oldDifferenceValue = int.MaxValue;
                foreach (Betrieb betrieb in betriebViewModel.CurrentBetriebe)
                {
                    if (aktBetrieb == null)
                        aktBetrieb = betrieb;

                    if (betrieb.NaechsteKontrolle != null)
                    {
                        var nextKontrolleDiff = betrieb.NaechsteKontrolle.Value.Subtract(DateTime.Today).Days;
                        if (nextKontrolleDiff >= 0 && nextKontrolleDiff < oldDifferenceValue)
                        {
                            oldDifferenceValue = nextKontrolleDiff;
                            aktBetrieb = betrieb;   
                        }
                    }
                }
                betriebViewModel.SelectedBetrieb = aktBetrieb;
            }
            else if (lastSelectedBetrieb != null && betriebViewModel.CurrentBetriebe != null)
            {
                betriebViewModel.SelectedBetrieb =
                betriebViewModel.CurrentBetriebe.FirstOrDefault(b => string.Equals(b.Id, lastSelectedBetrieb.Id));
            }
        }

        /// <summary>
        /// Only Betriebe with a coordinate are put on the map: one at (0, 0) is dropped, while one
        /// with Laenge 0 and Breite 48 is kept. Starting the watcher only after this means
        /// SetPosition finds a list to add the position to.
        /// </summary>
        private void BetriebSearchLoaderCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var betriebe = e.Result as IList<Betrieb>;
            if (betriebe != null)
            {
                var availableBetriebe = betriebe.Where(
                    betrieb => betrieb.Laenge != 0.0 || betrieb.Breite != 0.0).ToList();
                betriebViewModel.AvailableBetriebe = new ObservableCollection<Betrieb>(availableBetriebe);
            }

            if (ConfigurationService.GetUserSettings().ProvideLocationInfo && location != null)
            {
                location.Start();
            }
        }



        /// <summary>
        /// Cancels the running detail load. The loader then starts no further tasks, and its wait
        /// on the current one ends, while the load's continuation still resets the wait indicator.
        /// </summary>
        public void AbortLoading()
        {
            if (cancellationTokenSource != null)
            {
                cancellationTokenSource.Cancel();
            }
        }

        /// <summary>
        /// Entry point each time the list is shown. A quick search text replaces SearchText and
        /// clears alreadySearched, so the list is emptied here and the search runs once
        /// StartShowSelectBetriebTransitionFunc finds a non-empty SearchText. Without a quick
        /// search, a list that was searched before is searched again with the current filters. The
        /// map list is refreshed in every case.
        /// </summary>
        public void Run(string quickSearch = null)
        {
            isLoading = false;
            editBetriebViewModel.InfoMessage = null;

            if (!filterSettingsLoaded)
            {
                ApplyBetriebFilterSettings();
                filterSettingsLoaded = true;
            }

            if (!string.IsNullOrEmpty(quickSearch))
            {
                betriebViewModel.SearchText = quickSearch;
                alreadySearched = false;
            }

            if (alreadySearched)
            {
                SearchBetrieb(null);
            }
            else
            {
                betriebViewModel.CurrentBetriebe = null;
            }

            UpdateUmkreisSuche();
        }

        /// <summary>
        /// Starts the map search with an empty search text and Order set. It is skipped while that
        /// worker is still busy, so a slow earlier run is not repeated.
        /// </summary>
        private void UpdateUmkreisSuche()
        {
            var request = new SearchRequest("");
            var searchParams = new BetriebSearchParam { Order = true };

            if (!betriebSearchLoader.IsBusy)
            {
                betriebSearchLoader.RunWorkerAsync(new Tuple<SearchRequest, BetriebSearchParam>(request, searchParams));
            }
        }

        public BetriebViewModel BetriebViewModel
        {
            get { return betriebViewModel; }
        }

        public BetriebDetailViewModel BetriebDetailViewModel
        {
            get { return betriebDetailViewModel; }
        }

        public EditBetriebViewModel EditBetriebViewModel
        {
            get { return editBetriebViewModel; }
        }

        /// <summary>
        /// Each new list selection is remembered for PreselectBetrieb and made the current Betrieb
        /// of the central service. Edit validity is reset so store and add stay disabled until the
        /// edit view model reports IsValid again.
        /// </summary>
        private void BetriebViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedBetrieb")
            {
                if (betriebViewModel.SelectedBetrieb != null)
                {
                    lastSelectedBetrieb = betriebViewModel.SelectedBetrieb;
                    BetriebCentralService.SetCurrentBetrieb(lastSelectedBetrieb);
                }

                isEditBetriebVmValid = false;

                UpdateCommands();
                UpdateEditCommands();
            }
        }

        /// <summary>
        /// After Betriebe have been synchronized, the list search is repeated and the Betrieb shown
        /// in the detail view is reloaded. SetBetrieb clears DetailsLoaded, so
        /// LoadBetriebsDetailLists loads its lists again.
        /// </summary>
        private void SyncStateChangedHandler(object sender, SyncEventArgs e)
        {
            if (e.SynchronizedItem == ViewTypes.SyncDescriptorType.sttBetriebe)
            {
                SearchBetrieb(null);

                var selBetrieb = SetBetrieb(betriebDetailViewModel.SelectedBetrieb);
                LoadBetriebsDetailLists(selBetrieb);
            }
        }

        /// <summary>
        /// Reloads a Betrieb by Id and pushes its lists to the detail view. Termine of the two
        /// mobile Terminarten and deleted Sortiment positions are filtered out. SelectedBetrieb is
        /// set to null before the new value so a change is reported even for an equal object. When
        /// the Id is not found, the detail lists keep their previous values and SelectedBetrieb
        /// becomes null. The return value is null for a null argument or an unknown Id.
        /// </summary>
        public Betrieb SetBetrieb(Betrieb betrieb)
        {
            Betrieb selBetrieb = null;
            if (betrieb != null)
            {
                selBetrieb = betriebRepository.FindById(betrieb.Id);

                if (selBetrieb != null)
                {
                    betriebDetailViewModel.BetriebsartList = selBetrieb.BetriebsartList;
                    betriebDetailViewModel.TerminList = selBetrieb.TerminList.Where(
                        x => x.Terminart != Termin.TerminArtType.MobileBegehung 
                        && x.Terminart != Termin.TerminArtType.MobileTierTransport);
                    betriebDetailViewModel.BetriebsNummerList = selBetrieb.BetriebsNummerList;
                    betriebDetailViewModel.BetriebsMerkmalList = selBetrieb.BetriebsMerkmalList;
                    betriebDetailViewModel.SortimentsPositionList = selBetrieb.SortimentsPositionList.Where(
                        sort => sort.Deleted == 0);
                }

                betriebDetailViewModel.DetailsLoaded = false;
                betriebDetailViewModel.SelectedBetrieb = null;
                betriebDetailViewModel.SelectedBetrieb = selBetrieb;
            }
            else
            {
                betriebDetailViewModel.SelectedBetrieb = null;
            }

            editBetriebViewModel.IsBetriebChanged = false;

            return selBetrieb;
        }

        /// <summary>
        /// Loads the detail lists of one Betrieb unless they are already loaded. The timeline is
        /// emptied first so it collects only this Betrieb's entries. The cold tasks from
        /// CreateDetailLoaderTasks are started one after another by a background task, each task
        /// applies its own result on the UI context, and three items are shown per list.
        /// </summary>
        public void LoadBetriebsDetailLists(Betrieb betrieb)
        {
            if (betrieb != null && betriebDetailViewModel.DetailsLoaded == false)
            {
                betriebDetailViewModel.IsGroupProbenahmen = false;
                betriebDetailViewModel.IsTimeline = ConfigurationService.GetUserSettings().IsTaetigkeitTimeline;

                betriebDetailViewModel.UpdateView(true);
                betriebDetailViewModel.StartStopWait();

                betriebDetailViewModel.TimelineList = new List<Tuple<TaetigkeitBase, List<Tuple<string, List<RiskAssessmentPositon>>>>>();

                var tokenSource = cancellationTokenSource = new CancellationTokenSource();
                var loaderTask = new Task((taskList) =>
                    {
                        var tasks = taskList as IEnumerable<Task>;
                        if (tasks == null)
                        {
                            return;
                        }

                        // Cancellation is checked before each task is started, so after
                        // AbortLoading no further repository query begins.
                        foreach (var task in tasks.TakeWhile(task => !tokenSource.IsCancellationRequested))
                        {
                            task.Start();
                            //to force the task in sequentiell order
                            task.Wait(tokenSource.Token);
                        }
                    }
                , CreateDetailLoaderTasks(betrieb, 3)
                , tokenSource.Token);

                // Runs on the UI context whether the loader finished, faulted or was cancelled, so
                // the wait indicator is always switched off and DetailsLoaded set to true; this
                // load's token source is disposed, and cleared unless a later load has replaced it,
                // so AbortLoading does not cancel a disposed source.
                loaderTask.ContinueWith(task =>
                                        {
                                            betriebDetailViewModel.DetailsLoaded = true;
                                            betriebDetailViewModel.StartStopWait();

                                            tokenSource.Dispose();
                                            if (cancellationTokenSource == tokenSource)
                                                cancellationTokenSource = null;
                                        }, TaskScheduler.FromCurrentSynchronizationContext());


                try
                {
                    loaderTask.Start();
                }
                catch (OperationCanceledException)
                {
                }

            }
        }

        /// <summary>
        /// Builds one cold task for each licensed detail of the current Fachbereich (LM, FM or
        /// TAM); the caller starts them. Each task's continuation writes a list and its visible
        /// count to the detail view model and adds the entries to the timeline. Any other
        /// Fachbereich gives an empty list, so the loader only runs its continuation.
        /// </summary>
        private List<Task> CreateDetailLoaderTasks(Betrieb betrieb, int visibleItems)
        {
            var tasks = new List<Task>();
            switch (FbGlobal.Current)
            {
                case FbGlobal.MobilFachbereich.LM:
                    #region 
                    // LM Probenahmen come from three repositories. Each completion calls
                    // SetProbenahmeList, which merges whichever of the three lists have arrived,
                    // so the merged list grows as the results come in. The Hyg and Nrkp tasks are
                    // added whether or not their flags are set.
                    if (ConfigurationService.GetLicenseInfo().IsBetriebsDetailLicensed(
                        LicensedBetriebsDetail.Probenahmen))
                    {
                        tasks.Add(LoadTaetigkeitDetailsTask(Container.GetExportedValue<ILmProbenahmeRepository>(), betrieb,
                            list =>
                            {
                                betriebDetailViewModel.LmProbenahmeList = list;
                                betriebDetailViewModel.LmProbenahmeVisibleItems = visibleItems;

                                SetProbenahmeList(visibleItems);
                                SetTimeline(betriebDetailViewModel.LmProbenahmeList, visibleItems);
                            }));

                        betriebDetailViewModel.IsHygProbenahmen = ConfigurationService.IsHygProbenahmeEnabled();
                        tasks.Add(LoadTaetigkeitDetailsTask(Container.GetExportedValue<IHygProbenahmeRepository>(), betrieb,
                            list =>
                            {
                                betriebDetailViewModel.HygProbenahmeList = list;
                                betriebDetailViewModel.HygProbenahmeVisibleItems = visibleItems;

                                SetProbenahmeList(visibleItems);
                                SetTimeline(betriebDetailViewModel.HygProbenahmeList, visibleItems);
                            }));

                        betriebDetailViewModel.IsNrkpProbenahmen = ConfigurationService.IsNrkpProbenahmeEnabled();
                        tasks.Add(LoadTaetigkeitDetailsTask(Container.GetExportedValue<INrkpProbenahmeRepository>(), betrieb,
                            list =>
                            {
                                betriebDetailViewModel.NrkpProbenahmeList = list;
                                betriebDetailViewModel.NrkpProbenahmeVisibleItems = visibleItems;

                                SetProbenahmeList(visibleItems);
                                SetTimeline(betriebDetailViewModel.NrkpProbenahmeList, visibleItems);
                            }));
                    }

                    if (ConfigurationService.GetLicenseInfo().IsBetriebsDetailLicensed(LicensedBetriebsDetail.Kontrollen))
                    {
                        tasks.Add(LoadTaetigkeitDetailsTask(Container.GetExportedValue<ILmKontrolleRepository>(),
                                                            betrieb,
                                                            list =>
                                                                {
                                                                    betriebDetailViewModel.LmKontrolleList = list;
                                                                    betriebDetailViewModel.LmKontrolleVisibleItems =
                                                                        visibleItems;

                                                                    SetTimeline(betriebDetailViewModel.LmKontrolleList,
                                                                                visibleItems);
                                                                }));
                    }

                    if (ConfigurationService.GetLicenseInfo().IsBetriebsDetailLicensed(LicensedBetriebsDetail.Massnahmen))
                    {
                        tasks.Add(LoadTaetigkeitDetailsTask(Container.GetExportedValue<IMassnahmeRepository>(),
                                                            betrieb,
                                                            list =>
                                                                {
                                                                    betriebDetailViewModel.MassnahmeList = list;
                                                                    betriebDetailViewModel.MassnahmeListVisibleItems =
                                                                        visibleItems;

                                                                    SetTimeline(betriebDetailViewModel.MassnahmeList,
                                                                                visibleItems);
                                                                }));
                    }

                    if (ConfigurationService.GetLicenseInfo().IsBetriebsDetailLicensed(LicensedBetriebsDetail.WeitereTaetigkeiten))
                    {
                        tasks.Add(LoadTaetigkeitDetailsTask(Container.GetExportedValue<IWeitereTaetigkeitRepository>(),
                                                            betrieb,
                                                            list =>
                                                                {
                                                                    betriebDetailViewModel.WeitereTaetigkeitList = list;
                                                                    betriebDetailViewModel.WeitereTaetigkeitListVisibleItems
                                                                        = visibleItems;

                                                                    SetTimeline(
                                                                        betriebDetailViewModel.WeitereTaetigkeitList,
                                                                        visibleItems);
                                                                }));
                    }

                    if (ConfigurationService.GetLicenseInfo().IsBetriebsDetailLicensed(LicensedBetriebsDetail.Gefaehrdungsbeurteilung))
                    {
                        // Gefaehrdungsbeurteilung uses its own typed task because its repository
                        // returns result tuples with grouped positions. The continuation turns
                        // each tuple into a timeline entry that keeps those positions.
                        var riskAssessmentTask =
                            new Task<List<Tuple<RiskAssessmentResult, List<Tuple<string, List<RiskAssessmentPositon>>>>>>(
                                param =>
                                {
                                    var repositoryAndBetriebToLoad = param as Tuple<IRiskAssessmentRepository, Betrieb>;
                                    var careFullBetrieb = repositoryAndBetriebToLoad.Item2;
                                    var careFullRepository = repositoryAndBetriebToLoad.Item1;
                                    return careFullRepository.ListValidByBetriebWithViewOptimizedDetails(careFullBetrieb);
                                }, Tuple.Create(Container.GetExportedValue<IRiskAssessmentRepository>(), betrieb));

                        riskAssessmentTask.ContinueWith(
                            task =>
                            {
                                betriebDetailViewModel.RisikoBeurteilungList = task.Result;
                                betriebDetailViewModel.RisikoBeurteilungVisibleItems = visibleItems;

                                SetTimeline(
                                    betriebDetailViewModel.RisikoBeurteilungList.Select(
                                        ra =>
                                        new Tuple<TaetigkeitBase, List<Tuple<string, List<RiskAssessmentPositon>>>>(ra.Item1,
                                                                                                       ra.Item2)),
                                    visibleItems);
                            }
                            );

                        tasks.Add(riskAssessmentTask);
                    }
                    #endregion
                    break;
                // FM loads one Probenahme list directly, without merging, plus the same Kontrolle,
                // Massnahme, WeitereTaetigkeit and Gefaehrdungsbeurteilung details as LM.
                case FbGlobal.MobilFachbereich.FM:
                    #region
                    if (ConfigurationService.GetLicenseInfo().IsBetriebsDetailLicensed(
                        LicensedBetriebsDetail.Probenahmen))
                    {
                        tasks.Add(LoadTaetigkeitDetailsTask(Container.GetExportedValue<IFmProbenahmeRepository>(), betrieb,
                            list =>
                            {
                                betriebDetailViewModel.FmProbenahmeList = list;
                                betriebDetailViewModel.FmProbenahmeVisibleItems = visibleItems;

                                SetTimeline(betriebDetailViewModel.FmProbenahmeList, visibleItems);
                            }));
                    }

                    if (ConfigurationService.GetLicenseInfo().IsBetriebsDetailLicensed(LicensedBetriebsDetail.Kontrollen))
                    {
                        tasks.Add(
                            LoadTaetigkeitDetailsTask(Container.GetExportedValue<IFmKontrolleRepository>(),
                                                      betrieb,
                                                      list =>
                                                          {
                                                              betriebDetailViewModel.FmKontrolleList = list;
                                                              betriebDetailViewModel.FmKontrolleVisibleItems = visibleItems;

                                                              SetTimeline(betriebDetailViewModel.FmKontrolleList,
                                                                          visibleItems);
                                                          }));
                    }

                    if (ConfigurationService.GetLicenseInfo().IsBetriebsDetailLicensed(LicensedBetriebsDetail.Massnahmen))
                    {
                        tasks.Add(
                            LoadTaetigkeitDetailsTask(Container.GetExportedValue<IMassnahmeRepository>(),
                                                      betrieb,
                                                      list =>
                                                          {
                                                              betriebDetailViewModel.MassnahmeList = list;
                                                              betriebDetailViewModel.MassnahmeListVisibleItems =
                                                                  visibleItems;

                                                              SetTimeline(betriebDetailViewModel.MassnahmeList,
                                                                          visibleItems);
                                                          }));
                    }

                    if (ConfigurationService.GetLicenseInfo().IsBetriebsDetailLicensed(LicensedBetriebsDetail.WeitereTaetigkeiten))
                    {
                        tasks.Add(LoadTaetigkeitDetailsTask(Container.GetExportedValue<IWeitereTaetigkeitRepository>(), betrieb,
                            list =>
                            {
                                betriebDetailViewModel.WeitereTaetigkeitList = list;
                                betriebDetailViewModel.WeitereTaetigkeitListVisibleItems = visibleItems;

                                SetTimeline(betriebDetailViewModel.WeitereTaetigkeitList, visibleItems);
                            }));
                    }

                    if (ConfigurationService.GetLicenseInfo().IsBetriebsDetailLicensed(LicensedBetriebsDetail.Gefaehrdungsbeurteilung))
                    {
                        var riskAssessmentTask =
                            new Task<List<Tuple<RiskAssessmentResult, List<Tuple<string, List<RiskAssessmentPositon>>>>>>(
                                param =>
                                {
                                    var repositoryAndBetriebToLoad = param as Tuple<IRiskAssessmentRepository, Betrieb>;
                                    var careFullBetrieb = repositoryAndBetriebToLoad.Item2;
                                    var careFullRepository = repositoryAndBetriebToLoad.Item1;
                                    return careFullRepository.ListValidByBetriebWithViewOptimizedDetails(careFullBetrieb);
                                }, Tuple.Create(Container.GetExportedValue<IRiskAssessmentRepository>(), betrieb));

                        riskAssessmentTask.ContinueWith(
                            task =>
                            {
                                betriebDetailViewModel.RisikoBeurteilungList = task.Result;
                                betriebDetailViewModel.RisikoBeurteilungVisibleItems = visibleItems;

                                SetTimeline(
                                    betriebDetailViewModel.RisikoBeurteilungList.Select(
                                        ra =>
                                        new Tuple<TaetigkeitBase, List<Tuple<string, List<RiskAssessmentPositon>>>>(ra.Item1,
                                                                                                       ra.Item2)),
                                    visibleItems);
                            }
                            );

                        tasks.Add(riskAssessmentTask);
                    }
                    #endregion
                    break;
                // TAM has no Probenahmen; it loads Kontrollen, Massnahmen, WeitereTaetigkeiten and
                // Gefaehrdungsbeurteilungen when they are licensed.
                case FbGlobal.MobilFachbereich.TAM:
                    #region
                    if (ConfigurationService.GetLicenseInfo().IsBetriebsDetailLicensed(LicensedBetriebsDetail.Kontrollen))
                    {
                        tasks.Add(
                            LoadTaetigkeitDetailsTask(Container.GetExportedValue<ITamKontrolleRepository>(),
                                betrieb,
                                list =>
                                {
                                    betriebDetailViewModel.TamKontrolleList = list;
                                    betriebDetailViewModel.TamKontrolleVisibleItems = visibleItems;

                                    SetTimeline(betriebDetailViewModel.TamKontrolleList, visibleItems);
                                }));
                    }

                    if (ConfigurationService.GetLicenseInfo().IsBetriebsDetailLicensed(LicensedBetriebsDetail.Massnahmen))
                    {
                        tasks.Add(
                            LoadTaetigkeitDetailsTask(Container.GetExportedValue<IMassnahmeRepository>(),
                                                      betrieb,
                                                      list =>
                                                      {
                                                          betriebDetailViewModel.MassnahmeList = list;
                                                          betriebDetailViewModel.MassnahmeListVisibleItems =
                                                              visibleItems;

                                                          SetTimeline(betriebDetailViewModel.MassnahmeList,
                                                                      visibleItems);
                                                      }));
                    }

                    if (ConfigurationService.GetLicenseInfo().IsBetriebsDetailLicensed(LicensedBetriebsDetail.WeitereTaetigkeiten))
                    {
                        tasks.Add(LoadTaetigkeitDetailsTask(Container.GetExportedValue<IWeitereTaetigkeitRepository>(), 
                            betrieb,
                            list =>
                            {
                                betriebDetailViewModel.WeitereTaetigkeitList = list;
                                betriebDetailViewModel.WeitereTaetigkeitListVisibleItems = visibleItems;

                                SetTimeline(betriebDetailViewModel.WeitereTaetigkeitList, visibleItems);
                            }));
                    }

                    if (ConfigurationService.GetLicenseInfo().IsBetriebsDetailLicensed(LicensedBetriebsDetail.Gefaehrdungsbeurteilung))
                    {
                        var riskAssessmentTask =
                            new Task<List<Tuple<RiskAssessmentResult, List<Tuple<string, List<RiskAssessmentPositon>>>>>>(
                                param =>
                                {
                                    var repositoryAndBetriebToLoad = param as Tuple<IRiskAssessmentRepository, Betrieb>;
                                    var careFullBetrieb = repositoryAndBetriebToLoad.Item2;
                                    var careFullRepository = repositoryAndBetriebToLoad.Item1;
                                    return careFullRepository.ListValidByBetriebWithViewOptimizedDetails(careFullBetrieb);
                                }, Tuple.Create(Container.GetExportedValue<IRiskAssessmentRepository>(), betrieb));

                        riskAssessmentTask.ContinueWith(
                            task =>
                            {
                                betriebDetailViewModel.RisikoBeurteilungList = task.Result;
                                betriebDetailViewModel.RisikoBeurteilungVisibleItems = visibleItems;

                                SetTimeline(
                                    betriebDetailViewModel.RisikoBeurteilungList.Select(
                                        ra =>
                                        new Tuple<TaetigkeitBase, List<Tuple<string, List<RiskAssessmentPositon>>>>(ra.Item1,
                                                                                                       ra.Item2)),
                                    visibleItems);
                            }
                            );

                        tasks.Add(riskAssessmentTask);
                    }
                    #endregion
                    break;
            }

            return tasks;
        }

        /// <summary>
        /// Wraps each activity in a timeline tuple with no assessment positions, so plain
        /// activities and risk assessments share one timeline.
        /// </summary>
        private void SetTimeline(IEnumerable<TaetigkeitBase> taetigkeitList, int visibleItems)
        {
            SetTimeline(taetigkeitList.Select(
                    taetigkeit => new Tuple<TaetigkeitBase, List<Tuple<string, List<RiskAssessmentPositon>>>>(taetigkeit, null)),
                    visibleItems);
        }

        /// <summary>
        /// Adds entries to the timeline and sorts it again by StartTime, newest first, because the
        /// lists arrive one after another. The visible part is the first visibleItems * 2 entries:
        /// with 3 that is up to 6, and a timeline of 4 shows all 4.
        /// </summary>
        private void SetTimeline(IEnumerable<Tuple<TaetigkeitBase, List<Tuple<string, List<RiskAssessmentPositon>>>>> taetigkeitList, int visibleItems)
        {
            if (betriebDetailViewModel.TimelineList == null)
            {
                betriebDetailViewModel.TimelineList = new List<Tuple<TaetigkeitBase, List<Tuple<string, List<RiskAssessmentPositon>>>>>();
            }
            betriebDetailViewModel.TimelineList.AddRange(taetigkeitList);
            betriebDetailViewModel.TimelineList = betriebDetailViewModel.TimelineList.OrderByDescending(t => t.Item1.StartTime).ToList();

            betriebDetailViewModel.TimelineVisibleList =
                new ObservableCollection<Tuple<TaetigkeitBase, List<Tuple<string, List<RiskAssessmentPositon>>>>>(
                    betriebDetailViewModel.TimelineList.Take(Math.Min(visibleItems * 2, betriebDetailViewModel.TimelineList.Count)));

        }

        /// <summary>
        /// Merges the LM, Hyg and Nrkp Probenahmen that have been loaded so far into one list,
        /// newest first; lists still null are skipped.
        /// </summary>
        private void SetProbenahmeList(int visibleItems)
        {
            var mergedProbenahme = new List<ProbenahmeBase>();

            if (betriebDetailViewModel.LmProbenahmeList != null)
            {
                mergedProbenahme.AddRange(betriebDetailViewModel.LmProbenahmeList);
            }

            if (betriebDetailViewModel.HygProbenahmeList != null)
            {
                mergedProbenahme.AddRange(betriebDetailViewModel.HygProbenahmeList);
            }

            if (betriebDetailViewModel.NrkpProbenahmeList != null)
            {
                mergedProbenahme.AddRange(betriebDetailViewModel.NrkpProbenahmeList);
            }

            betriebDetailViewModel.ProbenahmeList = mergedProbenahme.OrderByDescending(p => p.StartTime).ToList();
            betriebDetailViewModel.ProbenahmeVisibleItems = visibleItems;
        }


        /// <summary>
        /// Creates a cold task that calls ListValidByBetriebWithDetails by reflection on the
        /// repository's runtime type and passes the Betrieb. Any exception, including a missing
        /// method, makes the result null. The continuation runs on the synchronization context
        /// captured when this method is called and hands the result, possibly null, to
        /// setValueAction.
        /// </summary>
        private Task<IEnumerable<TTaetigkeitType>> LoadTaetigkeitDetailsTask<TTaetigkeitType>(IBasicRepository<TTaetigkeitType> repositoryTTaetigkeit, Betrieb betrieb,
            Action<IEnumerable<TTaetigkeitType>> setValueAction) where TTaetigkeitType : TaetigkeitBase
        {
            var task = new Task<IEnumerable<TTaetigkeitType>>((param) =>
                                                              {
                                                                  try
                                                                  {
                                                                      var paramTuple =
                                                                          param as
                                                                          Tuple<IBasicRepository<TTaetigkeitType>, Betrieb>;

                                                                      if (paramTuple != null)
                                                                      {
                                                                          var betriebToLoadDetailsFor = paramTuple.Item2;
                                                                          var repositoryToDetailLoadOn = paramTuple.Item1;

                                                                          var method = repositoryToDetailLoadOn.GetType()
                                                                                                               .
                                                                                                               GetMethod("ListValidByBetriebWithDetails");


                                                                          return
                                                                              (IEnumerable<TTaetigkeitType>)
                                                                              method.Invoke(repositoryTTaetigkeit, new object[] { betriebToLoadDetailsFor });
                                                                      }
                                                                  }
                                                                  catch
                                                                  {
                                                                      //look out for empty returns because of connecction errors
                                                                      return null;
                                                                  }

                                                                  return null;

                                                              }, Tuple.Create(repositoryTTaetigkeit, betrieb));

            task.ContinueWith(t =>
                              {
                                  setValueAction(t.Result);

                              }, TaskScheduler.FromCurrentSynchronizationContext());
            return task;
        }

        private bool CanSearchBetrieb(object searchText)
        {
            return !isLoading;
        }

        /// <summary>
        /// A string parameter overrides the text typed in the view. The two search flags are set
        /// opposite to each other from the Fachbereich setting, the filters are saved on every
        /// search, and alreadySearched lets Run repeat this search later.
        /// </summary>
        private void SearchBetrieb(object searchText)
        {
            alreadySearched = true;
            var searchString = betriebViewModel.SearchText;
            if (searchText != null && searchText is string)
                searchString = searchText as string;

            betriebViewModel.SearchParams.SearchHauptBetriebsart =
                ConfigurationService.GetLicenseInfo().GetFachbereichSettings().IsHauptbetriebsartRelevant();

            betriebViewModel.SearchParams.SearchInAllAndNebenbetriebsart =
                !ConfigurationService.GetLicenseInfo().GetFachbereichSettings().IsHauptbetriebsartRelevant();

            StoreBetriebFilterSettings(betriebViewModel.GetFilterSettings());

            InternalSearchBetrieb(searchString, betriebViewModel.SearchParams);
        }

        /// <summary>
        /// Starts a list search and sets isLoading first, which disables the commands. A new
        /// betriebsListe is created with a localized filter description: the query part gets a
        /// newline and the query text, and it is embedded after the search button title. If the
        /// list worker is still busy, this request is not queued.
        /// </summary>
        private void InternalSearchBetrieb(string query, BetriebSearchParam searchParams = null)
        {
            var request = new SearchRequest
            {
                SearchText = query,
            };

            isLoading = true;

            betriebsListe = new BetriebsListe(null);

            var queryInfo = string.IsNullOrEmpty(query) ? new LocTextExtension(DICTIONARY, "KeinQueryString") : new LocTextExtension(DICTIONARY, "QueryStringInfo");
            queryInfo.FormatSegment1 = "\n";
            queryInfo.FormatSegment2 = query;
            var filterInfo = new LocTextExtension(DICTIONARY, "BetriebsFilterInfo")
                                 {
                                     FormatSegment1 = betriebViewModel.SearchButtonTitle,
                                     FormatSegment2 = queryInfo.ResolveValue()
                                 };
            betriebsListe.Filter = filterInfo.ResolveValue();

            UpdateCommands();

            if (!betriebLoader.IsBusy)
            {
                betriebLoader.RunWorkerAsync(
                                         new Tuple<SearchRequest, BetriebSearchParam>(request, searchParams));
            }
        }


        /// <summary>
        /// Restores the saved list filters. The delegate resolves a stored Betrieb Id through the
        /// repository with MemberLoadOptions(false). A missing or unreadable file is logged, and
        /// the current filters stay as they are.
        /// </summary>
        public void ApplyBetriebFilterSettings()
        {
            if (betriebViewModel != null)
            {
                try
                {
                    var filterFilePath = Path.Combine(CommonUtils.GetUserSettingsDirectory(), FILTER_SETTINGS_FILENAME);
                    var betriebFilterSettings = AdvancedSerializationService<BetriebViewFilterSettings>.LoadFromFile(filterFilePath);
                    betriebViewModel.ApplyFilterSettings(betriebFilterSettings, s =>
                        betriebRepository.FindById(s, new MemberLoadOptions<Betrieb>(false)));
                }

                catch (Exception e)
                {
                    logger.Error("Cannot load betriebfilter Settings", e);
                }
            }
        }

        /// <summary>
        /// Writes the filter settings to the user settings directory; a failure is logged and the
        /// search goes on.
        /// </summary>
        private void StoreBetriebFilterSettings(BetriebViewFilterSettings betriebViewFilterSettings)
        {
            try
            {
                var filterFilePath = Path.Combine(CommonUtils.GetUserSettingsDirectory(), FILTER_SETTINGS_FILENAME);
                AdvancedSerializationService<BetriebViewFilterSettings>.SaveToFile(filterFilePath, betriebViewFilterSettings, null);
            }
            catch (Exception e)
            {
                logger.Error("Cannot store betriebfilter Settings", e);
            }
        }

        private void StoreFilterSettings()
        {
            StoreBetriebFilterSettings(betriebViewModel.GetFilterSettings());
        }

        /// <summary>
        /// Refreshes every command of the select and map steps, then lets the select view model
        /// announce its command properties again.
        /// </summary>
        public void UpdateCommands()
        {
            stepBackSelectBetriebCommand.RaiseCanExecuteChanged();
            searchBetriebCommand.RaiseCanExecuteChanged();
            selectBetriebCommand.RaiseCanExecuteChanged();
            toggleBegehungslisteCommand.RaiseCanExecuteChanged();
            abortProcessCommand.RaiseCanExecuteChanged();
            showBetriebMapCommand.RaiseCanExecuteChanged();
            selectBetriebOnMapCommand.RaiseCanExecuteChanged();
            printBetriebslistCommand.RaiseCanExecuteChanged();
            exportBetriebslistCommand.RaiseCanExecuteChanged();

            selectBetriebViewModel.PropagateCommandPropertiesChanged();
        }

        /// <summary>
        /// Entry point for the select step. The central service stays disabled until select, step
        /// back or an accepted abort enables it again. A list of Betriebe passed here is shown
        /// instead of a search result.
        /// </summary>
        public void StartShowSelectBetrieb(string heading, TransitionDirection transitionDirection = TransitionDirection.tdInitial, List<Betrieb> betriebsIds = null, bool canAbortSelect = false)
        {
            BetriebCentralService.DisableService();
            canAbortLocal = canAbortSelect;

            UpdateCommands();

            selectBetriebTransition.ProcessHeading = heading;
            ExecuteTransition(selectBetriebTransition, betriebsIds, transitionDirection);
        }

        /// <summary>
        /// Prepare function of the select transition. It wires the commands and offers one print
        /// entry for each configured report that exists; each entry is a tuple of the print
        /// command, the report Id used as command parameter, and the title. A list parameter is
        /// reloaded by Id, and entries that no longer exist are dropped, so the view shows a fixed
        /// list with an empty search text. Without such a list, the search is repeated if
        /// SearchText is set.
        /// </summary>
        public object StartShowSelectBetriebTransitionFunc(object param)
        {
            selectBetriebViewModel.SelectBetriebCommand = selectBetriebCommand;
            selectBetriebViewModel.BackCommand = stepBackSelectBetriebCommand;
            selectBetriebViewModel.ToggleBegehungCommand = toggleBegehungslisteCommand;
            betriebViewModel.DefaultCommand = selectBetriebCommand;
            selectBetriebViewModel.AbortProcessCommand = abortProcessCommand;
            selectBetriebViewModel.ShowBetriebMapCommand = showBetriebMapCommand;

            if (ConfigurationService.GetLicenseInfo().GetFachbereichSettings().BetriebsListeReports != null)
            {
                var printBetriebListReports = new List<Tuple<ICommand, string, string>>();
                foreach (var reportId in ConfigurationService.GetLicenseInfo().GetFachbereichSettings().BetriebsListeReports)
                {
                    var reportInfo = ReportManager.ReportExists(reportId);
                    if (reportInfo != null)
                    {
                        printBetriebListReports.Add(new Tuple<ICommand, string, string>(printBetriebslistCommand, reportId, reportInfo.Title));
                    }
                }
                selectBetriebViewModel.PrintBetriebListReports = printBetriebListReports;
            }
            else
            {
                selectBetriebViewModel.PrintBetriebListReports = new List<Tuple<ICommand, string, string>>();
            }

            selectBetriebViewModel.ExportBetriebsListCommand = exportBetriebslistCommand;
            if (param is List<Betrieb>)
            {
                betriebViewModel.SearchText = "";
                var staticBetriebsList = new ObservableCollection<Betrieb>();
                (param as List<Betrieb>).ForEach(betrieb =>
                                                     {
                                                         var currentBetrieb = betriebRepository.FindById(betrieb.Id,
                                                                                                         new MemberLoadOptions
                                                                                                             <Betrieb>(
                                                                                                             false));
                                                         if (currentBetrieb != null)
                                                             staticBetriebsList.Add(currentBetrieb);
                                                     });

                betriebViewModel.CurrentBetriebe = staticBetriebsList;
            }
            else if (!string.IsNullOrEmpty(betriebViewModel.SearchText))
            {
                SearchBetrieb(null);
            }

            return null;
        }

        /// <summary>
        /// Enabled only for activities that have at least one attached document or file. Exported
        /// activities are looked up by ExternalId and the others by Id, and the repositories are
        /// queried on each CanExecute check.
        /// </summary>
        private bool CanShowTaetigkeitAttachtedDocuments(object taetigkeit)
        {
            var domainType = taetigkeit as TaetigkeitBase;

            if (domainType == null)
            {
                return false;
            }

            var attachedDocumetList = attachedDocumentRepository.FindByOwner(domainType.State != MutableState.Exported
                    ? domainType.Id
                    : domainType.ExternalId);

            var attachedFileList = attachedFileRepository.FindByOwner(domainType.State != MutableState.Exported
                ? domainType.Id
                : domainType.ExternalId);

            return attachedDocumetList.Count + attachedFileList.Count > 0;
        }

        /// <summary>
        /// Passed to every preview this controller opens.
        /// </summary>
        public bool IsBetriebCentral
        {
            get;set;
        }

        /// <summary>
        /// Collects everything attached to one activity into the quick selection and shows its view
        /// in the detail view, or hides it when nothing is available. Documents are loaded only if
        /// none are cached yet, and for a Kontrolle that is not exported, those of its
        /// KontrollPunkte are added. The email option requires a Betrieb and IsEmailVersand. Files
        /// come from the activity itself and, for a Kontrolle reloaded through the matching generic
        /// repository, from each KontrollPunkt.
        /// </summary>
        private void ShowTaetigkeitAttachedDocuments(object taetigkeit)
        {
            var domainType = taetigkeit as TaetigkeitBase;
            if (domainType == null)
            {
                return;
            }

            if (domainType.AttachedDocuments == null || domainType.AttachedDocuments.Count == 0)
            {
                //check if the owner was already exported
                domainType.AttachedDocuments =
                    attachedDocumentRepository.FindByOwner(domainType.State != MutableState.Exported
                                                               ? domainType.Id
                                                               : domainType.ExternalId);

                //check for kontrolltypes if the user was attached
                if (domainType.State != MutableState.Exported && taetigkeit is KontrolleBase)
                {
                    var kontrolle = taetigkeit as KontrolleBase;
                    foreach (var kontrollPunkt in kontrolle.KontrollBereiche.SelectMany(kb => kb.KontrollPunkte))
                    {
                        domainType.AttachedDocuments.AddRange(
                            attachedDocumentRepository.FindByOwner(kontrollPunkt.Id));
                    }
                }
            }

            DocumentOutputSettingsControllerQuickSelection.ResetAvailableDocuments(
                    domainType.Betrieb != null && domainType.IsEmailVersand,
                    domainType.State == MutableState.Modified);

            DocumentOutputSettingsControllerQuickSelection.AddAvailableDocuments(domainType.AttachedDocuments,
                       att => peekDocumentsPreviewController.ShowAttachedDocument(att, domainType as IAttachedDocumentEmailSettingsProvider, true, IsBetriebCentral), domainType as IAttachedDocumentEmailSettingsProvider);

            DocumentOutputSettingsControllerQuickSelection.AddAvailableFiles(AttachedFileRepository.FindByOwner(domainType.State != MutableState.Exported
                    ? domainType.Id
                    : domainType.ExternalId), att => peekDocumentsPreviewController.ShowAttachedFile(att, domainType as IAttachedDocumentEmailSettingsProvider, true, IsBetriebCentral), domainType as IAttachedDocumentEmailSettingsProvider);

            #region KontrollPunkt

            var kontrolle2 = taetigkeit as KontrolleBase;
            if (kontrolle2 != null)
            {
                // The repository is matched on the exact runtime type of the activity; when none
                // matches, the KontrollPunkt files are skipped after logging.
                var repo = genericBasicRepositories.FirstOrDefault(a => a.SupportsType() == taetigkeit.GetType());
                if (repo == null)
                {
                    logger.Error("Konnte kein genericBasicRepository finden! 20160719161640");
                }
                else
                {
                    var loadedTaetigkeit = repo.FindByIdAndLoadMembers(kontrolle2.State != MutableState.Exported
                        ? kontrolle2.Id
                        : kontrolle2.ExternalId, true) as KontrolleBase;

                    if (loadedTaetigkeit != null)
                    {
                        foreach (var kontrollPunkt in loadedTaetigkeit.KontrollBereiche.SelectMany(kb => kb.KontrollPunkte))
                        {
                            DocumentOutputSettingsControllerQuickSelection.AddAvailableFiles(AttachedFileRepository.FindByOwner(kontrollPunkt.Id),
                                att => peekDocumentsPreviewController.ShowAttachedFile(att, taetigkeit as IAttachedDocumentEmailSettingsProvider, true, IsBetriebCentral), domainType as IAttachedDocumentEmailSettingsProvider);
                        }
                    }
                }

            }
            #endregion


            BetriebDetailViewModel.DocumentOutputSettingsView = DocumentOutputSettingsControllerQuickSelection.IsDocumentsAvailable ? DocumentOutputSettingsControllerQuickSelection.ViewModel.View : null;
        }

        /// <summary>
        /// Shows the select view in the process container directly, without running a transition or
        /// its prepare function.
        /// </summary>
        private void ShowSelectBetrieb(string heading)
        {
            ProcessContainerViewModel.ProcessStepTitle = heading;
            ProcessContainerViewModel.CurrentProcessStepView = selectBetriebViewModel.View;
        }

        /// <summary>
        /// Selecting needs exactly one marked row and no running search; with two rows marked, the
        /// command stays disabled even though SelectedBetrieb is set.
        /// </summary>
        private bool CanSelectBetrieb()
        {
            return betriebViewModel.SelectedBetrieb != null &&
                   !isLoading &&
                   betriebViewModel.SelectedBetriebsList.Count == 1;
        }

        /// <summary>
        /// TransitionGuard returns true when a transition is already in progress, and the select is
        /// then dropped. Otherwise the Betrieb goes to the parent and the central service is
        /// enabled again.
        /// </summary>
        private void SelectBetrieb()
        {
            if (TransitionGuard("BetriebController.SelectBetrieb"))
            {
                return;
            }

            RaiseContinueWithObjectEvent(betriebViewModel.SelectedBetrieb, PROCESS_SELECT_BETRIEB);
            BetriebCentralService.EnableService();
        }

        private bool CanToggleBegehungsliste()
        {
            return betriebViewModel.SelectedBetriebsList.Count > 0;
        }

        /// <summary>
        /// Sets the Begehungsliste status of all selected Betriebe to one value: if any of them is
        /// a favourite, all are cleared to 0; otherwise all get position 1. For example, three
        /// selected with one favourite end up as 0, 0, 0. The change is stored locally and the view
        /// redrawn.
        /// </summary>
        private void ToggleBegehungsliste()
        {
            if (BetriebViewModel.SelectedBetriebsList.Count > 0)
            {
                var setFavoritPosition = 1;
                //if any of the items is a favorite then remove the favorit status for all items
                if (BetriebViewModel.SelectedBetriebsList.Any(b => b.FavoritPosition > 0)) setFavoritPosition = 0;

                foreach (var selectedBetriebsItem in BetriebViewModel.SelectedBetriebsList)
                {
                    selectedBetriebsItem.FavoritPosition = setFavoritPosition;
                    betriebRepository.SetLocalBetriebsFavorit(selectedBetriebsItem, setFavoritPosition);
                }

                betriebViewModel.UpdateView();
            }
        }


        private bool CanStepBackSelectBetrieb()
        {
            return !isLoading;
        }

        /// <summary>
        /// Ends the select process and enables the central service that StartShowSelectBetrieb
        /// disabled.
        /// </summary>
        private void StepBackSelectBetrieb()
        {
            RaiseAfterProcessFinishedEvent(PROCESS_SELECT_BETRIEB);
            BetriebCentralService.EnableService();
        }

        private bool CanAbortProcess()
        {
            return canAbortLocal && !isLoading;
        }

        /// <summary>
        /// The central service is enabled again only when the parent accepts the abort.
        /// </summary>
        private void AbortProcess()
        {
            if (RaiseAbortParentProcessQueryEvent(PROCESS_SELECT_BETRIEB))
            {
                BetriebCentralService.EnableService();
            }
        }

        /// <summary>
        /// Printing needs a search result with at least one Betrieb; reportId does not affect the
        /// check.
        /// </summary>
        private bool CanPrintBetriebslist(object reportId)
        {
            return betriebsListe != null && betriebsListe.Betriebe != null && betriebsListe.Betriebe.Count > 0;
        }

        /// <summary>
        /// Renders the chosen report for the current result list. The handler is removed before it
        /// is added, so repeated prints do not register it twice. The list is sorted like the
        /// view's current sort column, and a sort failure is logged and the list printed in its
        /// current order. The visible columns and the title are stored so the report and the
        /// completion handler can use them.
        /// </summary>
        private void PrintBetriebslist(object reportId)
        {
            var reportInfo = ReportManager.ReportExists(reportId as string);

            if (reportInfo != null && betriebsListe != null &&
                betriebsListe.Betriebe.Count > 0 && betriebViewModel != null)
            {
                if (TransitionGuard("PrintBetriebslist"))
                {
                    return;
                }

                selectBetriebViewModel.IsBusyPrintingBetriebsList = true;
                ReportManager.RenderingCompleted -= HandleRenderingComplete;
                ReportManager.RenderingCompleted += HandleRenderingComplete;

                try
                {
                    var sortcolumnInfo = betriebViewModel.GetCurrentSortColumnInfo();
                    if (sortcolumnInfo != null)
                    {
                        CommonUtils.SortListByPropertyName(betriebsListe.Betriebe,
                            sortcolumnInfo.Item2 == ListSortDirection.Ascending,
                            sortcolumnInfo.Item1);
                    }

                }
                catch (Exception exc)
                {
                    logger.Error("Konnte Betriebsliste nicht sortieren.", exc);
                }

                betriebsListe.VisibleColumns = betriebViewModel.GetVisibleColumnNames();

                currentPrintBetriebListReportTitle = reportInfo.Title;
                ReportManager.RenderReportAsync(reportInfo.Identifier, reportInfo.Title,
                                                betriebsListe);
            }
        }

        /// <summary>
        /// Only a non-empty PDF becomes an attached document and is shown in the preview. In every
        /// case the busy flag is cleared and the handler unsubscribes, so a later print starts
        /// clean.
        /// </summary>
        private void HandleRenderingComplete(object sender, RenderResultEventArgs e)
        {
            if (e.RenderResult != null && e.RenderResult.PdfRenderResult != null && e.RenderResult.PdfRenderResult.Length > 0)
            {
                var attachedDocument = new AttachedDocument
                                           {
                                               SourceExtension = "Betriebsliste",
                                               Name = currentPrintBetriebListReportTitle,
                                               Class = AttachedDocumentClass.adcBetriebsListe
                                           };

                attachedDocument.AddDocumentInstance(e.RenderResult.PdfRenderResult, AttachedDocumentFormat.adfPDF);

                betriebslistPreviewController.ShowAttachedDocument(attachedDocument, betriebsListe, true, IsBetriebCentral);
            }

            selectBetriebViewModel.IsBusyPrintingBetriebsList = false;
            ReportManager.RenderingCompleted -= HandleRenderingComplete;
        }

        /// <summary>
        /// Export needs the user and license switches and between 1 and 100 Betriebe in the result:
        /// 100 is allowed, 101 is not.
        /// </summary>
        private bool CanExportOnMobile()
        {
            return ConfigurationService.GetUserSettings().IsExportOnMobile && 
                   ConfigurationService.GetLicenseInfo().IsExportOnMobileEnabled && 
                   betriebsListe != null &&
                   betriebsListe.Betriebe != null && betriebsListe.Betriebe.Count > 0 &&
                   betriebsListe.Betriebe.Count < 101;
        }

        /// <summary>
        /// Opens the communication view as modal content, and its controller pulls the data through
        /// GetExportData. The busy flag is cleared once the modal is shown, not when the export
        /// ends, and RemoveGuards releases the guard taken by TransitionGuard.
        /// </summary>
        private void ExportOnMobile()
        {
            if (betriebsListe == null || betriebsListe.Betriebe == null || betriebsListe.Betriebe.Count == 0)
            {
                return;
            }

            if (TransitionGuard("ExportBetriebeOnMobile"))
            {
                return;
            }

            selectBetriebViewModel.IsBusyExportingBetriebsList = true;
            var commandController = new MobilPlusCommunicationController(container);
            var communication = commandController.GetCommunicationViewModel();
            commandController.ExportDataDelegate = GetExportData;
            communication.ModalContentPresenter = shellViewModel.GetModalContentPresenter();

            shellViewModel.ModalContent = communication.View;
            shellViewModel.ShowModalContent();
            selectBetriebViewModel.IsBusyExportingBetriebsList = false;
            RemoveGuards();
        }

        private void CopyFile(Stream stream, string path)
        {
            using (var destinationStream = new FileStream(path, FileMode.CreateNew, FileAccess.Write))
            {
                var copyStream = false;
                do
                {
                    using (var memoryStream = new MemoryStream())
                    {
                        destinationStream.CopyTo(memoryStream);
                        CommonUtils.GetMd5(memoryStream.ToArray());
                    }

                    destinationStream.Position = 0;
                    stream.CopyTo(destinationStream);
                } while (copyStream);
            }
        }

        /// <summary>
        /// Reloads every Betrieb of the list by Id and replaces the list with the reloaded
        /// instances before building the export DTO; the second value is the MD5 of the fixed text
        /// "Betriebe".
        /// </summary>
        private Tuple<string, string> GetExportData(string entityId = null)
        {
            betriebsListe.Betriebe = betriebsListe.Betriebe
                .Select(betrieb => betriebRepository.FindById(betrieb.Id)).ToList();
                
            var exportProcessor = new ExportProcessorBetriebsListe();
            return new Tuple<string, string>(exportProcessor.CreateExportDataDto(betriebsListe),
                                             CommonUtils.GetMd5("Betriebe"));
        }

        /// <summary>
        /// The map needs a non-empty result, no running search, and both the license's internet
        /// services and the user's map services switched on.
        /// </summary>
        private bool CanShowBetriebMap()
        {
            var currentBetriebe = betriebViewModel.CurrentBetriebe;
            return currentBetriebe != null && currentBetriebe.Count > 0 && !isLoading &&
                   ConfigurationService.GetLicenseInfo().InternetServicesEnabled &&
                   ConfigurationService.GetUserSettings().MapServices;
        }

        private void ShowBetriebMap()
        {
            ExecuteTransition(betriebMapTransition, betriebViewModel.CurrentBetriebe, TransitionDirection.tdForward);
        }

        /// <summary>
        /// Prepare function of the map transition. It wires the map commands and, given the list's
        /// collection, shows those Betriebe with the list's selection preselected.
        /// </summary>
        private object StartShowBetriebMapTransitionFunc(object param)
        {
            betriebMapViewModel.SelectBetriebOnMapCommand = selectBetriebOnMapCommand;
            betriebMapViewModel.BackCommand = stepBackBetriebMapCommand;
            betriebMapViewModel.DefaultCommand = selectBetriebOnMapCommand;
            betriebMapViewModel.AbortProcessCommand = abortProcessCommand;

            if (param != null && param is ObservableCollection<Betrieb>)
            {
                betriebMapViewModel.CurrentBetriebe = param as ObservableCollection<Betrieb>;
                betriebMapViewModel.SelectedBetrieb = betriebViewModel.SelectedBetrieb;
            }

            return null;
        }

        /// <summary>
        /// Returns to the select step with no parameter, so its prepare function searches again
        /// when SearchText is set.
        /// </summary>
        private void StepBackBetriebMap()
        {
            ExecuteTransition(selectBetriebTransition, null, TransitionDirection.tdBackward);
        }

        /// <summary>
        /// A Betrieb picked on the map is passed to the parent under the same process name as a
        /// selection from the list.
        /// </summary>
        private void SelectBetriebOnMap()
        {
            RaiseContinueWithObjectEvent(betriebMapViewModel.SelectedBetrieb, PROCESS_SELECT_BETRIEB);
            BetriebCentralService.EnableService();
        }

        private bool CanSelectBetriebOnMap()
        {
            return betriebMapViewModel.SelectedBetrieb != null;
        }

        /// <summary>
        /// Selecting on the map enables or disables the map's select command, so the commands are
        /// refreshed.
        /// </summary>
        private void BetriebMapViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedBetrieb")
            {
                UpdateCommands();
            }
        }

    }
}
