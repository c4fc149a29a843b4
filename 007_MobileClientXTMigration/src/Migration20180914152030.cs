/*
 * Runs the SQL in the embedded resource of this name, which must be compiled into the migration
 * assembly.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20180914152030)]
    public class Migration20180914152030 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            Execute.EmbeddedScript("20180914152030_update_betbuch_alt_subsystem.sql");
        }

		public override void Down()
		{
		}
	}
}
