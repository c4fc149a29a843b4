/*
 * Sets VALUE_DATETIME in CENTRAL_CONFIG_ITEMS to one fixed value for three IDENTs, with one
 * statement each. Each UPDATE matches only its exact IDENT, so a missing row is skipped without an
 * error.
 */
namespace MobileClientXT.Migration
{
    using FluentMigrator;

    [Migration(20180503151156)]
    public class Migration20180503151156 : Migration
    {
        public override void Up()
        {
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='d0102_AMT_1'");
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='d0102_AMT_1_FM'");
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='d0102_AMT_1_TAM'");
        }

        public override void Down()
        {
        }
    }
}
