/*
 * Up adds a DESCRIPTION column to CAT_KONTROLLPUNKTE and drops the CAT_HAUPT_KONTROLLPUNKTE table,
 * while Down removes only the column.
 */
using FluentMigrator;
using FluentMigrator.Builders.Alter.Table;
using FluentMigrator.Builders.Create.Table;
using FluentMigrator.Builders.Create.Index;

namespace MobileClientXT.Migration
{
    [Migration(20120319174500)]
    public class Migration_20120319174500 : FluentMigrator.Migration
    {
        public override void Up()
        {
            // AsCustom passes VARCHAR(4000) to the database verbatim instead of a portable string
            // type.
            Alter.Table("CAT_KONTROLLPUNKTE")
                .AddColumn("DESCRIPTION").AsCustom("VARCHAR(4000)");

            Delete.Table("CAT_HAUPT_KONTROLLPUNKTE");
        }

        public override void Down()
        {
            Delete.Column("DESCRIPTION").FromTable("CAT_KONTROLLPUNKTE");
        }
    }
}
