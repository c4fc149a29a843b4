namespace MobileClientXT.Applications.ViewModels.Probenplan {
    using System;
    using System.Collections.Generic;
    using System.Waf.Applications;
    using System.Windows.Input;
    using AutoMapper;
    using MobileClientXT.Applications.Views.Probenplan;
    using MobileClientXT.Domain;
    using MobileClientXT.Domain.Settings;
    using MobileClientXT.Foundation;
    using WPFLocalizeExtension.Extensions;




    /// <summary>
    /// ViewModel that interacts with the manageProbenPlanView View.
    /// </summary>
    public class ManageProbenplanPositionViewModel : ViewModel<IManageProbenplanPositionView> {
        private const string DICTIONARY = "MobileClientXT.Applications:Loc.ManageProbenplanPositionViewModelRes";
        private ICommand defaultCommand;
        private ICommand backCommand;
        private ICommand abortCommand;
        private bool canAbortProcess;
        private ICommand storeFilterSettingsCommand;
        private ICommand selectProbenplanPositionCommand;
        private IEnumerable<Tuple<ICommand, AttachedFile, string>> probenplanDocuments;
        private ProbenplanPositionBase selectedProbenplanPosition;
        private IEnumerable<ProbenplanPositionBase> probenplanpositionList;
        private string searchText;
        private ICommand searchCommand;
        private bool isSearchAllPp;
        private bool isSearchPeriod;
        private DateTime? fromDate;
        private DateTime? toDate;
        private bool isSearchToday;
        private bool isSearchMyPp;
        private bool isSearchNotMyPp;
        private string searchButtonTitle;

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageProbenplanPositionViewModel"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        public ManageProbenplanPositionViewModel(IManageProbenplanPositionView view) : base(view) {
            // AutoMapper maps by matching property names in both directions, so renaming a filter
            // property here without renaming it in the settings class silently drops it from saved
            // and restored filters.
            Mapper.CreateMap<ManageProbenplanPositionViewModel, ManageProbenplanPositionViewFilterSettings>();
            Mapper.CreateMap<ManageProbenplanPositionViewFilterSettings, ManageProbenplanPositionViewModel>();
        }

        /// <summary>
        /// Gets or sets the default command.
        /// </summary>
        /// <value>
        /// The default command.
        /// </value>
        public ICommand DefaultCommand {
            get { return defaultCommand; }
            set {
                if (defaultCommand != value) {
                    defaultCommand = value;
                    RaisePropertyChanged("DefaultCommand");
                }
            }
        }

        /// <summary>
        /// Gets or sets the back command.
        /// </summary>
        /// <value>
        /// The back command.
        /// </value>
        public ICommand BackCommand {
            get { return backCommand; }
            set {
                if (backCommand != value) {
                    backCommand = value;
                    RaisePropertyChanged("BackCommand");
                }
            }
        }

        /// <summary>
        /// Gets or sets the abort process command.
        /// </summary>
        /// <value>
        /// The abort process command.
        /// </value>
        public ICommand AbortProcessCommand {
            get { return abortCommand; }
            set {
                if (abortCommand != value) {
                    abortCommand = value;
                    RaisePropertyChanged("AbortProcessCommand");
                }
            }
        }

        /// <summary>
        /// The CanAbortProcess command.
        /// </summary>
        public bool CanAbortProcess {
            get { return canAbortProcess; }
            set {
                if (canAbortProcess != value) {
                    canAbortProcess = value;
                    RaisePropertyChanged("CanAbortProcess");
                }
            }
        }

        /// <summary>
        /// Sets command which with the filter settings can be stored on the device
        /// </summary>
        public ICommand StoreFilterSettingsCommand {
            get { return storeFilterSettingsCommand; }
            set {
                if (storeFilterSettingsCommand != value) {
                    storeFilterSettingsCommand = value;
                    RaisePropertyChanged("StoreFilterSettingsCommand");
                }
            }
        }

        /// <summary>
        /// Gets or sets the select object command.
        /// </summary>
        /// <value>
        /// The select object command.
        /// </value>
        public ICommand SelectProbenplanPositionCommand {
            get { return selectProbenplanPositionCommand; }
            set {
                if (selectProbenplanPositionCommand != value) {
                    selectProbenplanPositionCommand = value;
                    RaisePropertyChanged("SelectProbenplanPositionCommand");
                }
            }
        }

        /// <summary>
        /// Gets or sets the document list.
        /// </summary>
        /// <value>
        /// The document list.
        /// </value>
        public IEnumerable<Tuple<ICommand, AttachedFile, string>> ProbenplanDocuments {
            get { return probenplanDocuments; }
            set {
                if (probenplanDocuments != value) {
                    probenplanDocuments = value;
                    RaisePropertyChanged("ProbenplanDocuments");
                }
            }
        }




        /// <summary>
        /// Selected probenplanposition.
        /// </summary>
        public ProbenplanPositionBase SelectedProbenplanPosition {
            get { return selectedProbenplanPosition; }
            set {
                if (selectedProbenplanPosition != value) {
                    selectedProbenplanPosition = value;
                    RaisePropertyChanged("SelectedProbenplanPosition");
                }
            }
        }

        /// <summary>
        /// A list of probenplanpositions
        /// </summary>
        public IEnumerable<ProbenplanPositionBase> ProbenplanpositionList {
            get { return probenplanpositionList; }
            set {
                if (probenplanpositionList != value) {
                    probenplanpositionList = value;
                    RaisePropertyChanged("ProbenplanpositionList");
                }
            }
        }


        public string SearchText {
            get { return searchText; }
            set {
                if (searchText != value) {
                    searchText = value;
                    RaisePropertyChanged("SearchText");
                }
            }
        }

        public ICommand SearchCommand {
            get { return searchCommand; }
            set {
                if (searchCommand != value) {
                    searchCommand = value;
                    RaisePropertyChanged("SearchCommand");
                }
            }
        }

        /// <summary>
        /// Flag, if all probenplanpositions should be searched
        /// </summary>
        public bool IsSearchAllPp {
            get { return isSearchAllPp; }
            set {
                if (isSearchAllPp != value) {
                    isSearchAllPp = value;
                    RaisePropertyChanged("IsSearchAllPp");
                    EvaluateSearchParamsAndTitle();
                }
            }
        }

        /// <summary>
        /// flag, if a period should be searched
        /// </summary>
        public bool IsSearchPeriod {
            get { return isSearchPeriod; }
            set {
                if (isSearchPeriod != value) {
                    isSearchPeriod = value;
                    RaisePropertyChanged("IsSearchPeriod");
                    EvaluateSearchParamsAndTitle();
                }
            }
        }

        public DateTime? FromDate {
            get { return fromDate; }
            set {
                if (fromDate != value) {
                    fromDate = value;
                    // A null on either side makes the comparison false, so clamping happens only
                    // when both dates are set.
                    if (fromDate > toDate) {
                        // Assigning the property rather than the field lets ToDate raise its own
                        // change notification and rebuild the title. ToDate's setter then sees the
                        // two dates equal and does not call back into FromDate.
                        ToDate = fromDate;
                    }
                    RaisePropertyChanged("FromDate");
                    EvaluateSearchParamsAndTitle();
                }
            }
        }

        public DateTime? ToDate {
            get { return toDate; }
            set {
                if (toDate != value) {
                    toDate = value;
                    // This mirrors the FromDate clamp, so the range stays ordered whichever end
                    // the user edits.
                    if (toDate < fromDate) {
                        FromDate = toDate;
                    }
                    RaisePropertyChanged("ToDate");
                    EvaluateSearchParamsAndTitle();
                }
            }
        }

        /// <summary>
        /// flag, if probenplanpositions of today should be searched
        /// </summary>
        public bool IsSearchToday {
            get { return isSearchToday; }
            set {
                if (isSearchToday != value) {
                    isSearchToday = value;
                    RaisePropertyChanged("IsSearchToday");
                    EvaluateSearchParamsAndTitle();
                }
            }
        }


        /// <summary>
        /// flag if current logged on user should be filter.
        /// </summary>
        public bool IsSearchMyPp {
            get { return isSearchMyPp; }
            set {
                if (isSearchMyPp != value) {
                    isSearchMyPp = value;
                    RaisePropertyChanged("IsSearchMyPp");
                    // My and not-my are mutually exclusive. The other flag is cleared through its
                    // field so its setter does not run and rebuild the title a second time.
                    if (isSearchNotMyPp && isSearchMyPp) {
                        isSearchNotMyPp = false;
                        RaisePropertyChanged("IsSearchNotMyPp");
                    }
                    EvaluateSearchParamsAndTitle();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [search not my pp].
        /// </summary>
        /// <value>
        /// <c>true</c> if [search not my pp]; otherwise, <c>false</c>.
        /// </value>
        public bool IsSearchNotMyPp {
            get { return isSearchNotMyPp; }
            set {
                if (isSearchNotMyPp != value) {
                    isSearchNotMyPp = value;
                    RaisePropertyChanged("IsSearchNotMyPp");
                    // This mirrors IsSearchMyPp. Setting one flag clears the other, and only this
                    // setter's single EvaluateSearchParamsAndTitle call runs.
                    if (isSearchNotMyPp && isSearchMyPp) {
                        isSearchMyPp = false;
                        RaisePropertyChanged("IsSearchMyPp");
                    }
                    EvaluateSearchParamsAndTitle();
                }
            }
        }

        /// <summary>
        /// Contains the Text to be display on the Button.
        /// </summary>
        public string SearchButtonTitle {
            get { return searchButtonTitle; }
            set {
                if (searchButtonTitle != value) {
                    searchButtonTitle = value;
                    RaisePropertyChanged("SearchButtonTitle");
                }
            }
        }

        /// <summary>
        /// The probenplan type
        /// </summary>
        public Type ProbenplanType { get; set; }

        /// <summary>
        /// Boolean expression to check, if the probenplan type is a nrkp probenplanposition
        /// </summary>
        public bool IsNrkpPp {
            // This is true only when the line is LM and the type is exactly
            // NrkpProbenplanPosition; subclasses do not match.
            get { return ProbenplanType == typeof(NrkpProbenplanPosition) && FbGlobal.Current == FbGlobal.MobilFachbereich.LM; }
        }

        /// <summary>
        /// Boolean expression to check, if the probenplan type is a hyg probenplanposition
        /// </summary>
        public bool IsHygPp {
            get { return ProbenplanType == typeof(HygProbenplanPosition) && FbGlobal.Current == FbGlobal.MobilFachbereich.LM; }
        }

        /// <summary>
        /// Boolean expression to check, if the probenplan type is a lm probenplanposition
        /// </summary>
        public bool IsLmPp {
            // This is true for any LM type other than NRKP, including HygProbenplanPosition, so
            // IsHygPp and IsLmPp can both be true at once.
            get { return FbGlobal.Current == FbGlobal.MobilFachbereich.LM && ProbenplanType != typeof(NrkpProbenplanPosition); }
        }

        /// <summary>
        /// Boolean expression to check, if the current product line is fm
        /// </summary>
        public bool IsFmPp {
            get { return FbGlobal.Current == FbGlobal.MobilFachbereich.FM; }
        }

        /// <summary>
        /// Sets the visibilty of the loadingscreen
        /// </summary>
        /// <param name="show">A boolean value. If true, the screen is visible. Otherwise, it's hidden.</param>
        public void ShowLoadingScreen(bool show) {
            ViewCore.ShowLoadingScreen(show);
        }




        /// <summary>
        /// Evaluates the search parameters and title.
        /// </summary>
        private void EvaluateSearchParamsAndTitle() {

            if (isSearchAllPp) {
                SearchButtonTitle = new LocTextExtension(DICTIONARY, "SearchAllPp").ResolveValue();
            }

            if (isSearchPeriod) {
                // These segments are picked by which dates exist. Both give a range, only the
                // start gives "from", and only the end gives "bygone". With neither date set, the
                // all-positions caption is used.
                var locTextExtension = (FromDate.HasValue && ToDate.HasValue) ?
                    new LocTextExtension(DICTIONARY, "SearchPeriod") { FormatSegment1 = string.Format("{0:d}", FromDate.Value), FormatSegment2 = string.Format("{0:d}", ToDate.Value), FormatSegment3 = "\n" } :
                    (FromDate.HasValue ? new LocTextExtension(DICTIONARY, "SearchFromDay") { FormatSegment1 = string.Format("{0:d}", FromDate.Value), FormatSegment2 = "\n" } :
                        (ToDate.HasValue ? new LocTextExtension(DICTIONARY, "SearchBygone") { FormatSegment1 = string.Format("{0:d}", ToDate.Value), FormatSegment2 = "\n" } :
                        new LocTextExtension(DICTIONARY, "SearchAllPp")));
                SearchButtonTitle = locTextExtension.ResolveValue();
            }

            if (isSearchToday) {
                SearchButtonTitle = new LocTextExtension(DICTIONARY, "SearchToday").ResolveValue();
            }

            if (isSearchMyPp) {
                SearchButtonTitle += new LocTextExtension(DICTIONARY, "SearchMyPp").ResolveValue();
            }

            if (isSearchNotMyPp) {
                SearchButtonTitle += new LocTextExtension(DICTIONARY, "SearchNotMyPp").ResolveValue();
            }
        }


        /// <summary>
        /// Gets the filter settings of the current View
        /// </summary>
        /// <returns></returns>
        public ManageProbenplanPositionViewFilterSettings GetFilterSettings() {
            // Only properties with matching names are copied. Commands, lists and the current
            // selection are included only if the settings class declares them.
            var filterSettings = Mapper.Map<ManageProbenplanPositionViewModel, ManageProbenplanPositionViewFilterSettings>(this);
            return filterSettings;
        }

        /// <summary>
        /// Applies the filter settings.
        /// </summary>
        /// <param name="ppViewFilterSettings">The pp view filter settings.</param>
        public void ApplyFilterSettings(ManageProbenplanPositionViewFilterSettings ppViewFilterSettings) {
            // This writes into this instance through the property setters. Each changed filter
            // fires a notification and rebuilds the title, and the date setters may clamp each
            // other depending on the order in which properties are set.
            Mapper.Map(ppViewFilterSettings, this);
        }

    }
}
