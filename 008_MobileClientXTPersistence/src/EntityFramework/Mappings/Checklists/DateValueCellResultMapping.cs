/*
 * Stores DateValueCellResult in CHECKLIST_RESULT_CELLS, the table ChecklistResultEntryCellMapping
 * uses, where a CELL_TYPE of 'DATE_CELL' rather than 'BASE' marks these rows.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Checklists.CellTypes;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Checklists
{
	public class DateValueCellResultMapping : EntityTypeConfiguration<DateValueCellResult>
	{
        public DateValueCellResultMapping()
		{
            this.Map(m => {
                m.Requires("CELL_TYPE").HasValue("DATE_CELL");
                m.ToTable("CHECKLIST_RESULT_CELLS");
            });
		}
	}
}
