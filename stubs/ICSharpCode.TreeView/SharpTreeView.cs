// Small working replacement for ICSharpCode.TreeView, written for this project: a ListView whose ItemsSource is
// the flat list of the visible nodes under Root (expanding a node inserts its visible descendants right after it,
// collapsing removes them). Without ShowRoot the root itself is hidden and always expanded.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ICSharpCode.TreeView
{
    public class SharpTreeView : ListView
    {
        private ObservableCollection<SharpTreeNode> flatNodes;
        private SharpTreeNode root;
        private bool showRoot = true;

        /// <summary>
        /// Root and ShowRoot are plain properties in this stub, so XAML bindings to them fail. In
        /// ICSharpCode.TreeView they are dependency properties.
        /// </summary>
        public SharpTreeNode Root
        {
            get { return root; }
            set
            {
                if (root != null)
                {
                    root.OwnerTree = null;
                }

                root = value;
                if (root != null)
                {
                    root.OwnerTree = this;
                }

                Rebuild();
            }
        }

        public bool ShowRoot
        {
            get { return showRoot; }
            set
            {
                showRoot = value;
                Rebuild();
            }
        }

        /// <summary>
        /// This stub stores ShowRootExpander but never reads it, while ICSharpCode.TreeView uses it
        /// to show or hide the root's expander.
        /// </summary>
        public bool ShowRootExpander { get; set; }

        /// <summary>
        /// ICSharpCode.TreeView expands the node's ancestors before scrolling, and this stub does
        /// not. A node inside a collapsed branch is not in the flat list, so it gets no scroll or
        /// focus.
        /// </summary>
        public void FocusNode(SharpTreeNode node)
        {
            ScrollIntoView(node);
            var container = ItemContainerGenerator.ContainerFromItem(node) as UIElement;
            if (container != null)
            {
                container.Focus();
            }
        }

        internal void OnExpandedChanged(SharpTreeNode node)
        {
            int index;
            if (!TryGetRegionStart(node, out index))
            {
                return;
            }

            RemoveDescendants(node, index);
            if (node.IsExpanded)
            {
                InsertVisibleDescendants(node, index);
            }
        }

        internal void OnChildrenChanged(SharpTreeNode node)
        {
            OnExpandedChanged(node);
        }

        private void Rebuild()
        {
            flatNodes = new ObservableCollection<SharpTreeNode>();
            if (root != null)
            {
                if (showRoot)
                {
                    flatNodes.Add(root);
                }
                else
                {
                    root.IsExpanded = true;
                }

                OnExpandedChanged(root);
            }

            ItemsSource = flatNodes;
        }

        /// <summary>Index of node in the flat list (-1 for the hidden root); false when node is not shown.</summary>
        private bool TryGetRegionStart(SharpTreeNode node, out int index)
        {
            index = -1;
            if (flatNodes == null)
            {
                return false;
            }

            if (node == root && !showRoot)
            {
                return true;
            }

            for (var parent = node.Parent; parent != null; parent = parent.Parent)
            {
                if (!parent.IsExpanded)
                {
                    return false;
                }
            }

            index = flatNodes.IndexOf(node);
            return index >= 0;
        }

        private void RemoveDescendants(SharpTreeNode node, int index)
        {
            var level = node.Level;
            while (index + 1 < flatNodes.Count && flatNodes[index + 1].Level > level)
            {
                flatNodes.RemoveAt(index + 1);
            }
        }

        private void InsertVisibleDescendants(SharpTreeNode node, int index)
        {
            foreach (var visible in VisibleDescendants(node).ToList())
            {
                flatNodes.Insert(++index, visible);
            }
        }

        private static IEnumerable<SharpTreeNode> VisibleDescendants(SharpTreeNode node)
        {
            foreach (var child in node.Children)
            {
                yield return child;
                if (child.IsExpanded)
                {
                    foreach (var descendant in VisibleDescendants(child))
                    {
                        yield return descendant;
                    }
                }
            }
        }
    }

    public class SharpGridView : GridView
    {
    }
}
