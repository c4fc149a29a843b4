/*
 * Holds the state of a view that lists and searches Betrieb records: result and selection
 * collections, the free search text, filter switches, a date range and a reference Betrieb for
 * perimeter searches. Every filter setter calls EvaluateSearchParamsAndTitle, which rebuilds the
 * BetriebSearchParam exposed through SearchParams from the backing fields, composes the localized
 * button and info texts, and resets HasSearchedYet. Sort order, visible columns, the loading
 * screen and the period type are read from or pushed to the IBetriebView through ViewCore.
 * GetFilterSettings and ApplyFilterSettings copy the filter state to and from a
 * BetriebViewFilterSettings using AutoMapper maps registered in the constructor, and add the
 * reference Betrieb id and the period type by hand.
 */
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.Views;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Waf.Applications;
using System.Windows.Input;

namespace MobileClientXT.Applications.ViewModels.Betriebe
{
    public class BetriebViewModel : ViewModel<IBetriebView>
    {
        /// <summary>
        /// Localizer for the button and info texts, created once in the constructor from a resource
        /// name; EvaluateSearchParamsAndTitle and the SearchButtonTitle setter both depend on it
        /// being set before they run.
        /// </summary>
        private readonly I18N i18N;
        /// <summary>
        /// Starts as an empty collection from the constructor. Replacing the whole collection
        /// raises a change notification here, while additions and removals inside it are reported
        /// by the ObservableCollection itself.
        /// </summary>
        private ObservableCollection<Betrieb> currentBetriebsList;
        /// <summary>
        /// Result List
        /// </summary>
        public ObservableCollection<Betrieb> CurrentBetriebe
        {
            get
            {
                return currentBetriebsList;
            }
            set
            {
                if (currentBetriebsList != value)
                {
                    currentBetriebsList = value;
                    RaisePropertyChanged("CurrentBetriebe");
                }
            }
        }

        /// <summary>
        /// The constructor does not create this collection, so AvailableBetriebe is null until a
        /// caller assigns one.
        /// </summary>
        private ObservableCollection<Betrieb> availableBetriebsList;
        /// <summary>
        /// All Available BetriebsList for setting search off line
        /// </summary>
        public ObservableCollection<Betrieb> AvailableBetriebe
        {
            get
            {
                return availableBetriebsList;
            }
            set
            {
                if (availableBetriebsList != value)
                {
                    availableBetriebsList = value;
                    RaisePropertyChanged("AvailableBetriebe");
                }
            }
        }

        /// <summary>
        /// Aktuell selected Betrieb(se)
        /// </summary>
        public ObservableCollection<Betrieb> SelectedBetriebsList { get; set; }

        #region SearchText, HasSearchedYet, SearchButtonTitle, SearchInfoText

        /// <summary>
        /// Starts as an empty string rather than null, so SearchInfoText starts without a quoted
        /// prefix.
        /// </summary>
        private string searchText = "";
        /// <summary>
        /// Freies Suchen in Betrieben
        /// </summary>
        public string SearchText
        {
            get
            {
                return searchText;
            }
            set
            {
                if (searchText != value)
                {
                    searchText = value;
                    RaisePropertyChanged("SearchText");
                    // SearchInfoText is computed from SearchText, so its change is announced as
                    // well. A new text also marks the current results as not searched for it.
                    RaisePropertyChanged("SearchInfoText");
                    HasSearchedYet = false;
                }
            }
        }

        /// <summary>
        /// Set to false when the search text changes and on every EvaluateSearchParamsAndTitle run,
        /// so it tracks whether the shown results still match the current inputs.
        /// </summary>
        private bool hasSearchedYet;
        /// <summary>
        /// Ob wir bereits suchten
        /// </summary>
        public bool HasSearchedYet
        {
            get
            {
                return hasSearchedYet;
            }
            set
            {
                if (hasSearchedYet != value)
                {
                    hasSearchedYet = value;
                    RaisePropertyChanged("HasSearchedYet");
                }
            }
        }

