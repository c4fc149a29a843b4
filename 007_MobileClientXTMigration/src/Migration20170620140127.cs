/*
 * Adds an UEBERWACHER column of up to 128 characters to TERMINE.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20170620140127)]
    public class Migration20170620140127 : global::FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("TERMINE")
                .AddColumn("UEBERWACHER").AsString(128);
        }

        public override void Down()
        {
        }
    }
}
