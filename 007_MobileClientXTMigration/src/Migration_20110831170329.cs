/*
 * Adds the 64-character string column AMT_KREIS_KENNUNG to ACCOUNTS, nullable and without default,
 * so existing accounts hold NULL. Down drops it with its contents.
 */
using System.Xml.Serialization;
using System.Xml.Schema;

using FluentMigrator;

using MobileClientXT.Migration;
using MobileClientXT.Foundation;


namespace MobileClientXT.Migration
{
	[Migration(20110831170329L)]
	public class Migration_20110831170329 : FluentMigrator.Migration
	{
		public override void Up()
		{
		    this.Alter
				.Table("ACCOUNTS")
				.AddColumn("AMT_KREIS_KENNUNG").AsString(64);
		}

		public override void Down()
		{
		    this.Delete
				.Column("AMT_KREIS_KENNUNG")
				.FromTable("ACCOUNTS");
		}

	}

}
