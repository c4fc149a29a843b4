/*
 * Maps check cell results into CHECKLIST_RESULT_CELLS as rows whose CELL_TYPE is CHECK_CELL.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Checklists.CellTypes;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Checklists
{
    public class CheckCellResultMapping : EntityTypeConfiguration<CheckCellResult>
    {
        public CheckCellResultMapping()
        {
            Map(m =>
            {
                // The discriminator lets this type share the table with catalog-value results,
                // which use CATALOG_CELL.
                m.Requires("CELL_TYPE").HasValue("CHECK_CELL");
                m.ToTable("CHECKLIST_RESULT_CELLS");
            });
        }
    }
}
