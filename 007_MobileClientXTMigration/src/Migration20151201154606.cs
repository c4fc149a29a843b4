/*
 * Adds a text column SELECTED_EXTENSIONS_AND_REPORTS to LM_KONTROLLEN, FM_KONTROLLEN and
 * TAM_KONTROLLEN. It then fills the column for rows with STATE 0 from the SOURCE_EXTENSION values
 * of their ATTACHED_DOCUMENTS.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20151201154606)]
    public class Migration20151201154606 : FluentMigrator.Migration
    {
        public override void Up()
        {
            // AsCustom passes the Firebird text BLOB type through unchanged, so the column has no
            // fixed length and this step depends on Firebird syntax.
            Alter.Table("LM_KONTROLLEN").AddColumn("SELECTED_EXTENSIONS_AND_REPORTS").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            Alter.Table("FM_KONTROLLEN").AddColumn("SELECTED_EXTENSIONS_AND_REPORTS").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            Alter.Table("TAM_KONTROLLEN").AddColumn("SELECTED_EXTENSIONS_AND_REPORTS").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");

            // LIST joins every matching SOURCE_EXTENSION with ';', so 'pdf' and 'xml' give
            // 'pdf;xml'. A row with no attachments gets NULL, and rows with any other STATE keep
            // NULL.
            Execute.Sql("UPDATE LM_KONTROLLEN p SET SELECTED_EXTENSIONS_AND_REPORTS = (SELECT LIST(a.SOURCE_EXTENSION,';')  FROM ATTACHED_DOCUMENTS a WHERE a.OWNER_ID=p.ID) WHERE p.STATE=0");
            Execute.Sql("UPDATE FM_KONTROLLEN p SET SELECTED_EXTENSIONS_AND_REPORTS = (SELECT LIST(a.SOURCE_EXTENSION,';')  FROM ATTACHED_DOCUMENTS a WHERE a.OWNER_ID=p.ID) WHERE p.STATE=0");
            Execute.Sql("UPDATE TAM_KONTROLLEN p SET SELECTED_EXTENSIONS_AND_REPORTS = (SELECT LIST(a.SOURCE_EXTENSION,';')  FROM ATTACHED_DOCUMENTS a WHERE a.OWNER_ID=p.ID) WHERE p.STATE=0");
        }

        public override void Down()
        {
        }
    }
}
