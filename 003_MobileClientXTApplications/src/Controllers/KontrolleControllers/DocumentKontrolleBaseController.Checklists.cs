/*
 * Runs the checklist step of an inspection document. InitializeCheckLists wires commands, filters
 * and validation events to the checklist view model, and PrepareChecklists builds the list of
 * available checklist definitions with any stored results. PrepareChecklists creates a
 * BackgroundWorker whose DoWork handler, LoadChecklist, builds a tree of entry view types with
 * cells, catalog entries, stored answers and control point data, and whose completion handler,
 * ChecklistLoaded, publishes that tree. Cell validity events keep each selected checklist's error
 * set and IsValid flag current, and these roll up into one root validation message. The instance
 * fields availableChecklists, checklistStarted and checklistLoader are shared between these
 * methods, and InitializeCheckLists must run before PrepareChecklists because the latter uses the
 * repository and view model it sets up.
 */
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.ViewModels.Kontrolle;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Checklists;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence;
using MobileClientXT.Persistence.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using System.ComponentModel;
using System.Reflection;
using System.Linq.Dynamic.Core;

namespace MobileClientXT.Applications.Controllers.KontrolleControllers
{
    public abstract partial class DocumentKontrolleBaseController<TKontrolleBase> : DocumentationControllerBase<TKontrolleBase>, IDocumentationControllerBaseFuctions<KontrolleBase> where TKontrolleBase : KontrolleBase, new()
    {
        /// <summary>
        /// Resolves the checklist definition repository, creates the checklist view model and
        /// attaches its commands, filters and event handlers.
        /// </summary>
        protected void InitializeCheckLists()
        {
            checklistDefinitionRepository = container.GetExportedValue<IChecklistDefinitionRepository>();
            SetupChecklistsViewModel();         //Create ViewModel and View and Initialize Commands

            documentChecklistsCommand = new DelegateCommand(DocumentCheckliste, CanDocumentCheckliste);
            setChecklistDefaultsCommand = new DelegateCommand(SetDefaults, CanSetDefaults);
            addPicture2ChecklistPunktCommand = new DelegateCommand(AddPicture2ChecklistPunkt, CanAddPicturesInChecklist);

            DocumentKontrolleBaseChecklistViewModel.AddPicturesCommand = addPicture2ChecklistPunktCommand;
            DocumentKontrolleBaseChecklistViewModel.SetDefaults = setChecklistDefaultsCommand;

            // Each cell's validity change is routed to HandleCellValidChanged, which maintains the
            // selected checklist's CellErrors and IsValid.
            DocumentKontrolleBaseChecklistViewModel.CellValidityChanged += HandleCellValidChanged;

            //Filter stufe 0 muss immer vorhanden sein (= Kein Filter)
            DocumentKontrolleBaseChecklistViewModel.Filters = new List<Tuple<string, string, Func<ChecklistEntryViewType, bool>>>() {
                new Tuple<string, string, Func<ChecklistEntryViewType, bool>>( i18N.Loc("NoFilterApplied"), i18N.Loc("NoFilterApplied"),null),
                new Tuple<string,string,Func<ChecklistEntryViewType,bool>>(i18N.Loc("Verstoesse_Title"),i18N.Loc("Verstoesse_Tooltip"), (ent) =>
                    {
                        return ent.IsVerstoss;
                    }),
                new Tuple<string,string,Func<ChecklistEntryViewType,bool>>(i18N.Loc("SollPflicht_Title"), i18N.Loc("SollPflicht_Tooltip"),(ent) => 
                    {
                        // Keeps an entry when its rule is anything other than OptionalEntry, or
                        // when at least one of its cells is invalid or is a set child cell whose
                        // parent trigger is set.
                        return (ent.EntryValidationRule != ChecklistEntryValidationRule.OptionalEntry) //Eintrag ist ein SollEintrag mit ValidationRule
                        || ent.Cells.Any(c => //oder enthält mindestens eine Zelle
                            !c.IsValid //die nicht valid ist
                            || (c.CellDefinition.IsMandatoryOnParentCellSelection //das ist eine Childzelle
                            && c.IsValueSet()
                            && c.IsSubentryValidationTriggerParentSet())
                         );
                    }),
            };
            // The no-filter tuple is the first element, so this starts the view unfiltered.
            DocumentKontrolleBaseChecklistViewModel.SelectedFilter = DocumentKontrolleBaseChecklistViewModel.Filters.FirstOrDefault();

            // Listens to the view model's property changes through a weak event listener.
            AddWeakEventListener(DocumentKontrolleBaseChecklistViewModel, DocumentKontrolleBaseChecklistViewModelPropertyChanged);

            // Registering the binding info lets the view model take part in the controller's
            // binding handling.
            bindingInfos.Add(new BindingInfo(DocumentKontrolleBaseChecklistViewModel));
        }

