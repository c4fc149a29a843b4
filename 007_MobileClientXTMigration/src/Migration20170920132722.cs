/*
 * Adds birth date, birthplace and postal address columns to BETRIEBSPERSONAL, one AddColumn call
 * each.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20170920132722)]
    public class Migration20170920132722 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            // Betriebspersonal via PDA neu anlegen
            Alter.Table("BETRIEBSPERSONAL").AddColumn("GEBURTSDATUM").AsDateTime();
            // AsString(n) gives a string column of at most n characters, so longer values are
            // rejected on insert or update.
            Alter.Table("BETRIEBSPERSONAL").AddColumn("GEBURTSORT").AsString(60);
            Alter.Table("BETRIEBSPERSONAL").AddColumn("STRASSE").AsString(50);
            Alter.Table("BETRIEBSPERSONAL").AddColumn("HAUSNUMMER").AsString(20);
            // Storing PLZ as a string keeps any leading zeros that a number type would drop.
            Alter.Table("BETRIEBSPERSONAL").AddColumn("PLZ").AsString(10);
            Alter.Table("BETRIEBSPERSONAL").AddColumn("ORT").AsString(50);
        }

		public override void Down()
		{
            Alter.Table("LM_PROBENPLAN_POSITIONEN").AlterColumn("LABOR_AZGZ").AsString(64);
            Alter.Table("HYG_PROBENPLAN_POSITIONEN").AlterColumn("LABOR_AZGZ").AsString(64);
            Alter.Table("NRKP_PROBENPLAN_POSITIONEN").AlterColumn("LABOR_AZGZ").AsString(64);
        }
	}
}
