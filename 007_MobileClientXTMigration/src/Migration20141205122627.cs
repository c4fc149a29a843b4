/*
 * Adds a 64-character EMAIL column to five catalog tables. No default or NOT NULL is given, so
 * existing rows hold null until the application fills them in.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20141205122627)]
    public class Migration20141205122627 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("CAT_HERSTELLER")
                .AddColumn("EMAIL").AsString(64);
            Alter.Table("CAT_HAENDLER")
                .AddColumn("EMAIL").AsString(64);
            Alter.Table("CAT_LAGER")
                .AddColumn("EMAIL").AsString(64);
            Alter.Table("CAT_LIEFERANTEN")
                .AddColumn("EMAIL").AsString(64);
            Alter.Table("CAT_TRANSPORTEURE")
                .AddColumn("EMAIL").AsString(64);

        }
        public override void Down()
        {
        }
    }

}
