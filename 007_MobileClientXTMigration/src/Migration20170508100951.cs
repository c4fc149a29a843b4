/*
 * Adds the date-time column AENDERUNG_BAZR_DATUM to BETRIEBE; this migration sets no value on
 * existing rows.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20170508100951)]
    public class Migration20170508100951 : global::FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("BETRIEBE")
                .AddColumn("AENDERUNG_BAZR_DATUM").AsDateTime();
        }

        public override void Down()
        {
        }
    }
}
