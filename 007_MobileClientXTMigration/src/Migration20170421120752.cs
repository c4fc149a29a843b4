/*
 * Adds the PARENT_EXTERNAL_ID and AUSWAHL columns to CAT_UNTERSUCHUNGSAUFTRAEGE in two separate
 * ALTER steps.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20170421120752)]
    public class Migration20170421120752 : global::FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("CAT_UNTERSUCHUNGSAUFTRAEGE")
                .AddColumn("PARENT_EXTERNAL_ID").AsString(32);
            // AUSWAHL defaults to 1, not the 0 used by the other flags here.
            Alter.Table("CAT_UNTERSUCHUNGSAUFTRAEGE")
                .AddColumn("AUSWAHL").AsInt16().WithDefaultValue(1);
        }

        public override void Down()
        {
        }
    }
}
