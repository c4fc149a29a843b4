/*
 * Adds the double column RISIKO_BASISPUNKTE_BIS to BETRIEBSARTEN; Down deletes it together with
 * any values it holds.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
	[Migration(20120522152819)]
	public class Migration_20120522152819 : FluentMigrator.Migration
	{
		public override void Up()
		{
			this.Alter.Table("BETRIEBSARTEN")
				.AddColumn("RISIKO_BASISPUNKTE_BIS").AsDouble();
		}

		public override void Down()
		{
			this.Delete.Column("RISIKO_BASISPUNKTE_BIS").FromTable("BETRIEBSARTEN");
		}
	}
}
