namespace MobileClientXT.Domain.Checklists
{
    /// <summary>
    /// A cell of a flat checklist.
    /// </summary>
    public class FlatChecklistCell
    {
        /// <summary>
        /// Links the column, the cell definition and the recorded value of one cell; any of them
        /// may be null.
        /// </summary>
        public ChecklistColumnDefinition Column { get; set; }

        public ChecklistEntryCellDefinition Definition { get; set; }

        public ChecklistResultCell CellValue { get; set; }
    }
}
