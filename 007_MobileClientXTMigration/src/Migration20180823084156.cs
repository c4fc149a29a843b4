/*
 * Adds to LM_KONTROLLEN a 32-character column C_PRODUKTKLASSE_ID, as wide as the ID key of
 * CAT_PRODUKTKLASSEN_MARKTKONTR from migration 20180822114459.
 */
using FluentMigrator;
using FluentMigrator.Expressions;
using FluentMigrator.Runner;
using FluentMigrator.Runner.Initialization;
using MobileClientXT.Foundation;

namespace MobileClientXT.Migration
{
    [Migration(20180823084156)]
    public class Migration20180823084156 : FluentMigrator.Migration
    {

        /// <summary>
        /// Update information and sqlcommands
        /// </summary>
        public override void Up()
        {/* spalte in Lebensmittelkongrolle einfügen */
            // Neither NotNullable nor a default nor a foreign key is set, so existing rows get no
            // value and the database does not check new values against the catalog.
            Alter.Table("LM_KONTROLLEN")
                .AddColumn("C_PRODUKTKLASSE_ID").AsString(32);
        }

        public override void Down()
        {

        }
    }
}