        /// <summary>
        /// Does nothing when the license does not enable the checklist step, so earlier checklist
        /// state stays as it was.
        /// </summary>
        protected void PrepareChecklists(Betrieb betrieb, bool isNew = false)
        {
            if (!configurationService.GetLicenseInfo().IsKontrolleProcessStepEnabled(KontrolleProcessStepElement.Checklist))
            {
                return;
            }

            // A new worker is created on every call and replaces the one from the previous call,
            // and its two handlers form the load-then-publish pipeline.
            checklistLoader = new BackgroundWorker();
            checklistLoader.DoWork += LoadChecklist;
            checklistLoader.RunWorkerCompleted += ChecklistLoaded;

            // Both are cleared before the list is rebuilt, so no checklist from a previous
            // document stays shown.
            DocumentKontrolleBaseChecklistViewModel.LoadedChecklist = null;
            DocumentKontrolleBaseChecklistViewModel.SelectedChecklist = null;

            // Every definition becomes an entry that is marked IsSelected when the current
            // document already holds a result for it. The list is sorted by name, and that order
            // decides which checklist LoadDefaultChecklist tries first.
            availableChecklists = checklistDefinitionRepository.ListAll().Select(cd => new AvailableChecklistDefinitionViewType(cd.Id, cd.ExternalId.ToString(), cd.InitialSelectionCondition)
            {
                Name = cd.Name,
                ChecklistResult = GetMatchingChecklistResult(cd.Id),
                IsSelected = GetMatchingChecklistResult(cd.Id) != null,
                GroupName = cd.GroupName
            }).OrderBy(cd => cd.Name).ToList();

            // Toggling IsSelected on any entry then re-runs validation, reports and command state
            // through AvailableChecklistDefinitionViewTypeChangedHandler.
            foreach (var cl in availableChecklists)
                AddWeakEventListener(cl, AvailableChecklistDefinitionViewTypeChangedHandler);

            DocumentKontrolleBaseChecklistViewModel.AvailableChecklists = availableChecklists;

            UpdateCommands();

            // Reset so that the next DocumentCheckliste call chooses an initial checklist again.
            checklistStarted = false;
        }

        /// <summary>
        /// Returns the first result of the current document whose definition id matches exactly.
        /// Results without a definition are skipped, and null comes back when nothing matches.
        /// </summary>
        private ChecklistResult GetMatchingChecklistResult(string checklistDefId)
        {
            return Current.ChecklistResults.FirstOrDefault(cr => cr.ChecklistDefinition != null && cr.ChecklistDefinition.Id == checklistDefId);
        }
        
