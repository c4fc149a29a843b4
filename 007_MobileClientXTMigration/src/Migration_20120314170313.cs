/*
 * Creates BETRIEBSPERSONAL, with one row per person linked by value to a BETRIEBE_ID. No foreign
 * key is declared. Here EXTERNALID is a 32-character string, not the Int64 used by the catalog
 * tables. IS_VERANTWORTLICHER and DELETED default to 0. EXTERNALID and BETRIEBE_ID get non-unique
 * indexes for lookups, and Down drops the table with its indexes.
 */
using System;
using System.Linq;
using MobileClientXT.Foundation;

namespace MobileClientXT.Migration
{
	[FluentMigrator.Migration(20120314170313)]
	public class Migration_20120314170313 : FluentMigrator.Migration
	{
		public override void Up()
		{
			this.Create.Table("BETRIEBSPERSONAL")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("EXTERNALID").AsString(32).NotNullable()
				.WithColumn("BETRIEBE_ID").AsString(32).NotNullable()
				.WithColumn("TITEL").AsString(48)
				.WithColumn("ANREDE").AsString(48)
				.WithColumn("VORNAME").AsString(128)
				.WithColumn("NACHNAME").AsString(128)
				.WithColumn("IS_VERANTWORTLICHER").AsInt16().WithDefaultValue(0)
				.WithColumn("DELETED").AsInt16().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime()
				;
			
			this.Create.Index().OnTable("BETRIEBSPERSONAL").OnColumn("EXTERNALID");
			this.Create.Index().OnTable("BETRIEBSPERSONAL").OnColumn("BETRIEBE_ID");
		}

		public override void Down()
		{
			this.Delete.Table("BETRIEBSPERSONAL");
		}
	}
}
