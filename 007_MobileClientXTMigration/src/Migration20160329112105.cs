using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// Neue Spalte C_LABOR_ID anlegen (nach FSK)
    /// </summary>
    [FluentMigrator.Migration(20160329112105)]
    public class Migration20160329112105 : FluentMigrator.Migration
    {
        /// <summary>
        /// Spielt die Migration aus.
        /// </summary>
        public override void Up()
        {
            // The same 32-character column is added to all five sampling tables so that each one
            // can hold a lab catalogue id.
            Alter.Table("LM_PROBENAHMEN").AddColumn("C_LABOR_ID").AsString(32);
            Alter.Table("FM_PROBENAHMEN").AddColumn("C_LABOR_ID").AsString(32);
            Alter.Table("DM_PROBENAHMEN").AddColumn("C_LABOR_ID").AsString(32);
            Alter.Table("NRKP_PROBENAHMEN").AddColumn("C_LABOR_ID").AsString(32);
            Alter.Table("HYG_PROBENAHMEN").AddColumn("C_LABOR_ID").AsString(32);
            // this is needed if test data doesn't have valid lab data, but is needed for production data (new client)
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a25'");
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a0113_17'");
        }

        /// <summary>
        /// Down is empty, so rollback keeps the columns and the reset dates.
        /// </summary>
        public override void Down()
        {
        }
    }
}
