/*
 * Models one checklist entry as a tree node, with parent and child links, its cells, a position
 * and a control point type. GetLevel derives the entry's depth by walking the parent chain.
 */
using System.Collections.Generic;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain.Checklists
{
    /// <summary>
    /// A definition of one checklist entry. One entry consists of <code>ChecklistEntryCellDefinition</code> 
    /// instances as cells.
    /// </summary>
    public class ChecklistEntryDefintion : DomainType
    {
        /// <summary>
        /// Cells and Children start empty, and IsExclusiveCheckboxSelection defaults to true.
        /// </summary>
        public ChecklistEntryDefintion()
        {
            Cells = new List<ChecklistEntryCellDefinition>();
            Children = new List<ChecklistEntryDefintion>();
            IsExclusiveCheckboxSelection = true;
        }

        public string Name { get; set; }
        public long ExternalId { get; set; }

        public ChecklistDefinition ChecklistDefinition { get; set; }
        
        public int Pos { get; set; }

        public string Beschreibung { get; set; }
        public KontrollPunkteCatalogEntry KontrollPunktTyp { get; set; }

        public ChecklistEntryValidationRule ValidationRule { get; set; }

        public ChecklistEntryDefintion ParentEntry { get; set; }
        public List<ChecklistEntryDefintion> Children { get; set; }

        public ICollection<ChecklistEntryCellDefinition> Cells { get; set; }

        public bool IsExclusiveCheckboxSelection { get; set; }

        /// <summary>
        /// Counts the entry plus each ancestor: a top-level entry is 1, its child 2, a grandchild
        /// 3. ParentEntry links must not form a cycle, or the recursion never ends.
        /// </summary>
        public int GetLevel()
        {
            var level = 1;

            if (ParentEntry != null)
            {
                level += ParentEntry.GetLevel();
            }

            return level;
        }
        
    }
}
