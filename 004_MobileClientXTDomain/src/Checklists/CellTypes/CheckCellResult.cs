/*
 * Result of a checkbox cell: whether the box is checked.
 */
namespace MobileClientXT.Domain.Checklists.CellTypes
{
    public class CheckCellResult : ChecklistResultCell
    {
        public bool IsChecked { get; set; }
    }
}
