/*
 * Creates the CENTRAL_CONFIG_ITEMS table with an index on IDENT. Each row holds a 64-character
 * IDENT and one value column per kind: string, integer, double, date and long text. Down drops the
 * table, which removes that index too.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;

using FluentMigrator;

using MobileClientXT.Migration;
using MobileClientXT.Foundation;


namespace MobileClientXT.Migration
{
	[Migration(20110818134545L)]
	public class Migration_20110818134545 : FluentMigrator.Migration
	{
		public override void Up()
		{

            // VALUE_LONGSTRING uses a database-specific text blob type passed as raw SQL through
            // AsCustom, so this statement is tied to that engine's syntax.
            this.Create
				.Table("CENTRAL_CONFIG_ITEMS")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime()
				.WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("IDENT").AsString(64).NotNullable()
                .WithColumn("VALUE_STRING").AsString(256)
                .WithColumn("VALUE_INT").AsInt64()
                .WithColumn("VALUE_DOUBLE").AsDouble()
                .WithColumn("VALUE_DATETIME").AsDateTime()
				.WithColumn("VALUE_LONGSTRING").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");

           this.Create
                .Index("IX_CENTRAL_CONFIG_IDENT")
                .OnTable("CENTRAL_CONFIG_ITEMS")
                .OnColumn("IDENT");

		}

		public override void Down()
		{

		    this.Delete
                .Table("CENTRAL_CONFIG_ITEMS");

		}

	}

}
