namespace MobileClientXT.Domain.Checklists
{
    /// <summary>
    /// A generic definition of a column in a checklist. This is the definition, not the actual data.
    /// </summary>
    public class ChecklistColumnDefinition: DomainType
    {
        /// <summary>
        /// The position of the column. You can use this to determine in which order the columns are displayed.
        /// </summary>
        public int Pos { get; set; }

        /// <summary>
        /// The title of the column.
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Gets / sets the definition this column belongs to.
        /// </summary>
        public ChecklistDefinition ChecklistDefinition { get; set; }

        /// <summary>
        /// Gets / sets the unique id of the column inside the checklist.
        /// </summary>
        public string ColumnId { get; set; }
    }
}
