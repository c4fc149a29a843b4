/*
 * Adds a small-integer RISK_CALC_METHOD column to CAT_RISIKO_KLASSEN, and Down drops it again.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20110729171918)]
    public class Migration_20110729171918 : FluentMigrator.Migration
    {
        public override void Up()
        {
            // Rows inserted without a RISK_CALC_METHOD value get 0.
            Alter.Table("CAT_RISIKO_KLASSEN")
                .AddColumn("RISK_CALC_METHOD").AsInt16().WithDefaultValue(0);
        }

        public override void Down()
        {
            Delete.Column("RISK_CALC_METHOD").FromTable("CAT_RISIKO_KLASSEN");
        }
    }
}
