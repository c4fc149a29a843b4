/*
 * Adds an integer FAVORIT_POS column to BETRIEBE; Down leaves it in place.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20160909091215)]
    public class Migration20160909091215 : FluentMigrator.Migration
    {
        public override void Up()
        {
            // Because of the default, rows inserted later without a FAVORIT_POS value get 0.
            Alter.Table("BETRIEBE")
                .AddColumn("FAVORIT_POS").AsInt32().WithDefaultValue(0);
        }

        public override void Down()
        {
        }
    }
}
