/*
 * Runs the SQL held in the embedded resource of this name from the migration assembly.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20180926160430)]
    public class Migration20180926160430 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            Execute.EmbeddedScript("20180926160430_revision_betrb.sql");
        }

		public override void Down()
		{
		}
	}
}
