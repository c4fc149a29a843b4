using FluentMigrator;

namespace MobileClientXT.Migration
{
	/// <summary>
    /// Adds the column BETRIEBS_KONTROLLBEREICHE_ID to the LM_PROBENAHME table.
	/// </summary>
    [FluentMigrator.Migration(20160329172306)]
    public class Migration20160329172306 : FluentMigrator.Migration
    {
        /// <summary>
        /// Performs the migration.
        /// </summary>
        public override void Up()
        {
            // add column to lm_probennahmen
            Alter.Table("LM_PROBENAHMEN").AddColumn("BETRIEBS_KONTROLLBEREICHE_ID").AsString(32);
            
        }

        /// <summary>
        /// Down is empty, so rolling back does not remove the column.
        /// </summary>
        public override void Down()
        {
        }
    }
}
