/*
 * Adds FESTSTELLUNGS_TEXT to CAT_KONTROLLPUNKTE as a Firebird text BLOB with a segment size of 64,
 * passed verbatim via AsCustom.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20170825110143)]
    public class Migration20170825110143 : global::FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("CAT_KONTROLLPUNKTE")
                .AddColumn("FESTSTELLUNGS_TEXT").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 64");
        }

        public override void Down()
        {
        }
    }
}
