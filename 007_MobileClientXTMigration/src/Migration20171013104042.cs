/*
 * Adds two columns to BETRIEBE, an Int16 IS_IMPORT_STRECKE and an Int32 IMPORT_STRECKE_ANTEIL,
 * each defaulting to 0 when an insert leaves it out.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20171013104042)]
    public class Migration20171013104042 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            Alter.Table("BETRIEBE").AddColumn("IS_IMPORT_STRECKE").AsInt16().WithDefaultValue(0);
            Alter.Table("BETRIEBE").AddColumn("IMPORT_STRECKE_ANTEIL").AsInt32().WithDefaultValue(0);
        }

		public override void Down()
		{
		}
    }
}