        private string searchButtonTitle;
        /// <summary>
        /// Information zum Suchbutton
        /// </summary>
        public string SearchButtonTitle
        {
            get
            {
                return searchButtonTitle;
            }
            set
            {
                if (searchButtonTitle != value)
                {
                    // The stored title is the localized word for Search, a space and the passed
                    // text. With a passed text of 'within favourites ', the title is that word
                    // followed by the text.
                    searchButtonTitle = i18N.Loc("Search") + " " + value;
                    RaisePropertyChanged("SearchButtonTitle");
                }
            }
        }

        private string searchInfoText;
        /// <summary>
        /// Information zur Suche
        /// </summary>
        public string SearchInfoText
        {
            get
            {
                // The getter prefixes the quoted search text on every read. With SearchText abc
                // and a stored text 'within favourites ', it returns 'abc' within favourites.
                if (string.IsNullOrEmpty(SearchText))
                    return searchInfoText;
                else
                    return "'" + SearchText + "' " + searchInfoText;
            }
            set
            {
                if (searchInfoText != value)
                {
                    searchInfoText = value;
                    RaisePropertyChanged("SearchInfoText");
                }
            }
        }

        #endregion

        #region IsSearchFavoriten, IsSearchUeberwachungBezirke, IsSearchEigenerAuftrag
        private bool isSearchFavoriten;
        /// <summary>
        /// Search within Favourites
        /// </summary>
        public bool IsSearchFavoriten
        {
            get
            {
                return isSearchFavoriten;
            }
            set
            {
                if (isSearchFavoriten != value)
                {
                    isSearchFavoriten = value;
                    RaisePropertyChanged("IsSearchFavoriten");
                    // Every filter setter follows the same pattern: store the value, notify, then
                    // rebuild SearchParams and both texts. Changing a switch therefore needs no
                    // separate apply step.
                    EvaluateSearchParamsAndTitle();
                }
            }
        }

        private bool isSearchUeberwachungBezirke;
        /// <summary>
        /// Search within Überwachungsbezirke
        /// </summary>
        public bool IsSearchUeberwachungBezirke
        {
            get
            {
                return isSearchUeberwachungBezirke;
            }
            set
            {
                if (isSearchUeberwachungBezirke != value)
                {
                    isSearchUeberwachungBezirke = value;
                    RaisePropertyChanged("IsSearchUeberwachungBezirke");
                    EvaluateSearchParamsAndTitle();
                }
            }
        }

        private bool isSearchEigenerAuftrag;
        /// <summary>
        /// Search within own Auftrag
        /// </summary>
        public bool IsSearchEigenerAuftrag
        {
            get
            {
                return isSearchEigenerAuftrag;
            }
            set
            {
                if (isSearchEigenerAuftrag != value)
                {
                    isSearchEigenerAuftrag = value;
                    RaisePropertyChanged("IsSearchEigenerAuftrag");
                    EvaluateSearchParamsAndTitle();
                }
            }
        }

        
        #endregion
        #region IsSearchPeriod FromDate ToDate
        private bool isSearchPeriod;
        /// <summary>
        /// Search within Period
        /// </summary>
        public bool IsSearchPeriod
        {
            get
            {
                return isSearchPeriod;
            }
            set
            {
                if (isSearchPeriod != value)
                {
                    isSearchPeriod = value;
                    RaisePropertyChanged("IsSearchPeriod");
                    EvaluateSearchParamsAndTitle();
                }
            }
        }

