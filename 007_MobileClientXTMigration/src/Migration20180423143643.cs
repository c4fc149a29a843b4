/*
 * Sets VALUE_DATETIME in CENTRAL_CONFIG_ITEMS to one fixed value for the two listed IDENTs. Rows
 * with other IDENTs stay unchanged, and if an IDENT is absent its UPDATE simply matches no row.
 */
namespace MobileClientXT.Migration
{
    using FluentMigrator;

    [Migration(20180423143643)]
    public class Migration20180423143643 : Migration
    {
        public override void Up()
        {
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a011303_14'");
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a011303_15'");
        }

        public override void Down()
        {
        }
    }
}
