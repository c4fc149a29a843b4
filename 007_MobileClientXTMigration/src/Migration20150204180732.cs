using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20150204180732)]
    public class Migration20150204180732 : FluentMigrator.Migration {
        /// <summary>
        /// The UPDATE sets IS_VERDACHT to 0 on rows that already exist, so those rows do not depend
        /// on how the column default treats them.
        /// </summary>
        public override void Up()
        {
            // ADD NEW COLUMN FOR ENTRY VERDACHT
            Alter.Table("UNTERSUCHUNGSAUFTRAEGE")
                .AddColumn("IS_VERDACHT").AsInt16().WithDefaultValue(0)
                // ADD NEW COLUMN FOR LABOR ADVISOR
                .AddColumn("LABOR_ADV").AsString(40);

            // Set Default VALUES
            Execute.Sql("UPDATE UNTERSUCHUNGSAUFTRAEGE SET IS_VERDACHT=0;");
        }

        public override void Down()
        {
                
        }
    }
}
