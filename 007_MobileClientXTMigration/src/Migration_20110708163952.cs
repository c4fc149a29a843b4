/*
 * Removes six columns from BETRIEBE and adds SAISON_BETRIEB and ZULASSUNGSNR to it. Adds
 * UEBERWACHERVORNAME and UEBERWACHERNACHNAME columns to five tables, and a BEANSTANDUNGEN column
 * to LM_PROBENAHMEN. RISIKO_BEWERTUNGEN must already exist. That holds because the migration that
 * creates it has a lower version number and so runs first. Down reverses each step, but the
 * BETRIEBE columns it re-adds come back empty.
 */
namespace MobileClientXT.Migration {
    using FluentMigrator;
    
    [Migration(20110708163952)]
    public class Migration_20110708163952 : Migration {
        
        public override void Up() {
			
			// Dropping these columns destroys their values, and nothing in Up copies them
			// elsewhere first.
			Delete.Column("K_ANZ").FromTable("BETRIEBE");
			Delete.Column("W_ANZ").FromTable("BETRIEBE");
			Delete.Column("P_ANZ").FromTable("BETRIEBE");
			Delete.Column("LETZTE_KONTROLLE_ART").FromTable("BETRIEBE");
			Delete.Column("LETZTE_KONTROLLE").FromTable("BETRIEBE");
			Delete.Column("LETZTE_PROBE").FromTable("BETRIEBE");
			
			Alter.Table("BETRIEBE").AddColumn("SAISON_BETRIEB").AsString(128);			
			Alter.Table("BETRIEBE").AddColumn("ZULASSUNGSNR").AsString(128);
			
			Alter.Table("LM_KONTROLLEN").AddColumn("UEBERWACHERVORNAME").AsString(128);
			Alter.Table("LM_KONTROLLEN").AddColumn("UEBERWACHERNACHNAME").AsString(128);
			
			Alter.Table("LM_PROBENAHMEN").AddColumn("UEBERWACHERVORNAME").AsString(128);
			Alter.Table("LM_PROBENAHMEN").AddColumn("UEBERWACHERNACHNAME").AsString(128);
			
			// BEANSTANDUNGEN takes a raw VARCHAR(4000) type string, which is passed to the
			// database as written instead of going through the provider's AsString mapping.
			Alter.Table("LM_PROBENAHMEN").AddColumn("BEANSTANDUNGEN").AsCustom("VARCHAR(4000)");
			
			Alter.Table("MASSNAHMEN").AddColumn("UEBERWACHERVORNAME").AsString(128);
			Alter.Table("MASSNAHMEN").AddColumn("UEBERWACHERNACHNAME").AsString(128);
			
			Alter.Table("WEITERE_TAETIGKEITEN").AddColumn("UEBERWACHERVORNAME").AsString(128);
			Alter.Table("WEITERE_TAETIGKEITEN").AddColumn("UEBERWACHERNACHNAME").AsString(128);
			
			Alter.Table("RISIKO_BEWERTUNGEN").AddColumn("UEBERWACHERVORNAME").AsString(128);
			Alter.Table("RISIKO_BEWERTUNGEN").AddColumn("UEBERWACHERNACHNAME").AsString(128);
			
			
			
			
		}
		
		public override void Down() {
			
			// These types are the only record here of how the dropped columns were defined. The
			// columns return holding no data, because Up discarded it.
			Alter.Table("BETRIEBE").AddColumn("K_ANZ").AsInt32();
			Alter.Table("BETRIEBE").AddColumn("W_ANZ").AsInt32();
			Alter.Table("BETRIEBE").AddColumn("P_ANZ").AsInt32();
			Alter.Table("BETRIEBE").AddColumn("LETZTE_KONTROLLE_ART").AsString(128);
			Alter.Table("BETRIEBE").AddColumn("LETZTE_KONTROLLE").AsDateTime();
			Alter.Table("BETRIEBE").AddColumn("LETZTE_PROBE").AsDateTime();
			
			// Each of these deletes needs the column that Up added to still exist, so Down only
			// succeeds against a schema where Up has run.
			Delete.Column("SAISON_BETRIEB").FromTable("BETRIEBE");
			Delete.Column("ZULASSUNGSNR").FromTable("BETRIEBE");
			
			Delete.Column("UEBERWACHERVORNAME").FromTable("LM_KONTROLLEN");
			Delete.Column("UEBERWACHERNACHNAME").FromTable("LM_KONTROLLEN");
			
			Delete.Column("UEBERWACHERVORNAME").FromTable("LM_PROBENAHMEN");
			Delete.Column("UEBERWACHERNACHNAME").FromTable("LM_PROBENAHMEN");
			
			Delete.Column("BEANSTANDUNGEN").FromTable("LM_PROBENAHMEN");
			
			Delete.Column("UEBERWACHERVORNAME").FromTable("MASSNAHMEN");
			Delete.Column("UEBERWACHERNACHNAME").FromTable("MASSNAHMEN");
			
			Delete.Column("UEBERWACHERVORNAME").FromTable("WEITERE_TAETIGKEITEN");
			Delete.Column("UEBERWACHERNACHNAME").FromTable("WEITERE_TAETIGKEITEN");
			
			Delete.Column("UEBERWACHERVORNAME").FromTable("RISIKO_BEWERTUNGEN");
			Delete.Column("UEBERWACHERNACHNAME").FromTable("RISIKO_BEWERTUNGEN");
			
			
			
		}
    }
}
