/*
 * Adds a TRANSMISSION_DATE timestamp and a 128-character STATE_TEXT column to LM_KONTROLLEN, and
 * Down drops both columns again along with any values stored in them.
 */
namespace MobileClientXT.Migration
{
	using FluentMigrator;
	
	[Migration(20110629101007)]
	public class Migration_13 : Migration
	{
		public override void Up()
		{
			Alter.Table("LM_KONTROLLEN").AddColumn("TRANSMISSION_DATE").AsDateTime();
			Alter.Table("LM_KONTROLLEN").AddColumn("STATE_TEXT").AsString(128);			
		}
		
		public override void Down()
		{
			Delete.Column("TRANSMISSION_DATE").FromTable("LM_KONTROLLEN");
			Delete.Column("STATE_TEXT").FromTable("LM_KONTROLLEN");			
		}
	}
}
