/*
 * Abstract view model that lets the user pick checklists, filter the visible entries of a loaded
 * checklist, and write the filled-in checklists back into a KontrolleBase. Replacing
 * AvailableChecklists rebuilds a grouped, sorted view while selection changes are blocked, and
 * assigning LoadedChecklist re-applies the first filter. BindToModel walks the selected
 * checklists. For each loaded one it prepares the checklist Kontrollbereich once, builds a
 * ChecklistResult through GetChecklistResult and CreateChecklistResults, then hands the entries to
 * the subclass's ConvertChecklistToKontrollDetails. The result entries' Ids are later matched
 * against Kontrollpunkt Ids to label those points.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Waf.Applications;
using System.Windows.Data;
using System.Windows.Input;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Checklists;
using MobileClientXT.ExtensionInterface;

#endregion

namespace MobileClientXT.Applications.ViewModels.Kontrolle
{
    public abstract class DocumentKontrolleBaseChecklistViewModel :
        ViewModel<IDocumentKontrolleBaseChecklistView>, IModelBinder<KontrolleBase>
    {
        private const string DICTIONARY = "MobileClientXT.Applications:Loc.DocumentKontrolleBaseChecklistViewModelRes";
        private ICommand setDefaults;
        private ICommand addPicturesCommand;

        /// <summary>
        /// True only while AvailableChecklists is being replaced; during that window any assignment
        /// to SelectedChecklist is dropped, so the previous selection survives the rebuild of the
        /// grouped view.
        /// </summary>
        private bool blockUpdateSelectedChecklist;
        private AvailableChecklistDefinitionViewType selectedChecklist;
        private List<AvailableChecklistDefinitionViewType> availableChecklists;
        private ListCollectionView availableChecklistsWithGroup;
        private LoadedChecklistViewType loadedChecklist;
        /// <summary>
        /// Each filter carries two strings and a predicate in Item3; SelectedFilter treats a null
        /// Item3 as "show everything".
        /// </summary>
        private List<Tuple<string, string, Func<ChecklistEntryViewType, bool>>> filters;
        private Tuple<string, string, Func<ChecklistEntryViewType, bool>> selectedFilter;

        public ViewModelValidityChangedEventHandler CellValidityChanged;

        /// <summary>
        /// Called by BindToModel after PrepareChecklistResultKontrollBereich and after
        /// GetChecklistResult has run for the same checklist, so every enabled entry with cells
        /// already has an EntryResult when this runs.
        /// </summary>
        public abstract void ConvertChecklistToKontrollDetails(KontrolleBase instance,
            List<ChecklistEntryViewType> entries);

        /// <summary>
        /// BindToModel calls this at most once per bind, and only if at least one selected
        /// checklist is loaded, before any conversion.
        /// </summary>
        public abstract void PrepareChecklistResultKontrollBereich(KontrolleBase instance);

        public DocumentKontrolleBaseChecklistViewModel(IDocumentKontrolleBaseChecklistView view)
            : base(view)
        {
        }

        public ICommand SetDefaults
        {
            get => this.setDefaults;
            set
            {
                if (this.setDefaults != value)
                {
                    this.setDefaults = value;
                    RaisePropertyChanged("SetDefaults");
                }
            }
        }

        public ICommand AddPicturesCommand
        {
            get => this.addPicturesCommand;
            set
            {
                if (this.addPicturesCommand != value)
                {
                    this.addPicturesCommand = value;
                    RaisePropertyChanged("AddPicturesCommand");
                }
            }
        }

        public AvailableChecklistDefinitionViewType SelectedChecklist
        {
            get => this.selectedChecklist;
            set
            {
                // Ignored while the block flag is set, even if the value differs.
                if (this.selectedChecklist != value
                    && !this.blockUpdateSelectedChecklist)
                {
                    this.selectedChecklist = value;
                    RaisePropertyChanged("SelectedChecklist");
                }
            }
        }

        public ListCollectionView AvailableChecklistsWithGroup
        {
            get => this.availableChecklistsWithGroup;
            set
            {
                if (this.availableChecklistsWithGroup != value)
                {
                    this.availableChecklistsWithGroup = value;
                    RaisePropertyChanged("AvailableChecklistsWithGroup");
                }
            }
        }


        public List<AvailableChecklistDefinitionViewType> AvailableChecklists
        {
            get => this.availableChecklists;
            set
            {
                if (this.availableChecklists != value)
                {
                    // Raise the flag before swapping the list so that bindings reacting to the new
                    // grouped view cannot overwrite SelectedChecklist.
                    this.blockUpdateSelectedChecklist = true;
                    this.availableChecklists = value;
                    // The view groups and sorts by the items' GroupName property.
                    ListCollectionView view = new ListCollectionView(this.availableChecklists);
                    view.GroupDescriptions.Add(new PropertyGroupDescription("GroupName"));
                    view.SortDescriptions.Add(new SortDescription("GroupName", ListSortDirection.Ascending));
                    AvailableChecklistsWithGroup = view;
                    RaisePropertyChanged("AvailableChecklists");
                    this.blockUpdateSelectedChecklist = false;
                }
            }
        }


        public LoadedChecklistViewType LoadedChecklist
        {
            get => this.loadedChecklist;
            set
            {
                if (this.loadedChecklist != value)
                {
                    this.loadedChecklist = value;
                    // Clearing the backing field first guarantees the SelectedFilter setter sees a
                    // change, so the first filter is applied to the new checklist even when it was
                    // already selected. Filters must be assigned before this setter runs, because
                    // FirstOrDefault on a null list throws.
                    this.selectedFilter = null;
                    SelectedFilter = this.filters.FirstOrDefault();
                    RaisePropertyChanged("LoadedChecklist");
                }
            }
        }

        public List<Tuple<string, string, Func<ChecklistEntryViewType, bool>>> Filters
        {
            get => this.filters;
            set
            {
                if (this.filters != value)
                {
                    this.filters = value;
                    RaisePropertyChanged("Filters");
                }
            }
        }

        public Tuple<string, string, Func<ChecklistEntryViewType, bool>> SelectedFilter
        {
            get => this.selectedFilter;
            set
            {
                if (this.selectedFilter != value)
                {
                    this.selectedFilter = value;
                    // With no loaded checklist the selection is only stored; it is applied when a
                    // checklist is next loaded.
                    if (LoadedChecklist != null)
                    {
                        if (this.selectedFilter != null
                            && this.selectedFilter.Item3 != null)
                        {
                            LoadedChecklist.ApplyVisibilityFilter(this.selectedFilter.Item3);
                        }
                        else
                        {
                            LoadedChecklist.ResetVisibilityFilter();
                        }
                    }

                    RaisePropertyChanged("SelectedFilter");
                }
            }
        }

        #region Private Methods

        /// <summary>
        /// Walks the entry tree depth first and fills result.ResultEntries. Each enabled entry with
        /// at least one cell reuses its cached EntryResult or creates one, then gets its cell
        /// results re-attached. Example: a disabled parent with an enabled child that has two
        /// cells, one without a CellResult, yields one result entry with one cell.
        /// </summary>
        private void CreateChecklistResults(List<ChecklistEntryViewType> checklistEntries,
            ChecklistResult result)
        {
            if (checklistEntries == null)
            {
                return;
            }

            foreach (ChecklistEntryViewType entry in checklistEntries)
            {
                if (entry.Cells.Any() && entry.IsEnabled)
                {
                    var rEntry = entry.EntryResult;
                    if (rEntry == null)
                    {
                        rEntry = new ChecklistResultEntry
                        {
                            ChecklistEntryDefintion = entry.Entry,
                            Result = result
                        };
                        rEntry.InitializeAndAdd();
                        // Id comes from entry.ResultId after InitializeAndAdd. Kontrollpunkte are
                        // later matched to result entries by this Id in
                        // SetTitleForMassnahmeZuordnung and
                        // CreateKontrollPunkteFromChecklistEntries.
                        rEntry.Id = entry.ResultId;
                        // Cache on the view type so later binds reuse the same result entry
                        // instead of creating another.
                        entry.EntryResult = rEntry;
                    }

                    result.ResultEntries.Add(rEntry);
                    // Cells are cleared and re-added so that repeated binds do not accumulate
                    // duplicate cell results.
                    rEntry.ResultCells.Clear();
                    foreach (CheckListEntryCellViewType cell in entry.Cells)
                    {
                        var cCell = cell.CellResult;
                        if (cCell != null)
                        {
                            // Re-point each cell result to its owning entry, since the entry may
                            // have been newly created.
                            cCell.ResultEntry = rEntry;
                            rEntry.ResultCells.Add(cell.CellResult);
                        }
                    }
                }

                // Children are processed even when the parent itself was skipped; a null Children
                // list stops at the guard above.
                CreateChecklistResults(entry.Children, result);
            }
        }

        #endregion

        public void StartWait()
        {
            this.ViewCore.StartWait();
        }

        public void StopWait()
        {
            this.ViewCore.StopWait();
        }

        public int GetViewPortWidth()
        {
            return this.ViewCore.GetViewPortWidth();
        }

        public void BindToViewModel(KontrolleBase instance)
        {
        }

        /// <summary>
        /// Returns the instance unchanged when it or AvailableChecklists is null. Otherwise
        /// ChecklistResults is replaced wholesale. Example: A is selected and loaded, B is selected
        /// and unloaded with an earlier result, and C is not selected; ChecklistResults becomes [A
        /// rebuilt, B as before], and C's result is dropped.
        /// </summary>
        public KontrolleBase BindToModel(KontrolleBase instance)
        {
            if (instance != null
                && AvailableChecklists != null)
            {
                var checklistResults = new List<ChecklistResult>();
                var hasPreparedKontrollBereich = false;
                foreach (var item in AvailableChecklists)
                {
                    if (item.IsSelected)
                    {
                        if (item.LoadedChecklist != null)
                        {
                            if (!hasPreparedKontrollBereich)
                            {
                                PrepareChecklistResultKontrollBereich(instance);
                                hasPreparedKontrollBereich = true;
                            }

                            var checklistResult = GetChecklistResult(item);
                            checklistResults.Add(checklistResult);
                            ConvertChecklistToKontrollDetails(instance, item.LoadedChecklist);
                            // Stored so the next bind reuses this result, which GetChecklistResult
                            // then marks Modified.
                            item.ChecklistResult = checklistResult;
                        }
                        else if (item.ChecklistResult != null)
                        {
                            checklistResults.Add(item.ChecklistResult);
                        }

                        // Runs for every selected item; when the item has no result, the call does
                        // nothing.
                        SetTitleForMassnahmeZuordnung(instance, item.ChecklistResult);
                    }
                }

                instance.ChecklistResults = checklistResults;
            }

            return instance;
        }

        /// <summary>
        /// Labels each Kontrollpunkt in the first checklist Kontrollbereich whose Id matches a
        /// result entry. Its main label becomes the catalog type's ShortName and its group becomes
        /// "Checkliste: " followed by the definition name; for a definition named "Basis" the group
        /// is "Checkliste: Basis".
        /// </summary>
        private void SetTitleForMassnahmeZuordnung(KontrolleBase instance, ChecklistResult result)
        {
            var kontrollebereich =
                instance.KontrollBereiche.FirstOrDefault(kb => kb.IsChecklistenKontrollBereich);
            if (kontrollebereich != null
                && kontrollebereich.KontrollPunkte != null
                && result != null
                && result.ChecklistDefinition != null)
            {
                kontrollebereich.KontrollPunkte.ForEach(kp =>
                {
                    var checklistResEntry =
                        result.ResultEntries.FirstOrDefault(res => res.Id == kp.Id);
                    if (checklistResEntry != null)
                    {
                        kp.HauptKontrollPunktBezeichnung = checklistResEntry.ChecklistEntryDefintion.KontrollPunktTyp
                            .ShortName;
                        kp.GroupName = $"Checkliste: {result.ChecklistDefinition.Name}";
                    }
                });
            }
        }

        /// <summary>
        /// Recursively adds one new TKontrollPunktType per qualifying entry to the checklist
        /// Kontrollbereich. It reads entry.EntryResult.Id, so GetChecklistResult must already have
        /// run for these entries; its enabled-with-cells condition is the one that creates
        /// EntryResult.
        /// </summary>
        protected KontrolleBase CreateKontrollPunkteFromChecklistEntries<TKontrollPunktType>(
            KontrolleBase instance,
            List<ChecklistEntryViewType> entries)
            where TKontrollPunktType : KontrollPunktBase, new()
        {
            var kontrollebereich =
                instance.KontrollBereiche.FirstOrDefault(kb => kb.IsChecklistenKontrollBereich);
            if (kontrollebereich == null)
            {
                // BindToModel calls PrepareChecklistResultKontrollBereich before conversion; when
                // no checklist Kontrollbereich exists, this throws.
                throw new NotSupportedException("There must be Kontrollbereich for Checklist Kontrollpunkte!");
            }

            foreach (var entry in entries)
            {
                // Entries without a catalog type are skipped, but their children are still visited
                // below.
                if (entry.Entry.KontrollPunktTyp != null && entry.Cells.Any() && entry.IsEnabled)
                {
                    var tp = new TKontrollPunktType();
                    tp.Id = entry.EntryResult.Id;
                    tp.KontrollPunkteCatalogEntry = entry.Entry.KontrollPunktTyp;
                    tp.KontrollPunktBezeichnung = entry.Entry.Name;
                    // A violation overwrites this text. Example: a checked entry with a violation
                    // ends with VerstossText, not FestestellungsText.
                    if (entry.IsKontrolliert)
                    {
                        tp.Text = entry.FestestellungsText;
                    }

                    tp.IsKontrolliert = entry.IsKontrolliert;

                    if (entry.IsVerstoss)
                    {
                        tp.IsVerstoss = true;
                        tp.Text = entry.VerstossText;
                        tp.Behebungstext = entry.BehebungsText;
                    }
                    else
                    {
                        tp.IsVerstoss = false;
                    }

                    // Without a deadline result these fields keep the defaults of the new
                    // instance.
                    if (entry.BehebungsZeitraumResult != null)
                    {
                        tp.KontrollPunktBehebung = entry.BehebungsZeitraumResult.Behebung;
                        tp.BehebungsDatum = entry.BehebungsZeitraumResult.BehebungsDatum;
                        tp.BehebungsZeitraum = entry.BehebungsZeitraumResult.DeadLine;
                    }

                    kontrollebereich.KontrollPunkte.Add(tp);
                }

                // The same instance comes back from the recursion; each level looks up the
                // Kontrollbereich again.
                if (entry.Children != null)
                {
                    instance = this.CreateKontrollPunkteFromChecklistEntries<TKontrollPunktType>(instance,
                        entry.Children);
                }
            }

            return instance;
        }

        /// <summary>
        /// Returns null when the argument or its loaded checklist is null. An existing result is
        /// marked Modified and its entries cleared before rebuilding. A new one gets the loaded
        /// definition and InitializeAndAdd.
        /// </summary>
        public ChecklistResult GetChecklistResult(
            AvailableChecklistDefinitionViewType availableChecklistDefinitionViewType)
        {
            ChecklistResult result = null;
            if (availableChecklistDefinitionViewType != null
                && availableChecklistDefinitionViewType.LoadedChecklist != null)
            {
                result = availableChecklistDefinitionViewType.ChecklistResult;
                if (result == null)
                {
                    result = new ChecklistResult();
                    result.ChecklistDefinition =
                        availableChecklistDefinitionViewType.LoadedChecklist.ChecklistDefinition;
                    result.InitializeAndAdd();
                }
                else
                {
                    result.PersistenceState = ObjectState.Modified;
                    result.ResultEntries.Clear();
                }

                CreateChecklistResults(availableChecklistDefinitionViewType.LoadedChecklist, result);
            }

            return result;
        }
    }
}
