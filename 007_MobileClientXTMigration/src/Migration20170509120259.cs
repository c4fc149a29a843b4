/*
 * Adds IS_ANZEIGE_REPORT to MASSNAHMEN with a default of 1 and sets it to 1 on every existing row.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20170509120259)]
    public class Migration20170509120259 : global::FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("MASSNAHMEN")
                .AddColumn("IS_ANZEIGE_REPORT").AsInt16().WithDefaultValue(1);
            // Fills in the rows that existed before the column was added.
            Execute.Sql("UPDATE MASSNAHMEN SET IS_ANZEIGE_REPORT = 1");
        }

        public override void Down()
        {
        }
    }
}
