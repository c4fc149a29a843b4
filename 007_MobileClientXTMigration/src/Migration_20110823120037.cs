/*
 * Rebuilds the BETRIEB_NR, HAUSNR and STRASSE columns of BETRIEBE at lengths 64, 48 and 128
 * without losing their contents. It then adds indexes on those columns and on ORT, ORTSTEIL and
 * PLZ. Up adds temporary columns with a 1 suffix, copies the data across, drops the old columns
 * and renames the new ones back. Down only drops the six indexes, so the rebuilt columns stay as
 * they are.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;

using FluentMigrator;

using MobileClientXT.Migration;
using MobileClientXT.Foundation;


namespace MobileClientXT.Migration
{
	[Migration(20110823120037L)]
	public class Migration_20110823120037 : FluentMigrator.Migration
	{
		public override void Up()
		{
		    #region Schritt 1 - Spalten mit eindeutigem Namen erstellen
		    this.Alter
				.Table("BETRIEBE")
				.AddColumn("BETRIEB_NR1").AsString(64);
		    this.Alter
				.Table("BETRIEBE")
				.AddColumn("HAUSNR1").AsString(48);
		    this.Alter
				.Table("BETRIEBE")
				.AddColumn("STRASSE1").AsString(128);

			// This must run after the three AddColumn steps and before the Delete steps. Earlier,
			// the target columns do not exist yet; later, the source data is already gone. With no
			// WHERE clause, every row is copied.
			this.Execute
				.Sql("UPDATE BETRIEBE SET BETRIEB_NR1 = BETRIEB_NR, HAUSNR1 = HAUSNR, STRASSE1 = STRASSE ");

			this.Delete
				.Column("BETRIEB_NR")
				.FromTable("BETRIEBE");
			this.Delete
				.Column("HAUSNR")
				.FromTable("BETRIEBE");
			this.Delete
				.Column("STRASSE")
				.FromTable("BETRIEBE");
			#endregion

			#region Schritt 2: Spalten umbenennen in den eigentlichen Namen und Indizes neu erstellen
			this.Rename
				.Column("BETRIEB_NR1")
				.OnTable("BETRIEBE")
				.To("BETRIEB_NR");
			this.Rename
				.Column("HAUSNR1")
				.OnTable("BETRIEBE")
				.To("HAUSNR");
			this.Rename
				.Column("STRASSE1")
				.OnTable("BETRIEBE")
				.To("STRASSE");

			// The indexes are created after the renames so that they are bound to the final column
			// names rather than the temporary ones.
			this.Create
				.Index("IX_BETRIEBE_BETRIEB_NR")
				.OnTable("BETRIEBE")
				.OnColumn("BETRIEB_NR");
			this.Create
				.Index("IX_BETRIEBE_ORT")
				.OnTable("BETRIEBE")
				.OnColumn("ORT");
			this.Create
				.Index("IX_BETRIEBE_ORTSTEIL")
				.OnTable("BETRIEBE")
				.OnColumn("ORTSTEIL");
			this.Create
				.Index("IX_BETRIEBE_STRASSE")
				.OnTable("BETRIEBE")
				.OnColumn("STRASSE");
			this.Create
				.Index("IX_BETRIEBE_HAUSNR")
				.OnTable("BETRIEBE")
				.OnColumn("HAUSNR");
			this.Create
				.Index("IX_BETRIEBE_PLZ")
				.OnTable("BETRIEBE")
				.OnColumn("PLZ");
			#endregion
		}

		public override void Down()
		{
			#region Schritt 1: Indizes löschen
			this.Delete
				.Index("IX_BETRIEBE_BETRIEB_NR")
				.OnTable("BETRIEBE");
			this.Delete
				.Index("IX_BETRIEBE_ORT")
				.OnTable("BETRIEBE");
			this.Delete
				.Index("IX_BETRIEBE_ORTSTEIL")
				.OnTable("BETRIEBE");
			this.Delete
				.Index("IX_BETRIEBE_STRASSE")
				.OnTable("BETRIEBE");
			this.Delete
				.Index("IX_BETRIEBE_HAUSNR")
				.OnTable("BETRIEBE");
			this.Delete
				.Index("IX_BETRIEBE_PLZ")
				.OnTable("BETRIEBE");
			#endregion
		}

	}

}
