/*
 * Holds the state of the business edit screen: the business itself, its department, staff and
 * product range lists, the catalogs behind the selection boxes, status flags and the screen's
 * commands. Every property goes through the base class's SetProperty, which raises PropertyChanged
 * only when the value actually changes. BindToViewModel puts a business on screen and clears the
 * changed flag. BindToModel later writes the edited product range back onto a business and returns
 * it. RemoveErrors, Refresh, ShowInfoBoard and ScrollIntoView pass straight through to the view
 * behind ViewCore.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Waf.Applications;
using System.Windows.Input;
using MobileClientXT.Applications.Views;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Applications.ViewModels.Betriebe
{
    /// <summary>
    /// View model for editing a business: its master data, departments, staff and (for feed)
    /// product range, with the catalogs the selection lists offer. The controller fills the lists
    /// and sets the commands; the view reports validity and changes back.
    /// </summary>
    public class EditBetriebViewModel : ViewModel<IEditBetriebView>
    {
        /// <summary>
        /// The instance itself is edited by the view, so changes to its master data land on it
        /// directly and need no copying back.
        /// </summary>
        private Betrieb betrieb;
        /// <summary>
        /// Departments, staff and product range are kept in separate bindable lists; only the
        /// product range is written back by BindToModel.
        /// </summary>
        private ObservableCollection<BetriebsAbteilung> betriebsAbteilungen;
        private BetriebsAbteilung selectedBetriebsAbteilung;
        private ObservableCollection<BetriebsPersonal> betriebsPersonal;
        private ObservableCollection<SortimentsPositionBase> betriebsSortiment;
        /// <summary>
        /// The catalogs below feed the selection boxes and stay null until assigned from outside.
        /// FuttermittelCatalog and ZusatzStoffeCatalog share one entry type but are separate lists.
        /// </summary>
        private ObservableCollection<EntnahmeplatzCatalogEntry> prefillAbteilungList;
        private IList<EntnahmeplatzCatalogEntry> entnahmePlatzCatalog;
        private IList<Betriebsart> betriebsartList;
        private List<MonateCatalogEntry> months;
        private List<AnredenCatalogEntry> anreden;
        private IList<PersonalFunktionCatalogEntry> personalFunktionCatalog;
        private IList<SachkundeNachweisCatalogEntry> sachkundeNachweisCatalog;
        private List<VertriebsOrganisationCatalogEntry> vertriebsOrtanisationsList;
        private List<JahresUmsatzCatalogEntry> jahresUmsatzList;
        private List<LaenderCatalogEntry> laenderCatalog;
        private List<TierartenCatalogEntry> tierartenCatalog;
        private List<FuttermittelartCatalogEntry> futtermittelCatalog;
        private List<FuttermittelartCatalogEntry> zusatzStoffeCatalog;
        private List<BetriebsartKategorieCatalogEntry> betriebsartKategorieList;
        private List<ProbenplanJahrCatalogEntry> probenplanJahrList;
        private List<HandelCatalogEntry> handelCatalog;
        private List<LagerungCatalogEntry> lagerungCatalog;
        private List<TransportCatalogEntry> transportCatalog;
        /// <summary>
        /// Status flags shown by or reported from the view; isValid and isShowCommandBar get their
        /// starting values in the constructor.
        /// </summary>
        private bool isValid;
        private bool isBetriebChanged;
        private bool isEmailPruefbericht;
        private bool isShowCommandBar;
        private bool isUpdateBetriebe;
        private string errors;
        private string infoMessage;
        /// <summary>
        /// The commands are never created here; each stays null until it is assigned from outside.
        /// </summary>
        private ICommand storeBetriebCommand;
        private ICommand backCommand;
        private ICommand abortProcessCommand;
        private ICommand toggleEditCommand;
        private ICommand toggleDeleteCommand;
        private ICommand sortUpCommand;
        private ICommand sortDownCommand;
        private ICommand addBetriebsPersonalCommand;
        private ICommand addBetriebsAbteilungCommand;
        private ICommand addAbteilungsFavoritenCommand;
        private ICommand addBetriebsSortimentCommand;

        public EditBetriebViewModel(IEditBetriebView view)
            : base(view)
        {
            // Starting as valid lets a freshly opened screen count as error-free until the view
            // reports an error. Setting the field rather than the property raises no notification
            // during construction.
            isValid = true;
            // The command bar is visible unless it is switched off later.
            isShowCommandBar = true;
        }

        /// <summary>
        /// Lets the view ask the controller to rebuild the info message, optionally with a message
        /// of its own in front.
        /// </summary>
        public Action<string> SetInfoMessage { get; set; }

        /// <summary>
        /// The business being edited; the view binds its master data to it.
        /// </summary>
        public Betrieb Betrieb
        {
            get { return betrieb; }
            // Assigning the same instance again raises no notification, because SetProperty
            // compares old and new value first.
            set { SetProperty(ref betrieb, value); }
        }

        public ObservableCollection<BetriebsAbteilung> BetriebsAbteilungen
        {
            get { return betriebsAbteilungen; }
            // Replacing the whole collection notifies the view of the new list. Adding or removing
            // single departments is reported by the ObservableCollection itself.
            set { SetProperty(ref betriebsAbteilungen, value); }
        }

        public BetriebsAbteilung SelectedBetriebsAbteilung
        {
            get { return selectedBetriebsAbteilung; }
            // Also set by ScrollIntoView before the view scrolls.
            set { SetProperty(ref selectedBetriebsAbteilung, value); }
        }

        public ObservableCollection<BetriebsPersonal> BetriebsPersonal
        {
            get { return betriebsPersonal; }
            set { SetProperty(ref betriebsPersonal, value); }
        }

        public ObservableCollection<SortimentsPositionBase> BetriebsSortiment
        {
            get { return betriebsSortiment; }
            set { SetProperty(ref betriebsSortiment, value); }
        }

        /// <summary>
        /// Places the user picked as favourites for new departments.
        /// </summary>
        public ObservableCollection<EntnahmeplatzCatalogEntry> PrefillAbteilungList
        {
            get { return prefillAbteilungList; }
            set { SetProperty(ref prefillAbteilungList, value); }
        }

        /// <summary>
        /// Typed as IList, so any list implementation can be assigned.
        /// </summary>
        public IList<EntnahmeplatzCatalogEntry> EntnahmePlatzCatalog
        {
            get { return entnahmePlatzCatalog; }
            set { SetProperty(ref entnahmePlatzCatalog, value); }
        }

        public IList<Betriebsart> BetriebsartList
        {
            get { return betriebsartList; }
            set { SetProperty(ref betriebsartList, value); }
        }

        public List<MonateCatalogEntry> Months
        {
            get { return months; }
            set { SetProperty(ref months, value); }
        }

        public List<AnredenCatalogEntry> Anreden
        {
            get { return anreden; }
            set { SetProperty(ref anreden, value); }
        }

        public IList<PersonalFunktionCatalogEntry> PersonalFunktionCatalog
        {
            get { return personalFunktionCatalog; }
            set { SetProperty(ref personalFunktionCatalog, value); }
        }

        public IList<SachkundeNachweisCatalogEntry> SachkundeNachweisCatalog
        {
            get { return sachkundeNachweisCatalog; }
            set { SetProperty(ref sachkundeNachweisCatalog, value); }
        }

        public List<VertriebsOrganisationCatalogEntry> VertriebsOrtanisationsList
        {
            get { return vertriebsOrtanisationsList; }
            set { SetProperty(ref vertriebsOrtanisationsList, value); }
        }

        public List<JahresUmsatzCatalogEntry> JahresUmsatzList
        {
            get { return jahresUmsatzList; }
            set { SetProperty(ref jahresUmsatzList, value); }
        }

        public List<LaenderCatalogEntry> LaenderCatalog
        {
            get { return laenderCatalog; }
            set { SetProperty(ref laenderCatalog, value); }
        }

        public List<TierartenCatalogEntry> TierartenCatalog
        {
            get { return tierartenCatalog; }
            set { SetProperty(ref tierartenCatalog, value); }
        }

        public List<FuttermittelartCatalogEntry> FuttermittelCatalog
        {
            get { return futtermittelCatalog; }
            set { SetProperty(ref futtermittelCatalog, value); }
        }

        public List<FuttermittelartCatalogEntry> ZusatzStoffeCatalog
        {
            get { return zusatzStoffeCatalog; }
            set { SetProperty(ref zusatzStoffeCatalog, value); }
        }

        public List<BetriebsartKategorieCatalogEntry> BetriebsartKategorieList
        {
            get { return betriebsartKategorieList; }
            set { SetProperty(ref betriebsartKategorieList, value); }
        }

        public List<ProbenplanJahrCatalogEntry> ProbenplanJahrList
        {
            get { return probenplanJahrList; }
            set { SetProperty(ref probenplanJahrList, value); }
        }

        public List<HandelCatalogEntry> HandelCatalog
        {
            get { return handelCatalog; }
            set { SetProperty(ref handelCatalog, value); }
        }

        public List<LagerungCatalogEntry> LagerungCatalog
        {
            get { return lagerungCatalog; }
            set { SetProperty(ref lagerungCatalog, value); }
        }

        public List<TransportCatalogEntry> TransportCatalog
        {
            get { return transportCatalog; }
            set { SetProperty(ref transportCatalog, value); }
        }

        /// <summary>
        /// Whether the view shows no input error.
        /// </summary>
        public bool IsValid
        {
            get { return isValid; }
            // Reported back by the view; Errors carries the matching text.
            set { SetProperty(ref isValid, value); }
        }

        /// <summary>
        /// Set as soon as the user changes anything.
        /// </summary>
        public bool IsBetriebChanged
        {
            get { return isBetriebChanged; }
            // Cleared by BindToViewModel each time a business is shown.
            set { SetProperty(ref isBetriebChanged, value); }
        }

        public bool IsEmailPruefbericht
        {
            get { return isEmailPruefbericht; }
            set { SetProperty(ref isEmailPruefbericht, value); }
        }

        public bool IsShowCommandBar
        {
            get { return isShowCommandBar; }
            set { SetProperty(ref isShowCommandBar, value); }
        }

        public bool IsUpdateBetriebe
        {
            get { return isUpdateBetriebe; }
            set { SetProperty(ref isUpdateBetriebe, value); }
        }

        public string Errors
        {
            get { return errors; }
            // Error text shown by the view; it is independent of IsValid and is not cleared here.
            set { SetProperty(ref errors, value); }
        }

        public string InfoMessage
        {
            get { return infoMessage; }
            // Text for the info board; SetInfoMessage is how the view asks for it to be rebuilt.
            set { SetProperty(ref infoMessage, value); }
        }

        public ICommand StoreBetriebCommand
        {
            get { return storeBetriebCommand; }
            set { SetProperty(ref storeBetriebCommand, value); }
        }

        public ICommand BackCommand
        {
            get { return backCommand; }
            set { SetProperty(ref backCommand, value); }
        }

        public ICommand AbortProcessCommand
        {
            get { return abortProcessCommand; }
            set { SetProperty(ref abortProcessCommand, value); }
        }

        public ICommand ToggleEditCommand
        {
            get { return toggleEditCommand; }
            set { SetProperty(ref toggleEditCommand, value); }
        }

        public ICommand ToggleDeleteCommand
        {
            get { return toggleDeleteCommand; }
            set { SetProperty(ref toggleDeleteCommand, value); }
        }

        public ICommand SortUpCommand
        {
            get { return sortUpCommand; }
            set { SetProperty(ref sortUpCommand, value); }
        }

        public ICommand SortDownCommand
        {
            get { return sortDownCommand; }
            set { SetProperty(ref sortDownCommand, value); }
        }

        public ICommand AddBetriebsPersonalCommand
        {
            get { return addBetriebsPersonalCommand; }
            set { SetProperty(ref addBetriebsPersonalCommand, value); }
        }

        public ICommand AddBetriebsAbteilungCommand
        {
            get { return addBetriebsAbteilungCommand; }
            set { SetProperty(ref addBetriebsAbteilungCommand, value); }
        }

        public ICommand AddAbteilungsFavoritenCommand
        {
            get { return addAbteilungsFavoritenCommand; }
            set { SetProperty(ref addAbteilungsFavoritenCommand, value); }
        }

        public ICommand AddBetriebsSortimentCommand
        {
            get { return addBetriebsSortimentCommand; }
            set { SetProperty(ref addBetriebsSortimentCommand, value); }
        }

        /// <summary>
        /// Shows the business in the view; the master data is edited on the instance itself.
        /// </summary>
        public void BindToViewModel(Betrieb betrieb)
        {
            // The business is assigned first and the flag cleared afterwards, so a newly shown
            // business starts unchanged even if the previous one was edited.
            Betrieb = betrieb;
            IsBetriebChanged = false;
        }

        /// <summary>
        /// Returns the edited business with the product range of the edit list. Departments and
        /// staff are stored by the controller from their own lists.
        /// </summary>
        public Betrieb BindToModel(Betrieb betrieb)
        {
            // A null business gives back null instead of throwing, so callers must check the
            // result.
            if (betrieb == null)
            {
                return null;
            }

            // If the product range list was never assigned, the business keeps its existing
            // SortimentsPositionList untouched.
            if (BetriebsSortiment != null)
            {
                // ToList builds a new list holding the same position objects. Example: three
                // positions in the collection give a new three-element list, and later adds or
                // removes in the collection no longer reach the business.
                betrieb.SortimentsPositionList = BetriebsSortiment.ToList();
            }

            // The same instance that came in is returned, changed in place.
            return betrieb;
        }

        public void RemoveErrors()
        {
            // Passed straight to the view; the view model holds no error state of its own besides
            // Errors.
            ViewCore.RemoveErrors();
        }

        public void Refresh()
        {
            ViewCore.Refresh();
        }

        public void ShowInfoBoard()
        {
            ViewCore.ShowInfoBoard();
        }

        /// <summary>
        /// Brings the given (selected) department into view.
        /// </summary>
        public void ScrollIntoView(BetriebsAbteilung betriebsAbteilung)
        {
            // The view call carries no argument, so the department is handed over through the
            // selection, which has to be set first.
            SelectedBetriebsAbteilung = betriebsAbteilung;
            ViewCore.ScrollAbteilungIntoView();
        }
    }
}
