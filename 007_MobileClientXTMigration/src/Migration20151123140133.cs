/*
 * Adds a nullable 32-character VERANTWORTLICHER_ID column to both LM_PROBENAHMEN and
 * HYG_PROBENAHMEN, so existing rows get NULL.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20151123140133)]
    public class Migration20151123140133 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("LM_PROBENAHMEN").AddColumn("VERANTWORTLICHER_ID").AsString(32);
            Alter.Table("HYG_PROBENAHMEN").AddColumn("VERANTWORTLICHER_ID").AsString(32);
        }

        public override void Down()
        {
        }
    }
}
