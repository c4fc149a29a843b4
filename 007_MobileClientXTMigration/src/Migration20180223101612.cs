/*
 * Sets VALUE_DATETIME of the CENTRAL_CONFIG_ITEMS row with IDENT textbausteine to a fixed early
 * datetime; if no row matches, nothing changes.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20180223101612)]
    public class Migration20180223101612 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='textbausteine'");
        }

		public override void Down()
		{
		}
	}
}
