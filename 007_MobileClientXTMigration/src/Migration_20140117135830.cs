/*
 * Moves the BQ_* fields of LM_PROBENAHMEN into a new BEZUGSQUELLEN table and links samplings to
 * these rows through separate M:N tables. Up creates the table and copies each sampling row that
 * has at least one of these fields filled into it, under the sampling's own ID. It then drops the
 * old columns and fills the LM link table from the copied rows. The steps must run in this order,
 * because the copy reads the columns that are dropped afterwards. Down re-adds the old columns
 * without data and drops the new tables and the index.
 */
using System;
using FluentMigrator;

namespace MobileClientXT.Migration
{
	/// <summary>
	/// Migration: Änderungen für die Bezugsquelle.
	/// </summary>
	[Migration(20140117135830)]
    public class Migration_20140117135830 : FluentMigrator.Migration
    {
		public override void Up()
		{ 
            // ID takes the ID of the LM_PROBENAHMEN row each entry is copied from, and the link
            // table insert below depends on that. DELETED defaults to 0.
            this.Create.Table("BEZUGSQUELLEN")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime()
				.WithColumn("BEZEICHNUNG").AsString(64)
				.WithColumn("ZUSATZBEZEICHNUNG").AsString(48)
				.WithColumn("STRASSE").AsString(128)
				.WithColumn("HAUSNUMMER").AsString(64)
				.WithColumn("POSTLEITZAHL").AsString(16)
				.WithColumn("ORT").AsString(128)
				.WithColumn("ORTSTEIL").AsString(128)
				.WithColumn("LAND").AsString(128)
				.WithColumn("TELEFON").AsString(64)
				.WithColumn("TELEFAX").AsString(64)
				.WithColumn("EMAIL").AsString(128)
                .WithColumn("BETRIEB_REFERENZ").AsString(32)
				.WithColumn("CAT_BEZUGSQUELLENARTEN_ID").AsString(32)
                .WithColumn("IS_INVERKEHRBRINGER").AsInt16()
;
            
            this.Create.Index("IX_BEZUGSQUELLEN_ID").OnTable("BEZUGSQUELLEN").OnColumn("ID");

            // Werte von der Probenahme uebernehmen
            this.Execute.Sql("INSERT INTO BEZUGSQUELLEN (ID, DELETED, CREATED_ON, UPDATED_ON, BEZEICHNUNG, ZUSATZBEZEICHNUNG, STRASSE, HAUSNUMMER, ORT, POSTLEITZAHL, BETRIEB_REFERENZ, CAT_BEZUGSQUELLENARTEN_ID, IS_INVERKEHRBRINGER) "
                + "SELECT b.ID, 0, b.CREATED_ON, b.UPDATED_ON, b.BQ_BEZEICHNUNG, b.BQ_ZUSATZBEZEICHNUNG,  b.BQ_STRASSE, b.BQ_HAUSNUMMER, b.BQ_ORT, b.BQ_POSTLEITZAHL, b.BQ_ID, b.CAT_BEZUGSQUELLENARTEN_ID, 0 "
                + "FROM LM_PROBENAHMEN b WHERE b.BQ_ID <> '' or b.BQ_BEZEICHNUNG <> '' or b.BQ_ZUSATZBEZEICHNUNG <> '' or b.BQ_STRASSE <> ''"
                + "or b.BQ_HAUSNUMMER <> '' or b.BQ_ORT <> '' or b.BQ_POSTLEITZAHL <> '' or b.CAT_BEZUGSQUELLENARTEN_ID <> ''");

            // Alte Felder loeschen
            this.Delete.Column("BQ_ID").FromTable("LM_PROBENAHMEN");
            // These drops have to follow the INSERT above, which reads every one of these columns.
            // A sampling whose fields were all empty or NULL was not copied, since NULL <> '' is
            // never true in SQL.
            this.Delete.Column("BQ_BEZEICHNUNG").FromTable("LM_PROBENAHMEN");
            this.Delete.Column("BQ_STRASSE").FromTable("LM_PROBENAHMEN");
            this.Delete.Column("BQ_HAUSNUMMER").FromTable("LM_PROBENAHMEN");
            this.Delete.Column("BQ_ZUSATZBEZEICHNUNG").FromTable("LM_PROBENAHMEN");
            this.Delete.Column("BQ_ORT").FromTable("LM_PROBENAHMEN");
            this.Delete.Column("BQ_POSTLEITZAHL").FromTable("LM_PROBENAHMEN");
            this.Delete.Column("CAT_BEZUGSQUELLENARTEN_ID").FromTable("LM_PROBENAHMEN");
            
            // M:N-Tabelle anlegen
            this.Create.Table("LM_PROBENAHMEN_BEZUGSQUELLEN")
                .WithColumn("LM_PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("BEZUGSQUELLEN_ID").AsString(32).NotNullable().PrimaryKey();

            // Each BEZUGSQUELLEN row carries the ID of its sampling, so b.ID fills both key
            // columns and gives exactly one link per copied row. Samplings skipped by the filter
            // get no link. Both columns form a composite primary key, so a pair can exist only
            // once.
            this.Execute.Sql("INSERT INTO LM_PROBENAHMEN_BEZUGSQUELLEN (LM_PROBENAHMEN_ID, BEZUGSQUELLEN_ID) "
                + "SELECT b.ID, b.ID FROM BEZUGSQUELLEN b ");

            // Die FM-Tabelle
            this.Create.Table("FM_PROBENAHMEN_BEZUGSQUELLEN")
                .WithColumn("FM_PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("BEZUGSQUELLEN_ID").AsString(32).NotNullable().PrimaryKey();
        }

		/// <summary>
		/// Only the structure is restored. The re-added BQ_* columns stay empty because no values
		/// are copied back from BEZUGSQUELLEN.
		/// </summary>
		public override void Down()
		{
            // Spalten wieder anlegen
            this.Alter.Table("LM_PROBENAHMEN").AddColumn("BQ_ID").AsString(32);
            this.Alter.Table("LM_PROBENAHMEN").AddColumn("BQ_BEZEICHNUNG").AsString(64);
            this.Alter.Table("LM_PROBENAHMEN").AddColumn("BQ_ZUSATZBEZEICHNUNG").AsString(48);
            this.Alter.Table("LM_PROBENAHMEN").AddColumn("BQ_STRASSE").AsString(64);
            this.Alter.Table("LM_PROBENAHMEN").AddColumn("BQ_HAUSNUMMER").AsString(16);
            this.Alter.Table("LM_PROBENAHMEN").AddColumn("BQ_ORT").AsString(64);
            this.Alter.Table("LM_PROBENAHMEN").AddColumn("BQ_POSTLEITZAHL").AsString(16);
            this.Alter.Table("LM_PROBENAHMEN").AddColumn("CAT_BEZUGSQUELLENARTEN_ID").AsString(32);

            // The link tables are dropped first, then the index, and the BEZUGSQUELLEN table last.
            this.Delete.Table("LM_PROBENAHMEN_BEZUGSQUELLEN");
            this.Delete.Table("FM_PROBENAHMEN_BEZUGSQUELLEN");

            this.Delete.Index("IX_BEZUGSQUELLEN_ID").OnTable("BEZUGSQUELLEN").OnColumn("ID");
            this.Delete.Table("BEZUGSQUELLEN");
        }
    }
}
