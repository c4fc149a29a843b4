/*
 * Sets VALUE_DATETIME of the CENTRAL_CONFIG_ITEMS row whose IDENT is a011302_09_E to a fixed early
 * datetime.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20181011090030)]
    public class Migration20181011090030 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a011302_09_E'");
        }

		public override void Down()
		{
		}
	}
}
