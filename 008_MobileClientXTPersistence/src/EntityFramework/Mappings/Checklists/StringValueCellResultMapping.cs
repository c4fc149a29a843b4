/*
 * Stores string result cells in CHECKLIST_RESULT_CELLS with a CELL_TYPE of STRING_CELL, sharing
 * that table with other result cell types that the same column tells apart.
 */
using MobileClientXT.Domain.Checklists.CellTypes;
using System.Data.Entity.ModelConfiguration;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Checklists
{
    public class StringValueCellResultMapping : EntityTypeConfiguration<StringValueCellResult>
    {
        public StringValueCellResultMapping()
        {
            Property(p => p.StringValue);

            Map(m =>
            {
                m.Requires("CELL_TYPE").HasValue("STRING_CELL");
                m.ToTable("CHECKLIST_RESULT_CELLS");
            });
        }
    }
}
