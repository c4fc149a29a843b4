/*
 * Reshapes LM_PROBENAHMEN and FM_PROBENAHMEN in a fixed order: the new columns are added first, so
 * that LABOR_ADV can be copied into LABOR_ADV_KENNUNG before the old columns are dropped.
 */
using FluentMigrator;

namespace MobileClientXT.Migration {

	/// <summary>
	/// Drop of LM_PROBENAHMEN.LABOR_ADV, FM_PROBENAHMEN.LABOR_BEZ und FM_PROBENAHMEN.LABOR_SACHGEBIET
	/// Add of LM_PROBENAHMEN.LABOR_ADV_KENNUNG, LM_PROBENAHMEN.LABOR_ID, LM_PROBENAHMEN.CAT_VERSANDARTEN_ID, LM_PROBENAHMEN.VERSAND_TEMPERATUR, LM_PROBENAHMEN.VERSAND_DATUM, LM_PROBENAHMEN.CAT_LAGER_ID, LM_PROBENAHMEN.CAT_ANLIEFERORT_ID und FM_PROBENAHMEN.CAT_ANLIEFERORT_ID
	/// </summary>
	[Migration(20151013150514)]
	public class Migration20151013150514 : FluentMigrator.Migration {

		public override void Up() {
			// LM_PROBENAHMEN
			Alter.Table("LM_PROBENAHMEN")
				.AddColumn("VERSAND_DATUM").AsDateTime()
				.AddColumn("VERSAND_TEMPERATUR").AsDouble()
				.AddColumn("CAT_VERSANDARTEN_ID").AsString(32)
				.AddColumn("CAT_LAGER_ID").AsString(32)
				.AddColumn("CAT_ANLIEFERORT_ID").AsString(32)
				.AddColumn("LABOR_ID").AsString(32)
				.AddColumn("LABOR_ADV_KENNUNG").AsString(32);

			// FM_PROBENAHMEN
			Alter.Table("FM_PROBENAHMEN")
				.AddColumn("CAT_ANLIEFERORT_ID").AsString(32);

			// Copies the value of every row, NULL included; a value longer than 32 characters
			// makes the update fail.
			Execute.Sql("UPDATE LM_PROBENAHMEN SET LABOR_ADV_KENNUNG = LABOR_ADV");

			Delete.Column("LABOR_ADV").FromTable("LM_PROBENAHMEN");

			// These two FM_PROBENAHMEN columns are dropped without a copy, so their stored values
			// are discarded.
			Delete.Column("LABOR_BEZ").FromTable("FM_PROBENAHMEN");
			Delete.Column("LABOR_SACHGEBIET").FromTable("FM_PROBENAHMEN");
		}

		public override void Down() {

		}

	}
}
