/*
 * Maps check cells to the same CHECKLIST_CELL_DEFINITIONS table as catalog-value cells, and Entity
 * Framework tells the row types apart by the CELL_TYPE discriminator.
 */
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Configuration;
using MobileClientXT.Domain.Checklists.CellTypes;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Checklists
{
    public class CheckCellTypeMapping : EntityTypeConfiguration<CheckCellType>
    {
        public CheckCellTypeMapping()
        {
            Map(
                m =>
                {
                    // Each cell type that shares the table needs its own value here, or its rows
                    // could not be loaded as the right type.
                    m.Requires("CELL_TYPE").HasValue("CHECK_CELL");
                    m.ToTable("CHECKLIST_CELL_DEFINITIONS");
                });
        }
    }
}
