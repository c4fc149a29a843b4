/*
 * Adds a check constraint on BETRIEBE that rejects any row whose EXTERNALID is NULL or has zero
 * length.
 */
using FluentMigrator;
namespace MobileClientXT.Migration
{
    [Migration(20150428155122)]
    public class Migration20150428155127 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Execute.Sql("ALTER TABLE BETRIEBE ADD CONSTRAINT CON_BTR_EXTID CHECK (CHAR_LENGTH(EXTERNALID)>0 AND EXTERNALID IS NOT NULL);");
        }

        public override void Down()
        {
        }
    }
}
