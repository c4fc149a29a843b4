/*
 * Adds four nullable text columns of up to 24 characters each to CHECKLIST_CELL_DEFINITIONS in one
 * ALTER chain: DISPLAY_FIELD1, DISPLAY_FIELD2, ID_FIELD and VALUE_FIELD. Existing rows get NULL.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20151201154605)]
    public class Migration20151201154605 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("CHECKLIST_CELL_DEFINITIONS")
                .AddColumn("DISPLAY_FIELD1").AsString(24)
                .AddColumn("DISPLAY_FIELD2").AsString(24)
                .AddColumn("ID_FIELD").AsString(24)
                .AddColumn("VALUE_FIELD").AsString(24);
        }

        public override void Down()
        {
        }
    }
}
