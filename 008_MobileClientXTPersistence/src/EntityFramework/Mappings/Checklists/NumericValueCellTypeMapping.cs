/*
 * Stores numeric cell definitions in the CHECKLIST_CELL_DEFINITIONS table, marked by a CELL_TYPE
 * of NUMERIC_CELL, so definitions and results live in separate tables but use the same
 * discriminator values.
 */
using MobileClientXT.Domain.Checklists.CellTypes;
using System.Data.Entity.ModelConfiguration;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Checklists
{
    public class NumericValueCellTypeMapping : EntityTypeConfiguration<NumericValueCellType>
    {
        public NumericValueCellTypeMapping()
        {
            Map(m =>
            {
                m.Requires("CELL_TYPE").HasValue("NUMERIC_CELL");
                m.ToTable("CHECKLIST_CELL_DEFINITIONS");
            });
        }
    }
}
