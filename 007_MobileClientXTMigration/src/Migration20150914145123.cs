/*
 * Gives the BEZEICHNUNG, ZUSATZ_BEZ and BEMERKUNG columns of FM_PROBENPLAN_POSITIONEN and
 * LM_PROBENPLAN_POSITIONEN new types while keeping their data: 128-character strings for the first
 * two and a Firebird text blob for BEMERKUNG. Each column goes through the same four steps: add a
 * _TMP column of the new type, copy the values over, drop the old column, and rename the _TMP
 * column to the old name.
 */
using FluentMigrator;

namespace MobileClientXT.Migration {

	[Migration(20150914145123)]
	public class Migration20150914145123 : FluentMigrator.Migration {

		public override void Up() {

			// FM_PROBENPLAN_POSITIONEN
			Alter.Table("FM_PROBENPLAN_POSITIONEN")
				.AddColumn("BEZEICHNUNG_TMP").AsString(128);

			// The copy must run before the drop, or the data is lost; a value longer than 128
			// characters makes this UPDATE fail.
			Execute.Sql("UPDATE FM_PROBENPLAN_POSITIONEN SET BEZEICHNUNG_TMP = BEZEICHNUNG");

			Delete.Column("BEZEICHNUNG").FromTable("FM_PROBENPLAN_POSITIONEN");

			// The rename can only come after the drop, because the old column holds the target
			// name until then.
			Rename.Column("BEZEICHNUNG_TMP").OnTable("FM_PROBENPLAN_POSITIONEN").To("BEZEICHNUNG");

			Alter.Table("FM_PROBENPLAN_POSITIONEN")
				.AddColumn("ZUSATZ_BEZ_TMP").AsString(128);

			Execute.Sql("UPDATE FM_PROBENPLAN_POSITIONEN SET ZUSATZ_BEZ_TMP = ZUSATZ_BEZ");

			Delete.Column("ZUSATZ_BEZ").FromTable("FM_PROBENPLAN_POSITIONEN");

			Rename.Column("ZUSATZ_BEZ_TMP").OnTable("FM_PROBENPLAN_POSITIONEN").To("ZUSATZ_BEZ");

			Alter.Table("FM_PROBENPLAN_POSITIONEN")
				.AddColumn("BEMERKUNG_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");

			Execute.Sql("UPDATE FM_PROBENPLAN_POSITIONEN SET BEMERKUNG_TMP = BEMERKUNG");

			Delete.Column("BEMERKUNG").FromTable("FM_PROBENPLAN_POSITIONEN");

			Rename.Column("BEMERKUNG_TMP").OnTable("FM_PROBENPLAN_POSITIONEN").To("BEMERKUNG");

			// LM_PROBENPLAN_POSITIONEN
			Alter.Table("LM_PROBENPLAN_POSITIONEN")
				.AddColumn("BEZEICHNUNG_TMP").AsString(128);

			// Same sequence as for FM_PROBENPLAN_POSITIONEN above.
			Execute.Sql("UPDATE LM_PROBENPLAN_POSITIONEN SET BEZEICHNUNG_TMP = BEZEICHNUNG");

			Delete.Column("BEZEICHNUNG").FromTable("LM_PROBENPLAN_POSITIONEN");

			Rename.Column("BEZEICHNUNG_TMP").OnTable("LM_PROBENPLAN_POSITIONEN").To("BEZEICHNUNG");

			Alter.Table("LM_PROBENPLAN_POSITIONEN")
				.AddColumn("ZUSATZ_BEZ_TMP").AsString(128);

			Execute.Sql("UPDATE LM_PROBENPLAN_POSITIONEN SET ZUSATZ_BEZ_TMP = ZUSATZ_BEZ");

			Delete.Column("ZUSATZ_BEZ").FromTable("LM_PROBENPLAN_POSITIONEN");

			Rename.Column("ZUSATZ_BEZ_TMP").OnTable("LM_PROBENPLAN_POSITIONEN").To("ZUSATZ_BEZ");

			Alter.Table("LM_PROBENPLAN_POSITIONEN")
				.AddColumn("BEMERKUNG_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");

			Execute.Sql("UPDATE LM_PROBENPLAN_POSITIONEN SET BEMERKUNG_TMP = BEMERKUNG");

			Delete.Column("BEMERKUNG").FromTable("LM_PROBENPLAN_POSITIONEN");

			Rename.Column("BEMERKUNG_TMP").OnTable("LM_PROBENPLAN_POSITIONEN").To("BEMERKUNG");
		}

		public override void Down() {

		}

	}

}
