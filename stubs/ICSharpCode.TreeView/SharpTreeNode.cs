// Small working replacement for ICSharpCode.TreeView, written for this project: a node of the tree. Children are
// loaded on the first expand when LazyLoading is set (by LoadChildren, which subclasses override).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace ICSharpCode.TreeView
{
    public class SharpTreeNode : INotifyPropertyChanged
    {
        private bool isExpanded;

        public SharpTreeNode()
        {
            Children = new SharpTreeNodeCollection(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public SharpTreeNodeCollection Children { get; private set; }

        public SharpTreeNode Parent { get; internal set; }

        /// <summary>The object the node shows.</summary>
        public object Model { get; set; }

        public virtual object Text
        {
            get { return null; }
        }

        public bool LazyLoading { get; set; }

        public virtual bool ShowExpander
        {
            get { return LazyLoading || Children.Count > 0; }
        }

        public int Level
        {
            get { return Parent == null ? 0 : Parent.Level + 1; }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                if (isExpanded == value)
                {
                    return;
                }

                if (value && LazyLoading)
                {
                    LazyLoading = false;
                    LoadChildren();
                }

                isExpanded = value;
                OnPropertyChanged("IsExpanded");
                var tree = FindTree();
                if (tree != null)
                {
                    tree.OnExpandedChanged(this);
                }
            }
        }

        /// <summary>The SharpTreeView whose Root this node's tree is.</summary>
        internal SharpTreeView OwnerTree { get; set; }

        public IEnumerable<SharpTreeNode> Descendants()
        {
            foreach (var child in Children)
            {
                yield return child;
                foreach (var descendant in child.Descendants())
                {
                    yield return descendant;
                }
            }
        }

        public IEnumerable<SharpTreeNode> DescendantsAndSelf()
        {
            yield return this;
            foreach (var descendant in Descendants())
            {
                yield return descendant;
            }
        }

        public override string ToString()
        {
            return Text != null ? Text.ToString() : base.ToString();
        }

        protected virtual void LoadChildren()
        {
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        internal SharpTreeView FindTree()
        {
            var node = this;
            while (node.Parent != null)
            {
                node = node.Parent;
            }

            return node.OwnerTree;
        }

        internal void OnChildrenChanged()
        {
            OnPropertyChanged("ShowExpander");
            var tree = FindTree();
            if (tree != null)
            {
                tree.OnChildrenChanged(this);
            }
        }
    }

    public class SharpTreeNodeCollection : ObservableCollection<SharpTreeNode>
    {
        private readonly SharpTreeNode owner;

        internal SharpTreeNodeCollection(SharpTreeNode owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// A node that already has a parent is accepted here and its Parent overwritten.
        /// ICSharpCode.TreeView throws an ArgumentException for such a node, and an
        /// ArgumentNullException for null.
        /// </summary>
        protected override void InsertItem(int index, SharpTreeNode item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, SharpTreeNode item)
        {
            this[index].Parent = null;
            item.Parent = owner;
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var item in this)
            {
                item.Parent = null;
            }

            base.ClearItems();
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            owner.OnChildrenChanged();
        }
    }
}
