/*
 * Sets VALUE_DATETIME of the CENTRAL_CONFIG_ITEMS row whose IDENT is universal_data to a fixed
 * early datetime.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20181025085300)]
    public class Migration20181025085300 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='universal_data'");
        }

		public override void Down()
		{
		}
	}
}
