/*
 * Maps catalog-value checklist cells into the shared CHECKLIST_CELL_DEFINITIONS table, where rows
 * whose CELL_TYPE column holds CATALOG_CELL are read as this type, and caps the lengths of its
 * catalog-related string columns.
 */
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Configuration;
using MobileClientXT.Domain.Checklists.CellTypes;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Checklists
{
    public class CatalogValueCellTypeMapping : EntityTypeConfiguration<CatalogValueCellType>
    {
        public CatalogValueCellTypeMapping()
        {
            Map(
                m =>
                {
                    m.Requires("CELL_TYPE").HasValue("CATALOG_CELL");
                    m.ToTable("CHECKLIST_CELL_DEFINITIONS");
                });

            // The catalog name and its default value allow 64 characters, while the field-name
            // columns below allow only 24.
            Property(p => p.CatalogName).HasMaxLength(64);
            Property(p => p.DefaultCatalogValue).HasMaxLength(64);
            Property(p => p.DisplayField1).HasMaxLength(24);
            Property(p => p.DisplayField2).HasMaxLength(24);
            Property(p => p.IdField).HasMaxLength(24);
            Property(p => p.ValueField).HasMaxLength(24);
        }
    }
}
