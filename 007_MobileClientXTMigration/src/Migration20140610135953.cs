using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// Adds column to kontrollbereiche tables
    /// </summary>
    [Migration(20140610135953)]
    public class Migration20140610135953 : FluentMigrator.Migration
    {
        /// <summary>
        /// Performes the migration up
        /// </summary>
        public override void Up()
        {
            // The flag is a nullable Int16 with no default, so rows already in the table get NULL
            // rather than 0.
            Alter.Table("LMK_KONTROLLBEREICHE").AddColumn("IS_CHECKLISTKB").AsInt16();
            Alter.Table("FMK_KONTROLLBEREICHE").AddColumn("IS_CHECKLISTKB").AsInt16();
            Alter.Table("TAMK_KONTROLLBEREICHE").AddColumn("IS_CHECKLISTKB").AsInt16();
        }

        /// <summary>
        /// Performes the migration down
        /// </summary>
        public override void Down()
        {
            // Dropping the column discards any flag values set since Up ran; rolling forward again
            // starts from NULL.
            Delete.Column("IS_CHECKLISTKB").FromTable("LMK_KONTROLLBEREICHE");
            Delete.Column("IS_CHECKLISTKB").FromTable("FMK_KONTROLLBEREICHE");
            Delete.Column("IS_CHECKLISTKB").FromTable("TAMK_KONTROLLBEREICHE");
        }
    }
}
