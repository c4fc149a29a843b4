/*
 * Adds to BETRIEBE an address column, three 32-character id columns and three text remark columns.
 * It then creates the catalog tables CAT_HANDEL, CAT_LAGERUNG and CAT_TRANSPORT, each with the
 * same columns and the same three indexes. The new id columns are as wide as the catalog ID keys,
 * but no foreign key links them. As a result the database does not check that an id exists, and
 * the order of the statements does not matter.
 */
using System;

using FluentMigrator;
using FluentMigrator.Expressions;
using FluentMigrator.Runner;
using FluentMigrator.Runner.Initialization;
using MobileClientXT.Foundation;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// FluentMigrator applies migrations in ascending order of this number and records each number
    /// it has applied, so Up runs once per database; any later migration that alters these tables
    /// must carry a larger number.
    /// </summary>
    [Migration(20180820110127)]
    public class Migration20180820110127 : FluentMigrator.Migration
    {

        /// <summary>
        /// Update information and sqlcommands
        /// </summary>
        public override void Up()
        {
/* ***********************/
/* BETRIEB + BEZUG       */
/* ***********************/
/* Felder in der Tabelle Betrieben */
            Alter.Table("BETRIEBE")
                .AddColumn("EMAIL_ADRESSE_PRUEFBERICHT").AsString(128)
                .AddColumn("C_HANDEL_ID").AsString(32)
                .AddColumn("BEMERKUNG_HANDEL").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20")
                .AddColumn("C_LAGERUNG_ID").AsString(32)
                .AddColumn("BEMERKUNG_LAGERUNG").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20")
                .AddColumn("C_TRANSPORT_ID").AsString(32)
                .AddColumn("BEMERKUNG_TRANSPORT").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");

/* ***********************/
/* CAT_HANDEL            */
/* ***********************/
            Create.Table("CAT_HANDEL")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("CODE").AsString(128)
                .WithColumn("EXTERNALID").AsInt64()
                .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                .WithColumn("DELETED").AsInt32().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();
            
            // EXTERNALID is unique within the table, so inserting a second row with an EXTERNALID
            // that is already present fails instead of adding a duplicate.
            Create.Index("CAT_HANDEL_INDEX01").OnTable("CAT_HANDEL").OnColumn("EXTERNALID").Ascending().WithOptions().Unique();
            // CODE gets a plain, non-unique index, so several rows may share a code.
            Create.Index("CAT_HANDEL_INDEX02").OnTable("CAT_HANDEL").OnColumn("CODE");
            // DELETED is an integer column defaulting to 0 and POS defaults to -1, so a row
            // inserted without these values gets 0 and -1; this index covers the DELETED column
            // alone.
            Create.Index("CAT_HANDEL_INDEX03").OnTable("CAT_HANDEL").OnColumn("DELETED");

/* ***********************/
/* CAT_LAGERUNG          */
/* ***********************/
            Create.Table("CAT_LAGERUNG")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("CODE").AsString(128)
                .WithColumn("EXTERNALID").AsInt64()
                .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                .WithColumn("DELETED").AsInt32().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();

            // CAT_LAGERUNG follows the same EXTERNALID uniqueness rule as CAT_HANDEL; each index
            // name carries its table's prefix, and later changes to an index must use that exact
            // name.
            Create.Index("CAT_LAGERUNG_INDEX01").OnTable("CAT_LAGERUNG").OnColumn("EXTERNALID").Ascending().WithOptions().Unique();
            Create.Index("CAT_LAGERUNG_INDEX02").OnTable("CAT_LAGERUNG").OnColumn("CODE");
            Create.Index("CAT_LAGERUNG_INDEX03").OnTable("CAT_LAGERUNG").OnColumn("DELETED");

/* ***********************/
/* CAT_TRANSPORT         */
/* ***********************/
            Create.Table("CAT_TRANSPORT")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("CODE").AsString(128)
                .WithColumn("EXTERNALID").AsInt64()
                .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                .WithColumn("DELETED").AsInt32().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();

            // CAT_TRANSPORT receives the same three indexes, so all three catalog tables can be
            // looked up by EXTERNALID, CODE and DELETED in the same way.
            Create.Index("CAT_TRANSPORT_INDEX01").OnTable("CAT_TRANSPORT").OnColumn("EXTERNALID").Ascending().WithOptions().Unique();
            Create.Index("CAT_TRANSPORT_INDEX02").OnTable("CAT_TRANSPORT").OnColumn("CODE");
            Create.Index("CAT_TRANSPORT_INDEX03").OnTable("CAT_TRANSPORT").OnColumn("DELETED");
        }

        public override void Down()
        {

        }
    }
}
