/*
 * Creates DM_AUSGANGSSTOFF_POSITIONEN and indexes its BETRIEBE_ID. It also installs a procedure
 * that deletes every row of one BETRIEBE_ID.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20160113144029, TransactionBehavior.Default)]
    public class Migration20160113144029 : FluentMigrator.Migration
    {
        public override void Up()
        {
            // Unlike DM_SORTIMENTS_POSITIONEN, BETRIEBE_ID is nullable here. Rows holding null
            // never match the procedure's equality test and stay in place.
            Create.Table("DM_AUSGANGSSTOFF_POSITIONEN")
                .WithColumn("ID").AsString(32).PrimaryKey()
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime()
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("BEZEICHNUNG").AsString(128)
                .WithColumn("BETRIEBE_ID").AsString(32)
                .WithColumn("EXTERNAL_ID").AsString(32)
                .WithColumn("CAT_AUSGANGSSTOFF_ID").AsString(32)
                .WithColumn("CAT_DUENGEMITTELARTEN_ID").AsString(32)
                ;

            Create.Index("IX_DM_AUSGSTF_POS_BETRID").OnTable("DM_AUSGANGSSTOFF_POSITIONEN").OnColumn("BETRIEBE_ID");

            // RECREATE lets this run even when the procedure already exists. The DELETE does not
            // look at DELETED, so rows flagged 1 are removed as well.
            const string updateSql = "RECREATE PROCEDURE DELETE_DM_AUSGSTFPOS_BY_BETRIEB ( BETR_ID VARCHAR(32)) AS " +
                "BEGIN " +
                    "DELETE FROM DM_AUSGANGSSTOFF_POSITIONEN WHERE BETRIEBE_ID = :BETR_ID; " +
                "END";
            Execute.Sql(updateSql);
        }

        public override void Down()
        {
            ;
        }
    }
}
