/*
 * Adds the nullable 32-character column M2_CAT_RISIKO_KLASSEN_ID to RISIKO_BEWERTUNGEN, sized like
 * the ID keys, with no foreign key or index. Down drops it.
 */
using System.Xml.Serialization;
using System.Xml.Schema;

using FluentMigrator;

using MobileClientXT.Migration;
using MobileClientXT.Foundation;


namespace MobileClientXT.Migration
{
	[Migration(20110905150840L)]
	public class Migration_20110905150840 : FluentMigrator.Migration
	{
		public override void Up()
		{
		    this.Alter
				.Table("RISIKO_BEWERTUNGEN")
				.AddColumn("M2_CAT_RISIKO_KLASSEN_ID").AsString(32);
		}

		public override void Down()
		{
		    this.Delete
				.Column("M2_CAT_RISIKO_KLASSEN_ID")
				.FromTable("RISIKO_BEWERTUNGEN");
		}

	}

}
