/*
 * Maps catalog-value cell results into the shared CHECKLIST_RESULT_CELLS table, tagged by
 * CELL_TYPE; DataContext finds and instantiates this class by reflection.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Checklists.CellTypes;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Checklists
{
    public class CatalogValueCellResultMapping : EntityTypeConfiguration<CatalogValueCellResult>
    {
        public CatalogValueCellResultMapping()
        {
            Map(m =>
            {
                m.Requires("CELL_TYPE").HasValue("CATALOG_CELL");
                m.ToTable("CHECKLIST_RESULT_CELLS");
            });

            // DataContext.ValidateEntity truncates a longer value to 32 characters when this is
            // the only validation error.
            Property(p => p.SelectedEntryId)
                .HasMaxLength(32);

            Property(p => p.SelectedEntryValue)
                .HasMaxLength(128);
        }
    }
}
