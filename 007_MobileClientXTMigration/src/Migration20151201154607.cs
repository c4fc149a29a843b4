/*
 * Adds two nullable columns to CAT_UNTERSUCHUNGSAUFTRAEGE, LABOR_BEZEICHNUNG of up to 128
 * characters and LABOR_ADV_CODE of up to 10, so existing rows get NULL.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20151201154607)]
    public class Migration20151201154607 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("CAT_UNTERSUCHUNGSAUFTRAEGE")
                .AddColumn("LABOR_BEZEICHNUNG").AsString(128)
                .AddColumn("LABOR_ADV_CODE").AsString(10);
        }

        public override void Down()
        {
        }
    }
}
