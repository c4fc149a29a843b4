/*
 * Holds what a catalog cell picked: the selected entry's value and id as text.
 */
namespace MobileClientXT.Domain.Checklists.CellTypes
{
    public class CatalogValueCellResult : ChecklistResultCell
    {
        public string SelectedEntryValue { get; set; }
        public string SelectedEntryId { get; set; }
    }
}
