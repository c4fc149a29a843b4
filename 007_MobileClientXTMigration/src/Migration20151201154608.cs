/*
 * Creates two catalog tables, CAT_HERSTELLER_MAHL_MISCH and CAT_UAEMTER_USTELLEN. Both share the
 * same catalog columns: ID as key, NAME, SHORTNAME, required CODE and EXTERNALID, POS, DELETED and
 * the two timestamps. Each table gets a non-unique index on CODE and a named index on EXTERNALID.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20151201154608)]
    public class Migration20151201154608 : FluentMigrator.Migration
    {
        public override void Up()
        {
            // Besides the shared catalog columns, this table holds address and email fields, all
            // nullable. POS defaults to -1 and DELETED to 0 when an insert omits them.
            Create.Table("CAT_HERSTELLER_MAHL_MISCH")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("CODE").AsString(128).NotNullable()
                .WithColumn("EXTERNALID").AsInt64().NotNullable()
                .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                .WithColumn("HERSTELLER_NUMMER").AsString(64)
                .WithColumn("STRASSE").AsString(64)
                .WithColumn("HAUSNUMMER").AsString(32)
                .WithColumn("ORTSTEIL").AsString(64)
                .WithColumn("ORT").AsString(96)
                .WithColumn("PLZ").AsString(32)
                .WithColumn("LAND").AsString(64)
                .WithColumn("EMAIL").AsString(64)
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();
            // No name is given, so FluentMigrator derives the index name from the table and
            // column.
            Create.Index().OnTable("CAT_HERSTELLER_MAHL_MISCH").OnColumn("CODE");
            // EXTERNALID is required but not unique, so the index speeds lookups without rejecting
            // duplicate values.
            Create.Index("IX_CAT_HERST_MAHL_MISCH_EXID").OnTable("CAT_HERSTELLER_MAHL_MISCH").OnColumn("EXTERNALID");

            // Same catalog shape and defaults as the table above, without the address fields.
            Create.Table("CAT_UAEMTER_USTELLEN")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("CODE").AsString(128).NotNullable()
                .WithColumn("EXTERNALID").AsInt64().NotNullable()
                .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();
            // The same two indexes as for the first table, one on CODE with a derived name and one
            // on EXTERNALID with a given name.
            Create.Index().OnTable("CAT_UAEMTER_USTELLEN").OnColumn("CODE");
            Create.Index("IX_CAT_UAEMTER_USTELLEN_EXID").OnTable("CAT_UAEMTER_USTELLEN").OnColumn("EXTERNALID");
        }

        public override void Down()
        {
        }
    }
}
