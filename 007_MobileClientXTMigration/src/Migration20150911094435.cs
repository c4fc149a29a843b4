/*
 * Adds a nullable integer POS column to LMK_KONTROLLPUNKTE, FMK_KONTROLLPUNKTE and
 * TAMK_KONTROLLPUNKTE; existing rows get NULL, since no default is set.
 */
using FluentMigrator;

namespace MobileClientXT.Migration {

	[Migration(20150911094435)]
	public class Migration20150911094435 : FluentMigrator.Migration {

		public override void Up() {
			// LMK_KONTROLLPUNKTE
			Alter.Table("LMK_KONTROLLPUNKTE")
				.AddColumn("POS").AsInt32();

			// FMK_KONTROLLPUNKTE
			Alter.Table("FMK_KONTROLLPUNKTE")
				.AddColumn("POS").AsInt32();

			// TAMK_KONTROLLPUNKTE
			Alter.Table("TAMK_KONTROLLPUNKTE")
				.AddColumn("POS").AsInt32();

		}

		public override void Down() {

		}
	}
}
