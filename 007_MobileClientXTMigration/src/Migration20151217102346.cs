/*
 * Creates six catalog tables that all have the same column layout, each with one index on CODE and
 * one on EXTERNALID. Every table is built inside its own brace block so the local tableName can be
 * declared again for the next one. The namespace alias qualifies both the migration attribute and
 * its base class. Down does nothing, so rolling back leaves the tables in place.
 */
using message = FluentMigrator;
using System;

namespace MobileClientXT.Migration
{
	/// <summary>
	/// FluentMigrator applies migrations in ascending version order. This version is greater than
	/// 20151201154609, so it runs after the column drops on FM_PROBENAHMEN.
	/// </summary>
	[message::Migration(20151217102346)]
	public class Migration20151217102346 : message::Migration
	{
		public override void Up()
		{
			#region Catalogs

			{
				var tableName = "CAT_TRIVIALBEZEICHNUNGEN";

				// ID is a non-null 32-character string key. CODE and EXTERNALID are also required.
				// NAME, SHORTNAME, POS and the two timestamps accept null. DELETED becomes 0
				// whenever an insert leaves it out.
				Create.Table(tableName)
                       .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
					   .WithColumn("NAME").AsString(255)
					   .WithColumn("SHORTNAME").AsString(128)
					   .WithColumn("POS").AsInt32()
					   .WithColumn("CODE").AsString(128).NotNullable()
                       .WithColumn("EXTERNALID").AsInt64().NotNullable()
                       .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                       .WithColumn("CREATED_ON").AsDateTime()
                       .WithColumn("UPDATED_ON").AsDateTime();

				// Neither index calls Unique, so both are plain lookup indexes. Two rows may share
				// a CODE or an EXTERNALID, and only ID is enforced as unique. The CODE index takes
				// a generated name, while the EXTERNALID index is given an explicit one.
				Create.Index().OnTable(tableName).OnColumn("CODE");
				Create.Index("IX_CAT_TRIVIALBEZ_EXTID").OnTable(tableName).OnColumn("EXTERNALID");
			}

			{
				// Uses the same column layout and index pair as the table above; only the table
				// name and the EXTERNALID index name differ.
				var tableName = "CAT_K_ZUSATZANGABEN";

				Create.Table(tableName)
					   .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
					   .WithColumn("NAME").AsString(255)
					   .WithColumn("SHORTNAME").AsString(128)
					   .WithColumn("POS").AsInt32()
					   .WithColumn("CODE").AsString(128).NotNullable()
                       .WithColumn("EXTERNALID").AsInt64().NotNullable()
                       .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                       .WithColumn("CREATED_ON").AsDateTime()
                       .WithColumn("UPDATED_ON").AsDateTime();

				Create.Index().OnTable(tableName).OnColumn("CODE");
				Create.Index("IX_CAT_K_ZUSATZANGABEN_EXTID").OnTable(tableName).OnColumn("EXTERNALID");
			}

			{
				// Uses the same layout again, with a non-null CODE and EXTERNALID and DELETED
				// defaulting to 0.
				var tableName = "CAT_AUSGANGSSTOFFE";

				Create.Table(tableName)
						.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
						.WithColumn("NAME").AsString(255)
						.WithColumn("SHORTNAME").AsString(128)
						.WithColumn("POS").AsInt32()
						.WithColumn("CODE").AsString(128).NotNullable()
                        .WithColumn("EXTERNALID").AsInt64().NotNullable()
                        .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                        .WithColumn("CREATED_ON").AsDateTime()
                        .WithColumn("UPDATED_ON").AsDateTime();
				
				Create.Index().OnTable(tableName).OnColumn("CODE");
				Create.Index("IX_CAT_AUSGANGSSTOFFE_EXTID").OnTable(tableName).OnColumn("EXTERNALID");
			}

			{
				// Uses the same layout; the explicit index name is written in a shortened form
				// instead of repeating the full table name.
				var tableName = "CAT_B_GROESSE_MINERALDUENGER";

				Create.Table(tableName)
						.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
						.WithColumn("NAME").AsString(255)
						.WithColumn("SHORTNAME").AsString(128)
						.WithColumn("POS").AsInt32()
						.WithColumn("CODE").AsString(128).NotNullable()
						.WithColumn("EXTERNALID").AsInt64().NotNullable()
						.WithColumn("DELETED").AsInt16().WithDefaultValue(0)
						.WithColumn("CREATED_ON").AsDateTime()
						.WithColumn("UPDATED_ON").AsDateTime();
				
				Create.Index().OnTable(tableName).OnColumn("CODE");
				Create.Index("IX_CAT_BG_MINERDUENGER_EXTID").OnTable(tableName).OnColumn("EXTERNALID");
			}

			{
				// Uses the same layout and the same shortened naming pattern for the EXTERNALID
				// index as the table before it.
				var tableName = "CAT_B_GROESSE_ORGANDUENGER";

				Create.Table(tableName)
						.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
						.WithColumn("NAME").AsString(255)
						.WithColumn("SHORTNAME").AsString(128)
						.WithColumn("POS").AsInt32()
						.WithColumn("CODE").AsString(128).NotNullable()
						.WithColumn("EXTERNALID").AsInt64().NotNullable()
						.WithColumn("DELETED").AsInt16().WithDefaultValue(0)
						.WithColumn("CREATED_ON").AsDateTime()
						.WithColumn("UPDATED_ON").AsDateTime();
				
				Create.Index().OnTable(tableName).OnColumn("CODE");
				Create.Index("IX_CAT_BG_ORGANDUENGER_EXTID").OnTable(tableName).OnColumn("EXTERNALID");
			}

			{
				// This is the last catalog table, with the same columns and the same two indexes
				// as the other five.
				var tableName = "CAT_DUENGEMITTELARTEN";

				Create.Table(tableName)
						.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
						.WithColumn("NAME").AsString(255)
						.WithColumn("SHORTNAME").AsString(128)
						.WithColumn("POS").AsInt32()
						.WithColumn("CODE").AsString(128).NotNullable()
						.WithColumn("EXTERNALID").AsInt64().NotNullable()
						.WithColumn("DELETED").AsInt16().WithDefaultValue(0)
						.WithColumn("CREATED_ON").AsDateTime()
						.WithColumn("UPDATED_ON").AsDateTime();
				
				Create.Index().OnTable(tableName).OnColumn("CODE");
				Create.Index("IX_CAT_DUENGEMITTELART_EXTID").OnTable(tableName).OnColumn("EXTERNALID");
			}

			#endregion
		}

		public override void Down()
		{

		}
	}
}