        /// <summary>
        /// Runs as DoWork. When the argument is not a ChecklistLoaderParams or holds no checklist
        /// id, it returns with e.Result unset, and ChecklistLoaded then only stops the wait
        /// indicator. An unknown id still yields an empty LoadedChecklistViewType.
        /// </summary>
        void LoadChecklist(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var loaderParams = e.Argument as ChecklistLoaderParams;
            if (loaderParams == null)
              return;

            var checklistId = loaderParams.ChecklistId;
            if (string.IsNullOrEmpty(checklistId))
                return;

            var chkRes = loaderParams.ChecklistResult;
            var chklist = checklistDefinitionRepository.FindById(checklistId);
            var ret = new LoadedChecklistViewType();
            if (chklist != null)
            {
                ret.ChecklistDefinition = chklist;

                // A passed-in result is reused only when its definition id equals the loaded
                // definition's id, ignoring case. Otherwise every entry starts without answers.
                var loadedResultForCurrentChecklist = (chkRes != null && chkRes.ChecklistDefinition != null && string.Equals(chkRes.ChecklistDefinition.Id, chklist.Id, StringComparison.OrdinalIgnoreCase)) ? chkRes : null;

                // This is the deepest level in the definition, for example 2 when entries sit at
                // levels 0, 1 and 2, and 0 when there are no entries.
                var maxTreeLevel = chklist.Entries.Count > 0 ? chklist.Entries.Max(ent => ent.GetLevel()) : 0;
                // Top-level entries are ordered by Pos, and each one builds its whole subtree
                // recursively.
                ret.AddRange(chklist.EntryTree.OrderBy(et => et.Pos).Select(entry =>
                {
                    return LoadEntryAndResolveChildren(entry, loadedResultForCurrentChecklist, loaderParams.KontrollPunktList, null, maxTreeLevel, loaderParams.ViewPortWidth, loaderParams.UserTitelWidth);
                }));

                // Defaults are preset only for a checklist with no stored result, so answers
                // already given are never overwritten here.
                if (configurationService.GetUserSettings().IsPresetDefaultsOnChecklist && loadedResultForCurrentChecklist == null)
                {
                    SetDefaults(ret);
                }
            }
            e.Result = ret;
        }

        /// <summary>
        /// Resolves the catalog type by name in the Domain.Catalogs namespace and calls the generic
        /// ListAll&lt;T&gt; through reflection with name ordering, false and null. It keeps only
        /// entries whose Auswahl is set and returns null when the type cannot be found.
        /// </summary>
        IEnumerable<CommonCatalogEntry> LoadCatalogEntries(string catalogTypeName)
        {
            //load data
            Type kontrollType;
            CommonUtils.TryFindType("MobileClientXT.Domain.Catalogs." + catalogTypeName, out kontrollType);
            if (kontrollType != null)
            {
                MethodInfo theMethod = typeof(ICatalogEntryRepository).GetMethod("ListAll");
                MethodInfo theMethodGeneric = theMethod.MakeGenericMethod(new Type[] { kontrollType });
                return ((IEnumerable<CommonCatalogEntry>)theMethodGeneric.Invoke(catalogEntryRepository, new object[] { CatalogOrder.coName, false, null })).Where(ent => ent.Auswahl).ToList();
            }
            return null;
        }

