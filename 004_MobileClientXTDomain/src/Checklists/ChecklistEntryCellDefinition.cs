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

        /// <summary>
        /// The kind of input the cell offers, given by its cell type.
        /// </summary>
        public ChecklistEntryType EntryType
        {
            get
            {
                if (this is CellTypes.CatalogValueCellType) return ChecklistEntryType.Combobox;
                if (this is CellTypes.CheckCellType) return ChecklistEntryType.Checkbox;
                if (this is CellTypes.DateValueCellType) return ChecklistEntryType.Date;
                if (this is CellTypes.NumericValueCellType) return ChecklistEntryType.Numeric;
                return ChecklistEntryType.Text;
            }
        }

        /// <summary>
        /// Name of the catalog a combobox cell selects from; null for other cells.
        /// </summary>
        public string CatalogType
        {
            get
            {
                var catalogCell = this as CellTypes.CatalogValueCellType;
                return catalogCell != null ? catalogCell.CatalogName : null;
            }
        }
    }
}
