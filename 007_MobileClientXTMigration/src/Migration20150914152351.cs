/*
 * Adds to WEITERE_TAETIGKEITEN a 128-character BAU_VORHABEN column and a Firebird text blob for
 * its remark; existing rows get NULL in both.
 */
using FluentMigrator;

namespace MobileClientXT.Migration {

	[Migration(20150914152351)]
	public class Migration20150914152351 : FluentMigrator.Migration {

		public override void Up() {
			// WEITERE_TAETIGKEITEN
			Alter.Table("WEITERE_TAETIGKEITEN")
				.AddColumn("BAU_VORHABEN").AsString(128)
				.AddColumn("BEMERKUNG_BAU_VORHABEN").AsCustom("BLOB SUB_TYPE TEXT");
		}

		public override void Down() {

		}

	}

}
