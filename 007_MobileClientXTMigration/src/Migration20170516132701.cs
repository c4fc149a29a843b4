/*
 * Adds the text BLOB column BEMERKUNG_UAMT to LM_PROBENAHMEN, using Firebird syntax passed
 * verbatim through AsCustom.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20170516132701)]
    public class Migration20170516132701 : global::FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("LM_PROBENAHMEN")
                .AddColumn("BEMERKUNG_UAMT").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
        }

        public override void Down()
        {
        }
    }
}
