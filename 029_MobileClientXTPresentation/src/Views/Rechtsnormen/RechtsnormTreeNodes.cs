using System;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.TreeView;
using MobileClientXT.Domain.Rechtsnormen;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Presentation.Views.Rechtsnormen
{
    /// <summary>
    /// Key paths of the legal norms: a key is its parent's key plus "/" plus its own part.
    /// </summary>
    public static class RechtsnormTreeUtils
    {
        /// <summary>
        /// true if <paramref name="key"/> is <paramref name="pathKey"/> itself or lies below it.
        /// </summary>
        public static bool IsKeyInPath(string pathKey, string key)
        {
            if (pathKey == null || key == null)
                return false;
            return key == pathKey || key.StartsWith(pathKey + "/");
        }

        /// <summary>
        /// true if no search is active or some search hit lies at or below <paramref name="key"/>.
        /// </summary>
        internal static bool HasHitBelow(string key, IEnumerable<RechtsnormText> searchResults)
        {
            return searchResults == null || searchResults.Any(sr => IsKeyInPath(key, sr.Key));
        }
    }

    /// <summary>
    /// Hidden root of the norm tree; its children are filled by the given action when the tree first shows them.
    /// </summary>
    public class InlineRootNode : SharpTreeNode
    {
        private readonly Action<SharpTreeNodeCollection> loadChildren;

        public InlineRootNode(Action<SharpTreeNodeCollection> loadChildren)
        {
            this.loadChildren = loadChildren;
            LazyLoading = true;
        }

        protected override void LoadChildren()
        {
            loadChildren(Children);
        }
    }

    /// <summary>
    /// A legal norm in the tree: below it its sub-norms and its top-level texts (during a search only those leading to a hit).
    /// </summary>
    public class RechtsnormTreeNode : SharpTreeNode
    {
        private readonly Rechtsnorm rechtsnorm;
        private readonly IRechtsnormTextRepository rechtsnormTextRepository;
        private readonly IEnumerable<RechtsnormText> searchResults;
        private readonly IEnumerable<Rechtsnorm> allRechtsnormen;

        public RechtsnormTreeNode(Rechtsnorm rechtsnorm, IRechtsnormTextRepository rechtsnormTextRepository,
            IEnumerable<RechtsnormText> searchResults, IEnumerable<Rechtsnorm> allRechtsnormen)
        {
            this.rechtsnorm = rechtsnorm;
            this.rechtsnormTextRepository = rechtsnormTextRepository;
            this.searchResults = searchResults;
            this.allRechtsnormen = allRechtsnormen;
            Model = rechtsnorm;
            LazyLoading = true;
        }

        public override object Text
        {
            get { return string.IsNullOrEmpty(rechtsnorm.ShortName) ? rechtsnorm.Name : rechtsnorm.ShortName; }
        }

        protected override void LoadChildren()
        {
            foreach (var subNorm in allRechtsnormen.Where(rn => rn.ParentKey == rechtsnorm.Key).OrderBy(rn => rn.Pos))
            {
                if (RechtsnormTreeUtils.HasHitBelow(subNorm.Key, searchResults))
                    Children.Add(new RechtsnormTreeNode(subNorm, rechtsnormTextRepository, searchResults, allRechtsnormen));
            }

            var texts = rechtsnormTextRepository.FindByRechtsnorm(rechtsnorm) ?? new List<RechtsnormText>();
            foreach (var text in texts.Where(t => t.Parent == null && (t.ParentKey == null || t.ParentKey == rechtsnorm.Key)).OrderBy(t => t.Pos))
            {
                if (RechtsnormTreeUtils.HasHitBelow(text.Key, searchResults))
                    Children.Add(new RechtsnormTextTreeNode(text, rechtsnormTextRepository, searchResults));
            }
        }
    }

    /// <summary>
    /// A text (paragraph, article ...) of a legal norm; its sub-texts are loaded on the first expand.
    /// </summary>
    public class RechtsnormTextTreeNode : SharpTreeNode
    {
        private readonly IRechtsnormTextRepository rechtsnormTextRepository;
        private readonly IEnumerable<RechtsnormText> searchResults;

        public RechtsnormTextTreeNode(RechtsnormText entry, IRechtsnormTextRepository rechtsnormTextRepository, IEnumerable<RechtsnormText> searchResults)
        {
            Entry = entry;
            this.rechtsnormTextRepository = rechtsnormTextRepository;
            this.searchResults = searchResults;
            Model = entry;
            LazyLoading = rechtsnormTextRepository.HasChildren(entry);
        }

        public RechtsnormText Entry { get; private set; }

        public override object Text
        {
            get
            {
                var name = string.IsNullOrEmpty(Entry.ShortName) ? Entry.Name : Entry.ShortName;
                return string.IsNullOrEmpty(Entry.TextNummer) ? name : Entry.TextNummer + " " + name;
            }
        }

        protected override void LoadChildren()
        {
            foreach (var child in (rechtsnormTextRepository.FindChildren(Entry) ?? new List<RechtsnormText>()).OrderBy(t => t.Pos))
            {
                if (RechtsnormTreeUtils.HasHitBelow(child.Key, searchResults))
                    Children.Add(new RechtsnormTextTreeNode(child, rechtsnormTextRepository, searchResults));
            }
        }
    }
}
