/*
 * In one Alter.Table expression on BETRIEBE, resizes UEB_BEZIRK to 128 characters and adds a new
 * UEBERWACHER column of the same length.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20180824102031)]
    public class Migration20180824102031 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            Alter.Table("BETRIEBE").AlterColumn("UEB_BEZIRK").AsString(128).AddColumn("UEBERWACHER").AsString(128);
        }

		public override void Down()
		{
		}
	}
}
