/*
 * Holds a checklist's structure: its entries as a flat collection and as a tree of entries, its
 * columns, and naming and grouping text.
 */
using System.Collections.Generic;

namespace MobileClientXT.Domain.Checklists
{
    /// <summary>
    /// The definition of a checklist. This might be downloaded from the server.
    /// </summary>
    public class ChecklistDefinition : DomainType
    {
        /// <summary>
        /// All three collections start empty, not null. Entries and EntryTree are separate lists,
        /// so filling one does not fill the other.
        /// </summary>
        public ChecklistDefinition()
        {
            Entries= new List<ChecklistEntryDefintion>();
            Columns= new List<ChecklistColumnDefinition>();
            EntryTree = new List<ChecklistEntryDefintion>();
        }

        public string Name { get; set; }
        public long ExternalId { get; set; }
        public ICollection<ChecklistEntryDefintion> Entries { get; set; }

        public List<ChecklistEntryDefintion> EntryTree { get; set; }

        public ICollection<ChecklistColumnDefinition> Columns { get; set; }

        public string InitialSelectionCondition { get; set; }

        public string QmNummer { get; set; }
        public string GroupName { get; set; }
    }
}
