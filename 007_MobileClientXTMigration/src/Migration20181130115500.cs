/*
 * Sets VALUE_DATETIME to one fixed early datetime on nine CENTRAL_CONFIG_ITEMS rows from the
 * a010804 group, with one UPDATE per IDENT, so an IDENT with no row simply updates nothing.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20181130115500)]
    public class Migration20181130115500 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a010804_01'");
            // An earlier migration already gave these three IDENTs the same value; running it
            // again puts them back at that value even if it has changed since.
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a010804_01_K'");
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a010804_01_K_FM'");
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a010804_01_K_TAM'");
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a010804_02'");
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a010804_02_FM'");
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a010804_02_TAM'");
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a010804_03_HYG'");
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a010804_19_N'");
        }

		public override void Down()
		{
		}
	}
}
