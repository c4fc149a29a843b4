/*
 * Creates the DM_SORTIMENTS_POSITIONEN table and two link tables that pair a position id with a
 * BETRIEBSART_ID or a CAT_LAENDER_ID. It indexes these tables and installs a stored procedure that
 * removes every position of one BETRIEBE_ID together with its link rows. The link tables have no
 * primary key, so the same pair can be stored more than once.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20160111102103, TransactionBehavior.Default)]
    public class Migration20160111102103 : FluentMigrator.Migration
    {
        public override void Up()
        {
            // BETRIEBE_ID and CAT_DUENGEMITTELARTEN_ID are NOT NULL, so every insert must supply
            // both. DELETED gets 0 when an insert omits it.
            Create.Table("DM_SORTIMENTS_POSITIONEN")
                .WithColumn("ID").AsString(32).PrimaryKey()
                .WithColumn("BETRIEBE_ID").AsString(32).NotNullable()
                .WithColumn("BEZEICHNUNG").AsString(128)
                .WithColumn("MENGE").AsString(128)
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime()
                .WithColumn("EXTERNAL_ID").AsString(32)
                .WithColumn("CAT_DUENGEMITTELARTEN_ID").AsString(32).NotNullable()
                ;
            
            Create.Index("IX_SORTIMENTS_POSITIONEN_CDID").OnTable("DM_SORTIMENTS_POSITIONEN").OnColumn("CAT_DUENGEMITTELARTEN_ID");
            // The BETRIEBE_ID index serves the WHERE BETRIEBE_ID = :BETR_ID filters in the
            // procedure below.
            Create.Index("IX_DM_SORT_POS_BETRIEBE_ID").OnTable("DM_SORTIMENTS_POSITIONEN").OnColumn("BETRIEBE_ID");
            

            Create.Table("DM_SORT_POS_BETRIEBSART")
                .WithColumn("SORTIMENTS_POSITIONEN_ID").AsString(32)
                .WithColumn("BETRIEBSART_ID").AsString(32);
           
            //SORT_POS_BETRIEBSART
            
            Create.Index("IX_DM_SORTPOS_CBETR_1").OnTable("SORT_POS_BETRIEBSART").OnColumn("SORTIMENTS_POSITIONEN_ID");
            Create.Index("IX_DM_SORTPOS_CBETR_2").OnTable("SORT_POS_BETRIEBSART").OnColumn("BETRIEBSART_ID");

            //SORT_POS_CAT_LAENDER

            Create.Table("DM_SORT_POS_CAT_LAENDER")
                .WithColumn("SORTIMENTS_POSITIONEN_ID").AsString(32)
                .WithColumn("CAT_LAENDER_ID").AsString(32);

            Create.Index("IX_DM_SORTPOS_CLAND_1").OnTable("SORT_POS_CAT_LAENDER").OnColumn("SORTIMENTS_POSITIONEN_ID");
            Create.Index("IX_DM_SORTPOS_CLAND_2").OnTable("SORT_POS_CAT_LAENDER").OnColumn("CAT_LAENDER_ID");

            // RECREATE replaces an existing procedure instead of failing, so the statement can run
            // again. The link rows are deleted first because their subqueries reach the ids
            // through a join on DM_SORTIMENTS_POSITIONEN. If the positions were removed first,
            // those joins would find nothing and the link rows would remain. :BETR_ID is the
            // procedure's input parameter.
            const string updateSql = "RECREATE PROCEDURE DELETE_DM_SORT_POS_BY_BETRIEB ( BETR_ID VARCHAR(32)) AS " +
                "BEGIN " +
                    "DELETE FROM DM_SORT_POS_BETRIEBSART WHERE DM_SORT_POS_BETRIEBSART.SORTIMENTS_POSITIONEN_ID IN " +
                                "(SELECT SORTIMENTS_POSITIONEN_ID " +
                                    "from DM_SORTIMENTS_POSITIONEN a " +
                                    "join DM_SORT_POS_BETRIEBSART b ON a.ID = b.SORTIMENTS_POSITIONEN_ID " +
                                    "WHERE a.BETRIEBE_ID= :BETR_ID);" +
                    "DELETE FROM DM_SORT_POS_CAT_LAENDER WHERE DM_SORT_POS_CAT_LAENDER.SORTIMENTS_POSITIONEN_ID IN " +
                                "(SELECT SORTIMENTS_POSITIONEN_ID " +
                                    "from DM_SORTIMENTS_POSITIONEN a " +
                                    "join SORT_POS_CAT_LAENDER b ON a.ID = b.SORTIMENTS_POSITIONEN_ID " +
                                    "WHERE a.BETRIEBE_ID= :BETR_ID);" +
                    "DELETE FROM DM_SORTIMENTS_POSITIONEN WHERE BETRIEBE_ID = :BETR_ID; " +
                "END";
            Execute.Sql(updateSql);
        }

        public override void Down()
        {
            ;
        }
    }
}
