using System.Collections.Generic;
using MobileClientXT.Domain.Checklists.CellTypes;
using MobileClientXT.Foundation;

namespace MobileClientXT.Domain.Checklists
{
    /// <summary>
    /// A list of flat checklist rows. It also keeps track of any check column inside the definition.
    /// </summary>
    public class FlatChecklistResult : List<FlatChecklistRow>
    {
        public FlatChecklistResult()
        {
            // Starts empty; after adding indexes, call SortCheckColumnIndices if callers depend on
            // ascending order.
            CheckColumnIndices= new List<int>();
        }
        /// <summary>
        /// Counts the recorded indexes, duplicates included.
        /// </summary>
        public int CheckColumnCount { get { return CheckColumnIndices.Count; } }
        public List<int> CheckColumnIndices { get; set; }

        public void SortCheckColumnIndices()
        {
            CheckColumnIndices.Sort();
        }

        public ChecklistDefinition ChecklistDefinition { get; set; }
    }
}
