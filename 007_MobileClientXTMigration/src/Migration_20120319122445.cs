/*
 * Adds two columns to BETRIEBE: IS_SAISON_BETRIEB, a small-integer flag defaulting to 0, and
 * SAISON_BETRIEB_BIS, a string of up to 48 characters. Down drops both columns again.
 */
using FluentMigrator;
using FluentMigrator.Builders.Alter.Table;
using FluentMigrator.Builders.Create.Table;
using FluentMigrator.Builders.Create.Index;

namespace MobileClientXT.Migration
{
    [Migration(20120319122445)]
    public class Migration_20120319122445 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("BETRIEBE")
                .AddColumn("IS_SAISON_BETRIEB").AsInt16().WithDefaultValue(0)
                .AddColumn("SAISON_BETRIEB_BIS").AsString(48);
        }

        public override void Down()
        {
            Delete.Column("IS_SAISON_BETRIEB").FromTable("BETRIEBE");
            Delete.Column("SAISON_BETRIEB_BIS").FromTable("BETRIEBE");
        }
    }
}
