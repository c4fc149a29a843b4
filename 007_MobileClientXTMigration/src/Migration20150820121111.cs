/*
 * Backfills AUSWAHL with 1 in three catalogue tables, changing only rows where it is NULL. Rows
 * that already hold any value, including 0, stay as they are.
 */
namespace MobileClientXT.Migration
{
    using FluentMigrator;

    [Migration(20150820121111)]
    public class Migration20150820121111 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Execute.Sql("UPDATE CAT_BETRIEBSARTEN ba SET AUSWAHL = 1 WHERE ba.AUSWAHL IS NULL");
            Execute.Sql("UPDATE CAT_TIERARTEN ta SET AUSWAHL = 1 WHERE ta.AUSWAHL IS NULL");
            Execute.Sql("UPDATE CAT_FUTTERMITTELARTEN fa SET AUSWAHL = 1 WHERE fa.AUSWAHL IS NULL");
        }

        public override void Down()
        {
        }
    }
}