        /// <summary>
        /// Builds the view type for one definition entry and then recurses into its children,
        /// passing the same result, control points, level, widths and enabled flag down the tree.
        /// </summary>
        ChecklistEntryViewType LoadEntryAndResolveChildren(ChecklistEntryDefintion entry, ChecklistResult resultList, IEnumerable<KontrollPunktBase> kontrollPunkte, ChecklistEntryViewType parent, int maxLevel, int viewPortWidth, int? userTitelWidth, bool entryEnabled = true)
        {
            var vt = new ChecklistEntryViewType
            {
                Entry = entry,
                EntryValidationRule = entry.ValidationRule,
                Parent = parent,
                MaxTreeLevel = maxLevel,
                CurrentViewPortWidth = viewPortWidth,
                IsEnabled = entryEnabled
            };

            // A user-specific caption width overrides the default only when one is supplied.
            if (userTitelWidth.HasValue)
            {
                vt.DefaultEntryCaptionColWidth = userTitelWidth.Value;
            }

            // A dependent entry starts collapsed, and every ancestor up to the root is collapsed
            // and marked as able to load children. For an entry at depth 2, this affects both its
            // parent and its grandparent.
            if (entry.ValidationRule == ChecklistEntryValidationRule.DependentEntry)
            {
                vt.IsEntryExpanded = false;

                for (var tmp = parent; tmp != null; tmp = tmp.Parent)
                {
                    tmp.CanLoadChilds = true;
                    tmp.IsEntryExpanded = false;
                }
            }
            
            // Cells are ordered by ColumnIndex. Each starts with a result whose CheckResult is an
            // empty string, and a stored result replaces it further down when one exists.
            vt.Cells.AddRange(entry.Cells.OrderBy(c => c.ColumnIndex).Select((cell) =>
            {
                var entryCellViewType = new CheckListEntryCellViewType()
                {
                    CellDefinition = cell,
                    CellResult = new ChecklistResultEntryCell() { CheckResult = String.Empty },
                    CellValidationService = new CellValidationService()
                };

                // define catalog
                if (entryCellViewType.CellDefinition.EntryType == ChecklistEntryType.Combobox)
                {
                    Type catalogType = null;
                    try
                    {
                        // A failed type lookup leaves CatalogEntries unset. Type load errors are
                        // logged with the type name, or with all loader messages joined line by
                        // line, and are then swallowed.
                        if (CommonUtils.TryFindType("MobileClientXT.Domain.Catalogs." + entryCellViewType.CellDefinition.CatalogType, out catalogType))
                        {
                            entryCellViewType.CatalogEntries = new ObservableCollectionAndListRange<CommonCatalogEntry>(LoadCatalogEntries(entryCellViewType.CellDefinition.CatalogType).OrderByCaption().ToList());
                        }
                    }
                    catch (TypeLoadException tle)
                    {
                        ChecklistLogger.Error(tle.Message, tle, tle.TypeName);
                    }
                    catch (ReflectionTypeLoadException rtl)
                    {
                        string loaderMessages = string.Join(Environment.NewLine, rtl.LoaderExceptions.Select(le => le.Message).ToArray());
                        ChecklistLogger.Error(loaderMessages, rtl, entryCellViewType.CellDefinition.CatalogType);
                    }
                }
                
                return entryCellViewType;
            }));
            
            // A stored answer is matched to the entry by definition id, and then to each cell by
            // ColumnIndex. Cells without a match keep their empty result.
            if (resultList != null)
            {
                var resultForEntry = resultList.ResultEntries.FirstOrDefault(r => r.ChecklistEntryDefintion != null && r.ChecklistEntryDefintion.Id == entry.Id);
                if (resultForEntry != null)
                {
                    vt.EntryResult = resultForEntry;
                    vt.Cells.ForEach((c) =>
                    {
                        var resRow = resultForEntry.ResultCells.FirstOrDefault(rc => { return rc.ColumnIndex == c.CellDefinition.ColumnIndex; });
                        if (resRow != null)
                        {
                            c.CellResult = resRow;
                        }
                    });
                }
            }

            // Kontrollpunkt vorhanden?
            var kontrollPunkt = (kontrollPunkte != null && vt.EntryResult != null) ? kontrollPunkte.FirstOrDefault(kt => string.Equals(kt.ChecklistEntryId, vt.EntryResult.Id, StringComparison.InvariantCultureIgnoreCase)) : null;
            // A control point is searched for only when the entry has a stored result, and it is
            // matched by ChecklistEntryId against that result's id, ignoring case.
            if (kontrollPunkt != null)
            {
                // The picture flag reflects whether any file is attached to the control point.
                var attachedFiles = AttachedFileRepository.FindByOwner(kontrollPunkt.Id);
                vt.IsPictureAttached = attachedFiles.Count > 0;

                if (kontrollPunkt.IsKontrolliert)
                {
                    vt.FestestellungsText = kontrollPunkt.Text;
                }

                // A violation takes its remedy text from the control point. Otherwise the text
                // comes from the entry's control point type, or is empty when there is none.
                if (kontrollPunkt.IsVerstoss)
                {
                    // Beanstandung mit Behebungstext
                    vt.BehebungsText = kontrollPunkt.Behebungstext;
                    vt.VerstossText = kontrollPunkt.Text;
                }
                else
                {
                    // Feststellung mit Behebungstext
                    vt.BehebungsText = entry.KontrollPunktTyp != null ? entry.KontrollPunktTyp.BehebungsText : "";
                    
                }

                vt.BehebungsZeitraumResult = new BehebungsZeitraumResult()
                {
                    Behebung = kontrollPunkt.KontrollPunktBehebung,
                    BehebungsDatum = kontrollPunkt.BehebungsDatum,
                    DeadLine = kontrollPunkt.BehebungsZeitraum
                };
            }
            else
            {
                // Without a control point, the entry gets its type's remedy text and an empty
                // remedy period.
                vt.BehebungsText = entry.KontrollPunktTyp != null ? entry.KontrollPunktTyp.BehebungsText : "";
                vt.BehebungsZeitraumResult = new BehebungsZeitraumResult();
            }


            // Children are ordered by Pos and inherit this entry as their parent.
            foreach (var child in entry.Children.OrderBy(e => e.Pos))
            {
                vt.Children.Add(LoadEntryAndResolveChildren(child, resultList, kontrollPunkte, vt, maxLevel, viewPortWidth, userTitelWidth, entryEnabled));
            }
            return vt;
        }