        /// <summary>
        /// The range starts open at both ends, so the period text stays empty until at least one
        /// date is set.
        /// </summary>
        private DateTime? fromDate = null;
        /// <summary>
        /// Von Datum
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return fromDate;
            }
            set
            {
                if (fromDate != value)
                {
                    fromDate = value;
                    // Keeps the range ordered. A FromDate later than ToDate drags ToDate along
                    // through its setter, whose own check then finds nothing to fix, so the two
                    // setters stop after one round. A comparison with a null side is false, so a
                    // missing date never moves the other one.
                    if (fromDate > toDate)
                        ToDate = fromDate;
                    RaisePropertyChanged("FromDate");
                    EvaluateSearchParamsAndTitle();
                }
            }
        }

        private DateTime? toDate = null;
        /// <summary>
        /// Bis Datum
        /// </summary>
        public DateTime? ToDate
        {
            get
            {
                return toDate;
            }
            set
            {
                if (toDate != value)
                {
                    toDate = value;
                    // Mirrors the FromDate rule: an earlier ToDate pulls FromDate back to the same
                    // value, which in turn notifies and rebuilds before this setter finishes.
                    if (toDate < fromDate)
                        FromDate = toDate;
                    RaisePropertyChanged("ToDate");
                    EvaluateSearchParamsAndTitle();
                }
            }
        }

        /// <summary>
        /// Copied as AddAllSearchItemResults on each rebuild; it adds nothing to the texts.
        /// </summary>
        private bool isAddSearchItemResults;
        /// <summary>
        /// Add all searchitems to results
        /// </summary>
        public bool IsAddSearchItemResults
        {
            get
            {
                return isAddSearchItemResults;
            }
            set
            {
                if (isAddSearchItemResults != value)
                {
                    isAddSearchItemResults = value;
                    RaisePropertyChanged("IsAddSearchItemResults");
                    EvaluateSearchParamsAndTitle();
                }
            }
        }

        private bool isExcludeSearchFilter;
        public bool IsExcludeSearchFilter
        {
            get
            {
                return isExcludeSearchFilter;
            }
            set
            {
                if (isExcludeSearchFilter != value)
                {
                    isExcludeSearchFilter = value;
                    RaisePropertyChanged("IsExcludeSearchFilter");
                    EvaluateSearchParamsAndTitle();
                }
            }
        }

        #endregion

        #region IsSearchAll, IsSearchBetreiber, IsSearchNebenbetriebsart, IsSearchDistance1,2,3
        /// <summary>
        /// During a rebuild, at most one of IsSearchAll, IsSearchBetreiber,
        /// IsSearchNebenbetriebsart and the three distance switches takes effect, in that order of
        /// precedence.
        /// </summary>
        private bool isSearchAll;
        /// <summary>
        /// Search within whole datatable
        /// </summary>
        public bool IsSearchAll
        {
            get
            {
                return isSearchAll;
            }
            set
            {
                if (isSearchAll != value)
                {
                    isSearchAll = value;
                    RaisePropertyChanged("IsSearchAll");
                    EvaluateSearchParamsAndTitle();
                }
            }
        }

        private bool isSearchBetreiber;
        /// <summary>
        /// Search within Betreiber
        /// </summary>
        public bool IsSearchBetreiber
        {
            get
            {
                return isSearchBetreiber;
            }
            set
            {
                if (isSearchBetreiber != value)
                {
                    isSearchBetreiber = value;
                    RaisePropertyChanged("IsSearchBetreiber");
                    EvaluateSearchParamsAndTitle();
                }
            }
        }

        private bool isSearchNebenbetriebsart;
        /// <summary>
        /// Search within Nebenbetriebsart
        /// </summary>
        public bool IsSearchNebenbetriebsart
        {
            get
            {
                return isSearchNebenbetriebsart;
            }
            set
            {
                if (isSearchNebenbetriebsart != value)
                {
                    isSearchNebenbetriebsart = value;
                    RaisePropertyChanged("IsSearchNebenbetriebsart");
                    EvaluateSearchParamsAndTitle();
                }
            }
        }

        /// <summary>
        /// The three distance switches map to radii of 5, 10 and 25 in SearchUmkreis, centred on
        /// SelectedSearchBetrieb.
        /// </summary>
        private bool isSearchDistance1;
        /// <summary>
        /// Search within Distance X km
        /// </summary>
        public bool IsSearchDistance1
        {
            get
            {
                return isSearchDistance1;
            }
            set
            {
                if (isSearchDistance1 != value)
                {
                    isSearchDistance1 = value;
                    RaisePropertyChanged("IsSearchDistance1");
                    EvaluateSearchParamsAndTitle();
                }
            }
        }

        private bool isSearchDistance2;
        /// <summary>
        /// Search within Distance X km
        /// </summary>
        public bool IsSearchDistance2
        {
            get
            {
                return isSearchDistance2;
            }
            set
            {
                if (isSearchDistance2 != value)
                {
                    isSearchDistance2 = value;
                    RaisePropertyChanged("IsSearchDistance2");
                    EvaluateSearchParamsAndTitle();
                }
            }
        }

        private bool isSearchDistance3;
        /// <summary>
        /// Search within Distance X km
        /// </summary>
        public bool IsSearchDistance3
        {
            get
            {
                return isSearchDistance3;
            }
            set
            {
                if (isSearchDistance3 != value)
                {
                    isSearchDistance3 = value;
                    RaisePropertyChanged("IsSearchDistance3");
                    EvaluateSearchParamsAndTitle();
                }
            }
        }

        private bool isSearchBegehungsListe;
        /// <summary>
        /// Search within Betriebe der BegehungsListe
        /// </summary>
        public bool IsSearchBegehungsListe
        {
            get
            {
                return isSearchBegehungsListe;
            }
            set
            {
                if (isSearchBegehungsListe != value)
                {
                    isSearchBegehungsListe = value;
                    RaisePropertyChanged("IsSearchBegehungsListe");
                    EvaluateSearchParamsAndTitle();
                }
            }
        }

        #endregion
        /// <summary>
        /// Aktuell gesetzte BetriebSearchParams
        /// </summary>
        public BetriebSearchParam SearchParams { get { return localSearchParams; } }
        /// <summary>
        /// Null until the first rebuild. Each rebuild replaces it with a fresh object and does not
        /// modify the old one, so a reference read earlier through SearchParams keeps its values.
        /// </summary>
        private BetriebSearchParam localSearchParams;

        #region SelectedBetrieb
        private Betrieb selectedBetrieb = null;
        /// <summary>
        /// Derzeit angeklickter Datensatz (in Listenansicht)
        /// </summary>
        public Betrieb SelectedBetrieb
        {
            get
            {
                return selectedBetrieb;
            }
            set
            {
                if (selectedBetrieb != value)
                {
                    selectedBetrieb = value;
                    // A clicked Betrieb whose Laenge and Breite are both non-zero also becomes the
                    // perimeter reference. A current reference with the id gpsSearchBetrieb is
                    // kept, and a Betrieb at coordinate 0.0 never replaces the reference.
                    if (value != null)
                    {
                        if (value.Laenge != 0.0 && value.Breite != 0.0)
                        {
                            if (SelectedSearchBetrieb == null || SelectedSearchBetrieb.Id != "gpsSearchBetrieb")
                            {
                                SelectedSearchBetrieb = value;
                            }
                        }
                    }
                }

                // Raised even when the value is unchanged, so selecting the same row again still
                // notifies listeners.
                RaisePropertyChanged("SelectedBetrieb");
            }
        }

        /// <summary>
        /// Reference Betrieb for perimeter searches. Its Breite and Laenge become the centre in
        /// SearchUmkreis, so changing it rebuilds the parameters and texts.
        /// </summary>
        private Betrieb selectedSearchBetrieb;
        /// <summary>
        /// Derzeit für die Suche ausgewählter Betrieb
        /// </summary>
        public Betrieb SelectedSearchBetrieb
        {
            get
            {
                return selectedSearchBetrieb;
            }
            set
            {
                if (selectedSearchBetrieb != value)
                {
                    selectedSearchBetrieb = value;
                    RaisePropertyChanged("SelectedSearchBetrieb");
                    EvaluateSearchParamsAndTitle();
                }
            }
        }
        #endregion
        #region Commands

        /// <summary>
        /// The command properties are assigned from outside; this class only stores them and
        /// announces replacements.
        /// </summary>
        private ICommand searchBetriebCommand;
        /// <summary>
        /// Command für Suchbutton
        /// </summary>
        public ICommand SearchBetriebCommand
        {
            get
            {
                return searchBetriebCommand;
            }
            set
            {
                if (searchBetriebCommand != value)
                {
                    searchBetriebCommand = value;
                    RaisePropertyChanged("SearchBetriebCommand");
                }
            }
        }

        private ICommand storeFilterSettingsCommand;
        /// <summary>
        /// Command zum speichern der FilterSettings
        /// </summary>
        public ICommand StoreFilterSettingsCommand
        {
            get
            {
                return storeFilterSettingsCommand;
            }
            set
            {
                if (storeFilterSettingsCommand != value)
                {
                    storeFilterSettingsCommand = value;
                    RaisePropertyChanged("StoreFilterSettingsCommand");
                }
            }
        }

        private ICommand defaultCommand;
        /// <summary>
        /// Command für Default/Löschen
        /// </summary>
        public ICommand DefaultCommand
        {
            get
            {
                return defaultCommand;
            }
            set
            {
                if (defaultCommand != value)
                {
                    defaultCommand = value;
                    RaisePropertyChanged("DefaultCommand");
                }
            }
        }
        #endregion
        #region Constructor
        public BetriebViewModel(IBetriebView view)
            : base(view)
        {
            // The resource name selects which localized strings Loc looks up for this view model.
            i18N = new I18N("MobileClientXT.Applications:Loc.BetriebViewModelRes");
            currentBetriebsList = new ObservableCollection<Betrieb>();
            SelectedBetriebsList = new ObservableCollection<Betrieb>();
            selectedBetrieb = null;
            // The backing fields already hold these defaults, so these assignments raise no
            // notification. No rebuild runs here, so SearchParams stays null until the first
            // filter change.
            HasSearchedYet = false;

            // Registers both map directions on AutoMapper's static Mapper. GetFilterSettings and
            // ApplyFilterSettings rely on these maps, so they need a BetriebViewModel to have been
            // constructed first.
            AutoMapper.Mapper.CreateMap<BetriebViewModel, BetriebViewFilterSettings>();
            AutoMapper.Mapper.CreateMap<BetriebViewFilterSettings, BetriebViewModel>();
        }
        #endregion
        #region ViewCore Handling
        /// <summary>
        /// These pass-through methods cast ViewCore to IBetriebView and forward the call, giving
        /// callers access to sort, column, loading-screen and refresh functions without holding the
        /// view.
        /// </summary>
        public Tuple<string, ListSortDirection> GetCurrentSortColumnInfo()
        {
            return ((IBetriebView)ViewCore).GetCurrentSortColumnInfo();
        }

        public List<string> GetVisibleColumnNames()
        {
            return ((IBetriebView)ViewCore).GetVisibleColumnNames();
        }

        public void ShowLoadingScreen(bool start)
        {
            ((IBetriebView)ViewCore).ShowLoadingScreen(start);
        }

        public void UpdateView()
        {
            ((IBetriebView)ViewCore).UpdateView();
        }
        #endregion
        #region Private Helper Methods
        /// <summary>
        /// Berechnet den Title des Suchbuttons
        /// </summary>
        public void EvaluateSearchParamsAndTitle()
        {
            // Starts from a fresh BetriebSearchParam and an empty text on every call, so switches
            // turned off since the last call leave nothing behind.
            var tmpParams = new BetriebSearchParam();
            var suchInfoTxt = "";

            #region Setting the SearchParams
            if (isSearchFavoriten)
            {
                tmpParams.SearchMeineFavoriten = true;
                suchInfoTxt += i18N.Loc("WithinFavourites") + " ";
            }

            if (isSearchUeberwachungBezirke)
            {
                tmpParams.SearchMeinUeberwachnungsBezirk = true;
                // The connecting word depends on the parts before it. If favourites are on, the
                // And word is used; otherwise the WithinOwn word. With both switches on, the text
                // reads: favourites part, And, districts part.
                suchInfoTxt += (isSearchFavoriten ? i18N.Loc("And") : i18N.Loc("WithinOwn")) + " " + i18N.Loc("Uberwachungsbezirken") + " ";
            }

            if (isSearchEigenerAuftrag)
            {
                tmpParams.SearchMeinAuftrag = true;
                suchInfoTxt += ((isSearchFavoriten || isSearchUeberwachungBezirke) ? i18N.Loc("And") : i18N.Loc("WithinOwn")) + " " + i18N.Loc("Auftraegen") + " ";
            }

            if (IsSearchBegehungsListe)
            {
                tmpParams.SearchBegehung = true;
                // Unlike the three parts before it, this one adds no WithinOwn wording when it
                // comes first. It is also the only part that puts a space after And.
                suchInfoTxt += ((isSearchFavoriten || isSearchUeberwachungBezirke || isSearchEigenerAuftrag) ? i18N.Loc("And") + " " : "") + i18N.Loc("WithinVisitCompany") + " ";
            }

            // From here on only the first matching switch counts. IsSearchAll sets no parameter
            // and adds its text only when neither favourites nor districts are on. If either is
            // on, the chain falls through to Betreiber and the switches below, even though
            // IsSearchAll is true.
            if (isSearchAll && !isSearchFavoriten && !isSearchUeberwachungBezirke)
            {
                suchInfoTxt += i18N.Loc("WithinCompanies") + " ";
            }
            else if (isSearchBetreiber)
            {
                tmpParams.SearchBetreiber = (true);
                suchInfoTxt += i18N.Loc("WithinName") + " ";
            }
            else if (isSearchNebenbetriebsart)
            {
                tmpParams.SearchNebenBetriebsart = (true);
                // The wording depends on FbGlobal.Current: the OberflächenGewässer area gets the
                // sub-kind text, every other area gets the kind text.
                string subType = FbGlobal.Current == FbGlobal.MobilFachbereich.OberflächenGewässer ?
                    i18N.Loc("WithinCompanySubKind") : i18N.Loc("WithinCompanyKind");
                suchInfoTxt += subType + " ";
            }
            else if (isSearchDistance1)
            {
                // The radius is set even without a reference Betrieb, with the centre at 0.0, 0.0.
                // With a reference at Breite 48.1 and Laenge 11.5, this branch yields
                // SearchUmkreis (5, 48.1, 11.5), latitude before longitude.
                if (selectedSearchBetrieb != null)
                {
                    var lat = selectedSearchBetrieb.Breite;
                    var lon = selectedSearchBetrieb.Laenge;
                    tmpParams.SearchUmkreis = new Tuple<int, double, double>(5, lat, lon);
                }
                else
                {
                    tmpParams.SearchUmkreis = new Tuple<int, double, double>(5, 0.0, 0.0);
                }
                suchInfoTxt += i18N.Loc("WithinPerimeter5") + " ";
            }
            else if (isSearchDistance2)
            {
                if (selectedSearchBetrieb != null)
                {
                    var lat = selectedSearchBetrieb.Breite;
                    var lon = selectedSearchBetrieb.Laenge;
                    tmpParams.SearchUmkreis = new Tuple<int, double, double>(10, lat, lon);
                }
                else
                {
                    tmpParams.SearchUmkreis = new Tuple<int, double, double>(10, 0.0, 0.0);
                }
                suchInfoTxt += i18N.Loc("WithinPerimeter10") + " ";
            }
            else if (isSearchDistance3)
            {
                if (selectedSearchBetrieb != null)
                {
                    var lat = selectedSearchBetrieb.Breite;
                    var lon = selectedSearchBetrieb.Laenge;
                    tmpParams.SearchUmkreis = new Tuple<int, double, double>(25, lat, lon);
                }
                else
                {
                    tmpParams.SearchUmkreis = new Tuple<int, double, double>(25, 0.0, 0.0);
                }
                suchInfoTxt += i18N.Loc("WithinPerimeter25") + " ";
            }

            // The period part applies only when the switch is on and the view reports a
            // FilterTermin; the view is asked again for each use. Otherwise FilterTermin becomes
            // Undefiniert and the dates are not copied into the parameters.
            if (isSearchPeriod && ((IBetriebView)ViewCore).GetFilterTermin().HasValue)
            {
                // The FilterTermin value, formatted with the enum format F, serves as the
                // localization key for its text.
                suchInfoTxt += i18N.Loc(((IBetriebView)ViewCore).GetFilterTermin().Value.ToString("F")) + " ";
                tmpParams.FilterTermin = ((IBetriebView)ViewCore).GetFilterTermin().Value;

                //Search within Period
                tmpParams.FromDate = FromDate;
                tmpParams.ToDate = ToDate;
                // The date text depends on which ends exist. Both dates give the SearchPeriod text
                // with two short dates, only FromDate gives SearchFromDay, only ToDate gives
                // SearchByGone, and neither adds nothing. Unlike the other parts, no trailing
                // space is added.
                if (FromDate != null && ToDate != null)
                    suchInfoTxt += i18N.Loc("SearchPeriod", new object[] { string.Format("{0:d}", FromDate.Value), string.Format("{0:d}", ToDate.Value) });
                else if (FromDate != null)
                    suchInfoTxt += i18N.Loc("SearchFromDay", new object[] { string.Format("{0:d}", FromDate.Value) });
                else if (ToDate != null)
                    suchInfoTxt += i18N.Loc("SearchByGone", new object[] { string.Format("{0:d}", ToDate.Value) });
            }
            else
                tmpParams.FilterTermin = FilterTermin.Undefiniert;

            tmpParams.AddAllSearchItemResults = isAddSearchItemResults;
            #endregion
            // These steps run in order: mark the results stale, publish the new parameters, then
            // set both texts. Listeners reacting to the text changes therefore already read the
            // new SearchParams.
            HasSearchedYet = false;
            localSearchParams = tmpParams;
            // Both properties get the same text. The title setter adds the Search prefix, and the
            // info getter adds the quoted search text when one exists.
            SearchButtonTitle = suchInfoTxt;
            SearchInfoText = suchInfoTxt;
        }

        public BetriebViewFilterSettings GetFilterSettings()
        {
            // The map copies the same-named properties of this view model. The reference Betrieb
            // id and the period type are not among them, so they are added by hand below.
            BetriebViewFilterSettings filterSettings = AutoMapper.Mapper.Map<BetriebViewModel, BetriebViewFilterSettings>(this);
            // Without a reference Betrieb, the id keeps whatever value the map produced.
            if (selectedSearchBetrieb != null)
            {
                filterSettings.SelectedSearchBetriebId = selectedSearchBetrieb.Id;
            }

            // The period type is stored only when the period switch is on and the view currently
            // reports one.
            if (IsSearchPeriod)
            {
                if (((IBetriebView)ViewCore).GetFilterTermin().HasValue)
                {
                    filterSettings.SelectedSearchTermin = ((IBetriebView)ViewCore).GetFilterTermin().Value;
                }
            }
            return filterSettings;
        }

        public void ApplyFilterSettings(BetriebViewFilterSettings betriebViewFilterSettings, Func<string, Betrieb> findBetriebByIdFunc)
        {
            // Mapping onto this instance goes through the property setters. Each copied switch
            // that differs from its current value triggers its own rebuild of SearchParams and the
            // texts.
            AutoMapper.Mapper.Map<BetriebViewFilterSettings, BetriebViewModel>(betriebViewFilterSettings, this);
            // An empty id, or the gpsSearchBetrieb id, leaves the current reference Betrieb in
            // place. Any other id is resolved through findBetriebByIdFunc, and the result, null
            // included, becomes the reference; if it differs, a rebuild follows.
            if (!string.IsNullOrEmpty(betriebViewFilterSettings.SelectedSearchBetriebId) && betriebViewFilterSettings.SelectedSearchBetriebId != "gpsSearchBetrieb")
            {
                SelectedSearchBetrieb = findBetriebByIdFunc.Invoke(betriebViewFilterSettings.SelectedSearchBetriebId);
            }
            
            // The period type is pushed to the view rather than stored here, because
            // EvaluateSearchParamsAndTitle reads it back from the view through GetFilterTermin.
            if (betriebViewFilterSettings.IsSearchPeriod)
            {             
                ((IBetriebView)ViewCore).SetFilterTerminType(betriebViewFilterSettings.SelectedSearchTermin);
            }
        }
        #endregion
    }
}
