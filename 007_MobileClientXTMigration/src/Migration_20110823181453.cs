/*
 * Adds the Int16 column IS_VERWARNGELD to CAT_MASSNAHMEN with no default, so existing rows hold
 * NULL. Down removes the column and its contents.
 */
using System.Xml.Serialization;
using System.Xml.Schema;

using FluentMigrator;

using MobileClientXT.Migration;
using MobileClientXT.Foundation;


namespace MobileClientXT.Migration
{
	[Migration(20110823181453L)]
	public class Migration_20110823181453 : FluentMigrator.Migration
	{
		public override void Up()
		{
		    this.Alter
				.Table("CAT_MASSNAHMEN")
				.AddColumn("IS_VERWARNGELD").AsInt16();
		}

		public override void Down()
		{
		    this.Delete
				.Column("IS_VERWARNGELD")
				.FromTable("CAT_MASSNAHMEN");
		}

	}

}
