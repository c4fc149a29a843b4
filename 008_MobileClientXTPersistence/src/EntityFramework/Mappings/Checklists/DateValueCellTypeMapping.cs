/*
 * Maps DateValueCellType to CHECKLIST_CELL_DEFINITIONS, so rows whose CELL_TYPE is 'DATE_CELL'
 * load as this class, and saving one writes that value.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Checklists.CellTypes;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Checklists
{
	public class DateValueCellTypeMapping : EntityTypeConfiguration<DateValueCellType>
	{
        public DateValueCellTypeMapping()
		{
            this.Map(m => {
                m.Requires("CELL_TYPE").HasValue("DATE_CELL");
                m.ToTable("CHECKLIST_CELL_DEFINITIONS");
            });
		}
	}
}
