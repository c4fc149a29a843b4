/*
 * Sets VALUE_DATETIME to one fixed early datetime on three CENTRAL_CONFIG_ITEMS rows chosen by
 * IDENT; an IDENT with no matching row updates nothing and raises no error.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20170906100440)]
    public class Migration20170906100440 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a010804_01_K'");
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a010804_01_K_FM'");
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a010804_01_K_TAM'");
        }

		public override void Down()
		{
		}
	}
}
