/*
 * Creates the FM_PROBENAHMEN table, keyed by a 32-character string ID and with a required
 * BETRIEBE_ID, then indexes BETRIEBE_ID and STATE; Down drops the table again.
 */
using System;
using System.Linq;

using FluentMigrator;

namespace MobileClientXT.Migration
{
	/// <summary>
	/// The attribute's number is the version FluentMigrator records, and the runner applies
	/// migrations in ascending version order, so this one runs before the others here.
	/// </summary>
	[Migration(20120425124314)]
	public class Migration_20120425124314 : FluentMigrator.Migration
	{
		public override void Up()
		{
			Create.Table("FM_PROBENAHMEN")
				.WithColumn("ID").AsString(32).PrimaryKey()
				.WithColumn("BETRIEBE_ID").AsString(32).NotNullable()
				.WithColumn("ACCOUNTS_ID").AsString(32)
				.WithColumn("CAT_PROBENARTEN_ID").AsString(32)
				.WithColumn("STATE").AsInt16()
				.WithColumn("TRANSMISSION_DATE").AsDateTime()
				.WithColumn("STATE_TEXT").AsString(128)
				.WithColumn("BEZEICHNUNG").AsString(256)
				.WithColumn("NR").AsString(50)
				.WithColumn("DATUM").AsDateTime()
				.WithColumn("BEMERKUNG").AsCustom("VARCHAR(4000)")
				.WithColumn("BEANSTANDUNGEN").AsCustom("VARCHAR(4000)")
				.WithColumn("STAND_AUSGANG").AsString(128)
				.WithColumn("UEBERWACHERVORNAME").AsString(128)
				.WithColumn("UEBERWACHERNACHNAME").AsString(128)
				.WithColumn("FUTTERMITTEL_BEZ").AsString(256)
				.WithColumn("TIERART_BEZ").AsString(256)
				.WithColumn("BETRIEBSART_BEZ").AsString(256)
				.WithColumn("DELETED").AsInt16().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			// Both indexes need the table created just above to exist, so they come after it.
			this.Create.Index("IX_FM_PROBENAHMEN_BETRIEBE_ID").OnTable("FM_PROBENAHMEN").OnColumn("BETRIEBE_ID");
			this.Create.Index("IX_FM_PROBENAHMEN_STATE").OnTable("FM_PROBENAHMEN").OnColumn("STATE");
		}

		public override void Down()
		{
			Delete.Table("FM_PROBENAHMEN");
		}
	}
}
