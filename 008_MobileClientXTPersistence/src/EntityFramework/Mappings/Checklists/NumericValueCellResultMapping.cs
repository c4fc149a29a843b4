/*
 * Stores numeric result cells in the shared CHECKLIST_RESULT_CELLS table and identifies their rows
 * by a CELL_TYPE value of NUMERIC_CELL.
 */
using MobileClientXT.Domain.Checklists.CellTypes;
using System.Data.Entity.ModelConfiguration;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Checklists
{
    public class NumericValueCellResultMapping : EntityTypeConfiguration<NumericValueCellResult>
    {
        public NumericValueCellResultMapping()
        {
            Map(m =>
            {
                // Entity Framework writes this value on insert and filters by it when loading.
                m.Requires("CELL_TYPE").HasValue("NUMERIC_CELL");
                m.ToTable("CHECKLIST_RESULT_CELLS");
            });
        }
    }
}
