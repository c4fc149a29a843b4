/*
 * Adds risk description, points and class columns to RISIKO_BEWERTUNGEN, a SELECTION_ID column to
 * RISIKO_BEWERTUNGS_POSITIONEN, and an indexed CAT_MASSNAHMEN_SCHWEREGRAD_ID column to
 * CAT_MASSNAHMEN. Down removes all eight additions.
 */
using System;
using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// Nachrüsten der Risiko-Basisklassen-Texte auf dem Mobilgerät wegen Ausgabe des Risikoprofils
    /// </summary>
    [Migration(20110721152122)]
    public class Migration_20110721152122 : FluentMigrator.Migration
    {
        public override void Up()
        {
              // Each column gets its own Alter.Table expression on the same table, and Down drops
              // them one by one in the same way.
              Alter.Table("RISIKO_BEWERTUNGEN")
                .AddColumn("RISIKO_BETRIEBSART_BEZ").AsString(128);

            Alter.Table("RISIKO_BEWERTUNGEN")
                .AddColumn("RISIKO_BETRIEBSART_PUNKTE").AsDouble();

            Alter.Table("RISIKO_BEWERTUNGEN")
                .AddColumn("RISIKO_KLASSE_BEZ").AsString(128);

            // RISIKO_KLASSE_ZR_EINHEIT is a small integer and sits beside the double
            // RISIKO_KLASSE_ZR_WERT.
            Alter.Table("RISIKO_BEWERTUNGEN")
                .AddColumn("RISIKO_KLASSE_ZR_EINHEIT").AsInt16();

            Alter.Table("RISIKO_BEWERTUNGEN")
                .AddColumn("RISIKO_KLASSE_ZR_WERT").AsDouble();

            Alter.Table("RISIKO_BEWERTUNGS_POSITIONEN")
                .AddColumn("SELECTION_ID").AsString(64);

            Alter.Table("CAT_MASSNAHMEN")
                .AddColumn("CAT_MASSNAHMEN_SCHWEREGRAD_ID").AsString(32);

            // The index name is shorter than its column name, so Down has to refer to it by this
            // same string.
            Create.Index("IX_CAT_MASSNAHMEN_SG_ID").OnTable("CAT_MASSNAHMEN")
              .OnColumn("CAT_MASSNAHMEN_SCHWEREGRAD_ID");
        }

        public override void Down()
        {
            Delete.Column("SELECTION_ID").FromTable("RISIKO_BEWERTUNGS_POSITIONEN");
            Delete.Column("RISIKO_BETRIEBSART_BEZ").FromTable("RISIKO_BEWERTUNGEN");
            Delete.Column("RISIKO_BETRIEBSART_PUNKTE").FromTable("RISIKO_BEWERTUNGEN");
            Delete.Column("RISIKO_KLASSE_BEZ").FromTable("RISIKO_BEWERTUNGEN");
            Delete.Column("RISIKO_KLASSE_ZR_EINHEIT").FromTable("RISIKO_BEWERTUNGEN");
            Delete.Column("RISIKO_KLASSE_ZR_WERT").FromTable("RISIKO_BEWERTUNGEN");
            // The index is found by its name alone and is deleted before
            // CAT_MASSNAHMEN_SCHWEREGRAD_ID, the column it covers.
            Delete.Index("IX_CAT_MASSNAHMEN_SG_ID").OnTable("CAT_MASSNAHMEN");
            Delete.Column("CAT_MASSNAHMEN_SCHWEREGRAD_ID").FromTable("CAT_MASSNAHMEN");
        }
    }
}
