/*
 * Adds POS to UNTERSUCHUNGSAUFTRAGSPOSITIONEN as an integer that defaults to 0 when an insert
 * leaves it out.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20150820120008)]
    public class Migration20150820120008 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("UNTERSUCHUNGSAUFTRAGSPOSITIONEN")
                .AddColumn("POS").AsInt32().WithDefaultValue(0);
        }

        public override void Down()
        {
        }
    }
}
