/*
 * Text cell definition that holds only the default string.
 */
namespace MobileClientXT.Domain.Checklists.CellTypes
{
    public class StringValueCellType : ChecklistEntryCellDefinition
    {
        public string DefaultStringValue { get; set; }
    }
}
