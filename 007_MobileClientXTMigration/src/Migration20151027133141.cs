/*
 * Adds the boolean ALL_ENTRIES_REQUIRED column to UAUFTRAGSPROFILE_CAT_UA_EXTID and writes false
 * into every row already in the table.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20151027133141)]
    public class Migration20151027133141 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("UAUFTRAGSPROFILE_CAT_UA_EXTID").AddColumn("ALL_ENTRIES_REQUIRED").AsBoolean().WithDefaultValue(false);
            // Fills rows that existed before the column was added explicitly with 0.
            Execute.Sql("UPDATE UAUFTRAGSPROFILE_CAT_UA_EXTID SET ALL_ENTRIES_REQUIRED = 0");
        }

        public override void Down()
        {
        }
    }
}
