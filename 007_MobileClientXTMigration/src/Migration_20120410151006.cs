/*
 * Adds salutation and name columns to LM_KONTROLLEN, and a BEHEBUNG_DATUM timestamp and a
 * BEHEBUNG_TYP small integer to LMK_KONTROLLPUNKTE. It then sets BEHEBUNG_TYP from the existing
 * IS_BEHEBUNG_UNVERZ flag, and Down drops all six columns.
 */
using FluentMigrator;
using FluentMigrator.Builders.Alter.Table;
using FluentMigrator.Builders.Create.Table;
using FluentMigrator.Builders.Create.Index;

namespace MobileClientXT.Migration
{
    [Migration(20120410151006)]
    public class Migration_20120410151006 : FluentMigrator.Migration
    {
        public override void Up()
        {
            // Each Alter.Table call adds one column, and FluentMigrator runs these expressions in
            // the order they are declared.
            Alter.Table("LM_KONTROLLEN")
                .AddColumn("VERANTW_ANREDE").AsString(16);

            Alter.Table("LM_KONTROLLEN")
                .AddColumn("ANWESENDER_VNAME").AsString(48);

            Alter.Table("LM_KONTROLLEN")
                .AddColumn("ANWESENDER_NNAME").AsString(48);

            Alter.Table("LM_KONTROLLEN")
                .AddColumn("ANWESENDER_ANREDE").AsString(16);

            Alter.Table("LMK_KONTROLLPUNKTE")
                .AddColumn("BEHEBUNG_DATUM").AsDateTime();

            // This column must exist before the UPDATE below runs. Rows with IS_BEHEBUNG_UNVERZ =
            // 0 get BEHEBUNG_TYP 1, the UPDATE leaves other rows untouched, and new rows default
            // to 0.
            Alter.Table("LMK_KONTROLLPUNKTE")
                .AddColumn("BEHEBUNG_TYP").AsInt16().WithDefaultValue(0);

            #region UPDATE: BehebungTyp

            // ADD: Behebungstyp                        
            Execute.Sql("UPDATE LMK_KONTROLLPUNKTE SET BEHEBUNG_TYP = 1 WHERE IS_BEHEBUNG_UNVERZ = 0");

            #endregion

        }

        public override void Down()
        {
            Delete.Column("VERANTW_ANREDE").FromTable("LM_KONTROLLEN");
            Delete.Column("ANWESENDER_VNAME").FromTable("LM_KONTROLLEN");
            Delete.Column("ANWESENDER_NNAME").FromTable("LM_KONTROLLEN");
            Delete.Column("ANWESENDER_ANREDE").FromTable("LM_KONTROLLEN");
            Delete.Column("BEHEBUNG_DATUM").FromTable("LMK_KONTROLLPUNKTE");
            Delete.Column("BEHEBUNG_TYP").FromTable("LMK_KONTROLLPUNKTE");                                 
        }
    }
}
