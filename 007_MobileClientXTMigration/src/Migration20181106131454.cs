/*
 * Sets BETRIEB_BEZEICHNUNG in TAETIGKEIT_HISTORIE to a string of length 255, and Down makes no
 * change, so a rollback keeps that definition.
 */
namespace MobileClientXT.Migration
{
    using FluentMigrator;
    using MobileClientXT.Foundation;

    [Migration(20181106131454)]
    public class Migration20181106131454 : Migration
    {
        public override void Up()
        {
            // Erweiterung des Betriebsbezeichnung-Feldes
            this.Alter.Table("TAETIGKEIT_HISTORIE").AlterColumn("BETRIEB_BEZEICHNUNG").AsString(255);
        }

        public override void Down()
        {
        }
    }
}
