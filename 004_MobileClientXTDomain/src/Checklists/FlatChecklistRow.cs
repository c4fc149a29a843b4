using System.Collections.Generic;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain.Checklists
{
    public class FlatChecklistRow
    {
        /// <summary>
        /// One row for each checklist entry definition.
        /// </summary>
        public ChecklistEntryDefintion EntryDefintion { get; set; }

        /// <summary>
        /// The cells of this row. A column (not only the created columns) must be present for every row in the result.
        /// </summary>
        public List<FlatChecklistCell> Cells { get; set; }
        
        /// <summary>
        /// Control point for this row, held as KontrollPunktBase rather than a catalog entry.
        /// </summary>
        public KontrollPunktBase KontrollPunkt { get; set; }
    }
}
