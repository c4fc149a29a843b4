/*
 * Adds the text column BEMERKUNG_INTERN to LM_PROBENPLAN_POSITIONEN and resets one central
 * configuration timestamp.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20170413131818)]
    public class Migration20170413131818 : global::FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("LM_PROBENPLAN_POSITIONEN")
                .AddColumn("BEMERKUNG_INTERN").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // Only the row whose IDENT matches gets 1900-01-01; without a match, nothing changes.
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a010803_02'");
        }

        public override void Down()
        {
        }
    }
}
