/*
 * Adds a REMARK text column to RISIKO_BEWERTUNGS_POSITIONEN, and Down drops it again so the step
 * can be reversed.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
	[Migration(20111214171000)]
	public class Migration_20111214171000 : FluentMigrator.Migration
	{
		#region implemented abstract members of IMigration
		public override void Up ()
		{
			// AsCustom passes the column type through as raw database-specific text.
			Alter.Table ("RISIKO_BEWERTUNGS_POSITIONEN").AddColumn ("REMARK").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
		}
		public override void Down ()
		{
			Delete.Column ("REMARK").FromTable ("RISIKO_BEWERTUNGS_POSITIONEN");
		}
		#endregion
		
	}
}
