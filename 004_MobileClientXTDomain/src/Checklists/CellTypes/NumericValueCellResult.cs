/*
 * Result of a numeric cell; null means no value.
 */
namespace MobileClientXT.Domain.Checklists.CellTypes
{
    public class NumericValueCellResult : ChecklistResultCell
    {
        public double? NumericValue { get; set; }
    }
}
