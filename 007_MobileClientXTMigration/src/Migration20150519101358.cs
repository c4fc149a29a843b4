/*
 * Changes AMT_BEZEICHNUNG and AMT_ZUSATZBEZEICHNUNG in ACCOUNTS to strings of up to 256
 * characters, using one AlterColumn call for each column.
 */
using FluentMigrator;
namespace MobileClientXT.Migration
{
    [Migration(20150519101358)]
    public class Migration20150519101358 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("ACCOUNTS")
                .AlterColumn("AMT_BEZEICHNUNG").AsString(256);

            Alter.Table("ACCOUNTS")
                .AlterColumn("AMT_ZUSATZBEZEICHNUNG").AsString(256);
        }

        public override void Down()
        {
        }
    }
}
