/*
 * Adds a 16-bit integer COLOR_RATING column to BETRIEBE; Down removes it, reversing the step.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
	/// <summary>
	/// Versions run in ascending numeric order.
	/// </summary>
	[Migration(20120111124219)]
	public class Migration_20120111124219 : FluentMigrator.Migration
	{
		#region implemented abstract members of IMigration
		public override void Up ()
		{
			Alter.Table ("BETRIEBE").AddColumn ("COLOR_RATING").AsInt16();
		}
		public override void Down ()
		{
			Delete.Column ("COLOR_RATING").FromTable ("BETRIEBE");
		}
		#endregion
		
	}
}
