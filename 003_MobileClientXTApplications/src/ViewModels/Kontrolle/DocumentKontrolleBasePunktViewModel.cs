/*
 * Maps a KontrolleBase model to a list of area view types, each holding point view types, and back
 * again. It is the shared base for screens that differ only in which areas they handle and which
 * concrete area and point classes they create. BindToViewModel reads the model's areas through the
 * subclass filter into KontrollBereiche, and the view and the externally assigned commands then
 * edit that list. BindToModel removes the areas this screen owns from the model and rebuilds them
 * from the list, numbering points across all areas. InitialValues and
 * AssignChangedBetriebsAbteilungen build or reshape the list from BetriebsAbteilung data and keep
 * the IsGesamteBetriebsStaette area first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using WPFLocalizeExtension.Extensions;

using System.Waf.Foundation;

namespace MobileClientXT.Applications.ViewModels.Kontrolle
{
    /// <summary>
    /// Subclasses supply the concrete model types and the area filter through the abstract members,
    /// and can copy extra fields through the virtual Additional* hooks that both binding directions
    /// call for every area and point.
    /// </summary>
    public abstract class DocumentKontrolleBasePunktViewModel : System.Waf.Applications.ViewModel<IDocumentKontrolleBasePunktView>, IModelBinder<KontrolleBase>
    {
        /// <summary>
        /// Resource dictionary key passed to LocTextExtension when GetGesamteBetriebsstaette builds
        /// the localized name of a new IsGesamteBetriebsStaette area.
        /// </summary>
        private const string DICTIONARY = "MobileClientXT.Applications:Loc.DocumentKontrolleBasePunktViewModelRes";
        /// <summary>
        /// Used only to count attached files by owner Id, which sets each point view type's
        /// IsPictureAttached flag during BindToViewModel.
        /// </summary>
        private readonly IAttachedFileRepository fileRepository;
        
        /// <summary>
        /// Supplies the license and Fachbereich settings that each point view type queries for
        /// mandatory fields, and the user setting read by GetGesamteBetriebsstaette.
        /// </summary>
        private readonly IConfigurationService configurationService;
        /// <summary>
        /// Validation callback handed to every point view type created here. It is also invoked
        /// when certain command properties are replaced; null is allowed and simply skipped.
        /// </summary>
        public Action RenewValidateAction { get; set; }
        /// <summary>
        /// Full point catalog passed, together with FavoriteKontrollPunktItems, to each point view
        /// type when its catalog entry is assigned in BindToViewModel.
        /// </summary>
        public List<KontrollPunkteCatalogEntry> BaseKontrollPunkteCatalog { get; set; }

        /// <summary>
        /// Called by BindToModel for an area view type that has no model object yet, for example
        /// one created by InitialValues or AssignChangedBetriebsAbteilungen.
        /// </summary>
        public abstract KontrollBereichBase ProvideNewKontrollBereichInstance();

        /// <summary>
        /// Called by BindToModel for a point view type with a catalog entry but no model object;
        /// the new point receives the view type's Id.
        /// </summary>
        public abstract KontrollPunktBase ProvideNewKontrollPunktInstance();

        /// <summary>
        /// Selects the areas this screen reads in BindToViewModel and clears in BindToModel. Null
        /// means every area except checklist areas, and areas outside the filter are left alone for
        /// other screens.
        /// </summary>
        public abstract Func<KontrollBereichBase, bool> GetKontrollbereichFilter();

        #region Constructor

        /// <summary>
        ///   Initializes a new instance of the <see cref="DocumentKontrolleBasePunktViewModel" /> class.
        /// </summary>
        /// <param name="view">The view.</param>
        public DocumentKontrolleBasePunktViewModel(IDocumentKontrolleBasePunktView view, IAttachedFileRepository fileRepository, IConfigurationService configurationService)
            : base(view)
        {
            this.fileRepository = fileRepository;
            this.configurationService = configurationService;            
            // Both tile widths start as NaN instead of 0. Because NaN != NaN is true, the setters'
            // inequality check passes whenever the field holds NaN, so assigning NaN again still
            // raises PropertyChanged.
            kbTileWidth = Double.NaN;
            kpTileWidth = Double.NaN;
        }

        #endregion

        #region Properties
        #region KontrollBereiche

        private IEnumerable<KontrollBereichViewType> kontrollBereiche;

        /// <summary>
        ///   Gets or sets the kontrollBereiche.
        /// </summary>
        /// <value>The kontrollBereiche.</value>
        public IEnumerable<KontrollBereichViewType> KontrollBereiche
        {
            get { return kontrollBereiche; }
            set
            {
                if (kontrollBereiche != value)
                {
                    kontrollBereiche = value;
                    RaisePropertyChanged("KontrollBereiche");
                }
            }
        }
        #endregion

        #region SelectedKontrollBereich

        private KontrollBereichViewType selectedKontrollBereich;

        public KontrollBereichViewType SelectedKontrollBereich
        {
            get { return selectedKontrollBereich; }
            set
            {
                if (selectedKontrollBereich != value)
                {
                    selectedKontrollBereich = value;
                    RaisePropertyChanged("SelectedKontrollBereich");
                }
            }
        }
        #endregion

        #region SelectedKontrollPunkt

        private KontrollPunktBaseViewType selectedKontrollPunkt;

        public KontrollPunktBaseViewType SelectedKontrollPunkt
        {
            get { return selectedKontrollPunkt; }
            set
            {
                if (selectedKontrollPunkt != value)
                {
                    selectedKontrollPunkt = value;
                    RaisePropertyChanged("SelectedKontrollPunkt");
                }
            }
        }
        #endregion
        private bool isKontrollpunktAssistentActive;
        /// <summary>
        /// Gets or sets a value indicating whether [is kontrollpunkt assistent active].
        /// </summary>
        /// <value><c>true</c> if [is kontrollpunkt assistent active]; otherwise, <c>false</c>.</value>
        public bool IsKontrollpunktAssistentActive
        {
            get { return isKontrollpunktAssistentActive; }
            set
            {
                if (isKontrollpunktAssistentActive != value)
                {
                    isKontrollpunktAssistentActive = value;
                    RaisePropertyChanged("IsKontrollpunktAssistentActive");
                }
            }
        }

        /// <summary>
        /// Reloads the kontroll punkte catalog.
        /// </summary>
        public void ReloadKontrollPunkteCatalog()
        {
            // Raises PropertyChanged without changing the value, so bindings to
            // SelectedKontrollPunkt re-read it, for example after the catalog behind it has
            // changed.
            RaisePropertyChanged("SelectedKontrollPunkt");
        }
        

        #region FavoriteKontrollPunktItems

        private IEnumerable<KontrollPunkteCatalogEntry> favoriteKontrollPunktList;

        /// <summary>
        ///   Gets or sets the favoriteKontrollPunktItems.
        /// </summary>
        /// <value>The favoriteKontrollPunktItems.</value>
        public IEnumerable<KontrollPunkteCatalogEntry> FavoriteKontrollPunktItems
        {
            get { return favoriteKontrollPunktList; }
            set
            {
                if (favoriteKontrollPunktList != value)
                {
                    favoriteKontrollPunktList = value;
                    RaisePropertyChanged("FavoriteKontrollPunktItems");
                }
            }
        }
        #endregion

        #region TextBlockList

        private IEnumerable<TextBlockCatalogEntry> textBlockList;

        /// <summary>
        ///   Gets or sets the textBlockList.
        /// </summary>
        /// <value>The textBlockList.</value>
        public IEnumerable<TextBlockCatalogEntry> TextBlockList
        {
            get { return textBlockList; }
            set
            {
                if (textBlockList != value)
                {
                    textBlockList = value;
                    RaisePropertyChanged("TextBlockList");
                }
            }
        }
        #endregion

        #region TextBlockListBehebung

        private IEnumerable<TextBlockCatalogEntry> textBlockListBehebung;

        public IEnumerable<TextBlockCatalogEntry> TextBlockListBehebung
        {
            get { return textBlockListBehebung; }
            set
            {
                if (textBlockListBehebung != value)
                {
                    textBlockListBehebung = value;
                    RaisePropertyChanged("TextBlockListBehebung");
                }
            }
        }
        #endregion

        private TextBlockCatalogEntry selectedTextBlockCatalogEntry;

        public TextBlockCatalogEntry SelectedTextBlockCatalogEntry
        {
            get { return selectedTextBlockCatalogEntry; }
            set
            {
                if (selectedTextBlockCatalogEntry != value)
                {
                    selectedTextBlockCatalogEntry = value;
                    RaisePropertyChanged("SelectedTextBlockCatalogEntry");
                }
            }
        }

        #region AddKontrollBereichCommand

        private ICommand addKontrollBereichCommand;

        /// <summary>
        ///   Gets or sets the addKontrollBereichCommand.
        /// </summary>
        /// <value>The addKontrollBereichCommand.</value>
        public ICommand AddKontrollBereichCommand
        {
            get { return addKontrollBereichCommand; }
            set
            {
                if (addKontrollBereichCommand != value)
                {
                    addKontrollBereichCommand = value;
                    RaisePropertyChanged("AddKontrollBereichCommand");
                    // Replacing this command re-runs validation. The same happens for the
                    // delete-area, delete-point, add-point, copy and prefill commands, but not for
                    // the other commands.
                    if (RenewValidateAction != null)
                        RenewValidateAction();
                }
            }
        }
        #endregion

        #region DeleteKontrollBereichCommand

        private ICommand deleteKontrollBereichCommand;

        /// <summary>
        ///   Gets or sets the deleteKontrollBereichCommand.
        /// </summary>
        /// <value>The deleteKontrollBereichCommand.</value>
        public ICommand DeleteKontrollBereichCommand
        {
            get { return deleteKontrollBereichCommand; }
            set
            {
                if (deleteKontrollBereichCommand != value)
                {
                    deleteKontrollBereichCommand = value;
                    RaisePropertyChanged("DeleteKontrollBereichCommand");
                    if (RenewValidateAction != null)
                        RenewValidateAction();
                }
            }
        }
        #endregion

        #region DeleteKontrollPunktCommand

        private ICommand deleteKontrollPunktCommand;

        /// <summary>
        ///   Gets or sets the deleteKontrollPunktCommand.
        /// </summary>
        /// <value>The deleteKontrollPunktCommand.</value>
        public ICommand DeleteKontrollPunktCommand
        {
            get { return deleteKontrollPunktCommand; }
            set
            {
                if (deleteKontrollPunktCommand != value)
                {
                    deleteKontrollPunktCommand = value;
                    RaisePropertyChanged("DeleteKontrollPunktCommand");
                    if (RenewValidateAction != null)
                        RenewValidateAction();
                }
            }
        }

        #endregion

        #region AddKontrollPunktCommand

        private ICommand addKontrollPunktCommand;

        /// <summary>
        ///   Gets or sets the addKontrollPunktCommand.
        /// </summary>
        /// <value>The addKontrollPunktCommand.</value>
        public ICommand AddKontrollPunktCommand
        {
            get { return addKontrollPunktCommand; }
            set
            {
                if (addKontrollPunktCommand != value)
                {
                    addKontrollPunktCommand = value;
                    RaisePropertyChanged("AddKontrollPunktCommand");
                    if (RenewValidateAction != null)
                        RenewValidateAction();
                }
            }
        }
        #endregion

        #region AddPicture2KontrollPunktCommand

        private ICommand addPicture2KontrollPunktCommand;

        /// <summary>
        ///   Gets or sets the addPicture2KontrollPunktCommand.
        /// </summary>
        /// <value>The addPicture2KontrollPunktCommand.</value>
        public ICommand AddPicture2KontrollPunktCommand
        {
            get { return addPicture2KontrollPunktCommand; }
            set
            {
                if (addPicture2KontrollPunktCommand != value)
                {
                    addPicture2KontrollPunktCommand = value;
                    RaisePropertyChanged("AddPicture2KontrollPunktCommand");
                }
            }
        }

        #endregion

        #region SetKontrollBereichKontrolliertCommand

        private ICommand setKontrollBereichKontrolliertCommand;

        /// <summary>
        ///   Gets or sets the setKontrollBereichKontrolliertCommand.
        /// </summary>
        /// <value>The setKontrollBereichKontrolliertCommand.</value>
        public ICommand SetKontrollBereichKontrolliertCommand
        {
            get { return setKontrollBereichKontrolliertCommand; }
            set
            {
                if (setKontrollBereichKontrolliertCommand != value)
                {
                    setKontrollBereichKontrolliertCommand = value;
                    RaisePropertyChanged("SetKontrollBereichKontrolliertCommand");
                }
            }
        }
        #endregion

        #region SetKontrollPunktKontrolliertCommand

        private ICommand setKontrollPunktKontrolliertCommand;

        /// <summary>
        ///   Gets or sets the setKontrollPunktKontrolliertCommand.
        /// </summary>
        /// <value>The setKontrollPunktKontrolliertCommand.</value>
        public ICommand SetKontrollPunktKontrolliertCommand
        {
            get { return setKontrollPunktKontrolliertCommand; }
            set
            {
                if (setKontrollPunktKontrolliertCommand != value)
                {
                    setKontrollPunktKontrolliertCommand = value;
                    RaisePropertyChanged("SetKontrollPunktKontrolliertCommand");
                }
            }
        }
        #endregion

        #region CopySelectedKontrollPunktCommand

        private ICommand copySelectedKontrollPunkteCommand;

        /// <summary>
        ///   Gets or sets the copySelectedKontrollPunkteCommand.
        /// </summary>
        /// <value>The copySelectedKontrollPunkteCommand.</value>
        public ICommand CopySelectedKontrollPunkteCommand
        {
            get { return copySelectedKontrollPunkteCommand; }
            set
            {
                if (copySelectedKontrollPunkteCommand != value)
                {
                    copySelectedKontrollPunkteCommand = value;
                    RaisePropertyChanged("CopySelectedKontrollPunkteCommand");
                    if (RenewValidateAction != null)
                        RenewValidateAction();
                }
            }
        }
        #endregion

        #region SetAllKontrollBereicheKontrolliertCommand

        private ICommand setAllKontrollBereicheKontrolliertCommand;

        /// <summary>
        ///   Gets or sets the setAllKontrollBereicheKontrolliertCommand.
        /// </summary>
        /// <value>The setAllKontrollBereicheKontrolliertCommand.</value>
        public ICommand SetAllKontrollBereicheKontrolliertCommand
        {
            get { return setAllKontrollBereicheKontrolliertCommand; }
            set
            {
                if (setAllKontrollBereicheKontrolliertCommand != value)
                {
                    setAllKontrollBereicheKontrolliertCommand = value;
                    RaisePropertyChanged("SetAllKontrollBereicheKontrolliertCommand");
                }
            }
        }
        #endregion

        #region ShowPrefillKontrollenCommand

        private ICommand showPrefillKontrollenCommand;

        /// <summary>
        ///   Gets or sets the showPrefillKontrollenCommand.
        /// </summary>
        /// <value>The showPrefillKontrollenCommand.</value>
        public ICommand ShowPrefillKontrollenCommand
        {
            get { return showPrefillKontrollenCommand; }
            set
            {
                if (showPrefillKontrollenCommand != value)
                {
                    showPrefillKontrollenCommand = value;
                    RaisePropertyChanged("ShowPrefillKontrollenCommand");
                }
            }
        }
        #endregion

        #region PrefillVerstoesseCommand

        private ICommand prefillVerstoesseCommand;

        /// <summary>
        ///   Gets or sets the prefillVerstoesseCommand.
        /// </summary>
        /// <value>The prefillVerstoesseCommand.</value>
        public ICommand PrefillVerstoesseCommand
        {
            get { return prefillVerstoesseCommand; }
            set
            {
                if (prefillVerstoesseCommand != value)
                {
                    prefillVerstoesseCommand = value;
                    RaisePropertyChanged("PrefillVerstoesseCommand");
                    if (RenewValidateAction != null)
                        RenewValidateAction();
                }
            }
        }

        #endregion

        #region StartKontrollPunkteAssistentCommand

        private ICommand startKontrollPunkteAssistentCommand;

        /// <summary>
        ///   Gets or sets the startKontrollPunkteAssistent.
        /// </summary>
        /// <value>The startKontrollPunkteAssistent.</value>
        public ICommand StartKontrollPunkteAssistentCommand
        {
            get { return startKontrollPunkteAssistentCommand; }
            set
            {
                if (startKontrollPunkteAssistentCommand != value)
                {
                    startKontrollPunkteAssistentCommand = value;
                    RaisePropertyChanged("StartKontrollPunkteAssistentCommand");
                }
            }
        }
        #endregion

        #region StartKontrollPunkteAssistentTop10Command

        private ICommand startKontrollPunkteAssistentTop10Command;

        /// <summary>
        ///   Gets or sets the startKontrollPunkteAssistentTop10Command.
        /// </summary>
        /// <value>The startKontrollPunkteAssistentTop10Command.</value>
        public ICommand StartKontrollPunkteAssistentTop10Command
        {
            get { return startKontrollPunkteAssistentTop10Command; }
            set
            {
                if (startKontrollPunkteAssistentTop10Command != value)
                {
                    startKontrollPunkteAssistentTop10Command = value;
                    RaisePropertyChanged("StartKontrollPunkteAssistentTop10Command");
                }
            }
        }

        #endregion

        #region FilterKontrollBereicheCommand

        private ICommand filterKontrollBereicheCommand;

        /// <summary>
        ///   Gets or sets the filterKontrollBereicheCommand.
        /// </summary>
        /// <value>The filterKontrollBereicheCommand.</value>
        public ICommand FilterKontrollBereicheCommand
        {
            get { return filterKontrollBereicheCommand; }
            set
            {
                if (filterKontrollBereicheCommand != value)
                {
                    filterKontrollBereicheCommand = value;
                    RaisePropertyChanged("FilterKontrollBereicheCommand");
                }
            }
        }
        #endregion

        #region LastKontrollInstances

        /// <summary>
        /// Item1 is the list of earlier instances offered for prefilling, and Item2 loads an
        /// instance by its Id string. SelectedKontrollInstance uses Item2 to replace a list entry
        /// with the loaded object.
        /// </summary>
        private Tuple<ObservableCollection<MobileClientXT.Domain.KontrolleBase>, Func<string, MobileClientXT.Domain.KontrolleBase>> lastKontrollInstances;

        /// <summary>
        ///   Gets or sets the lastKontrollInstances.
        /// </summary>
        /// <value>The lastKontrollInstances.</value>
        public Tuple<ObservableCollection<KontrolleBase>, Func<string, KontrolleBase>> LastKontrollInstances
        {
            get { return lastKontrollInstances; }
            set
            {
                if (lastKontrollInstances != value)
                {
                    lastKontrollInstances = value;
                    // The prefill popup opens only when a non-null tuple with a non-empty list is
                    // assigned, and it opens before PropertyChanged is raised.
                    if (lastKontrollInstances != null && lastKontrollInstances.Item1 != null && lastKontrollInstances.Item1.Any())
                    {
                        ViewCore.ShowPrefillPopup();
                    }
                    
                    RaisePropertyChanged("LastKontrollInstances");
                }
            }
        }
        #endregion

        #region SelectedKontrollInstance

        private KontrolleBase selectedKontrollInstance;

        /// <summary>
        ///   Gets or sets the selectedKontrollInstance.
        /// </summary>
        /// <value>The selectedKontrollInstance.</value>
        public KontrolleBase SelectedKontrollInstance
        {
            get { return selectedKontrollInstance; }
            set
            {
                if (selectedKontrollInstance != value)
                {
                    selectedKontrollInstance = value;
                    // With a loader present, the selected entry is swapped in place for the object
                    // Item2 returns. The value must occur in Item1 by Id, because First throws
                    // when no entry matches.
                    if (value != null && LastKontrollInstances != null && LastKontrollInstances.Item2 != null)
                    {
                        var toChange = LastKontrollInstances.Item1.First(e => e.Id.Equals(value.Id));
                        var index = LastKontrollInstances.Item1.IndexOf(toChange);
                        LastKontrollInstances.Item1.RemoveAt(index);
                        // The stored selection becomes the loaded object rather than the value
                        // passed in, so reading the property back yields a different instance than
                        // was set.
                        selectedKontrollInstance = LastKontrollInstances.Item2(toChange.Id);
                        // Reinserting at the old index keeps the order of Item1. For example,
                        // selecting the entry at index 2 removes it and inserts the loaded
                        // instance again at index 2, and the ObservableCollection raises a change
                        // event for each of the two steps.
                        LastKontrollInstances.Item1.Insert(index, selectedKontrollInstance);
                    }
                    else {
                        selectedKontrollInstance = value;
                    }
                    RaisePropertyChanged("SelectedKontrollInstance");
                }
            }
        }
        #endregion

        #region KontrollPunkteAssistentView

        private object kontrollPunkteAssistentView;

        /// <summary>
        /// Gets or sets the kontrollPunkteAssistentView.
        /// </summary>
        /// <value>The kontrollPunkteAssistentView.</value>
        public object KontrollPunkteAssistentView
        {
            get { return kontrollPunkteAssistentView; }
            set
            {
                if (kontrollPunkteAssistentView != value)
                {
                    kontrollPunkteAssistentView = value;
                    RaisePropertyChanged("KontrollPunkteAssistentView");
                }
            }
        }
        #endregion

        /// <summary>
        /// Both methods only forward to the view, which owns the assistant's display; kpAdded is
        /// passed through unchanged.
        /// </summary>
        public void ShowKontrollPunkteAssistent()
        {
            ViewCore.ShowKontrollPunkteAssistent();
        }

        public void CloseKontrollPunkteAssistent(bool kpAdded)
        {
            ViewCore.CloseKontrollPunkteAssistent(kpAdded);
        }

        #region Filters

        /// <summary>
        /// Each tuple's Item3 is the predicate that SelectedFilter hands to
        /// FilterKontrollBereicheCommand; the two strings are not read in this class.
        /// </summary>
        private List<Tuple<string, string, Func<KontrollBereichViewType, bool>>> filters;

        /// <summary>
        ///   Gets or sets the filters.
        /// </summary>
        /// <value>The filters.</value>
        public List<Tuple<string, string, Func<KontrollBereichViewType, bool>>> Filters
        {
            get { return filters; }
            set
            {
                if (filters != value)
                {
                    filters = value;
                    RaisePropertyChanged("Filters");
                }
            }
        }
        #endregion

        #region KbTileWidth

        private double kbTileWidth;

        /// <summary>
        ///   Gets or sets the kbTileWidth.
        /// </summary>
        /// <value>The kbTileWidth.</value>
        public double KbTileWidth
        {
            get { return kbTileWidth; }
            set
            {
                if (kbTileWidth != value)
                {
                    kbTileWidth = value;
                    RaisePropertyChanged("KbTileWidth");
                }
            }
        }
        #endregion

        #region KpTileWidth

        private double kpTileWidth;

        /// <summary>
        ///   Gets or sets the kpTileWidth.
        /// </summary>
        /// <value>The kpTileWidth.</value>
        public double KpTileWidth
        {
            get { return kpTileWidth; }
            set
            {
                if (kpTileWidth != value)
                {
                    kpTileWidth = value;
                    RaisePropertyChanged("KpTileWidth");
                }
            }
        }
        #endregion

        #region SelectedFilter

        private Tuple<string, string, Func<KontrollBereichViewType, bool>> selectedFilter;

        /// <summary>
        ///   Gets or sets the selectedFilter.
        /// </summary>
        /// <value>The selectedFilter.</value>
        public Tuple<string, string, Func<KontrollBereichViewType, bool>> SelectedFilter
        {
            get { return selectedFilter; }
            set
            {
                if (selectedFilter != value)
                {
                    selectedFilter = value;
                    // Choosing a filter executes the filter command immediately. A null selection
                    // or a tuple without a predicate passes null, and nothing runs when no command
                    // has been assigned.
                    if (FilterKontrollBereicheCommand != null)
                    {
                        if (selectedFilter != null && selectedFilter.Item3 != null)
                            FilterKontrollBereicheCommand.Execute(selectedFilter.Item3);
                        else
                            FilterKontrollBereicheCommand.Execute(null);
                    }
                    RaisePropertyChanged("SelectedFilter");
                }
            }
        }
        #endregion
        #endregion

        #region View Access
        #endregion

        #region  Model Access
        #region Kontrollbereiche

        #region AddKontrollBereich

        /// <summary>
        /// The four Additional* hooks do nothing here. The point hooks run before the point is
        /// added to its area, and the area hooks run after all of the area's points have been
        /// processed.
        /// </summary>
        public virtual void AdditionalBindKontrollBereichToViewType(KontrollBereichBase kb, KontrollBereichViewType vt)
        {
            return;
        }
        public virtual void AdditionalBindKontrollPunktToViewType(KontrollPunktBase kb, KontrollPunktBaseViewType vt)
        {
            return;
        }

        public virtual void AdditionalBindViewTypeToKontrollBereich(KontrollBereichViewType vt, KontrollBereichBase kb)
        {
            return;
        }
        public virtual void AdditionalBindViewTypeToKontrollPunkt(KontrollPunktBaseViewType vt, KontrollPunktBase kb)
        {
            return;
        }
        /// <summary>
        /// Replaces KontrollBereiche with a freshly built list. When the model has no area list,
        /// the current KontrollBereiche is left as it was.
        /// </summary>
        public virtual void BindToViewModel(KontrolleBase instance)
        {
            if (instance.KontrollBereiche != null)
            {
                var kontrollBereichsList = new List<KontrollBereichViewType>();
                // The filter is applied to the model list as given, so model areas that it
                // excludes never reach this screen's list.
                foreach (KontrollBereichBase kontrollBereich in (GetKontrollbereichFilter() != null) ? instance.KontrollBereiche.Where(GetKontrollbereichFilter()) : instance.KontrollBereiche)
                {
                    // Checklist areas are skipped here, and BindToModel likewise never removes
                    // them, so they survive a full round trip untouched.
                    if (kontrollBereich.IsChecklistenKontrollBereich)
                        continue;

                    var kontrollBereichViewType = new KontrollBereichViewType();
                    kontrollBereichViewType.KontrollBereich = kontrollBereich;
                    // A BetriebsAbteilung without an Id counts as absent, so the area is kept only
                    // when it is an IsGesamteBetriebsStaette area.
                    kontrollBereichViewType.BetriebsAbteilung = (kontrollBereich.BetriebsAbteilung != null && kontrollBereich.BetriebsAbteilung.Id != null) ? kontrollBereich.BetriebsAbteilung : null;
                    //Only add areas which are known in the current betriebsabteilung
                    if (kontrollBereichViewType.BetriebsAbteilung != null || (kontrollBereich.EntnahmeplatzCatalogEntry != null && kontrollBereich.EntnahmeplatzCatalogEntry.IsGesamteBetriebsStaette))
                    {
                        // The IsGesamteBetriebsStaette flag is derived from the area's
                        // Entnahmeplatz catalog entry and is false when that entry is null.
                        kontrollBereichViewType.IsGesamteBetriebsStaette = kontrollBereich.EntnahmeplatzCatalogEntry != null && kontrollBereich.EntnahmeplatzCatalogEntry.IsGesamteBetriebsStaette;
                        kontrollBereichViewType.IsKontrolliert = kontrollBereich.IsKontrolliert;
                        kontrollBereichViewType.Name = kontrollBereich.Name;
                        foreach (var kontrollPunkt in kontrollBereich.KontrollPunkte)
                        {
                            var kpvt = new KontrollPunktBaseViewType();
                            // Each point view type shares this screen's validation callback. Its
                            // mandatory-field check is a lambda, so the license settings are read
                            // at the time of each check, not when the point is bound.
                            kpvt.RenewValidation = this.RenewValidateAction;
                            kpvt.GetIsMandatoryField = s => configurationService.GetLicenseInfo().GetFachbereichSettings().GetIsMandatoryField(s);
                            kpvt.BindToViewModel(kontrollPunkt);
                            // The catalog entry is assigned after BindToViewModel on the point
                            // view type, so the favorites and BaseKontrollPunkteCatalog must
                            // already be set before this method runs.
                            kpvt.AssignKontrollPunktCatalogEntry(kontrollPunkt.KontrollPunkteCatalogEntry, FavoriteKontrollPunktItems, this.BaseKontrollPunkteCatalog);
                            // A point is flagged as having a picture when the file repository
                            // returns at least one file owned by the point's Id.
                            kpvt.IsPictureAttached = fileRepository.FindByOwner(kpvt.Id).Count > 0;
                            kpvt.KontrollBereich = kontrollBereichViewType;
                            AdditionalBindKontrollPunktToViewType(kontrollPunkt, kpvt);
                            kontrollBereichViewType.KontrollPunkte.Add(kpvt);
                            
                        }

                        // HasVerstoss is computed once from the bound points and is not
                        // recalculated here when points change later.
                        kontrollBereichViewType.HasVerstoss = kontrollBereichViewType.KontrollPunkte.Any(kp => kp.IsVerstoss);
                        AdditionalBindKontrollBereichToViewType(kontrollBereich, kontrollBereichViewType);
                        kontrollBereichsList.Add(kontrollBereichViewType);
                    }
                }
                KontrollBereiche = kontrollBereichsList;
            }
        }

        /// <summary>
        /// Requires KontrollBereiche to be non-null, which InitialValues, BindToViewModel or
        /// AssignChangedBetriebsAbteilungen ensure. Returns the same instance it was given, now
        /// holding this screen's areas rebuilt from the view list.
        /// </summary>
        public virtual KontrolleBase BindToModel(KontrolleBase instance)
        {
            // Before rebuilding, clears what this screen owns: with a filter, only the areas that
            // match it; without one, all areas. Checklist areas are never shown here and stay in
            // the model. Areas that the filter excludes, such as other screens' areas, stay
            // untouched.
            if (instance.KontrollBereiche == null)
            {
                // A model without an area list gets an empty one, so the rebuild below has a list
                // to add to.
                instance.KontrollBereiche = new List<KontrollBereichBase>();
            }

            else if (GetKontrollbereichFilter() != null)
            {
                // ToList takes a snapshot first, because removing items from the list while the
                // Where query is still enumerating it would throw.
                foreach (var kb in instance.KontrollBereiche.Where(GetKontrollbereichFilter()).Where(k => !k.IsChecklistenKontrollBereich).ToList())
                {
                    instance.KontrollBereiche.Remove(kb);
                }
            }
            else
                foreach (var kb in instance.KontrollBereiche.Where(k => !k.IsChecklistenKontrollBereich).ToList())
                    instance.KontrollBereiche.Remove(kb);

            // The position counter runs across all areas and is not reset per area. With two areas
            // of two points each, the points get Pos 0, 1, 2 and 3.
            int pos = 0;
            foreach (var kontrollBereichView in this.kontrollBereiche)
            {
                // Only areas tied to a BetriebsAbteilung or marked IsGesamteBetriebsStaette, and
                // with a non-empty name, are written back; any other entries in the view list are
                // dropped from the model.
                if (kontrollBereichView.BetriebsAbteilung != null || kontrollBereichView.IsGesamteBetriebsStaette)
                {
                    if (!string.IsNullOrEmpty(kontrollBereichView.Name))
                    {
                        // The existing model area is reused when the view type holds one, so its
                        // identity and any fields not set here survive the rebuild.
                        var kb = (kontrollBereichView.KontrollBereich ?? ProvideNewKontrollBereichInstance());
                        kb.EntnahmeplatzCatalogEntry = kontrollBereichView.EntnahmePlatz;
                        kb.Name = kontrollBereichView.Name;
                        // The area is stored as checked when either the view's checked flag or
                        // HasVorbelegteVerstoesse is set.
                        kb.IsKontrolliert = kontrollBereichView.IsKontrolliert || kontrollBereichView.HasVorbelegteVerstoesse;
                        kb.BetriebsAbteilung = kontrollBereichView.BetriebsAbteilung;
                        // Points are rebuilt from scratch, so a point removed in the view
                        // disappears from the model once this method has run.
                        kb.KontrollPunkte.Clear();
                        foreach (var kontrollPunktViewType in kontrollBereichView.KontrollPunkte)
                        {
                            // Point view types without a catalog entry are not written, and they
                            // do not use up a position number.
                            if (kontrollPunktViewType.KontrollPunktCatEntry != null)
                            {
                                if (kontrollPunktViewType.KontrollPunkt == null)
                                {
                                    kontrollPunktViewType.KontrollPunkt = ProvideNewKontrollPunktInstance();
                                    kontrollPunktViewType.KontrollPunkt.Id = kontrollPunktViewType.Id;
                                }

                                var kontrollPunkt = kontrollPunktViewType.KontrollPunkt;
                                // BindToModel on the view type may return a different object. The
                                // result is stored back into the view type, so the view and the
                                // model's area refer to the same point afterwards.
                                kontrollPunkt = kontrollPunktViewType.BindToModel(kontrollPunkt);
                                // Every point takes the area's current name as its GroupName, so
                                // renaming an area renames the group of all its points.
                                kontrollPunkt.GroupName = kb.Name;
                                kontrollPunkt.Pos = pos++;

                                AdditionalBindViewTypeToKontrollPunkt(kontrollPunktViewType, kontrollPunkt);
                                kb.KontrollPunkte.Add(kontrollPunkt);
                                kontrollPunktViewType.KontrollPunkt = kontrollPunkt;
                                
                            }
                        }
                        
                        AdditionalBindViewTypeToKontrollBereich(kontrollBereichView, kb);

                        // Rebuilt areas are appended after the areas left in place, so areas
                        // outside the filter and checklist areas come first in the model list.
                        instance.KontrollBereiche.Add(kb);
                    }
                }
            }
            return instance;
        }

        /// <summary>
        /// Builds an unsaved starting list: the IsGesamteBetriebsStaette area first when
        /// hideGesamterBetrieb is false, then one area per BetriebsAbteilung in the order of
        /// BetriebsKontrollBereicheList, with no model objects attached yet.
        /// </summary>
        public virtual void InitialValues(Betrieb betrieb, bool hideGesamterBetrieb = true, DeadLine vorbelegungBehebungszeitraum = null)
        {
            var kba = new List<KontrollBereichViewType>();
            // reset is true, so a new IsGesamteBetriebsStaette area is built even when the current
            // list already contains one.
            if (!hideGesamterBetrieb)
                kba.Add(this.GetGesamteBetriebsstaette(vorbelegungBehebungszeitraum, true));
            
            if (betrieb != null)
            {
                foreach (BetriebsAbteilung r in betrieb.BetriebsKontrollBereicheList)
                {
                    var kerView = new KontrollBereichViewType();
                    kerView.Name = r.Name;
                    kerView.BetriebsAbteilung = r;
                    kba.Add(kerView);
                }
            }
            // Replaces the whole list. With a null Betrieb and hideGesamterBetrieb left at true,
            // the list becomes empty.
            KontrollBereiche = kba;
        }

        /// <summary>
        /// Gets the gesamte betriebsstaette.
        /// </summary>
        /// <param name="vorbelegungBehebungszeitraum">The vorbelegung behebungszeitraum.</param>
        /// <param name="reset">if set to <c>true</c> [reset].</param>
        /// <returns></returns>
        public KontrollBereichViewType GetGesamteBetriebsstaette(DeadLine vorbelegungBehebungszeitraum = null, bool reset = false)
        { 
            //Get the KontrollView which contains the "Everything"
            var kba = this.KontrollBereiche != null && !reset ? this.KontrollBereiche.FirstOrDefault(v => v.IsGesamteBetriebsStaette) : null;
            
            // create "everything"
            if (kba == null)
            {
                kba = new KontrollBereichViewType()
                {
                    Name = new LocTextExtension(DICTIONARY, "BetriebAllgemein").ResolveValue(),
                    IsGesamteBetriebsStaette = true
                } ;

                // When the user setting AlternativeVerstossErfassung is on, the new area is
                // returned without any preloaded points.
                if (configurationService.GetFbUserSettings().AlternativeVerstossErfassung)
                    return kba;

                // Preloads one point view type for each favorite whose Position is greater than 0.
                // These points have a catalog entry but no model, so BindToModel creates their
                // model objects.
                foreach (var favoriteKontrollpunkt in  GetDefaultFavoriteKontrollPunkte())
                {
                    var kpvt = new KontrollPunktBaseViewType()
                    {
                        KontrollBereich = kba,
                        KontrollPunktCatEntry = favoriteKontrollpunkt,
                        RenewValidation = RenewValidateAction,
                        GetIsMandatoryField = s => configurationService.GetLicenseInfo().GetFachbereichSettings().GetIsMandatoryField(s)
                    };
                    // A given default deadline selects the Behebung by its unit. A deadline in
                    // dluYears gives ZukuenftigeVorkehrung, and any other unit gives kpbUnverz. An
                    // area found in the current list keeps its points, and the deadline is ignored
                    // for it.
                    if(vorbelegungBehebungszeitraum != null)
                    {
                        kpvt.BehebungsZeitraumResult = new BehebungsZeitraumResult()
                        {
                            Behebung = vorbelegungBehebungszeitraum.Unit == DeadLineUnit.dluYears ? KontrollPunktBehebung.ZukuenftigeVorkehrung : KontrollPunktBehebung.kpbUnverz,
                            DeadLine = vorbelegungBehebungszeitraum
                        };
                    }
                    kba.KontrollPunkte.Add(kpvt);
                }
            }

            return kba;
        }

        public List<KontrollPunkteCatalogEntry> GetDefaultFavoriteKontrollPunkte()
        {
            // Requires FavoriteKontrollPunktItems to be set. Null entries and entries with
            // Position 0 or below are dropped, and the remaining entries keep the order of the
            // source list.
            return this.FavoriteKontrollPunktItems.Where(fkp => fkp != null && fkp.Position > 0).ToList();
        }

        #endregion

        /// <summary>
        /// Same effect as ReloadKontrollPunkteCatalog: only raises PropertyChanged so that bindings
        /// re-read the current selection.
        /// </summary>
        public void UpdateSelectedKontrollpunkt()
        {
            this.RaisePropertyChanged("SelectedKontrollPunkt");
        }

        /// <summary>
        /// Rebuilds KontrollBereiche from a changed BetriebsAbteilung list. Existing areas are kept
        /// and updated when their Id still appears, new ones are added, and areas whose Id is gone
        /// are dropped. A null list changes nothing; KontrollBereiche must not be null.
        /// </summary>
        public void AssignChangedBetriebsAbteilungen(IList<BetriebsAbteilung> betriebsAbteilungList)
        {
            if (betriebsAbteilungList != null)
            {
                // Entries without an Entnahmeplatz catalog entry, or whose entry is
                // IsGesamteBetriebsStaette, are ignored, so those BetriebsAbteilungen never get an
                // area of their own here.
                var filtedList = betriebsAbteilungList.Where(bab => bab.EntnahmeplatzCatalogEntry != null && !bab.EntnahmeplatzCatalogEntry.IsGesamteBetriebsStaette);
                // Keeps the IsGesamteBetriebsStaette area and every old area whose
                // BetriebsAbteilung Id matches a filtered entry. Old areas keep their points
                // because the view type objects themselves are reused.
                List<MobileClientXT.Applications.ViewTypes.KontrollBereichViewType> newKontrollBereichList = new List<MobileClientXT.Applications.ViewTypes.KontrollBereichViewType>(from oldkb in this.KontrollBereiche
                                                                                                                                                                             where oldkb.IsGesamteBetriebsStaette || (oldkb.BetriebsAbteilung != null && filtedList.Any(changedBab => string.Equals(oldkb.BetriebsAbteilung.Id, changedBab.Id)))
                                                                                                                                                                             select oldkb);
                // Update all member of these special kbs
                newKontrollBereichList.ForEach(vt =>
                {
                    // A kept area takes the new name and the new BetriebsAbteilung object from the
                    // matching entry, so later Equals checks compare against the objects from the
                    // new list.
                    if (vt.BetriebsAbteilung != null)
                    {
                        var bab = filtedList.FirstOrDefault(changedBab => string.Equals(vt.BetriebsAbteilung.Id, changedBab.Id));
                        if (bab != null)
                        {
                            vt.Name = bab.Name;
                            vt.BetriebsAbteilung = bab;
                        }
                    }
                });

                // Adds an area for each filtered entry that has no kept area yet. The inner check
                // reads BetriebsAbteilung.Id directly, which works because every kept
                // non-IsGesamteBetriebsStaette area passed the non-null check in the query above.
                newKontrollBereichList.AddRange(from res in filtedList
                                                where !newKontrollBereichList.Where(old => !old.IsGesamteBetriebsStaette).Any(oldkb => string.Equals(oldkb.BetriebsAbteilung.Id, res.Id))
                                                select new KontrollBereichViewType() { BetriebsAbteilung = res, Name = res.Name });

                var kontrollBereichList = new List<KontrollBereichViewType>();
                // Only the first IsGesamteBetriebsStaette area is carried over, and it always goes
                // first in the result.
                if (newKontrollBereichList.Any(kb => kb.IsGesamteBetriebsStaette))
                {
                    kontrollBereichList.Add(newKontrollBereichList.First(kb => kb.IsGesamteBetriebsStaette));
                }

                // Orders areas by the position of their BetriebsAbteilung in the input list. For
                // example, with old areas [IsGesamteBetriebsStaette, A(1), B(2)] and the input
                // [B(2) renamed, C(3)], the result is [IsGesamteBetriebsStaette, B with the new
                // name, new C], and A is gone.
                kontrollBereichList.AddRange(from abteilung in betriebsAbteilungList
                                             from kb in newKontrollBereichList
                                             where kb.BetriebsAbteilung != null && kb.BetriebsAbteilung.Equals(abteilung)
                                             select kb);

                // Assigns a new list object, so PropertyChanged is raised even when the contents
                // are unchanged.
                this.KontrollBereiche = kontrollBereichList;
            }
        }


        #endregion

        #endregion
    }
}
