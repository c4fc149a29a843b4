/*
 * Adds two nullable columns to MASSNAHMEN: TRANSMISSION_DATE as a date-time and STATE_TEXT as a
 * 128-character string. Existing rows get NULL in both, and Down removes both columns again.
 */
using System.Xml.Serialization;
using System.Xml.Schema;

using FluentMigrator;

using MobileClientXT.Migration;
using MobileClientXT.Foundation;


namespace MobileClientXT.Migration
{
	[Migration(20110930155106L)]
	public class Migration_20110930155106 : FluentMigrator.Migration
	{
		public override void Up()
		{
		    this.Alter
				.Table("MASSNAHMEN")
				.AddColumn("TRANSMISSION_DATE").AsDateTime();
		    this.Alter
				.Table("MASSNAHMEN")
				.AddColumn("STATE_TEXT").AsString(128);
		}

		public override void Down()
		{
		    this.Delete
				.Column("TRANSMISSION_DATE")
				.FromTable("MASSNAHMEN");
            this.Delete
                .Column("STATE_TEXT")
                .FromTable("MASSNAHMEN");
		}

	}

}
