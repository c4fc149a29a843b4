/*
 * Drives a step-by-step browser over catalog tree nodes (folders) and Kontrollpunkt entries that
 * belong to an Entnahmeplatz, held in the view model's BreadcrumpList (the path taken) and
 * LevelItems (what is shown). InitializeRootLevel resets the path to a single root entry and loads
 * its first level. DrillDown appends or trims the path for folders, and for points builds a path
 * string and hands the item on. JumpToLevel routes a breadcrumb click to one of these two.
 * ShowFilteredVerstoesse collects every point below the current path. Loads run on background
 * tasks, and their results are written back through a scheduler taken from the calling thread's
 * synchronization context, so these methods must be called from the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Waf.Applications;
using System.Collections.ObjectModel;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.ViewModels.Kontrolle;
using MobileClientXT.Persistence.Services;
using System.Threading.Tasks;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.EntityFramework;
using MobileClientXT.Persistence;
using MobileClientXT.Applications.Controllers.ControllerBase;

namespace MobileClientXT.Applications.Controllers.KontrolleControllers
{
    /// <summary>
    /// Also serves as IKontrollPunktAssistentService, so other parts can start the assistant for an
    /// entry and ask whether it has content.
    /// </summary>
    public class KontrollPunktAssistentController : BaseController, IKontrollPunktAssistentService
    {
        #region Private fields
        /// <summary>
        /// Created once in the constructor and never replaced; every command and load works on this
        /// single instance.
        /// </summary>
        private readonly KontrollPunktAssistentViewModel kontrollPunktAssistentViewModel;
        private readonly ICatalogEntryRepository catalogEntryRepository;
        private readonly DelegateCommand closeCommand;
        private readonly DelegateCommand drillDownCommand;
        private readonly DelegateCommand jumpToLevelCommand;
        private readonly DelegateCommand showTop10Command;
        private readonly DelegateCommand showFilteredCommand;
        /// <summary>
        /// Supplies fresh data contexts for the short-lived count queries in CheckHasChildren and
        /// HasEntries.
        /// </summary>
        private readonly IORMappingService orMappingService;
        #endregion

        #region Constructor
        /// <summary>
        /// The commands are created and assigned to the view model before the repositories are
        /// resolved. Nothing is loaded until a caller invokes InitializeRootLevel.
        /// </summary>
        public KontrollPunktAssistentController(CompositionContainer container)
            : base(container)
        {
            kontrollPunktAssistentViewModel = ViewFactoryService.CreateViewWithViewModel<KontrollPunktAssistentViewModel>();

            closeCommand = new DelegateCommand(CloseAssistent);
            // The command parameter is cast with as, so any parameter that is not an item becomes
            // null, and DrillDown then does nothing.
            drillDownCommand = new DelegateCommand(obj => DrillDown(obj as KontrollPunktAssistentItemViewType));
            jumpToLevelCommand = new DelegateCommand(JumpToLevel);
            showTop10Command = new DelegateCommand(ShowTop10Verstoesse);
            showFilteredCommand = new DelegateCommand(ShowFilteredVerstoesse);

            kontrollPunktAssistentViewModel.CloseCommand = closeCommand;
            kontrollPunktAssistentViewModel.DrillDownCommand = drillDownCommand;
            kontrollPunktAssistentViewModel.JumpToLevelCommand = jumpToLevelCommand;
            kontrollPunktAssistentViewModel.ShowTop10Command = showTop10Command;
            kontrollPunktAssistentViewModel.ShowFilteredCommand = showFilteredCommand;

            catalogEntryRepository = container.GetExportedValue<ICatalogEntryRepository>();
            orMappingService = container.GetExportedValue<IORMappingService>();

            // When the configuration changes, the deepest breadcrumb is reopened so the level is
            // rebuilt with the current user settings, such as the catalog order used for sorting.
            // On an empty path LastOrDefault yields null, and JumpToLevel ignores null.
            container.GetExportedValue<ConfigurationController>().ConfigurationChangedEvent +=
                (sender, args) =>
                {
                    if (kontrollPunktAssistentViewModel != null && kontrollPunktAssistentViewModel.BreadcrumpList != null)
                    {
                        JumpToLevel(kontrollPunktAssistentViewModel.BreadcrumpList.LastOrDefault());
                    }
                };
        }
        #endregion

        #region filter/sort
        /// <summary>
        /// Set from outside. ShowTop10Verstoesse reads it, and it is not recomputed here when the
        /// root changes.
        /// </summary>
        public List<KontrollPunkteCatalogEntry> Top10ForCurrentRoot { get; set; }

        //alle gefilterten verstösse
        private void ShowFilteredVerstoesse()
        {
            // With no root in the path there is nothing to filter, and LevelItems is left as it
            // is.
            if (kontrollPunktAssistentViewModel.BreadcrumpList.Count == 0)
            {
                return;
            }

            var taskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            // This new collection works as a token. The continuations below compare LevelItems
            // against it by reference, so results from a call the user has already navigated away
            // from are dropped.
            var levelItems = new ObservableCollection<KontrollPunktAssistentItemViewType>();
            kontrollPunktAssistentViewModel.LevelItems = levelItems;

            var folders = new List<KontrollpunktAssistentTreeNodeCatalogEntry>();
            // A single breadcrumb means the path holds only the root, whose id is an Entnahmeplatz
            // id rather than a tree node id, so the root nodes must be found through that entry.
            if (kontrollPunktAssistentViewModel.BreadcrumpList.Count == 1)
            {
                #region initial
                var currentRoot = kontrollPunktAssistentViewModel.BreadcrumpList.Last();
                var rootGetId = currentRoot.GetId();
                var rootItems = new List<KontrollPunktAssistentItemViewType>();
                var rootNodes = catalogEntryRepository.ListAll<KontrollpunktAssistentRootNodeCatalogEntry>((CatalogOrder)ConfigurationService.GetUserSettings().KontrollpunktCatalogOrder, false, r =>
                                    r.EntnahmeplatzCatalogEntries.Any(ep => ep.Id == rootGetId));
                if (rootNodes != null && rootNodes.Any())
                {
                    // Only the first linked root node is used, even if several are linked to the
                    // entry.
                    var rootId = rootNodes.FirstOrDefault().Id;
                    // Top-level folders that are not merged are collected here and searched in
                    // depth by the background tasks below.
                    folders.AddRange(catalogEntryRepository
                        .ListAll<KontrollpunktAssistentTreeNodeCatalogEntry>((CatalogOrder)ConfigurationService.GetUserSettings().KontrollpunktCatalogOrder, false,
                            tn => tn.ParentNode == null &&
                                !tn.MergeWithRoot &&
                                tn.RootNode != null &&
                                tn.RootNode.Id == rootId));
                    // Points of merged top-level folders are shown directly, sorted by Name when
                    // KontrollpunktCatalogOrder is 0 and by Code otherwise.
                    rootItems.AddRange(catalogEntryRepository.ListAll<KontrollpunktAssistentTreeNodeCatalogEntry>((CatalogOrder)ConfigurationService.GetUserSettings().KontrollpunktCatalogOrder, false,
                        tn =>
                            tn.ParentNode == null &&
                            tn.MergeWithRoot &&
                            tn.RootNode != null &&
                            tn.RootNode.Id == rootId)
                        .SelectMany(tn => tn.KontrollPunkteCatalogEntries).OrderBy(k => ConfigurationService.GetUserSettings().KontrollpunktCatalogOrder == 0 ? k.Name : k.Code)
                        .Select(kp => new KontrollPunktAssistentItemViewType(kp.Id, KontrollPunktAssistentItemType.kpaiKontrollpunkt, kp.Hervorhebung)
                        {
                            Name = kp.Name,
                            TextPreview = kp.VerstossText
                        }));
                }
                // Contains relies on the item type's equality to skip entries already added.
                foreach (var item in rootItems)
                {
                    if (!kontrollPunktAssistentViewModel.LevelItems.Contains(item))
                    {
                        kontrollPunktAssistentViewModel.LevelItems.Add(item);
                    }
                }
                #endregion
            }
            else
            {
                var selectedItem = kontrollPunktAssistentViewModel.BreadcrumpList.Last();
                // Below the root, the last breadcrumb is itself a tree node, so only that node's
                // subtree is searched.
                folders.Add(catalogEntryRepository.FindById<KontrollpunktAssistentTreeNodeCatalogEntry>(selectedItem.GetId()));
            }

            // Each folder gets its own task. The tasks can finish in any order, so the points are
            // appended in completion order, not in folder order.
            foreach (var kpatn in folders)
            {
                var loadTask = new Task<List<KontrollPunktAssistentItemViewType>>((param) =>
                {
                    // includeFolders false and firstLevel false make GetAllSubLevels return only
                    // points, gathered from every depth below the folder.
                    return GetAllSubLevels(param as KontrollpunktAssistentTreeNodeCatalogEntry, false, false);
                }, kpatn);
                var continueResult = loadTask.ContinueWith(task =>
                {
                    if (!ReferenceEquals(kontrollPunktAssistentViewModel.LevelItems, levelItems))
                    {
                        return;
                    }
                    foreach (var item in task.Result)
                    {
                        if (!kontrollPunktAssistentViewModel.LevelItems.Contains(item))
                        {
                            kontrollPunktAssistentViewModel.LevelItems.Add(item);
                        }
                    }
                },
                taskScheduler);
                loadTask.Start();
            }
            // This runs before the tasks finish; their items arrive in LevelItems afterwards.
            kontrollPunktAssistentViewModel.UpdateView();
        }

        //sucht rekursiv nach sublevel
        private List<KontrollPunktAssistentItemViewType> GetAllSubLevels(KontrollpunktAssistentTreeNodeCatalogEntry activeNode, bool includeFolders = true, bool firstLevel = true)
        {
            // A null node yields null, not an empty list.
            if (activeNode == null)
            {
                return null;
            }
            var items = new List<KontrollPunktAssistentItemViewType>();
            // Fetches only the direct children of activeNode, sorted by the configured catalog
            // order.
            var treeNodes = catalogEntryRepository.ListAll<KontrollpunktAssistentTreeNodeCatalogEntry>((CatalogOrder)ConfigurationService.GetUserSettings().KontrollpunktCatalogOrder, false,
                                tn => tn.ParentNode.Id == activeNode.Id);
            if (includeFolders)
            {
                // For each folder, CheckHasChildren runs twice, each time with its own data
                // context. HasChildren is also true for a folder with no subfolders that holds
                // points.
                items.AddRange(treeNodes
                    .Select(tn => new KontrollPunktAssistentItemViewType(tn.Id, KontrollPunktAssistentItemType.kpaiFolder)
                    {
                        Name = tn.Name,
                        HasChildren = CheckHasChildren(tn.Id) || tn.KontrollPunkteCatalogEntries.Any(),
                        HasSubFolder = CheckHasChildren(tn.Id),
                        TextPreview = tn.Description
                    }));
            }

            // The node's own points follow its subfolders in the result.
            if (activeNode.KontrollPunkteCatalogEntries != null && activeNode.KontrollPunkteCatalogEntries.Any())
            {
                items.AddRange(activeNode.KontrollPunkteCatalogEntries.OrderBy(k => ConfigurationService.GetUserSettings().KontrollpunktCatalogOrder == 0 ? k.Name : k.Code)
                    .Select(kp => new KontrollPunktAssistentItemViewType(kp.Id, KontrollPunktAssistentItemType.kpaiKontrollpunkt, kp.Hervorhebung)
                    {
                        Name = kp.Name,
                        TextPreview = kp.VerstossText
                    }));
            }


            // With firstLevel true the result covers one level only. Otherwise each child is
            // searched depth-first. For example, a node with points P1 and children A (points a1)
            // and B (points b1) yields P1, a1, b1 when folders are excluded.
            if (!firstLevel)
            {
                foreach (var subNode in treeNodes)
                {
                    items.AddRange(GetAllSubLevels(subNode, includeFolders, false));
                }
            }
            return items;
        }

        //zeigt alle top 10 der entnahmestelle
        private void ShowTop10Verstoesse(object obj)
        {
            // Cleared first, so LevelItems stays null when no top-10 list has been set. This also
            // discards any pending results from ShowFilteredVerstoesse.
            kontrollPunktAssistentViewModel.LevelItems = null;

            if (Top10ForCurrentRoot != null)
            {
                kontrollPunktAssistentViewModel.LevelItems = new ObservableCollection<KontrollPunktAssistentItemViewType>(
                    Top10ForCurrentRoot.Select(kp => new KontrollPunktAssistentItemViewType(kp.Id, KontrollPunktAssistentItemType.kpaiKontrollpunkt, kp.Hervorhebung)
                    {
                        Name = kp.Name,
                        TextPreview = kp.VerstossText
                    }));
            }
        }

        private void JumpToLevel(object obj)
        {
            // A breadcrumb at index 0 is the root and must be reloaded as an Entnahmeplatz. Any
            // other item is treated as a tree node.
            var item = obj as KontrollPunktAssistentItemViewType;
            if (item != null)
            {
                if (kontrollPunktAssistentViewModel.BreadcrumpList.IndexOf(item) == 0)
                {
                    // Only Id and Name are copied onto a new entry, which is just enough for
                    // InitializeRootLevel to rebuild the path.
                    var entnahmeplatz = new EntnahmeplatzCatalogEntry();
                    entnahmeplatz.Id = item.GetId();
                    entnahmeplatz.Name = item.Name;
                    InitializeRootLevel(entnahmeplatz, item.Name);
                }
                else
                {
                    // DrillDown trims the path back to this item if it is already in it, or
                    // appends it if it is not.
                    DrillDown(item);
                }
                kontrollPunktAssistentViewModel.UpdateView();
            }
        }

        #endregion

        public KontrollPunktAssistentViewModel ViewModel
        {
            get { return kontrollPunktAssistentViewModel; }
        }

        #region Public methods
        public void InitializeRootLevel(EntnahmeplatzCatalogEntry entry, string rootName, bool showTop10 = false)
        {
            // Clearing LevelItems first also makes pending ShowFilteredVerstoesse continuations
            // discard their results.
            kontrollPunktAssistentViewModel.LevelItems = null;
            kontrollPunktAssistentViewModel.BreadcrumpList.Clear();
            kontrollPunktAssistentViewModel.BreadcrumpList.Add(new KontrollPunktAssistentItemViewType(entry.Id, KontrollPunktAssistentItemType.kpaiFolder)
                {
                    Name = rootName,
                    AllNodesLoaded = !showTop10
                });
            // Special functions are turned off for the entry that stands for the whole site.
            kontrollPunktAssistentViewModel.AllowSpecialFunctions = !entry.IsGesamteBetriebsStaette;

            // Top-10 mode shows only the preset list and skips the tree load.
            if (showTop10)
            {
                ShowTop10Verstoesse(null);
                return;
            }

            var taskScheduler = TaskScheduler.FromCurrentSynchronizationContext();

            var loadTask = new Task<List<KontrollPunktAssistentItemViewType>>((param) =>
            {
                var items = new List<KontrollPunktAssistentItemViewType>();
                //folders and items on first level
                IList<KontrollpunktAssistentRootNodeCatalogEntry> rootNodes = new List<KontrollpunktAssistentRootNodeCatalogEntry>();
                // The whole-site entry is not linked to root nodes, so a single root node is
                // looked up by a fixed code instead.
                if (entry.IsGesamteBetriebsStaette)
                {
                    rootNodes.Add(catalogEntryRepository.FindByCode<KontrollpunktAssistentRootNodeCatalogEntry>("AB"));
                }
                else
                {
                    rootNodes = catalogEntryRepository.ListAll<KontrollpunktAssistentRootNodeCatalogEntry>((CatalogOrder)ConfigurationService.GetUserSettings().KontrollpunktCatalogOrder, false,
                                    r => r.EntnahmeplatzCatalogEntries.Any(ep => ep.Id == entry.Id));
                }

                if (rootNodes != null && rootNodes.Any())
                {
                    // As in ShowFilteredVerstoesse, only the first root node counts. Its normal
                    // top-level folders come first, then the points of merged folders, which are
                    // shown as if they sat on the root.
                    var rootId = rootNodes.FirstOrDefault().Id;
                    items.AddRange(catalogEntryRepository
                        .ListAll<KontrollpunktAssistentTreeNodeCatalogEntry>((CatalogOrder)ConfigurationService.GetUserSettings().KontrollpunktCatalogOrder, false,
                            tn => tn.ParentNode == null &&
                                !tn.MergeWithRoot &&
                                tn.RootNode != null &&
                                tn.RootNode.Id == rootId)
                        .Select(tn => new KontrollPunktAssistentItemViewType(tn.Id, KontrollPunktAssistentItemType.kpaiFolder)
                        {
                            Name = tn.Name,
                            HasChildren = CheckHasChildren(tn.Id) || tn.KontrollPunkteCatalogEntries.Any(),
                            HasSubFolder = CheckHasChildren(tn.Id),
                            TextPreview = tn.Description
                        }));
                    items.AddRange(catalogEntryRepository.ListAll<KontrollpunktAssistentTreeNodeCatalogEntry>((CatalogOrder)ConfigurationService.GetUserSettings().KontrollpunktCatalogOrder, false,
                        tn =>
                            tn.ParentNode == null &&
                            tn.MergeWithRoot &&
                            tn.RootNode != null &&
                            tn.RootNode.Id == rootId)
                        .SelectMany(tn => tn.KontrollPunkteCatalogEntries).OrderBy(k => ConfigurationService.GetUserSettings().KontrollpunktCatalogOrder == 0 ? k.Name : k.Code)
                        .Select(kp => new KontrollPunktAssistentItemViewType(kp.Id, KontrollPunktAssistentItemType.kpaiKontrollpunkt, kp.Hervorhebung)
                        {
                            Name = kp.Name,
                            TextPreview = kp.VerstossText
                        }));
                }
                return items;

            }, entry);
            var continueResult = loadTask.ContinueWith(task =>
            {
                // Unlike ShowFilteredVerstoesse, this replaces LevelItems without checking whether
                // a newer load has started since.
                kontrollPunktAssistentViewModel.LevelItems = new ObservableCollection<KontrollPunktAssistentItemViewType>(task.Result);
            },
            taskScheduler);
            loadTask.Start();
        }

        public bool IsTreeInitializedForEntry(EntnahmeplatzCatalogEntry entry)
        {
            // True only when the root breadcrumb is this entry, the full tree was requested (not
            // top-10), and the asynchronous load has already filled LevelItems. It returns false
            // while that load is still running.
            return kontrollPunktAssistentViewModel != null &&
                kontrollPunktAssistentViewModel.BreadcrumpList != null &&
                kontrollPunktAssistentViewModel.BreadcrumpList.Count > 0 &&
                kontrollPunktAssistentViewModel.BreadcrumpList.FirstOrDefault().GetId().Equals(entry.Id) &&
                kontrollPunktAssistentViewModel.BreadcrumpList.FirstOrDefault().AllNodesLoaded &&
                kontrollPunktAssistentViewModel.LevelItems != null &&
                kontrollPunktAssistentViewModel.LevelItems.Count > 0;
        }

        //eine ebene tiefer
        private void DrillDown(KontrollPunktAssistentItemViewType item)
        {
            if (item != null)
            {
                if (item.GetItemType() == KontrollPunktAssistentItemType.kpaiFolder)
                {
                    var breadcrumbList = kontrollPunktAssistentViewModel.BreadcrumpList;
                    // IndexOf uses the item's equality, so an item with the same identity as a
                    // breadcrumb counts as already in the path.
                    var currentItemIndex = breadcrumbList.IndexOf(item);
                    if (currentItemIndex > -1)
                    {
                        // Removes every breadcrumb after the clicked one, from the end backwards.
                        // For example, [Root, A, B, C] with A clicked at index 1 removes index 3
                        // and then index 2, leaving [Root, A].
                        for (var index = breadcrumbList.Count - 1; index > currentItemIndex; index--)
                        {
                            breadcrumbList.RemoveAt(index);
                        }
                    }
                    else
                    {
                        kontrollPunktAssistentViewModel.BreadcrumpList.Add(item);
                    }

                    var taskScheduler = TaskScheduler.FromCurrentSynchronizationContext();

                    var loadTask = new Task<List<KontrollPunktAssistentItemViewType>>((param) =>
                    {
                        var id = (param as KontrollPunktAssistentItemViewType).GetId();
                        var activeNode = catalogEntryRepository.FindById<KontrollpunktAssistentTreeNodeCatalogEntry>(id);
                        // firstLevel keeps its default of true here, so only the node's direct
                        // subfolders and its own points are shown.
                        return GetAllSubLevels(activeNode, true);
                    }, item);
                    var continueResult = loadTask.ContinueWith(task => kontrollPunktAssistentViewModel.LevelItems = new ObservableCollection<KontrollPunktAssistentItemViewType>(task.Result),
                        taskScheduler);
                    loadTask.Start();
                }
                else
                {
                    // A point ends the navigation. Its path is built from the breadcrumb names
                    // plus its own name, for example Root;A;Point, and is stored on the item.
                    var pathList = new List<string>();
                    if (kontrollPunktAssistentViewModel.BreadcrumpList != null)
                    {
                        pathList.AddRange(kontrollPunktAssistentViewModel.BreadcrumpList.Select(kpItem => kpItem.Name));
                    }
                    pathList.Add(item.Name);
                    item.Path = string.Join(";", pathList);

                    // The chosen point is passed on only when a handler has been set; otherwise
                    // the selection has no effect here.
                    if (ContinueWithObjectAction != null)
                    {
                        ContinueWithObjectAction.Invoke(item);
                    }
                }
            }
        }

        //check ob hat unterknoten
        private bool CheckHasChildren(string id)
        {
            var hasChildren = false;
            // Each call uses and disposes its own data context, separate from
            // catalogEntryRepository.
            using (var unitOfWork = new UnitOfWork(orMappingService.GetNewDataContext()))
            {
                // Counts the tree nodes whose parent has this id; any count above zero means the
                // node has subfolders.
                hasChildren = unitOfWork.Repository<KontrollpunktAssistentTreeNodeCatalogEntry>().Count(tn =>
                    tn.ParentNode.Id == id) > 0;
            }
            return hasChildren;
        }

        //check für einstig eines kontrollpunkteassistenten
        public bool HasEntries(EntnahmeplatzCatalogEntry entry)
        {
            var hasEntries = false;
            using (var unitOfWork = new UnitOfWork(orMappingService.GetNewDataContext()))
            {
                // The whole-site entry always counts as having entries. Any other entry needs at
                // least one root node linked to it.
                hasEntries = !entry.IsGesamteBetriebsStaette ? unitOfWork.Repository<KontrollpunktAssistentRootNodeCatalogEntry>().Count(r => r.EntnahmeplatzCatalogEntries.Any(ep => ep.Id == entry.Id)) > 0 : true;
            }
            return hasEntries;
        }
        #endregion

        #region Private methods
        private void CloseAssistent()
        {
            // Closing only calls the leave callback when it is set. The view model's path and
            // items are left as they are, so IsTreeInitializedForEntry can still report the tree
            // as loaded afterwards.
            if (AfterLeaveAction != null)
            {
                AfterLeaveAction();
            }
        }
        #endregion
    }
}
