/*
 * Maps ChecklistResultCell rows to CHECKLIST_RESULT_CELLS, tagged by a CELL_TYPE discriminator
 * column, and ties each cell to one owning ChecklistResultEntry through a foreign key column.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Checklists;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Checklists
{
	public class ChecklistResultEntryCellMapping : EntityTypeConfiguration<ChecklistResultCell>
	{
        public ChecklistResultEntryCellMapping()
		{
            this.Map(m => {
                m.MapInheritedProperties();
                // 'BASE' marks rows of this class itself, while other cell classes sharing the
                // table use other values, such as 'DATE_CELL'.
                m.Requires("CELL_TYPE").HasValue("BASE").HasMaxLength(16);
                m.ToTable("CHECKLIST_RESULT_CELLS");
            });

            this.HasRequired(t => t.ResultEntry).WithMany(e => e.ResultCells).Map(m => {
                m.MapKey("CHECKLIST_RESULT_ENTRY_ID");
            });

            DefaultEntityMappings.AddDefaultDomainTypeMappings(this, cascadeDelete: true);
		}
	}
}
