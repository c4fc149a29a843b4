/*
 * Adds an integer POS column with a default of -1 to each of 29 catalogue tables, and Down drops
 * it from the same tables. FluentMigrator calls Up when migrating forward past this version and
 * Down when rolling back. Up backfills only CAT_ENTNAHMEPLATZARTEN, whose existing rows would
 * otherwise hold NULL; the other tables get no update. The table lists in Up and Down must stay in
 * step, or a rollback leaves a column behind or tries to drop one that was never added.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// The version number orders this migration among the others, so it runs before
    /// Migration_20110811104109 because its number is smaller; the runner records it as applied
    /// once Up completes.
    /// </summary>
    [Migration(20110801160751)]
    public class Migration_20110801160751 : FluentMigrator.Migration
    {
        public override void Up()
        {
            // Rows inserted later without a POS value get -1, so code reading POS sees -1 whenever
            // no position was supplied.
            Alter.Table("CAT_ANGEBOTSFORMEN").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_AUSZEICHNUNGEN").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_BETRIEBSARTEN").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_BEZUGSQUELLENARTEN").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_CHECKLISTS").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_EINHEITEN").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_ENTNAHMEPLATZARTEN").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            // Firebird gives rows that exist already NULL in a nullable column added with a default; the row seeded by
            // Migration_4 gets the default here.
            Update.Table("CAT_ENTNAHMEPLATZARTEN").Set(new { POS = -1 }).AllRows();
            // The backfill above has to stay after the CAT_ENTNAHMEPLATZARTEN AddColumn, because
            // updating POS before the column exists would fail; the tables from here on are
            // altered with no backfill.
            Alter.Table("CAT_EXTERNEPROBENKENNUNGEN").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_FACHBEREICHE").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_GEBINDE").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_GZP").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_HALTBARKEITSARTEN").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_HERKUNFT_ANGABEN").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_KONTROLLARTEN").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_KONTROLLPUNKTE").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_LAENDER").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_LMK_SCHWERPUNKTE").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_MASSNAHMEN").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_MERKBLAETTER").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_POSTLEITZAHLEN").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_PROBENARTEN").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_PRODUKTARTEN").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_RISIKO_BEURTEILUNGSARTEN").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_RISIKO_KLASSEN").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_TEXTBLOCKS").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_UZIELE").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_VERARBEITUNGEN").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            Alter.Table("CAT_VERPACKUNGEN").AddColumn("POS").AsInt32().WithDefaultValue(-1);
            // A catalogue table added to this list also needs a matching Delete in Down, or
            // rolling back leaves its POS column in place.
            Alter.Table("CAT_ZUS_MC_ANGABEN").AddColumn("POS").AsInt32().WithDefaultValue(-1);
        }

        /// <summary>
        /// Reverses Up by dropping POS from each table Up altered, so any positions stored since Up
        /// are lost; the -1 default needs no separate removal because it belongs to the dropped
        /// column.
        /// </summary>
        public override void Down()
        {
            Delete.Column("POS").FromTable("CAT_ANGEBOTSFORMEN");
            Delete.Column("POS").FromTable("CAT_AUSZEICHNUNGEN");
            Delete.Column("POS").FromTable("CAT_BETRIEBSARTEN");
            Delete.Column("POS").FromTable("CAT_BEZUGSQUELLENARTEN");
            Delete.Column("POS").FromTable("CAT_CHECKLISTS");
            Delete.Column("POS").FromTable("CAT_EINHEITEN");
            Delete.Column("POS").FromTable("CAT_ENTNAHMEPLATZARTEN");
            Delete.Column("POS").FromTable("CAT_EXTERNEPROBENKENNUNGEN");
            Delete.Column("POS").FromTable("CAT_FACHBEREICHE");
            Delete.Column("POS").FromTable("CAT_GEBINDE");
            Delete.Column("POS").FromTable("CAT_GZP");
            Delete.Column("POS").FromTable("CAT_HALTBARKEITSARTEN");
            Delete.Column("POS").FromTable("CAT_HERKUNFT_ANGABEN");
            Delete.Column("POS").FromTable("CAT_KONTROLLARTEN");
            Delete.Column("POS").FromTable("CAT_KONTROLLPUNKTE");
            Delete.Column("POS").FromTable("CAT_LAENDER");
            Delete.Column("POS").FromTable("CAT_LMK_SCHWERPUNKTE");
            Delete.Column("POS").FromTable("CAT_MASSNAHMEN");
            Delete.Column("POS").FromTable("CAT_MERKBLAETTER");
            Delete.Column("POS").FromTable("CAT_POSTLEITZAHLEN");
            Delete.Column("POS").FromTable("CAT_PROBENARTEN");
            Delete.Column("POS").FromTable("CAT_PRODUKTARTEN");
            Delete.Column("POS").FromTable("CAT_RISIKO_BEURTEILUNGSARTEN");
            Delete.Column("POS").FromTable("CAT_RISIKO_KLASSEN");
            Delete.Column("POS").FromTable("CAT_TEXTBLOCKS");
            Delete.Column("POS").FromTable("CAT_UZIELE");
            Delete.Column("POS").FromTable("CAT_VERARBEITUNGEN");
            Delete.Column("POS").FromTable("CAT_VERPACKUNGEN");
            Delete.Column("POS").FromTable("CAT_ZUS_MC_ANGABEN");
        }
    }
}