        /// <summary>
        /// Runs on completion. A non-null result is stored both on the selected checklist, which
        /// validation reads, and on the view model, so SelectedChecklist must be set whenever a
        /// result arrives. StopWait and UpdateCommands run in every case.
        /// </summary>
        void ChecklistLoaded(object sender, RunWorkerCompletedEventArgs e)
        {
            logger.Info("Loading Checklist-Def with results from DB finished");

            var chkList = e.Result as LoadedChecklistViewType;
            if (chkList != null)
            {
                DocumentKontrolleBaseChecklistViewModel.SelectedChecklist.LoadedChecklist = chkList; //assign loaded checklist for validation, also when cancel is pressed
                DocumentKontrolleBaseChecklistViewModel.LoadedChecklist = chkList;
            }

            DocumentKontrolleBaseChecklistViewModel.StopWait();

            UpdateCommands();
        }

        /// <summary>
        /// Walks the tree depth-first, checking each row's children before its own cells. It
        /// returns false as soon as a row with cells has an invalid cell or an invalid subtree.
        /// Passing isValid as false returns false without any traversal, so a cell that just turned
        /// invalid makes the result false at once. Rows with null Cells contribute only through
        /// their children.
        /// </summary>
        bool ValidateCells(IEnumerable<ChecklistEntryViewType> chkList, bool isValid = true)
        {
            if (isValid && chkList != null)
            {
                foreach (var row in chkList)
                {
                    isValid &= ValidateCells(row.Children);
                    if (row.Cells != null)
                    {
                        if (isValid && !(row.Cells.Any(cell =>
                            {
                                return !cell.IsValid;
                            }
                                )
                            ))
                        {
                            continue;
                        }
                        return false;
                    }

                }
            }
            return isValid;
        }

        /// <summary>
        /// Enabled only when PrepareChecklists found at least one definition.
        /// </summary>
        bool CanDocumentCheckliste()
        {
            return availableChecklists != null && availableChecklists.Count > 0;
        }

