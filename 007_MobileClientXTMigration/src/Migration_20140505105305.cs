/*
 * Defines one versioned FluentMigrator schema step that creates thirteen catalog tables and can
 * drop them again. Up builds each table with the same base columns: a 32-character string ID
 * primary key, NAME, SHORTNAME, a required CODE, a required 64-bit EXTERNALID, and POS, DELETED,
 * CREATED_ON and UPDATED_ON. Some tables add address or reference columns to that base. Each table
 * then gets two non-unique indexes, one on CODE and one on EXTERNALID. Down removes the same
 * thirteen tables, together with their indexes and data.
 */
using System;
using FluentMigrator;
using FluentMigrator.Builders.Create.Table;
using FluentMigrator.Builders;
using FluentMigrator.Builders.Create;
using FluentMigrator.Expressions;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// The migration runner orders migrations by this number and records it in its version table
    /// once Up succeeds, so changing it makes the runner treat this step as a different,
    /// not-yet-applied migration.
    /// </summary>
    [Migration(20140505105305)]
    public class Migration_20140505105305 : FluentMigrator.Migration
    {
        /// <summary>
        /// Each Create call below only records an expression; the runner executes them afterwards
        /// in the order they were added, so every table exists before its indexes are built.
        /// </summary>
        public override void Up()
        {
            // Column order in the chain is the column order of the created table. No later column
            // depends on this layout, but every block below copies it by hand, so a change to the
            // common columns must be repeated in all thirteen tables. POS gets -1 and DELETED gets
            // 0 when an insert omits them, while CREATED_ON and UPDATED_ON have no default and
            // must be written by whoever inserts rows.
            Create.Table("CAT_KENNZEICHNUNGEN") //kennzeichnung
                    .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                    .WithColumn("NAME").AsString(255)
                    .WithColumn("SHORTNAME").AsString(128)
                    .WithColumn("CODE").AsString(128).NotNullable()
                    .WithColumn("EXTERNALID").AsInt64().NotNullable()
                    .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                    .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                    .WithColumn("CREATED_ON").AsDateTime()
                    .WithColumn("UPDATED_ON").AsDateTime();

            // With no name given, FluentMigrator generates the index name from table and column.
            // Nothing marks the index unique, so two rows may share a CODE.
            Create.Index().OnTable("CAT_KENNZEICHNUNGEN").OnColumn("CODE");
            // This index is named explicitly and is also non-unique, so duplicate EXTERNALID
            // values are accepted by the database.
            Create.Index("IX_CAT_KENNZEICHNUNGEN_EXID").OnTable("CAT_KENNZEICHNUNGEN").OnColumn("EXTERNALID");

            // Same base shape as the table above. Only the table name and the explicit EXTERNALID
            // index name differ.
            Create.Table("CAT_HERKUNFT") //herkunft
                    .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                    .WithColumn("NAME").AsString(255)
                    .WithColumn("SHORTNAME").AsString(128)
                    .WithColumn("CODE").AsString(128).NotNullable()
                    .WithColumn("EXTERNALID").AsInt64().NotNullable()
                    .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                    .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                    .WithColumn("CREATED_ON").AsDateTime()
                    .WithColumn("UPDATED_ON").AsDateTime();

            Create.Index().OnTable("CAT_HERKUNFT").OnColumn("CODE");
            Create.Index("IX_CAT_HERKUNFT_EXID").OnTable("CAT_HERKUNFT").OnColumn("EXTERNALID");

            // Another copy of the base shape. Its CODE index again relies on the generated name.
            Create.Table("CAT_TIERARTEN") //tieratrt
                    .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                    .WithColumn("NAME").AsString(255)
                    .WithColumn("SHORTNAME").AsString(128)
                    .WithColumn("CODE").AsString(128).NotNullable()
                    .WithColumn("EXTERNALID").AsInt64().NotNullable()
                    .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                    .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                    .WithColumn("CREATED_ON").AsDateTime()
                    .WithColumn("UPDATED_ON").AsDateTime();

            Create.Index().OnTable("CAT_TIERARTEN").OnColumn("CODE");
            Create.Index("IX_CAT_TIERARTEN_EXID").OnTable("CAT_TIERARTEN").OnColumn("EXTERNALID");

            // Base shape only. Its explicit EXTERNALID index name below is 31 characters long, the
            // longest of the _EXID names here.
            Create.Table("CAT_LIEFERNACHWEISARTEN") //liefernachweisart
                    .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                    .WithColumn("NAME").AsString(255)
                    .WithColumn("SHORTNAME").AsString(128)
                    .WithColumn("CODE").AsString(128).NotNullable()
                    .WithColumn("EXTERNALID").AsInt64().NotNullable()
                    .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                    .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                    .WithColumn("CREATED_ON").AsDateTime()
                    .WithColumn("UPDATED_ON").AsDateTime();

            Create.Index().OnTable("CAT_LIEFERNACHWEISARTEN").OnColumn("CODE");
            Create.Index("IX_CAT_LIEFERNACHWEISARTEN_EXID").OnTable("CAT_LIEFERNACHWEISARTEN").OnColumn("EXTERNALID");

            // CAT_UNTERSUCHUNGSAUFTRAEGE later holds CAT_BEZUG_MASSEINHEIT_ID as a 32-character
            // string, the same width as this ID. No foreign key links the two.
            Create.Table("CAT_BEZUGSMASSEINHEITEN") //probebezug_masseinheit
                    .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                    .WithColumn("NAME").AsString(255)
                    .WithColumn("SHORTNAME").AsString(128)
                    .WithColumn("CODE").AsString(128).NotNullable()
                    .WithColumn("EXTERNALID").AsInt64().NotNullable()
                    .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                    .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                    .WithColumn("CREATED_ON").AsDateTime()
                    .WithColumn("UPDATED_ON").AsDateTime();

            Create.Index().OnTable("CAT_BEZUGSMASSEINHEITEN").OnColumn("CODE");
            Create.Index("IX_CAT_BEZUGSMASSEINHEITEN_EXID").OnTable("CAT_BEZUGSMASSEINHEITEN").OnColumn("EXTERNALID");

            // Base shape only. No column here refers to another table.
            Create.Table("CAT_VERSCHLUSSARTEN") //proben_verschlussart
                    .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                    .WithColumn("NAME").AsString(255)
                    .WithColumn("SHORTNAME").AsString(128)
                    .WithColumn("CODE").AsString(128).NotNullable()
                    .WithColumn("EXTERNALID").AsInt64().NotNullable()
                    .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                    .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                    .WithColumn("CREATED_ON").AsDateTime()
                    .WithColumn("UPDATED_ON").AsDateTime();

            Create.Index().OnTable("CAT_VERSCHLUSSARTEN").OnColumn("CODE");
            Create.Index("IX_CAT_VERSCHLUSSARTEN_EXID").OnTable("CAT_VERSCHLUSSARTEN").OnColumn("EXTERNALID");

            // Base shape only, with the usual generated CODE index and explicit EXTERNALID index.
            Create.Table("CAT_FUTTERMITTELFORMEN") //futtermittelform
                    .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                    .WithColumn("NAME").AsString(255)
                    .WithColumn("SHORTNAME").AsString(128)
                    .WithColumn("CODE").AsString(128).NotNullable()
                    .WithColumn("EXTERNALID").AsInt64().NotNullable()
                    .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                    .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                    .WithColumn("CREATED_ON").AsDateTime()
                    .WithColumn("UPDATED_ON").AsDateTime();

            Create.Index().OnTable("CAT_FUTTERMITTELFORMEN").OnColumn("CODE");
            Create.Index("IX_CAT_FUTTERMITTELFORMEN_EXID").OnTable("CAT_FUTTERMITTELFORMEN").OnColumn("EXTERNALID");

            // Base shape only. No foreign key ties it to the table above.
            Create.Table("CAT_FUTTERMITTELARTEN") //futtermittelart
                    .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                    .WithColumn("NAME").AsString(255)
                    .WithColumn("SHORTNAME").AsString(128)
                    .WithColumn("CODE").AsString(128).NotNullable()
                    .WithColumn("EXTERNALID").AsInt64().NotNullable()
                    .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                    .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                    .WithColumn("CREATED_ON").AsDateTime()
                    .WithColumn("UPDATED_ON").AsDateTime();

            Create.Index().OnTable("CAT_FUTTERMITTELARTEN").OnColumn("CODE");
            Create.Index("IX_CAT_FUTTERMITTELARTEN_EXID").OnTable("CAT_FUTTERMITTELARTEN").OnColumn("EXTERNALID");

            // Adds a trader number and seven address columns between POS and DELETED. All eight
            // are nullable-by-omission strings with no index, so lookups still go through CODE or
            // EXTERNALID.
            Create.Table("CAT_HAENDLER")
                    .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                    .WithColumn("NAME").AsString(255)
                    .WithColumn("SHORTNAME").AsString(128)
                    .WithColumn("CODE").AsString(128).NotNullable()
                    .WithColumn("EXTERNALID").AsInt64().NotNullable()
                    .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                    .WithColumn("HAENDLER_NUMMER").AsString(64)
                    .WithColumn("STRASSE").AsString(64)
                    .WithColumn("HAUSNUMMER").AsString(32)
                    .WithColumn("ORTSTEIL").AsString(64)
                    .WithColumn("ORT").AsString(96)
                    .WithColumn("PLZ").AsString(32)
                    .WithColumn("LAND").AsString(64)
                    .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                    .WithColumn("CREATED_ON").AsDateTime()
                    .WithColumn("UPDATED_ON").AsDateTime();

            Create.Index().OnTable("CAT_HAENDLER").OnColumn("CODE");
            Create.Index("IX_CAT_HAENDLER_EXID").OnTable("CAT_HAENDLER").OnColumn("EXTERNALID");

            // Same address column set as CAT_HAENDLER, with LAGER_NUMMER in place of the trader
            // number. The shared address widths (64, 32, 64, 96, 32, 64) must stay in step if the
            // three address tables are meant to hold the same data.
            Create.Table("CAT_LAGER")
                    .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                    .WithColumn("NAME").AsString(255)
                    .WithColumn("SHORTNAME").AsString(128)
                    .WithColumn("CODE").AsString(128).NotNullable()
                    .WithColumn("EXTERNALID").AsInt64().NotNullable()
                    .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                    .WithColumn("LAGER_NUMMER").AsString(64)
                    .WithColumn("STRASSE").AsString(64)
                    .WithColumn("HAUSNUMMER").AsString(32)
                    .WithColumn("ORTSTEIL").AsString(64)
                    .WithColumn("ORT").AsString(96)
                    .WithColumn("PLZ").AsString(32)
                    .WithColumn("LAND").AsString(64)
                    .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                    .WithColumn("CREATED_ON").AsDateTime()
                    .WithColumn("UPDATED_ON").AsDateTime();

            Create.Index().OnTable("CAT_LAGER").OnColumn("CODE");
            Create.Index("IX_CAT_LAGER_EXID").OnTable("CAT_LAGER").OnColumn("EXTERNALID");

            // Third table with the address column set, here keyed by TRANSPORTEUR_NUMMER.
            Create.Table("CAT_TRANSPORTEURE") //probentransportunternehmer
                    .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                    .WithColumn("NAME").AsString(255)
                    .WithColumn("SHORTNAME").AsString(128)
                    .WithColumn("CODE").AsString(128).NotNullable()
                    .WithColumn("EXTERNALID").AsInt64().NotNullable()
                    .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                    .WithColumn("TRANSPORTEUR_NUMMER").AsString(64)
                    .WithColumn("STRASSE").AsString(64)
                    .WithColumn("HAUSNUMMER").AsString(32)
                    .WithColumn("ORTSTEIL").AsString(64)
                    .WithColumn("ORT").AsString(96)
                    .WithColumn("PLZ").AsString(32)
                    .WithColumn("LAND").AsString(64)
                    .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                    .WithColumn("CREATED_ON").AsDateTime()
                    .WithColumn("UPDATED_ON").AsDateTime();

            Create.Index().OnTable("CAT_TRANSPORTEURE").OnColumn("CODE");
            Create.Index("IX_CAT_TRANSPORTEURE_EXID").OnTable("CAT_TRANSPORTEURE").OnColumn("EXTERNALID");

            // Base shape only. Unlike the earlier tables, both of its indexes get explicit
            // abbreviated names.
            Create.Table("CAT_INVERKEHRBRINGERARTEN") //inverkehrbringerart
                    .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                    .WithColumn("NAME").AsString(255)
                    .WithColumn("SHORTNAME").AsString(128)
                    .WithColumn("CODE").AsString(128).NotNullable()
                    .WithColumn("EXTERNALID").AsInt64().NotNullable()
                    .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                    .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                    .WithColumn("CREATED_ON").AsDateTime()
                    .WithColumn("UPDATED_ON").AsDateTime();

            // Under the generated IX_table_column pattern this index would be
            // IX_CAT_INVERKEHRBRINGERARTEN_CODE, 33 characters. The explicit name is 29 characters
            // long.
            Create.Index("IX_CAT_INVERKBRNGERARTEN_CODE").OnTable("CAT_INVERKEHRBRINGERARTEN").OnColumn("CODE");
            Create.Index("IX_CAT_INVERKBRNGERARTEN_EXID").OnTable("CAT_INVERKEHRBRINGERARTEN").OnColumn("EXTERNALID");

            // Appends two 32-character reference columns after UPDATED_ON, matching the width of
            // the catalog ID columns. They carry no NotNullable and no foreign key constraint, so
            // the database neither requires nor checks a matching row.
            Create.Table("CAT_UNTERSUCHUNGSAUFTRAEGE")
                    .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                    .WithColumn("NAME").AsString(255)
                    .WithColumn("SHORTNAME").AsString(128)
                    .WithColumn("CODE").AsString(128).NotNullable()
                    .WithColumn("EXTERNALID").AsInt64().NotNullable()
                    .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                    .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                    .WithColumn("CREATED_ON").AsDateTime()
                    .WithColumn("UPDATED_ON").AsDateTime()
                    .WithColumn("CAT_BEZUG_MASSEINHEIT_ID").AsString(32)
                    .WithColumn("CAT_EINHEITEN_ID").AsString(32);

            // Named explicitly with an abbreviated table part, like the two indexes above. The
            // generated form would carry the full table name.
            Create.Index("IX_CAT_UNTERSAUFTRAEGE_CODE").OnTable("CAT_UNTERSUCHUNGSAUFTRAEGE").OnColumn("CODE");
            Create.Index("IX_CAT_UNTERSAUFTRAEGE_EXID").OnTable("CAT_UNTERSUCHUNGSAUFTRAEGE").OnColumn("EXTERNALID");
        }

        /// <summary>
        /// Rolls back Up by dropping all thirteen tables. Dropping a table also removes its
        /// indexes, so no separate Delete.Index calls are needed. All rows in these tables are
        /// lost.
        /// </summary>
        public override void Down()
        {
            // Tables are dropped in creation order rather than in reverse. This works because Up
            // declares no foreign keys between them. If such constraints are added, the order here
            // may need to change.
            Delete.Table("CAT_KENNZEICHNUNGEN");
            Delete.Table("CAT_HERKUNFT");
            Delete.Table("CAT_TIERARTEN");
            Delete.Table("CAT_LIEFERNACHWEISARTEN");
            Delete.Table("CAT_BEZUGSMASSEINHEITEN");
            Delete.Table("CAT_VERSCHLUSSARTEN");
            Delete.Table("CAT_FUTTERMITTELFORMEN");
            Delete.Table("CAT_FUTTERMITTELARTEN");
            Delete.Table("CAT_HAENDLER");
            Delete.Table("CAT_LAGER");
            Delete.Table("CAT_TRANSPORTEURE");
            Delete.Table("CAT_INVERKEHRBRINGERARTEN");
            Delete.Table("CAT_UNTERSUCHUNGSAUFTRAEGE");
        }
    }
}
