/*
 * Runs a modal dialog that browses legal norms and their text sections in a tree, shows the
 * selected section's HTML in a web browser control, and lists its linked violations and
 * cross-references. SearchEntries rebuilds the tree root from repository queries according to the
 * search text, the persisted filter settings or a catalog entry passed to ShowDialog. Selecting a
 * tree node loads its HTML, highlights elements and search words with HtmlAgilityPack, wraps it in
 * embedded header and footer HTML, and loads the related lists on background tasks whose results
 * are applied on the UI thread. FocusNodeByKey walks the tree's flat node list, expanding
 * ancestors until the node for a key is reached; jumps from references and history use it after
 * resetting the tree. Settings are read from an XML file in the user settings directory in the
 * constructor and written back when the window closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Navigation;
using HtmlAgilityPack;
using ICSharpCode.TreeView;
using MahApps.Metro.Controls;
using MobileClientXT.Applications.ViewModels.Rechtsnormen;
using MobileClientXT.Applications.Views.Rechtsnormen;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Rechtsnormen;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Repositories.EntityFramework;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Presentation.Services;
using MobileClientXT.UI.Shared.CatalogEntryTree;
using HTMLDocument = mshtml.HTMLDocument;

namespace MobileClientXT.Presentation.Views.Rechtsnormen
{
    /// <summary>
    /// Interaction logic for RechtsnormenViewerWindow.xaml
    /// </summary>
    public partial class RechtsnormenViewerWindow : MetroWindow, IRechtsnormenViewerView
    {
        /// <summary>
        /// File name of the serialized viewer settings; LoadSettings and SaveSettings combine it
        /// with the user settings directory.
        /// </summary>
        private const string SETTINGS_FILENAME = "rechtsnormen-settings.xml";


        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly IConfigurationService configurationService;
        private readonly IMessageWindowService messageWindowService;
        private readonly IRechtsnormRepository rechtsnormRepository;
        private readonly IRechtsnormTextRepository rechtsnormTextRepository;

        /// <summary>
        /// Embedded HTML placed before and after each section's HTML when it is loaded into the
        /// browser.
        /// </summary>
        private string headerHtml;
        private string footerHtml;
        /// <summary>
        /// Catalog entry passed to ShowDialog; when set, the tree shows only texts linked to it,
        /// its violation keys are highlighted, and the last selected key is not saved on close.
        /// </summary>
        private KontrollPunkteCatalogEntry filterKontrollPunkteCatalogEntry;
        /// <summary>
        /// Set by SelectAndFocusNode before the selection changes, so LoadRechtsnormTextItem (run
        /// from the selection event) can highlight the element with this id inside the section's
        /// HTML.
        /// </summary>
        private string subKeyToHighLight;
        /// <summary>
        /// Base window size at scale factor 1; ScaleUIByFactor multiplies it and caps it at the
        /// screen work area.
        /// </summary>
        private int orgHeight = 800;
        private int orgWidth = 1200;
        /// <summary>
        /// Replaced by the deserialized file in LoadSettings when one exists; the filter popup
        /// binds to this instance, so its toggles edit it directly.
        /// </summary>
        private RechtsnormenViewerSettings settings = new RechtsnormenViewerSettings();

        /// <summary>
        /// Becomes true once the saved key has been restored, so the browser's Loaded event
        /// restores it only once.
        /// </summary>
        private bool loaded;

        /// <summary>
        /// Section last loaded into the browser; WebBrowser_OnLoadCompleted scrolls to the element
        /// whose id equals its key.
        /// </summary>
        private  RechtsnormText current; 

        public RechtsnormenViewerWindow(IConfigurationService configurationService,
                                          IMessageWindowService messageWindowService,
                                          IRechtsnormRepository rechtsnormRepository,
                                          IRechtsnormTextRepository rechtsnormTextRepository)
        {
            InitializeComponent();
            this.configurationService = configurationService;
            this.messageWindowService = messageWindowService;
            this.rechtsnormRepository = rechtsnormRepository;
            this.rechtsnormTextRepository = rechtsnormTextRepository;

            headerHtml = LoadResource("Views.Rechtsnormen.header.html");
            footerHtml = LoadResource("Views.Rechtsnormen.footer.html");

            // Must run after InitializeComponent, because it assigns the data context of the
            // filter popup created there.
            LoadSettings();
        }

        private RechtsnormenViewerViewModel ViewModel
        {
            get { return ViewHelper.GetMobilViewModel<RechtsnormenViewerViewModel>(this); }
        }

        public void ShowDialog(object owner, KontrollPunkteCatalogEntry entry = null)
        {
            // Any non-Window owner becomes null, leaving the dialog without an owner.
            Owner = owner as Window;
            ScaleUIByFactor(configurationService.GetUserSettings().UIScaleFactor);
            filterKontrollPunkteCatalogEntry = entry;
            // Blocks until the window closes; OnLoaded then builds the tree using the filter entry
            // stored just above.
            ShowDialog();
        }

        private void RechtsnormenViewerWindow_OnClosing(object sender, CancelEventArgs e)
        {
            var currentNode = TreeViewMain.SelectedItem as SharpTreeNode;
            // The key is saved only when the dialog was not opened for a catalog entry, so a
            // filtered view does not overwrite the position restored next time.
            if (currentNode != null && filterKontrollPunkteCatalogEntry == null)
                settings.SelectedKey = (( currentNode.Model as IRechtsnormEntry).Key);

            SaveSettings();
        }


        public void ScaleUIByFactor(float factor)
        {
            // Example: with factor 1.5 the height is 800 × 1.5 = 1200, but on a work area 1000
            // pixels high it becomes 1000; the content itself is scaled by the full factor either
            // way.
            Height = Math.Min(orgHeight * factor, SystemParameters.WorkArea.Height);
            Width = Math.Min(orgWidth * factor, SystemParameters.WorkArea.Width);
            uiScaler.ScaleX = factor;
            uiScaler.ScaleY = factor;
        }

        private void RechtsnormenViewerWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            TreeViewMain.ShowRoot = false;
            TreeViewMain.ShowRootExpander = false;

            // Initial fill: with a catalog entry the tree shows its linked texts, otherwise the
            // saved settings decide between favourites and the plain top-level norms, since the
            // text is null.
            SearchEntries(null, settings, filterKontrollPunkteCatalogEntry);

            // Builds the summary of active filters shown next to the search box.
            UpdateFilterText(null, e);
        }


        private void WebBrowser_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (!loaded)
            {
                // Without a saved key nothing is selected and the flag stays false.
                if (!string.IsNullOrEmpty(settings.SelectedKey))
                {
                    loaded = true;
                    FocusNodeByKey(settings.SelectedKey);
                }
            }
        }

        /// <summary>
        /// Finds the node for key by scanning the flat list of visible tree nodes from the top and
        /// expanding each node whose key lies on the path to key. Expanding a node inserts its
        /// children right after it in that list, and Count is read again each pass, so the scan
        /// reaches them next. It stops at the exact key or at a path node without children; in the
        /// latter case key is passed on so the matching element inside that node's HTML is
        /// highlighted.
        /// </summary>
        private void FocusNodeByKey(string key)
        {
            var rechtsnorms = this.rechtsnormRepository.ListAll();
            // The first non-root norm whose key is a prefix of key followed by "/"; for key
            // "A/B/C" a norm "A" matches, but a norm "A/B/CD" does not.
            Rechtsnorm userInTopLevel = rechtsnorms.FirstOrDefault(rn => rn.RechtsnormTyp != RechtsnormTyp.Root && key.StartsWith(rn.Key + "/"));

            var sharpTreeNodeViews = this.TreeViewMain.ItemsSource as IList;

            if (sharpTreeNodeViews != null)
            {
                Boolean DONE = false;
                int index = 0;

                while (!DONE)
                {
                    SharpTreeNode topNodeWithRechtsnormAsData = null;
                    try
                    {
                        // An index outside the list throws here; the error is logged and the scan
                        // ends.
                        topNodeWithRechtsnormAsData = sharpTreeNodeViews[index] as SharpTreeNode;
                    }
                    catch (Exception ex)
                    {
                        logger.Error("Error getting node", ex);
                        break;
                    }

                    if (topNodeWithRechtsnormAsData != null)
                    {
                        var sharpTreeView = topNodeWithRechtsnormAsData;

                        IRechtsnormEntry rechtsnormInTopLevel = sharpTreeView.Model as IRechtsnormEntry;

                        if (rechtsnormInTopLevel != null)
                        {
                            Rechtsnorm realRechtsnorm = rechtsnormInTopLevel as Rechtsnorm;
                            // Root-type nodes are only grouping levels: they are expanded when the
                            // norm found above sits under them (its parent key equals or starts
                            // with their key), and collapsed otherwise.
                            if (userInTopLevel != null && realRechtsnorm != null && (realRechtsnorm.RechtsnormTyp == RechtsnormTyp.Root))
                            {
                                sharpTreeView.IsExpanded = (userInTopLevel.ParentKey != null && userInTopLevel.ParentKey.StartsWith(rechtsnormInTopLevel.Key + "/")) || userInTopLevel.ParentKey == rechtsnormInTopLevel.Key;
                            }
                            else if (RechtsnormTreeUtils.IsKeyInPath(rechtsnormInTopLevel.Key, key))
                            {
                                sharpTreeView.IsExpanded = true;
                                // Stops at the exact match or at a leaf on the path; for a leaf
                                // the full key is kept as the sub-key so the element with that id
                                // inside its HTML is highlighted.
                                if (string.Equals(rechtsnormInTopLevel.Key, key) || !sharpTreeView.Children.Any())
                                {
                                    DONE = true;
                                    SelectAndFocusNode(sharpTreeView, string.Equals(rechtsnormInTopLevel.Key, key) ? null : key);
                                }
                            }
                        }
                    }
                    index++;
                    // Reaching the end of the flat list without a match leaves the selection
                    // unchanged.
                    if (index >= sharpTreeNodeViews.Count)
                        return;
                }
            }
        }

        /// <summary>
        /// Selektiert einen bestimmten Knoten im Baum
        /// </summary>
        /// <param name="node">selektierter Knoten</param>
        /// <param name="highlightSubKey"></param>
        private void SelectAndFocusNode(SharpTreeNode node, string highlightSubKey)
        {
            // Must be set before SelectedItem, because assigning SelectedItem raises the selection
            // event that reads this field.
            subKeyToHighLight = highlightSubKey;

            this.TreeViewMain.SelectedItem = node;

            this.TreeViewMain.FocusNode(node);
        }

        private void BtnAbort_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void TreeViewMain_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                // Only the first added item is used; any node that is not a text node gives null
                // and clears the view in LoadRechtsnormTextItem.
                RechtsnormTextTreeNode item = e.AddedItems[0] as RechtsnormTextTreeNode;
                LoadRechtsnormTextItem(item);
            }
            else
            {
                WebBrowser.Navigate("about:blank");
            }
        }

        /// <summary>
        /// Shows one text section: updates the view model, starts the background loads of
        /// violations and references, and builds the HTML shown. Highlights are applied in order:
        /// catalog-entry violation keys or the focus sub-key first, then the search words, then the
        /// header and footer are added. A null item resets every list in the view model and shows
        /// an empty body.
        /// </summary>
        private void LoadRechtsnormTextItem(RechtsnormTextTreeNode item)
        {
            if (item != null)
            {
                ViewModel.SelectedRechtsnormText = item.Entry;

                LoadLinkedVerstoesse(item.Entry);
                LoadVerweise(item.Entry);

                // Stored before navigating so WebBrowser_OnLoadCompleted can find the element to
                // scroll to.
                current = item.Entry;
               

                string html = item.Entry.HtmlContent;
                var parent = item.Entry.Parent;

                if (filterKontrollPunkteCatalogEntry != null)
                {
                    // Every violation linked to the filter catalog entry is looked up, and each
                    // one's key is highlighted in turn, so several elements can be marked.
                    var verstosses = rechtsnormTextRepository.FindRechtsnormTextVerstossByVerstosses(filterKontrollPunkteCatalogEntry);
                    if (verstosses != null && verstosses.Any())
                    {
                        foreach (var rechtsnormTextVerstoss in verstosses)
                        {
                            html = HighlightElement(rechtsnormTextVerstoss.Key, html);
                        }

                    }
                }
                else if (!string.IsNullOrEmpty(subKeyToHighLight))
                {
                    html = HighlightElement(subKeyToHighLight, html);
                }

                html = HighlightSearchText(html, TextBoxSearch.Text);

                WebBrowser.NavigateToString(headerHtml + html + footerHtml);
            }
            else
            {
                ViewModel.SelectedRechtsnormText = null;
                ViewModel.LinkedVerstoesse = new List<RechtsnormTextVerstoss>();
                ViewModel.VerweisAufListe = new List<RechtsnormTextVerweis>();
                ViewModel.VerweisVonListe = new List<RechtsnormTextVerweis>();

                WebBrowser.NavigateToString(headerHtml + "<body></body>" + footerHtml);
            }
        }

        private void WebBrowser_OnLoadCompleted(object sender, NavigationEventArgs e)
        {
            if (current == null) return;

            HTMLDocument idoc = WebBrowser.Document as HTMLDocument;

            if (idoc != null)
            {
                // Element ids in the section HTML are matched against the section's key, so this
                // scrolls the section itself into view.
                var element = idoc.getElementById(current.Key);

                if (element != null)
                {
                    element.scrollIntoView(Missing.Value);
                }
            }
        }

        private void LoadLinkedVerstoesse(RechtsnormText rechtsnormText)
        {
            // Loads the violations linked to a section on a background task and assigns them to
            // the view model on the UI thread.
            if (rechtsnormText != null)
            {
                string searchText = null;

                // The text box is read here on the UI thread; the background lambda below only
                // uses the captured string.
                if (settings.SearchKontrollpunkte)
                {
                    searchText = TextBoxSearch.Text;
                }

                RunAsyncAndUpdateUi(() =>
                               {
                                   // includeChilds is the negation of HasChildren for this text.
                                   IEnumerable<RechtsnormTextVerstoss> rtVerstosses = rechtsnormTextRepository.FindRechtsnormTextVerstossByKey(rechtsnormText.Key, includeChilds: !rechtsnormTextRepository.HasChildren(rechtsnormText));

                                   if (!string.IsNullOrEmpty(searchText))
                                       rtVerstosses = rtVerstosses.Where(rt => searchText.ContainsWords(rt.KontrollPunkt.Name, true) || searchText.ContainsWords(rt.KontrollPunkt.VerstossText, true));

                                   foreach (var rtVerstoss in rtVerstosses)
                                   {
                                       if (!string.IsNullOrEmpty(rtVerstoss.Key))
                                       {
                                           // Keys with more than two segments lose the first two;
                                           // for example "a/b/c/d" becomes "c/d", while "a/b" is
                                           // kept unchanged.
                                           var keys = rtVerstoss.Key.Split('/');
                                           if (keys.Length > 2)
                                           {
                                               rtVerstoss.Key = string.Join("/", keys.Skip(2));
                                           }
                                       }
                                   }

                                   return rtVerstosses.ToList();
                               },
                               l =>
                               {
                                   ViewModel.LinkedVerstoesse = l;
                               });
            }
        }

        /// <summary>
        /// Starts two independent background loads: references keyed by the section as source and
        /// by the section as destination.
        /// </summary>
        private void LoadVerweise(RechtsnormText rechtsnormText)
        {
            var getrechtsnormText = rechtsnormText;
            if (getrechtsnormText != null)
            {
                LoadVerweiseAsync(getrechtsnormText, l => ViewModel.VerweisAufListe = l,
                    VerweisKeyField.vkSource);

                LoadVerweiseAsync(getrechtsnormText,
                    (l) =>
                    {
                        // Destination-side references are split by IsOwi into two lists: entries
                        // with IsOwi set go to RechtsfolgeListe, the rest to VerweisVonListe.
                        ViewModel.VerweisVonListe = l.Where(rv => !rv.IsOwi).ToList();
                        ViewModel.RechtsfolgeListe = l.Where(rv => rv.IsOwi).ToList();
                    }
                    , VerweisKeyField.vkDest);
            }
        }

        private void LoadVerweiseAsync(RechtsnormText rechtsnormText, Action<List<RechtsnormTextVerweis>> setterAction, VerweisKeyField vk)
        {
            RunAsyncAndUpdateUi(() =>
            {
                List<string> irrelevantDueToEmptyKeys;
                // Keys of references whose targets were not found are returned in the out list and
                // only logged.
                List<RechtsnormTextVerweis> destRtVerweise = rechtsnormTextRepository.FindRechtsnormTextVerweisByKey(rechtsnormText.Key, includeChilds: !rechtsnormTextRepository.HasChildren(rechtsnormText), missingLinks: out irrelevantDueToEmptyKeys, keyField: vk);
                if (irrelevantDueToEmptyKeys.Count > 0)
                {
                   logger.Warn("Verweisziele (SOURCE->DEST) nicht gefunden: " + string.Join("; ", irrelevantDueToEmptyKeys));
                }
                return destRtVerweise;
            },
            setterAction
            );
        }

        /// <summary>
        /// Runs longRunningFunc on the thread pool and passes its result to completedAction on the
        /// synchronization context of the caller. It must be called from the UI thread so that
        /// context is the dispatcher's.
        /// </summary>
        private void RunAsyncAndUpdateUi<TResult>(Func<TResult> longRunningFunc, Action<TResult> completedAction)
        {
            TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            Task<TResult> backgroundTask = new Task<TResult>(longRunningFunc);

            // The continuation is attached before Start so it is in place before the task can
            // finish.
            backgroundTask.ContinueWith(t =>
            {
                if (t.IsCompleted)
                {
                    completedAction(t.Result);
                }
            }, uiScheduler);
            
            backgroundTask.Start();
        }

        private void ButtonSearchEntries_OnClick(object sender, RoutedEventArgs e)
        {
            SearchEntries(TextBoxSearch.Text, settings);
        }

        private void TextBoxSearch_OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter) return;
            SearchEntries(TextBoxSearch.Text, settings);
            e.Handled = true;
        }

        /// <summary>
        /// Rebuilds the tree. Precedence: a catalog entry with an id searches by its catalog id;
        /// otherwise, unless norm search is on, favourites (text optional) or a non-empty text
        /// search fill searchResults. With norm search on, or with no text and no favourites,
        /// searchResults stays null and whole norms are listed instead. Any search result expands
        /// the tree and selects the first visible node whose key is among the results.
        /// </summary>
        private void SearchEntries(string text, RechtsnormenViewerSettings viewerSettings, KontrollPunkteCatalogEntry entry = null)
        {
            // The hit count is cleared first and set again only when searchResults is non-null.
            ViewModel.AnzTreffer = "";
            List<RechtsnormText> searchResults = null;

            if (entry != null && !string.IsNullOrEmpty(entry.Id))
            {
                var crit = new RechtsnormTextSearchCriteria() { KontrollPunktCatalogId = entry.Id };
                searchResults = rechtsnormTextRepository.FindBySearchCriteria(crit);
            }
            else if (!viewerSettings.SearchNorm)
            {
                if (viewerSettings.SearchFavoriten)
                {
                    var crit = new RechtsnormTextSearchCriteria() { SearchText = text, SearchFavoriten = true };
                    searchResults = rechtsnormTextRepository.FindBySearchCriteria(crit);
                }
                else if (!string.IsNullOrEmpty(text))
                {
                    var crit = new RechtsnormTextSearchCriteria()
                    {
                        SearchText = text,
                        SearchVerstoesse = viewerSettings.SearchKontrollpunkte
                    };

                    searchResults = rechtsnormTextRepository.FindBySearchCriteria(crit);
                }
            }

            TreeViewMain.Root = new InlineRootNode(l =>
            {
                IEnumerable<Rechtsnorm> rnFiltered = null;
                var relevantRootRn = rechtsnormRepository.ListAll();
                if (searchResults == null)
                {
                    // Norm search keeps norms whose short name contains the text's words, limited
                    // to the enabled norm types and sorted by key.
                    if (viewerSettings.SearchNorm && !string.IsNullOrEmpty(text))
                    {
                        rnFiltered =
                            FilterByNormTyp(relevantRootRn.Where(rn => text.ContainsWords(rn.ShortName, true)), viewerSettings)
                                .OrderBy(rn => rn.Key);
                    }
                    else
                    {
                        // With no search the tree shows only norms whose parent key is "0", sorted
                        // by position.
                        rnFiltered = relevantRootRn.Where(rn => rn.ParentKey == "0").OrderBy(e => e.Pos);
                    }
                }
                else
                {
                    // Counts distinct result keys; results with keys "A/1", "A/1" and "A/2" show
                    // "Treffer: 2".
                    ViewModel.AnzTreffer = string.Format("Treffer: {0}", new HashSet<string>(searchResults.Select(sr => sr.Key)).Count);
                    rnFiltered = FilterByNormTyp(relevantRootRn, viewerSettings).OrderBy(rn => rn.Key);
                }

                foreach (var rn in rnFiltered)
                {
                    string rnKey = rn.Key;
                    // With results, a norm is listed only if at least one result key starts with
                    // the norm's key; without results every filtered norm is listed.
                    if (searchResults == null || (searchResults != null && searchResults.Any( sr => sr.Key != null && sr.Key.StartsWith(rnKey))))
                        l.Add(new RechtsnormTreeNode(rn, rechtsnormTextRepository, searchResults, relevantRootRn));
                    
                }
            });

            if (searchResults != null)
            {
                // Expansion makes the result nodes part of the flat list searched below.
                ExpandAll();
            }

            if (this.TreeViewMain.Items.Count > 0 && searchResults != null && searchResults.Any())
            {
                var treeViewMainItemsSource = this.TreeViewMain.ItemsSource as IList;
                if (treeViewMainItemsSource != null)
                {
                    foreach (var item in treeViewMainItemsSource)
                    {
                        var snode = item as SharpTreeNode;
                        // Nodes are checked in flat-list order, so the first match from the top is
                        // selected and the loop ends.
                        if (snode != null && searchResults.Any(sr => sr.Key == (snode.Model as IRechtsnormEntry).Key))
                        {
                            SelectAndFocusNode(snode, null);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps EU norms when EU search is enabled and national norms when national search is
        /// enabled; with both flags off the result is empty, and other norm types are never kept.
        /// </summary>
        private IEnumerable<Rechtsnorm> FilterByNormTyp(IEnumerable<Rechtsnorm> baseList, RechtsnormenViewerSettings viewerSettings)
        {
            return
                baseList.Where(
                    rn =>
                        (viewerSettings.SearchEuRecht && rn.RechtsnormTyp == RechtsnormTyp.Eu) ||
                        (viewerSettings.SearchNationalesRecht && rn.RechtsnormTyp == RechtsnormTyp.National));
        }

        private void ExpandAll()
        {
            ListUtils.ForEach(TreeViewMain.Root.Descendants(),
                    node =>
                    {
                        node.IsExpanded = true;
                    });
        }


        /// <summary>
        /// Suche nach Elementen und setze den Highlight
        /// </summary>
        /// <param name="key"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        private string HighlightElement(string key, string input)
        {
            string result = "";
            try
            {
                var doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(input);

                var element = doc.GetElementbyId(key);

                if (element != null && element.NextSibling != null)
                {
                    HtmlNode paraphraseToHighlight = NextElementSibling(element);
                    if (paraphraseToHighlight != null
                        && paraphraseToHighlight.Name == "p")
                    {
                        paraphraseToHighlight.Attributes.Add("style", "background:LemonChiffon;");
                    }
                    else if (element.ParentNode != null)
                    {
                        element.ParentNode.Attributes.Add("style", "background:LemonChiffon;");
                    }
                }

                result = doc.DocumentNode.OuterHtml;
            }
            catch (Exception e)
            {
                logger.Error("Error parsing HTML", e);
            }

            return result;
        }

        private HtmlNode NextElementSibling(HtmlNode node)
        {
            var sibling = node.NextSibling;
            // Skips text and comment nodes, so whitespace between tags does not hide the following
            // element; null is returned when no element follows.
            while (sibling != null && sibling.NodeType != HtmlNodeType.Element)
            {
                sibling = sibling.NextSibling;
            }
            return sibling;
        }

        /// <summary>
        /// Suche nach dem Suchtext und setzen es in den Html-Text
        /// </summary>
        /// <param name="html"></param>
        /// <param name="searchText"></param>
        /// <returns></returns>
        private string HighlightSearchText(string html, string searchText)
        {
            var res = html;
            if (string.IsNullOrEmpty(searchText)) return res;

            try
            {
                var doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(html);

                // The XPath selects only text nodes with non-whitespace content, so tags and
                // attribute values are not altered.
                var textNodes = doc.DocumentNode.SelectNodes("//text()[normalize-space()]");

                foreach (var htmlNode in textNodes)
                {
                    var innerText = htmlNode.InnerText;

                    if (!string.IsNullOrEmpty(innerText))
                    {
                        // Text kann mehrfach auftauchen
                        string[] searchWords = searchText.SplitNoEmptyResults(' ');

                        var alreadyProcessed = new List<string>();
                        var foundWords = new List<string>();
                        foreach (var searchWord in searchWords)
                        {
                            var indexes = AllIndexesOf(innerText, searchWord);

                            foundWords.AddRange(indexes.Select(i => innerText.Substring(i, searchWord.Length)));
                        }

                        foreach(var foundWord in foundWords)
                        {
                            // Each distinct form is replaced once: Replace already covers all its
                            // occurrences, and a second pass would wrap the inserted spans again.
                            if (!alreadyProcessed.Contains(foundWord))
                            {
                                innerText = innerText.Replace(foundWord,
                                   "<span style=\"background:LightSalmon;\">" + foundWord + "</span>");

                                alreadyProcessed.Add(foundWord);
                            }
                        }

                        ((HtmlTextNode)htmlNode).Text = innerText;
                    }
                }

                res = doc.DocumentNode.OuterHtml;
            }
            catch (Exception ex)
            {
                logger.Error("Error parsing HTML", ex);
            }

            return res;
        }

        /// <summary>
        /// Suche in einem String nach allen Vorkommnissen von value
        /// </summary>
        /// <param name="str"></param>
        /// <param name="value"></param>
        /// <returns>Liste mit den gefundenen Indexen</returns>
        private static List<int> AllIndexesOf(string str, string value)
        {
            if (String.IsNullOrEmpty(value))
                throw new ArgumentException("the string to find may not be empty", "value");

            List<int> indexes = new List<int>();

            for (int index = 0; ; index += value.Length)
            {
                index = str.IndexOf(value, index, StringComparison.CurrentCultureIgnoreCase);

                if (index == -1)
                    return indexes;

                indexes.Add(index);
            }
        }

        private void ButtonNextEntry_OnClick(object sender, RoutedEventArgs e)
        {
            var currentNode = TreeViewMain.SelectedItem as SharpTreeNode;
            MoveToNode(currentNode, true);
        }

        private void ButtonPrevEntry_OnClick(object sender, RoutedEventArgs e)
        {
            var currentNode = TreeViewMain.SelectedItem as SharpTreeNode;
            MoveToNode(currentNode, false);
        }

        /// <summary>
        /// Moves the selection one place up or down in the flat list of visible nodes; at either
        /// end, or with no current node, nothing changes.
        /// </summary>
        private void MoveToNode(SharpTreeNode item, bool next)
        {
            if (item != null)
            {
                SharpTreeNode nextNode = null;

                var sharpTreeNodeViews = this.TreeViewMain.ItemsSource as IList;
                if (sharpTreeNodeViews != null)
                {
                    if (next)
                    {
                        // Expanding the current node first puts its first child directly after it,
                        // so "next" steps into a section before moving on to its siblings.
                        item.IsExpanded = true;
                        var currIndex = sharpTreeNodeViews.IndexOf(item);
                        currIndex++;

                        nextNode = (currIndex < sharpTreeNodeViews.Count) ?
                            sharpTreeNodeViews[currIndex] as SharpTreeNode : null;
                    }
                    else
                    {
                        var currIndex = sharpTreeNodeViews.IndexOf(item);
                        currIndex--;

                        nextNode = (currIndex > - 1) ? 
                            sharpTreeNodeViews[currIndex] as SharpTreeNode : null;
                    }
                }

                if (nextNode != null)
                {
                    SelectAndFocusNode(nextNode, null);
                }
            }
        }

        private void FilterPopupOpenClick(object sender, RoutedEventArgs e)
        {
            popupFilterSelection.IsOpen = true;
        }

        private void FilterPopupCloseClick(object sender, RoutedEventArgs e)
        {
            popupFilterSelection.IsOpen = false;
            e.Handled = true;
        }

        private void FilterPopupCloseAndSearchClick(object sender, RoutedEventArgs e)
        {
            popupFilterSelection.IsOpen = false;
            e.Handled = true;
            // Applies the filter settings edited in the popup by searching again with the current
            // text.
            SearchEntries(TextBoxSearch.Text, settings);
        }

        private string LoadResource(string resourcePath)
        {
            var assembly = Assembly.GetExecutingAssembly();
            // The manifest resource name is the assembly's namespace prefix plus the dotted path,
            // for example "MobileClientXT.Presentation.Views.Rechtsnormen.header.html"; the
            // content is read as UTF-8.
            var resourceStream = assembly.GetManifestResourceStream("MobileClientXT.Presentation."+ resourcePath);
            var textStreamReader = new StreamReader(resourceStream, Encoding.UTF8);
            return textStreamReader.ReadToEnd();
        }

        private void LoadSettings()
        {
            var targetFile = Path.Combine(CommonUtils.GetUserSettingsDirectory(true), SETTINGS_FILENAME);

            // Without a file the default settings created with the field are kept.
            if (File.Exists(targetFile))
            {
                settings = AdvancedSerializationService<RechtsnormenViewerSettings>.LoadFromFile(targetFile);
            }

            // The popup's toggles are bound to this object, so assigning the context after loading
            // makes them show the saved values.
            popupFilterSelection.DataContext = this.settings;
        }

        private void SaveSettings()
        {
            var targetFile = Path.Combine(CommonUtils.GetUserSettingsDirectory(true), SETTINGS_FILENAME);
            // Writes the whole settings object, including the selected key set in OnClosing just
            // before this call.
            AdvancedSerializationService<RechtsnormenViewerSettings>.SaveToFile(targetFile, settings);
        }

        private void ButtonFavorite_OnClick(object sender, RoutedEventArgs e)
        {
            if (ViewModel.SelectedRechtsnormText != null)
            {
                // The favourite flag is toggled and persisted immediately.
                ViewModel.SelectedRechtsnormText.IsFavorit = !ViewModel.SelectedRechtsnormText.IsFavorit;
                rechtsnormTextRepository.Store(ViewModel.SelectedRechtsnormText);
            }
        }

        private void ButtonBemerkung_OnClick(object sender, RoutedEventArgs e)
        {
            PopupFavoritBemerkung.IsOpen = true;
            e.Handled = true;
        }

        private void ButtonSaveBemerkung_OnClick(object sender, RoutedEventArgs e)
        {
            PopupFavoritBemerkung.IsOpen = false;
            if (ViewModel.SelectedRechtsnormText != null)
            {
                // Stores the selected text, which holds the remark entered in the popup, then lets
                // the view model refresh its remark state.
                rechtsnormTextRepository.Store(ViewModel.SelectedRechtsnormText);
            }

            ViewModel.UpdateIsBemerkungSet();
            e.Handled = true;
        }

        private void ButtonJumpToRechtsnormText_OnClick(object sender, RoutedEventArgs e)
        {
            FocusTextVerweisFromButton(sender as Button, (RechtsnormTextVerweis verweis) => { return verweis.DestKey; });
        }

        private void ButtonJumpToRechtsnormText2_OnClick(object sender, RoutedEventArgs e)
        {

            FocusTextVerweisFromButton(sender as Button, (RechtsnormTextVerweis verweis) => { return verweis.SourceKey; });
        }

        /// <summary>
        /// Jumps to one end of the reference bound to the clicked button: keyFunc picks the
        /// destination or source key.
        /// </summary>
        private void FocusTextVerweisFromButton(Button btn, Func<RechtsnormTextVerweis, string> keyFunc)
        {
            var button = btn;
            if (button?.DataContext != null)
            {
                var rtVerweis = button.DataContext as RechtsnormTextVerweis;
                if (rtVerweis != null)
                {
                    // The tree is rebuilt with null text and a new settings object instead of the
                    // user's settings, so the current search does not hide the target before
                    // FocusNodeByKey walks the tree.
                    SearchEntries(null, new RechtsnormenViewerSettings());

                    FocusNodeByKey(keyFunc(rtVerweis));
                    // Switches to the viewer tab so the focused section is visible.
                    TabItemViewer.IsSelected = true;
                }
            }
        }

        private void ButtonVerlaufSchliessen_OnClick(object sender, RoutedEventArgs e)
        {
            PopupVerlauf.IsOpen = false;
            e.Handled = true;
        }

        private void ButtonVerlauf_OnClick(object sender, RoutedEventArgs e)
        {
            PopupVerlauf.IsOpen = true;
            e.Handled = true;
        }

        private void ButtonJumpToVerlauf_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button?.DataContext != null)
            {
                var rt = button.DataContext as RechtsnormText;
                if (rt != null)
                {
                    // Same reset-and-focus sequence as for references, using the key of the
                    // history entry.
                    SearchEntries(null, new RechtsnormenViewerSettings());

                    FocusNodeByKey(rt.Key);
                    TabItemViewer.IsSelected = true;
                }
            }

            // The history popup closes even when the clicked item carried no text.
            PopupVerlauf.IsOpen = false;
            e.Handled = true;
        }

        /// <summary>
        /// Lists the captions of all checked toggle buttons in the filter grid, separated by
        /// commas; unchecked or indeterminate buttons are left out.
        /// </summary>
        private void UpdateFilterText(object sender, RoutedEventArgs e)
        {
            var temp = new List<string>();

            foreach (var child in GridFilterSettings.Children)
            {
                var button = child as ToggleButton;
                if (button?.IsChecked != null)
                {
                    if (button.IsChecked.Value && button.Content != null)
                        temp.Add(button.Content.ToString());
                }
            }

            TextBlockFilter.Text = string.Join(", ", temp);
        }

        private void ButtonVerlaufBack_OnClick(object sender, RoutedEventArgs e)
        {
            // Steps to the entry after the selected text in Verlauf; nothing happens when the
            // selected text is not in the list or is its last entry.
            var currIndex = ViewModel.Verlauf.IndexOf(ViewModel.SelectedRechtsnormText);
            if (currIndex > -1 && currIndex + 1 < ViewModel.Verlauf.Count)
            {
                // The flag stays set for the whole synchronous rebuild and focus, and is reset
                // afterwards.
                ViewModel.DisableAddToVerlauf = true;

                var nextRt = ViewModel.Verlauf[currIndex + 1];
                if (nextRt != null)
                {
                    SearchEntries(null, new RechtsnormenViewerSettings());

                    FocusNodeByKey(nextRt.Key);
                    TabItemViewer.IsSelected = true;
                }

                ViewModel.DisableAddToVerlauf = false;
            }
        }

        private void MenuItemOpenAll_OnClick(object sender, RoutedEventArgs e)
        {
            var startNode = this.TreeViewMain.SelectedItem as SharpTreeNode;
            if (startNode != null)
            {
                // Expands the selected node and every node beneath it.
                ListUtils.ForEach(startNode.DescendantsAndSelf(), n =>
                {
                    n.IsExpanded = true;
                });
            }
        }

        private void MenuItemCloseAll_OnClick(object sender, RoutedEventArgs e)
        {
            var startNode = this.TreeViewMain.SelectedItem as SharpTreeNode;
            if (startNode != null)
            {
                ListUtils.ForEach(startNode.DescendantsAndSelf(), n =>
                {
                    n.IsExpanded = false;
                });
            }
        }

        private void MenuItemKeyColumn_OnClick(object sender, RoutedEventArgs e)
        {
            // Toggles the key column between hidden (width 0) and 100.
            ColumnKey.Width = ColumnKey.Width <= 0 ? 100 : 0;
        }

        private void UIElement_OnMouseDownSourceToDest(object sender, MouseButtonEventArgs e)
        {
            // Only a double click jumps; single clicks pass through unhandled.
            if (e.ClickCount == 2)
            {
                FocusTextVerweisFromGrid(sender, (RechtsnormTextVerweis verweis) => { return verweis.DestKey; });
                e.Handled = true;
            }
        }

        private void UIElement_OnMouseDownDestToSource(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                FocusTextVerweisFromGrid(sender, (RechtsnormTextVerweis verweis) => verweis.SourceKey);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same as FocusTextVerweisFromButton, for the grid rows of the reference lists; the sender
        /// is cast directly to Grid, so any other sender type throws.
        /// </summary>
        private void FocusTextVerweisFromGrid(object g, Func<RechtsnormTextVerweis, string> keyFunc)
        {
            var grid = (System.Windows.Controls.Grid) g;
            if (grid?.DataContext != null)
            {
                var rtVerweis = grid.DataContext as RechtsnormTextVerweis;
                if (rtVerweis != null)
                {
                    SearchEntries(null, new RechtsnormenViewerSettings());

                    FocusNodeByKey(keyFunc(rtVerweis));
                    TabItemViewer.IsSelected = true;
                }
            }
        }
    }
}
