/*
 * Adds a text BLOB column, SELECTED_EXTENSIONS_AND_REPORTS, to both LM_PROBENAHMEN and
 * FM_PROBENAHMEN. It then fills the column for rows whose STATE is 0 and leaves every other row
 * NULL.
 */
namespace MobileClientXT.Migration
{
    using FluentMigrator;

    [Migration(20150908103449)]
    public class Migration20150908103449 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("LM_PROBENAHMEN")
                .AddColumn("SELECTED_EXTENSIONS_AND_REPORTS")
                .AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");

            Alter.Table("FM_PROBENAHMEN")
                .AddColumn("SELECTED_EXTENSIONS_AND_REPORTS")
                .AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");

            // LIST joins the SOURCE_EXTENSION values of the attached documents owned by each row
            // with semicolons. For example, attachments with pdf and xml give "pdf;xml". A row
            // with no attachments gets NULL.
            Execute.Sql("UPDATE LM_PROBENAHMEN p SET SELECTED_EXTENSIONS_AND_REPORTS = (SELECT LIST(a.SOURCE_EXTENSION,';')  FROM ATTACHED_DOCUMENTS a WHERE a.OWNER_ID=p.ID) WHERE p.STATE=0");
            Execute.Sql("UPDATE FM_PROBENAHMEN p SET SELECTED_EXTENSIONS_AND_REPORTS = (SELECT LIST(a.SOURCE_EXTENSION,';')  FROM ATTACHED_DOCUMENTS a WHERE a.OWNER_ID=p.ID) WHERE p.STATE=0");
        }

        public override void Down()
        {
        }
    }
}
