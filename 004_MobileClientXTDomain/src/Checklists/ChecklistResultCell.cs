// This class is inherited to extend the functionality of a cell from the checklists with a specific control type. To
// access functionality of the derived class (for providing user input, for example), use
// myCell as DerivedCheckListCell
// in your code.


namespace MobileClientXT.Domain.Checklists
{
    public class ChecklistResultCell: DomainType
    {
        public ChecklistResultEntry ResultEntry { get; set; }
        /// <summary>
        /// Links this value to the cell definition with the same ColumnIndex in the entry
        /// definition, so both indexes must stay in line.
        /// </summary>
        public int ColumnIndex { get; set; }
    }
}
