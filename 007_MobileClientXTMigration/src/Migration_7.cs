/*
 * Creates four catalog tables with the same layout: a 32-character string ID as primary key, NAME,
 * SHORTNAME, a non-null CODE, a non-null 64-bit EXTERNALID, a DELETED flag defaulting to 0, and
 * created/updated timestamps. Each table gets one index on CODE and one on EXTERNALID. Some of
 * these indexes are explicitly named and some are left to the naming convention. Down drops all
 * four tables, which takes their indexes with them.
 */
using System;
using System.Linq;
using MobileClientXT.Foundation;
using FluentMigrator;

namespace MobileClientXT.Migration
{
	[Migration(20110420143207)]
	public class Migration_7 : FluentMigrator.Migration
	{
		public override void Up ()
		{
			// Same layout as CAT_KONTROLLPUNKTE.
			Create.Table("CAT_KONTROLLARTEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME")   	    	.AsString(255)
				.WithColumn("SHORTNAME")    	.AsString(128)
				.WithColumn("CODE")	  		    .AsString(128).NotNullable()
				.WithColumn("EXTERNALID")    	.AsInt64().NotNullable()
				.WithColumn("DELETED")   		.AsInt16()		
				.WithDefaultValue( 0 )
				.WithColumn("CREATED_ON")    	.AsDateTime()
				.WithColumn("UPDATED_ON")    	.AsDateTime();

			// The CODE index is unnamed here, while the EXTERNALID index below has an explicit
			// name.
			Create.Index().OnTable("CAT_KONTROLLARTEN").OnColumn("CODE");
			Create.Index("IX_CAT_KONTROLLARTEN_EXTID").OnTable("CAT_KONTROLLARTEN").OnColumn("EXTERNALID");
			
			// Second table, with the same columns.
			Create.Table("CAT_MASSNAHMEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME")   	    	.AsString(255)
				.WithColumn("SHORTNAME")    	.AsString(128)
				.WithColumn("CODE")	  		    .AsString(128).NotNullable()
				.WithColumn("EXTERNALID")    	.AsInt64().NotNullable()
				.WithColumn("DELETED")   		.AsInt16()		
				.WithDefaultValue( 0 )
				.WithColumn("CREATED_ON")    	.AsDateTime()
				.WithColumn("UPDATED_ON")    	.AsDateTime();

			Create.Index().OnTable("CAT_MASSNAHMEN").OnColumn("CODE");
			// Both indexes on this table are unnamed.
			Create.Index().OnTable("CAT_MASSNAHMEN").OnColumn("EXTERNALID");
			
			// Third table, with the same columns; its EXTERNALID index is named like the first
			// table's.
			Create.Table("CAT_LMK_SCHWERPUNKTE")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME")   	    	.AsString(255)
				.WithColumn("SHORTNAME")    	.AsString(128)
				.WithColumn("CODE")	  		    .AsString(128).NotNullable()
				.WithColumn("EXTERNALID")    	.AsInt64().NotNullable()
				.WithColumn("DELETED")   		.AsInt16()		
				.WithDefaultValue( 0 )
				.WithColumn("CREATED_ON")    	.AsDateTime()
				.WithColumn("UPDATED_ON")    	.AsDateTime();

			Create.Index().OnTable("CAT_LMK_SCHWERPUNKTE").OnColumn("CODE");
			Create.Index("IX_CAT_LMK_SCHWERPUNKTE_EXTID").OnTable("CAT_LMK_SCHWERPUNKTE").OnColumn("EXTERNALID");
			
			// Fourth table, with the same columns and two unnamed indexes.
			Create.Table("CAT_MERKBLAETTER")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME")   	    	.AsString(255)
				.WithColumn("SHORTNAME")    	.AsString(128)
				.WithColumn("CODE")	  		    .AsString(128).NotNullable()
				.WithColumn("EXTERNALID")    	.AsInt64().NotNullable()
				.WithColumn("DELETED")   		.AsInt16()		
				.WithDefaultValue( 0 )
				.WithColumn("CREATED_ON")    	.AsDateTime()
				.WithColumn("UPDATED_ON")    	.AsDateTime();

			Create.Index().OnTable("CAT_MERKBLAETTER").OnColumn("CODE");
			Create.Index().OnTable("CAT_MERKBLAETTER").OnColumn("EXTERNALID");			
		}

		public override void Down ()
		{
			// Each table is dropped on its own; none refers to another, so the order does not
			// matter.
			Delete.Table("CAT_KONTROLLARTEN");
			Delete.Table("CAT_MASSNAHMEN");
			Delete.Table("CAT_LMK_SCHWERPUNKTE");
			Delete.Table("CAT_MERKBLAETTER");
		}
	}
}
