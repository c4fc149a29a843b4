/*
 * Adds a 128-character string column AMT_ADV to ACCOUNTS when migrating forward, and Down drops it
 * with any stored values.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20110811104109)]
    public class Migration_20110811104109 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("ACCOUNTS").AddColumn("AMT_ADV").AsString(128);
        }

        public override void Down()
        {
            Delete.Column("AMT_ADV").FromTable("ACCOUNTS");
        }
    }
}