        /// <summary>
        /// Shows the checklist view in the detail area when the sub-process may start.
        /// </summary>
        void DocumentCheckliste()
        {
            if (!AllowStartSubProcess())
            {
                return;
            }
            DocumentKontrolleBaseViewModel.FadeOutDocumentationDetail();

            ProcessContainerViewModel.ProcessStepTitle = i18N.Loc("HEADER_KONTROLLE", i18N.Loc("ChecklistenBearbeiten"));
            SetSwipes4Kontrolle(KontrolleProcessStepElement.Checklist);

            DocumentKontrolleBaseViewModel.KontrolleDetailView = DocumentKontrolleBaseChecklistViewModel.View;
            DocumentKontrolleBaseViewModel.FadeInDocumentationDetail();
            DocumentKontrolleBaseViewModel.RecalcBoundings();
            // The initial selection happens only once after each PrepareChecklists call. It takes
            // the first checklist that already has a result in the document and otherwise falls
            // back to the condition-based default.
            if (!checklistStarted)
            {
                var loadAutoChecklist = true;

                if (Current != null)
                {
                    var chkL = availableChecklists.FirstOrDefault(av => av.IsSelected);
                    if (chkL != null)
                    {
                        DocumentKontrolleBaseChecklistViewModel.SelectedChecklist = chkL;
                        loadAutoChecklist = false;
                    }
                }

                if (loadAutoChecklist)
                {
                    LoadDefaultChecklist();
                }

                checklistStarted = true;
            }

            // Passing null updates the checklist reports without naming a changed checklist.
            SetChecklistReports(null);
        }

        #region ChecklistSetDefaults
        /// <summary>
        /// Requires a selected checklist whose tree has finished loading.
        /// </summary>
        bool CanSetDefaults()
        {
            return DocumentKontrolleBaseChecklistViewModel.SelectedChecklist != null && DocumentKontrolleBaseChecklistViewModel.SelectedChecklist.LoadedChecklist != null;

        }

        /// <summary>
        /// Applies defaults to the loaded tree only after the user confirms with Yes.
        /// </summary>
        void SetDefaults()
        {
            if (MessageWindowService.ShowQuestionYesNo(i18N.Loc("Vorbelegung_Title"), i18N.Loc("Vorbelegung")))
            {
                SetDefaults(DocumentKontrolleBaseChecklistViewModel.SelectedChecklist.LoadedChecklist);
            }
        }


        /// <summary>
        /// Applies defaults recursively, to the children first and then to the entry's own cells. A
        /// null list does nothing.
        /// </summary>
        void SetDefaults(List<ChecklistEntryViewType> checklistEntries)
        {
            if (checklistEntries == null)
                return;

            foreach (var entry in checklistEntries)
            {
                SetDefaults(entry.Children);
                entry.Cells.ForEach(c => c.SetDefault());
            }
        }

        #endregion

