/*
 * Adds the WEITERE_TAETIGKEITEN table, keyed by a 32-character string ID, with lookup indexes on
 * its BETRIEBE_ID and ACCOUNTS_ID columns; Down drops it again.
 */
using System;
using System.Linq;
using FluentMigrator;

namespace MobileClientXT.Migration {
    /// <summary>
    /// FluentMigrator orders migrations by this version number, so this one runs after Migration_9
    /// and before Migration_11.
    /// </summary>
    [Migration(20110428102208)]
    public class Migration_10 : FluentMigrator.Migration {

        public override void Up() {
            Create.Table("WEITERE_TAETIGKEITEN").
                    WithColumn("ID").AsString(32).PrimaryKey().
                    WithColumn("BETRIEBE_ID").AsString(32).
                    WithColumn("ACCOUNTS_ID").AsString(32).
                    WithColumn("BEZEICHNUNG").AsString(256).
                    WithColumn("DATUM").AsDateTime().
                    WithColumn("BESCHREIBUNG").AsString(2000).
                    WithColumn("DELETED").AsInt16().WithDefaultValue(0).
                    WithColumn("CREATED_ON").AsDateTime().
                    WithColumn("UPDATED_ON").AsDateTime();

            Create.Index("IX_W_TAETIGKEITEN_BETRIEBE_ID").OnTable("WEITERE_TAETIGKEITEN").OnColumn("BETRIEBE_ID");
            Create.Index("IX_W_TAETIGKEITEN_ACCOUNTS_ID").OnTable("WEITERE_TAETIGKEITEN").OnColumn("ACCOUNTS_ID");
        }

        public override void Down() {
            // Dropping the table also drops both indexes created in Up.
            Delete.Table("WEITERE_TAETIGKEITEN");
        }
    }
}
