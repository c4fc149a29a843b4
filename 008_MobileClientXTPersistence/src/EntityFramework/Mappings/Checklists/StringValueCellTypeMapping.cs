/*
 * Stores string cell definitions in CHECKLIST_CELL_DEFINITIONS, marked by a CELL_TYPE of
 * STRING_CELL.
 */
using MobileClientXT.Domain.Checklists.CellTypes;
using System.Data.Entity.ModelConfiguration;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Checklists
{
    public class StringValueCellTypeMapping : EntityTypeConfiguration<StringValueCellType>
    {
        public StringValueCellTypeMapping()
        {
            // Caps the column, and so any stored default text, at 64 characters.
            Property(p => p.DefaultStringValue).HasMaxLength(64);

            Map(m =>
            {
                m.Requires("CELL_TYPE").HasValue("STRING_CELL");
                m.ToTable("CHECKLIST_CELL_DEFINITIONS");
            });
        }
    }
}
