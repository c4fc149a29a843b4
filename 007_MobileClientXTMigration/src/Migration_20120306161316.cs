/*
 * Creates four catalog tables that share one schema: a 32-character string ID as primary key, NAME
 * and SHORTNAME texts, a required CODE, a required 64-bit EXTERNALID, a POS column defaulting to
 * -1, a DELETED flag defaulting to 0, and two timestamps. Each table gets two non-unique indexes,
 * one on CODE and one on EXTERNALID, so the schema itself accepts duplicate values in either
 * column. Down drops the four tables, and their indexes go with them. No table references another,
 * so the order of the tables does not matter in either direction.
 */
using System;
using System.Linq;
using MobileClientXT.Foundation;

namespace MobileClientXT.Migration
{
	/// <summary>
	/// FluentMigrator runs migrations in ascending order of this number and records it once the
	/// migration is applied, so the number must not be shared with any other migration.
	/// </summary>
	[FluentMigrator.Migration(20120306161316)]
	public class Migration_20120306161316 : FluentMigrator.Migration
	{
		public override void Up()
		{

            #region Table "ENTSCHAEDIGUNGEN"

            // A row inserted without POS or DELETED gets -1 and 0. NAME, SHORTNAME and both
            // timestamps have no default and are left null.
            this.Create.Table("CAT_ENTSCHAEDIGUNGEN")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("CODE").AsString(128).NotNullable()
                .WithColumn("EXTERNALID").AsInt64().NotNullable()
                .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();
            
            // The CODE index has no name, so its name comes from the framework's naming
            // convention. The EXTERNALID index is given an explicit name.
            this.Create.Index().OnTable("CAT_ENTSCHAEDIGUNGEN").OnColumn("CODE");
            this.Create.Index("IX_CAT_ENTSCHAEDIGUNGEN_EXID").OnTable("CAT_ENTSCHAEDIGUNGEN").OnColumn("EXTERNALID");

            #endregion

            #region Table "UAEMTER"

            // Same column layout, defaults and pair of indexes as CAT_ENTSCHAEDIGUNGEN, so any
            // change to one layout usually has to be repeated in all four tables.
            this.Create.Table("CAT_UAEMTER")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("CODE").AsString(128).NotNullable()
                .WithColumn("EXTERNALID").AsInt64().NotNullable()
                .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();

            this.Create.Index().OnTable("CAT_UAEMTER").OnColumn("CODE");
            this.Create.Index("IX_CAT_UAEMTER_EXID").OnTable("CAT_UAEMTER").OnColumn("EXTERNALID");

            #endregion

            #region Table "BEZFUNDSTELLEN"

            // Third table with the shared layout and index pair.
            this.Create.Table("CAT_BEZFUNDSTELLEN")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("CODE").AsString(128).NotNullable()
                .WithColumn("EXTERNALID").AsInt64().NotNullable()
                .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();

            this.Create.Index().OnTable("CAT_BEZFUNDSTELLEN").OnColumn("CODE");
            this.Create.Index("IX_CAT_BEZFUNDSTELLEN_EXID").OnTable("CAT_BEZFUNDSTELLEN").OnColumn("EXTERNALID");

            #endregion

            #region Table "VERSANDARTEN"

            // Fourth table with the shared layout and index pair.
            this.Create.Table("CAT_VERSANDARTEN")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("CODE").AsString(128).NotNullable()
                .WithColumn("EXTERNALID").AsInt64().NotNullable()
                .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();

            this.Create.Index().OnTable("CAT_VERSANDARTEN").OnColumn("CODE");
            this.Create.Index("IX_CAT_VERSANDARTEN_EXID").OnTable("CAT_VERSANDARTEN").OnColumn("EXTERNALID");

            #endregion
		}

		/// <summary>
		/// The indexes are not dropped separately, because dropping a table removes its indexes.
		/// </summary>
		public override void Down()
		{
            this.Delete.Table("CAT_ENTSCHAEDIGUNGEN");
            this.Delete.Table("CAT_UAEMTER");
            this.Delete.Table("CAT_BEZFUNDSTELLEN");
            this.Delete.Table("CAT_VERSANDARTEN");
		}
	}
}
