/*
 * Creates the CAT_KONTROLLPUNKTE catalog table, keyed by a 32-character string ID, with non-null
 * CODE and EXTERNALID columns and a DELETED flag that defaults to 0. It indexes both lookup
 * columns. Down drops the whole table.
 */
using System;
using System.Linq;
using MobileClientXT.Foundation;
using FluentMigrator;

namespace MobileClientXT.Migration
{
	[Migration(20110413163000)]
	public class Migration_2 : FluentMigrator.Migration
	{
		public override void Up ()
		{
			Create.Table("CAT_KONTROLLPUNKTE")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME")   	    	.AsString(255)
				.WithColumn("SHORTNAME")    	.AsString(128)
				.WithColumn("CODE")	  		    .AsString(128).NotNullable()
				.WithColumn("EXTERNALID")    	.AsInt64().NotNullable()
				.WithColumn("DELETED")   		.AsInt16()		
				.WithDefaultValue( 0 )
				.WithColumn("CREATED_ON")    	.AsDateTime()
				.WithColumn("UPDATED_ON")    	.AsDateTime();

			// This index gets no explicit name, so the migrator's naming convention chooses one.
			Create.Index().OnTable("CAT_KONTROLLPUNKTE").OnColumn("CODE");
			Create.Index("IX_CAT_KONTROLLPUNKTE_EXTID").OnTable("CAT_KONTROLLPUNKTE").OnColumn("EXTERNALID");
		}

		public override void Down ()
		{
			Delete.Table("CAT_KONTROLLPUNKTE");
		}
	}
}
