/*
 * Ties one filled-in row of a checklist result to its entry definition and holds that row's cells,
 * starting from an empty collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MobileClientXT.Domain.Checklists
{
    public class ChecklistResultEntry : DomainType
    {
        public ChecklistResultEntry()
        {
            ResultCells= new Collection<ChecklistResultCell>();
        }
        public ChecklistResult Result { get; set; }
        public ChecklistEntryDefintion ChecklistEntryDefintion { get; set; }
        public ICollection<ChecklistResultCell> ResultCells { get; set; }
    }
}
