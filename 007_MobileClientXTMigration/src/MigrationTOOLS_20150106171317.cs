/*
 * Creates BETRIEBS_BESUCHE, whose rows tie an account to a BETRIEBE ID with a required start time
 * and state, and BETRIEBS_BESUCHE_TAETIGKEITEN, whose rows point from one such row to another
 * record by ID and class name. Both tables are indexed on their lookup columns, and a stored
 * procedure removes one row together with the rows that point to it.
 */
using System;
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20150106171317)]
    public class MigrationTOOLS_20150106171317 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Create.Table("BETRIEBS_BESUCHE")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("ACCOUNTS_ID").AsString(32).NotNullable()
                .WithColumn("BETRIEBE_ID").AsString(32).NotNullable()
                .WithColumn("NAME").AsString(128)
                .WithColumn("NUMMER").AsString(128)
                .WithColumn("REMARK").AsCustom("BLOB SUB_TYPE TEXT")
                .WithColumn("START_TIME").AsDateTime().NotNullable()
                .WithColumn("END_TIME").AsDateTime()
                .WithColumn("STATE").AsInt16().NotNullable()
                .WithColumn("ADDITIONAL_STATE_TEXT").AsString(128)
                .WithColumn("TRANSMISSION_DATE").AsDateTime()
                .WithColumn("EXTERNAL_ID").AsString(32)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();
            Create.Index("IX_BETRIEBS_BESUCHE_BETRIEBE_ID")
                .OnTable("BETRIEBS_BESUCHE").OnColumn("BETRIEBE_ID");
            Create.Index("IX_BETRIEBS_BESUCHE_STATE")
                .OnTable("BETRIEBS_BESUCHE").OnColumn("STATE");
			// No foreign keys are declared on either table, so the database does not remove linked
			// rows by itself; the procedure below does that.
			Create.Table("BETRIEBS_BESUCHE_TAETIGKEITEN")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("TAETIGKEIT_CLASS_NAME").AsString(128)
                .WithColumn("TAETIGKEIT_ID").AsString(32).NotNullable()
                .WithColumn("BETRIEBS_BESUCH_ID").AsString(32).NotNullable()
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();
            Create.Index("IX_BBT_BETRIEBS_BESUCH_ID")
                .OnTable("BETRIEBS_BESUCHE_TAETIGKEITEN").OnColumn("BETRIEBS_BESUCH_ID");
            Create.Index("IX_BBT_TAETIGKEIT_ID")
                .OnTable("BETRIEBS_BESUCHE_TAETIGKEITEN").OnColumn("TAETIGKEIT_ID");

            // RECREATE replaces an existing procedure of this name instead of failing. Link rows
            // are deleted before the parent row, so none are left pointing at a removed parent.
            Execute.Sql(@"RECREATE PROCEDURE DELETE_BETRIEBS_BESUCH_BY_ID (
    B_ID VARCHAR(32)
) AS
BEGIN
DELETE FROM BETRIEBS_BESUCHE_TAETIGKEITEN WHERE BETRIEBS_BESUCH_ID = :B_ID;
DELETE FROM BETRIEBS_BESUCHE WHERE ID = :B_ID;
END");
        }

        public override void Down()
        {
        }
    }
}
