/*
 * Numeric cell definition with a MinValue/MaxValue range and an optional default.
 */
namespace MobileClientXT.Domain.Checklists.CellTypes
{
    public class NumericValueCellType : ChecklistEntryCellDefinition
    {
        public double MinValue { get; set; }
        public double MaxValue { get; set; }

        public double? DefaultNumericValue { get; set; }
    }
}
