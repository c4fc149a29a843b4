/*
 * Creates the CAT_TEXTBLOCKS table, keyed by a 32-character string ID and with required CODE and
 * EXTERNALID columns, and indexes both of those columns. Down drops the table.
 */
using System;
using System.Linq;
using FluentMigrator;

namespace MobileClientXT.Migration
{
	[Migration(20110711160220)]
	public class Migration_20110711160220 : FluentMigrator.Migration
	{
		public override void Up()
		{
			Create.Table("CAT_TEXTBLOCKS")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128).NotNullable()
				.WithColumn("EXTERNALID").AsInt64().NotNullable()
				.WithColumn("CONTENT").AsCustom("VARCHAR(8000)")
				.WithColumn("DELETED").AsInt16().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime()
				;
								
			// Both indexes are non-unique, so the database does not reject duplicate CODE or
			// EXTERNALID values.
			Create.Index("IX_CAT_TEXTBLOCKS_CODE").OnTable("CAT_TEXTBLOCKS").OnColumn("CODE");
			Create.Index("IX_CAT_TEXTBLOCKS_EXTID").OnTable("CAT_TEXTBLOCKS").OnColumn("EXTERNALID");			
		}
		
		public override void Down()
		{
			Delete.Table("CAT_TEXTBLOCKS");
		}
	}
}
