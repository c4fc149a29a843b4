/*
 * Creates the catalogue table CAT_MASSNAHMEN_SCHWEREGRAD and the MASSNAHMEN table, whose
 * CAT_MASSNAHMEN_SCHWEREGRAD_ID column has the same 32-character string type as the catalogue's
 * ID, although no foreign key is declared. Both tables get indexes on their lookup columns. Down
 * drops the two tables in the reverse of their creation order.
 */
using System;
using System.Linq;
using FluentMigrator;

namespace MobileClientXT.Migration {
    [Migration(20110427142633)]
    public class Migration_9 : FluentMigrator.Migration {

        public override void Up() {
            // CODE and EXTERNALID are the only data columns marked NOT NULL, so each inserted
            // catalogue row must supply both; DELETED becomes 0 when omitted.
            Create.Table("CAT_MASSNAHMEN_SCHWEREGRAD").
                    WithColumn("ID").AsString(32).NotNullable().PrimaryKey().
                    WithColumn("NAME").AsString(255).
                    WithColumn("SHORTNAME").AsString(128).
                    WithColumn("POS").AsInt32().
                    WithColumn("CODE").AsString(128).NotNullable().
                    WithColumn("EXTERNALID").AsInt64().NotNullable().
                    WithColumn("DELETED").AsInt16().WithDefaultValue(0).
                    WithColumn("CREATED_ON").AsDateTime().
                    WithColumn("UPDATED_ON").AsDateTime();

            // These indexes are not unique, so duplicate CODE or EXTERNALID values are still
            // accepted.
            Create.Index("IX_CAT_MASSN_SG_CODE").OnTable("CAT_MASSNAHMEN_SCHWEREGRAD").OnColumn("CODE");
            Create.Index("IX_CAT_MASSN_SG_EXTERNALID").OnTable("CAT_MASSNAHMEN_SCHWEREGRAD").OnColumn("EXTERNALID");
            
            Create.Table("MASSNAHMEN").
                    WithColumn("ID").AsString(32).PrimaryKey().
                    WithColumn("BETRIEBE_ID").AsString(32).
                    WithColumn("CAT_MASSNAHMEN_SCHWEREGRAD_ID").AsString(32).
                    WithColumn("BEZEICHNUNG").AsString(256).
                    WithColumn("DATUM").AsDateTime().
                    WithColumn("TAETIGKEIT").AsString(256).
                    WithColumn("TAETIGKEIT_VOM").AsDateTime().
                    WithColumn("STATUS").AsString(256).
                    WithColumn("DELETED").AsInt16().WithDefaultValue(0).
                    WithColumn("CREATED_ON").AsDateTime().
                    WithColumn("UPDATED_ON").AsDateTime();

            // No index name is given, so FluentMigrator's default naming convention supplies one.
            Create.Index().OnTable("MASSNAHMEN").OnColumn("BETRIEBE_ID");
            Create.Index("IX_MASSN_MASSN_SG_ID").OnTable("MASSNAHMEN").OnColumn("CAT_MASSNAHMEN_SCHWEREGRAD_ID");
        }

        public override void Down() {
            // MASSNAHMEN is dropped first, the reverse of Up; each table's indexes go with it.
            Delete.Table("MASSNAHMEN");
            Delete.Table("CAT_MASSNAHMEN_SCHWEREGRAD");
        }
    }
}
