/*
 * Holds the top-level checklist entries and offers a depth-first flat view of the whole tree,
 * which is used to reset GUI state and to show or hide entries by a filter.
 */
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.Domain.Checklists;

namespace MobileClientXT.Applications.ViewTypes
{
    public class LoadedChecklistViewType : List<ChecklistEntryViewType>
    {
        public ChecklistDefinition ChecklistDefinition { get; set; }

        public void ResetGuiInitialized()
        {
            foreach (var childs in this)
            {
                childs.ResetGuiInitialized(true);
            }
        }

        /// <summary>
        /// Cache of the flat view. Later changes to the tree or to this list are not seen until
        /// Flatten runs with forceRefresh.
        /// </summary>
        private List<ChecklistEntryViewType> flattedList;

        public List<ChecklistEntryViewType> Flatten(bool forceRefresh = false)
        {
            if (flattedList != null && !forceRefresh)
                return flattedList;

            var resultlist = new List<ChecklistEntryViewType>();

            foreach (var p in this)
            {
                AddChilds(resultlist, p);
            }

            flattedList = resultlist;

            return resultlist;
        }

        /// <summary>
        /// Adds current before its children, so parents always precede their descendants.
        /// </summary>
        private void AddChilds(List<ChecklistEntryViewType> targetlist, ChecklistEntryViewType current)
        {
            targetlist.Add(current);

            foreach (var c in current.Children)
            {
                AddChilds(targetlist, c);
            }
        }

        public void ApplyVisibilityFilter(
            System.Func<ChecklistEntryViewType, bool> filterExpression)
        {
            var flattenList = Flatten();

            // Every entry is hidden first; then only the matching entries are shown again and
            // EnsureElementIsVisible is called on each.
            flattenList.ForEach(el => { el.IsVisible = false; });

            foreach (var child in flattenList.Where(filterExpression))
            {
                child.IsVisible = true;
                child.EnsureElementIsVisible();
            }
        }

        public void ResetVisibilityFilter()
        {
            var flattenList = Flatten();

            flattenList.ForEach(el => { el.IsVisible = true; });
        }
    }
}
