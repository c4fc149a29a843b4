/*
 * Sets VALUE_DATETIME to 1900-01-01 on the CENTRAL_CONFIG_ITEMS row with IDENT a011316_11_FM; if
 * no row matches, nothing changes.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
	[Migration(20170504090757)]
	public class Migration20170504090757 : FluentMigrator.Migration
	{
		public override void Up()
		{
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a011316_11_FM'");
		}

		public override void Down()
		{
		}
	}
}
