/*
 * Adds AUSWAHL to CAT_BETRIEBSARTEN with default 1. A later migration in this series sets it to 1
 * wherever it is still NULL.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20150730115212)]
    public class Migration20150730115212 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("CAT_BETRIEBSARTEN")
                .AddColumn("AUSWAHL").AsInt16().WithDefaultValue(1);
        }

        public override void Down()
        {
        }
    }
}