        /// <summary>
        /// Each InitialSelectionCondition is evaluated as a Dynamic LINQ predicate over a
        /// one-element list holding the current Betrieb. The first checklist in name order whose
        /// predicate matches becomes selected. If none matches, the selection stays as it was.
        /// </summary>
        void LoadDefaultChecklist()
        {
            if (DocumentKontrolleBaseChecklistViewModel.AvailableChecklists != null)
            {
                var betriebe = new List<Betrieb> { CurrentBetrieb };

                foreach (var chk in DocumentKontrolleBaseChecklistViewModel.AvailableChecklists)
                {
                    if (!string.IsNullOrEmpty(chk.InitialSelectionCondition))
                    {
                        try
                        {
                            // Any row surviving the filter means the condition holds for the
                            // current Betrieb.
                            var test = betriebe.AsQueryable().Where(chk.InitialSelectionCondition);
                            if (test != null && test.Any())
                            {
                                //chk is condition set -> load it
                                DocumentKontrolleBaseChecklistViewModel.SelectedChecklist = chk;
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A condition that fails to parse or evaluate is logged, and the loop
                            // moves on to the next checklist.
                            logger.Warn("InitialSelectionCondition [" + chk.InitialSelectionCondition + "] caused an Exception: [" + ex.Message + "]");
                        }
                    }
                }                
            }
        }

        #region Add Pictures to KontrolleDocument

        bool CanAddPicturesInChecklist(object cevt)
        {
            return CanAddPictures(cevt);
        }

        /// <summary>
        /// Ignored while the named transition guard is active. Pictures are attached only for an
        /// entry that already has a ResultId.
        /// </summary>
        void AddPicture2ChecklistPunkt(object cevt)
        {
            if (TransitionGuard("DocumentKontrolleBaseController.SelectPics"))
                return;

            var entp = cevt as ChecklistEntryViewType;
            if (entp != null && entp.ResultId != null)
            {
                SelectPictures(entp.ResultId);
            }
            return;
        }
        #endregion

        #region ChecklistValidation
        /// <summary>
        /// The sender is the cell whose validity changed, and the error set is updated before the
        /// checklist's validity is recomputed. A SelectedChecklist must exist when this event
        /// fires.
        /// </summary>
        private void HandleCellValidChanged(object sender, bool isvalid, string errors)
        {
            if (isvalid)
                DocumentKontrolleBaseChecklistViewModel.SelectedChecklist.CellErrors.Remove(sender as CheckListEntryCellViewType);
            else
                DocumentKontrolleBaseChecklistViewModel.SelectedChecklist.CellErrors.Add(sender as CheckListEntryCellViewType);

            DocumentKontrolleBaseChecklistViewModel.SelectedChecklist.IsValid = ValidateCells(DocumentKontrolleBaseChecklistViewModel.SelectedChecklist.LoadedChecklist, isvalid);

            CallRootValidationHandler();
        }

        #endregion
        /// <summary>
        /// Only changes to IsSelected trigger the work below.
        /// </summary>
        private void AvailableChecklistDefinitionViewTypeChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                CallRootValidationHandler();
                SetChecklistReports(sender as AvailableChecklistDefinitionViewType);
                SetReports();               // re-validate reports
                UpdateCommands();           // enable or disable related commands
            }
        }

        /// <summary>
        /// The root is valid when every selected checklist is valid, and unselected checklists are
        /// ignored. Each invalid selected checklist adds its name, the generic message and one
        /// arrow line per error cell, with newlines in entry names replaced by spaces. For example,
        /// checklist A with error cells X and Y gives "A: msg", "  -&gt; X" and "  -&gt; Y".
        /// </summary>
        private void CallRootValidationHandler()
        {
            var defaultErrorMessage = i18N.Loc("ChecklistErrorInfoMsg");
            HandleViewModelValidChanged(DocumentKontrolleBaseChecklistViewModel,
                DocumentKontrolleBaseChecklistViewModel.AvailableChecklists.All((acl => acl.IsValid || !acl.IsSelected)),
                string.Join("\n", DocumentKontrolleBaseChecklistViewModel.AvailableChecklists
                    .Where(acl => !acl.IsValid && acl.IsSelected)
                    .Select(acl => acl.Name + ": " + defaultErrorMessage + "\n" + 
                        string.Join("\n", acl.CellErrors.Select(cell =>"  -> " + cell.Entry.Entry.Name.Replace('\n',' ')))))
                );
        }

        /// <summary>
        /// Returns the configured title width for the checklist's external id. A width of 0 counts
        /// as unset, and null comes back when there is no matching configuration.
        /// </summary>
        private int? GetUserTitelWidthForChecklist(string externalId)
        {
            if (ConfigurationService.GetUserSettings().UserChecklistConfigurations != null)
            {
                var userChecklistConfig = ConfigurationService.GetUserSettings().UserChecklistConfigurations.FirstOrDefault(conf => conf.ChecklistId == externalId);
                if (userChecklistConfig != null)
                {
                    if (userChecklistConfig.TitleWidth != 0)
                    {
                        return userChecklistConfig.TitleWidth;
                    }
                }
            }
            return null;
        }
    }
}
