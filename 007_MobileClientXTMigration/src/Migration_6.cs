/*
 * Adds a text column to CAT_KONTROLLPUNKTE, and Down removes it again.
 */
using MobileClientXT.Foundation;
using FluentMigrator;

namespace MobileClientXT.Migration
{
	[Migration(20110419153553)]
	public class Migration_6 : FluentMigrator.Migration
	{
		public override void Up ()
		{
			// AsCustom passes this Firebird text-blob type through unchanged.
			Alter.Table("CAT_KONTROLLPUNKTE").AddColumn("VERSTOSS_TEXT").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
		}

		public override void Down ()
		{
			Delete.Column("VERSTOSS_TEXT").FromTable("CAT_KONTROLLPUNKTE");
		}
	}
}
