/*
 * Adds the KONTROLLIERT_IF_SELECTED flag to CHECKLIST_CELL_DEFINITIONS with a default of 0.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20150220141615)]
    public class Migration20150220141615 : FluentMigrator.Migration {
        public override void Up()
        {
            // ADD NEW COLUMN FOR DEFAULT CONTROL PROCEDURE
            Alter.Table("CHECKLIST_CELL_DEFINITIONS")
                .AddColumn("KONTROLLIERT_IF_SELECTED").AsInt16().WithDefaultValue(0);

            // Writes 0 into every existing row, so the flag holds 0 even where the column default
            // was not applied to rows already present.
            Execute.Sql("UPDATE CHECKLIST_CELL_DEFINITIONS SET KONTROLLIERT_IF_SELECTED=0;");
        }

        public override void Down()
        {
                
        }
    }
}
