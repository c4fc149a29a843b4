/*
 * Adds four string columns of length 128, TELEFON, TELEFAX, MOBIL and EMAIL, to the
 * BETRIEBSPERSONAL table; Down is empty, so a rollback leaves them in place.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20160620160531)]
    public class Migration20160620160531 : FluentMigrator.Migration
    {
        public override void Up()
        {
            this.Alter.Table("BETRIEBSPERSONAL").AddColumn("TELEFON").AsString(128);
            this.Alter.Table("BETRIEBSPERSONAL").AddColumn("TELEFAX").AsString(128);
            this.Alter.Table("BETRIEBSPERSONAL").AddColumn("MOBIL").AsString(128);
            this.Alter.Table("BETRIEBSPERSONAL").AddColumn("EMAIL").AsString(128);
        }

        public override void Down()
        {
        }
    }
}
