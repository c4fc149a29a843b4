/*
 * Creates a risk assessment table, a table of scored positions belonging to an assessment, and a
 * link table between assessments and attached documents. FluentMigrator runs Up when the database
 * version is below this migration's number, and runs Down when rolling back past it. The tables
 * declare no foreign keys, so rows refer to each other only through 32-character string ID
 * columns.
 */
namespace MobileClientXT.Migration {
    using System;
    using System.Linq;
    using FluentMigrator;
    
    [Migration(20110701080248)]
    public class Migration_20110701080248 : Migration {
        
        public override void Up() {
			
			// STATE_TEXT and TRANSMISSION_DATE match the columns migration 13 adds to
			// LM_KONTROLLEN. DELETED defaults to 0 for rows inserted without a value for it.
			Create.Table("RISIKO_BEWERTUNGEN")
				.WithColumn("ID").AsString(32).PrimaryKey()
				
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime()
				.WithColumn("DELETED").AsInt16().WithDefaultValue(0)
				.WithColumn("STATE").AsInt16()
				.WithColumn("STATE_TEXT").AsString(128)
				.WithColumn("TRANSMISSION_DATE").AsDateTime()
				
				.WithColumn("ACCOUNTS_ID").AsString(32)				
				.WithColumn("PUNKTE").AsDouble()
				.WithColumn("PUNKTE_METHODE2").AsDouble()
				.WithColumn("DATUM").AsDateTime()
				.WithColumn("CAT_RISIKO_BEURTEILUNGSARTEN_ID").AsString(32)
				.WithColumn("CAT_RISIKO_KLASSEN_ID").AsString(32)
				.WithColumn("BETRIEBE_ID").AsString(32)
				.WithColumn("RISIKO_BETRIEBSART_ID").AsString(32)
				.WithColumn("LM_KONTROLLEN_ID").AsString(32)
				;
				
			// Each position refers to its assessment through RISIKO_BEWERTUNG_ID. AUSWAHL and NAME
			// use AsString() with no length, so their size is the provider's default string size.
			Create.Table("RISIKO_BEWERTUNGS_POSITIONEN")
				.WithColumn("ID").AsString(32).PrimaryKey()
				
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime()
				.WithColumn("DELETED").AsInt16().WithDefaultValue(0)
				
				.WithColumn("RISIKO_BEWERTUNG_ID").AsString(32)				
				.WithColumn("ROW_DEFINITION_ID").AsString(32)				
				.WithColumn("GRUPPENNAME").AsString(128)
				.WithColumn("PUNKTE").AsDouble()
				.WithColumn("AUSWAHL").AsString()
				.WithColumn("NAME").AsString()
				;
				
			// The link table has no primary key, so the same assessment and document pair can be
			// stored more than once.
			Create.Table("RISIKO_BEWERTUNGEN_DOCUMENTS")								
				.WithColumn("RISIKO_BEWERTUNGEN_ID").AsString(32)							
				.WithColumn("ATTACHED_DOCUMENTS_ID").AsString(32);
				
			// One index for each column, so lookups work from either side of the link.
			Create.Index("IX_RBD_RISIKO_BEWERTUNGEN_ID").OnTable("RISIKO_BEWERTUNGEN_DOCUMENTS").OnColumn("RISIKO_BEWERTUNGEN_ID");
			Create.Index("IX_RBD_ATTACHED_DOCUMENTS_ID").OnTable("RISIKO_BEWERTUNGEN_DOCUMENTS").OnColumn("ATTACHED_DOCUMENTS_ID");			
            
        }
        
        /// <summary>
        /// With no foreign keys between the tables, the drop order does not matter, and the two
        /// indexes are dropped along with the link table.
        /// </summary>
        public override void Down() {
			
			Delete.Table("RISIKO_BEWERTUNGEN");
			Delete.Table("RISIKO_BEWERTUNGS_POSITIONEN");
			Delete.Table("RISIKO_BEWERTUNGEN_DOCUMENTS");
            
        }
    }
}
