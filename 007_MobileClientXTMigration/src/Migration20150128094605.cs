/*
 * Gives LM_PROBENAHMEN an END_TIME column and renames the lab-number, date and responsible-person
 * columns so that LM_PROBENAHMEN and FM_PROBENAHMEN both use START_TIME and END_TIME; renaming
 * keeps the existing values in place.
 */
using FluentMigrator;


namespace MobileClientXT.Migration
{
    [Migration(20150128094605)]
    public class Migration20150128094605 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("LM_PROBENAHMEN")
                .AddColumn("END_TIME").AsDateTime();

            Rename.Column("LABOR_NUMMER").OnTable("LM_PROBENAHMEN").To("LABOR_NR");
            Rename.Column("DATUM").OnTable("LM_PROBENAHMEN").To("START_TIME");
            Rename.Column("DATUM").OnTable("FM_PROBENAHMEN").To("START_TIME");
            // FM_PROBENAHMEN already has an end date, so it is renamed here instead of being added
            // as on LM_PROBENAHMEN.
            Rename.Column("ENDE_DATUM").OnTable("FM_PROBENAHMEN").To("END_TIME");
            Rename.Column("VERANTWORTLICHER_VNAME").OnTable("LM_PROBENAHMEN").To("VERANTWORTLICHERVORNAME");
            Rename.Column("VERANTWORTLICHER_NNAME").OnTable("LM_PROBENAHMEN").To("VERANTWORTLICHERNACHNAME");
        }

        public override void Down()
        {
                
        }
    }
}
