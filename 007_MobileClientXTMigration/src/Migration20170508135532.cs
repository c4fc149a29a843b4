/*
 * Sets VALUE_DATETIME to 1900-01-01 on the CENTRAL_CONFIG_ITEMS row a010804_01_K_FM, alongside
 * a010804_01_K, which was set by migration 20160815160926.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
	[Migration(20170508135532)]
	public class Migration20170508135532 : FluentMigrator.Migration
	{
		public override void Up()
		{
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a010804_01_K_FM'");
		}

		public override void Down()
		{
		}
	}
}
