namespace MobileClientXT.Domain.Checklists
{
    /// <summary>
    /// A generic cell definition for a checklist entry. Inherit from this type to create a more specialized cell that supports your needs.
    /// 
    /// </summary>
    public class ChecklistEntryCellDefinition: DomainType
    {
        public string InputMask { get; set; }
        
        /// <summary>
        /// Has to match ChecklistResultCell.ColumnIndex, since result cells find their definition
        /// by this number.
        /// </summary>
        public int ColumnIndex { get; set; }
        public ChecklistEntryDefintion Entry { get; set; }

        public bool IsMandatoryOnParentCellSelection { get; set; }

        public string LabelCaption { get; set; }
    }
}
