/*
 * Adds three nullable 32-character string columns to the existing BETRIEBE table. FluentMigrator
 * orders and records migrations by the number in the attribute, so that number must stay unique
 * and increasing.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20160111092242, TransactionBehavior.Default)]
    public class Migration20160111092242 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("BETRIEBE").AddColumn("TRIVIALBEZEICHNUNG_ID").AsString(32)
                .AddColumn("B_GROESSE_MINERALDUENGER_ID").AsString(32)
                .AddColumn("B_GROESSE_ORGANDUENGER_ID").AsString(32);
        }

        public override void Down()
        {
            ;
        }
    }
}
