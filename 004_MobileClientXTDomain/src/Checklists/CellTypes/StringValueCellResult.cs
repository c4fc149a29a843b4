/*
 * Result of a free-text cell, holding its string value.
 */
namespace MobileClientXT.Domain.Checklists.CellTypes
{
    public class StringValueCellResult : ChecklistResultCell
    {
        public string StringValue { get; set; }
    }
}
