/*
 * Schema migration run by FluentMigrator. Up adds columns to LM_KONTROLLEN, MASSNAHMEN,
 * BETRIEBS_KONTROLLBEREICHE and CAT_KONTROLLPUNKTE. It also creates new tables, among them three
 * two-column link tables, indexes their id columns, and copies VERSTOSS_TEXT into the new
 * VERSTOSS_TXT column. Down reverses these steps, dropping each index before the column it covers
 * and dropping whole tables together with their indexes. The two methods share no state; they only
 * have to agree on table, column and index names, including the names FluentMigrator generates for
 * indexes created without one.
 */
using System;
using FluentMigrator;
using MobileClientXT.Foundation;

namespace MobileClientXT.Migration
{
	/// <summary>
	/// FluentMigrator orders migrations by this number and records it once the migration is
	/// applied, so changing it makes an already applied database treat this class as a new
	/// migration.
	/// </summary>
	[Migration(20110620114200)]
	public class Migration_12 : global::FluentMigrator.Migration
	{
		/// <summary>
		/// Each block either alters an existing table or creates a new one, then adds indexes on
		/// the columns holding 32-character ids.
		/// </summary>
		public override void Up()
		{
			#region LM KONTROLLEN

			// The _ZR_EINHEIT/_ZR_WERT pairs store an Int16 unit code next to a Double value. The
			// two BEMERKUNG_ remark columns get 100 * 10 = 1000 characters. BEMERKUNG uses
			// AsCustom, so the text VARCHAR(4000) goes to the database without FluentMigrator's
			// type mapping.
			this.Alter.Table("LM_KONTROLLEN")
				.AddColumn("STATE").AsInt16()
				.AddColumn("CAT_KONTROLLARTEN_ID").AsString(32)
				.AddColumn("CAT_LMK_SCHWERPUNKTE_ID").AsString(32)
				.AddColumn("IS_NIEDERSCHRIFT_FOLGT").AsInt16()
				.AddColumn("IS_LICHTBILDER_ANGEFERTIGT").AsInt16()
				.AddColumn("ANZ_ENTNOMMENE_PROBEN").AsInt32()
				.AddColumn("MERKBLAETTER").AsString(2000)
				.AddColumn("WEGSTRECKE_KM").AsDouble()
				.AddColumn("ZEITAUFWAND_MINUTEN").AsInt32()
				.AddColumn("BEGLEIT_PERSONAL").AsString(2000)
				.AddColumn("BETRIEBS_PERSONAL").AsString(2000)
				.AddColumn("NACHKONTROLLE_ZR_EINHEIT").AsInt16()
				.AddColumn("NACHKONTROLLE_ZR_WERT").AsDouble()
				.AddColumn("WIEDERVORLAGE_ZR_EINHEIT").AsInt16()
				.AddColumn("WIEDERVORLAGE_ZR_WERT").AsDouble()
				.AddColumn("BEMERKUNG_NACHKONTROLLE").AsString(100 * 10)
				.AddColumn("BEMERKUNG_WIEDERVORLAGE").AsString(100 * 10)
				.AddColumn("IS_VERANTWORTLICHER_HVA").AsInt16()
				.AddColumn("BEMERKUNG").AsCustom("VARCHAR(4000)")
				;

			// Down drops these two indexes by these exact names before dropping their columns, so
			// a rename here must be repeated there.
			this.Create.Index("IX_LM_KONTR_KONTR_ARTEN_ID").OnTable("LM_KONTROLLEN").OnColumn("CAT_KONTROLLARTEN_ID");
			this.Create.Index("IX_LM_KONTR_LMK_SCHWERPUNKTE_ID").OnTable("LM_KONTROLLEN").OnColumn("CAT_LMK_SCHWERPUNKTE_ID");

			#endregion LM KONTROLLEN

			#region LM_KONTROLLEN_BETRIEBSARTEN

			// Link table with no primary key or unique constraint, so the schema itself does not
			// stop the same pair of ids being stored twice.
			this.Create.Table("LM_KONTROLLEN_BETRIEBSARTEN")
				.WithColumn("LM_KONTROLLEN_ID").AsString(32)
				.WithColumn("BETRIEBSARTEN_ID").AsString(32)
			;

			this.Create.Index("IX_LM_KONTR_BETR_ARTEN_KONTR_ID").OnTable("LM_KONTROLLEN_BETRIEBSARTEN").OnColumn("LM_KONTROLLEN_ID");
			this.Create.Index("IX_LM_KONTR_BTR_ART_BTR_ART_ID").OnTable("LM_KONTROLLEN_BETRIEBSARTEN").OnColumn("BETRIEBSARTEN_ID");

			#endregion LM_KONTROLLEN_BETRIEBSARTEN

			#region LMK_KONTROLLBEREICHE

			// ID is the string primary key. DELETED defaults to 0 for inserts that leave it out,
			// and the same column pattern recurs in the other new entity tables.
			this.Create.Table("LMK_KONTROLLBEREICHE")
				.WithColumn("ID").AsString(32).PrimaryKey()
				.WithColumn("LM_KONTROLLEN_ID").AsString(32)
				.WithColumn("CAT_ENTNAHMEPLATZARTEN_ID").AsString(32)
				.WithColumn("BETRIEBS_KONTROLLBEREICHE_ID").AsString(32)
				.WithColumn("NAME").AsString(255)
				.WithColumn("IS_KONTROLLIERT").AsInt16()
				.WithColumn("DELETED").AsInt16().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime()
			;

			this.Create.Index("IX_LMK_KONTR_BEREICHE_KONTR_ID").OnTable("LMK_KONTROLLBEREICHE").OnColumn("LM_KONTROLLEN_ID");
			this.Create.Index("IX_LMK_KONTR_ENTN_PLATZARTEN_ID").OnTable("LMK_KONTROLLBEREICHE").OnColumn("CAT_ENTNAHMEPLATZARTEN_ID");
			this.Create.Index("IX_LMK_KONTR_BETR_KONTR_BER_ID").OnTable("LMK_KONTROLLBEREICHE").OnColumn("BETRIEBS_KONTROLLBEREICHE_ID");

			#endregion LMK_KONTROLLBEREICHE

			#region LMK_KONTROLLPUNKTE

			// TEXT is declared through AsCustom as VARCHAR(8000), twice the width of the other
			// custom text columns. BEHEBUNG_ZR_EINHEIT/BEHEBUNG_ZR_WERT follow the same
			// unit-plus-value shape as the LM_KONTROLLEN pairs.
			this.Create.Table("LMK_KONTROLLPUNKTE")
				.WithColumn("ID").AsString(32).PrimaryKey()
				.WithColumn("CAT_KONTROLLPUNKTE_ID").AsString(32)
				.WithColumn("LMK_KONTROLLBEREICHE_ID").AsString(32)
				.WithColumn("TEXT").AsCustom("VARCHAR(8000)")
				.WithColumn("IS_KONTROLLIERT").AsInt16()
				.WithColumn("IS_VERSTOSS").AsInt16()
				.WithColumn("IS_BEHEBUNG_UNVERZ").AsInt16()
				.WithColumn("BEHEBUNG_ZR_EINHEIT").AsInt16()
				.WithColumn("BEHEBUNG_ZR_WERT").AsDouble()
				.WithColumn("DELETED").AsInt16().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime()
			;

			this.Create.Index("IX_LMK_K_PKT_KONTR_PUNKTE_ID").OnTable("LMK_KONTROLLPUNKTE").OnColumn("CAT_KONTROLLPUNKTE_ID");
			this.Create.Index("IX_LMK_K_PKT_LMK_KONTR_BER_ID").OnTable("LMK_KONTROLLPUNKTE").OnColumn("LMK_KONTROLLBEREICHE_ID");

			#endregion LMK_KONTROLLPUNKTE

			#region TERMINE

			// TAETIGKEIT_ID with TAETIGKEIT_TYPE has the same id-plus-Int16 shape that is added to
			// MASSNAHMEN below.
			this.Create.Table("TERMINE")
				.WithColumn("ID").AsString(32).PrimaryKey()
				.WithColumn("BETRIEBE_ID").AsString(32)
				.WithColumn("TAETIGKEIT_ID").AsString(32)
				.WithColumn("TAETIGKEIT_TYPE").AsInt16()
				.WithColumn("TERMIN_ART").AsString(128)
				.WithColumn("FAELLIG_BIS").AsDateTime()
				.WithColumn("BEMERKUNG").AsCustom("VARCHAR(4000)")
				.WithColumn("ERGABSICH_AUS").AsString(255)
				.WithColumn("IS_ERLEDIGT").AsInt16()
				.WithColumn("DELETED").AsInt16().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime()
			;

			// These indexes get generated names; Down never refers to them because dropping
			// TERMINE removes them with the table.
			this.Create.Index().OnTable("TERMINE").OnColumn("BETRIEBE_ID");
			this.Create.Index().OnTable("TERMINE").OnColumn("TAETIGKEIT_ID");
			
			#endregion TERMINE

			#region MASSNAHMEN

			this.Alter.Table("MASSNAHMEN")
				.AddColumn("CAT_MASSNAHMEN_ID").AsString(32)
				.AddColumn("TAETIGKEIT_ID").AsString(32)
				.AddColumn("TAETIGKEIT_TYPE").AsInt16()
			;

			// The indexes are unnamed here, yet Down deletes them as
			// IX_MASSNAHMEN_CAT_MASSNAHMEN_ID and IX_MASSNAHMEN_TAETIGKEIT_ID, so those names must
			// equal the ones FluentMigrator's naming convention produces.
			this.Create.Index().OnTable("MASSNAHMEN").OnColumn("CAT_MASSNAHMEN_ID");
			this.Create.Index().OnTable("MASSNAHMEN").OnColumn("TAETIGKEIT_ID");
			#endregion MASSNAHMEN

			#region LMK_KONTROLLPUNKTE_MASSNAHMEN

			// Like the other link tables, it has no key, and each side is indexed separately.
			this.Create.Table("LMK_KONTROLLPUNKTE_MASSNAHMEN")
				.WithColumn("LMK_KONTROLLPUNKTE_ID").AsString(32)
				.WithColumn("MASSNAHMEN_ID").AsString(32)
				;

			this.Create.Index("IX_LMK_K_PKT_MASSN_LMK_K_PKT_ID").OnTable("LMK_KONTROLLPUNKTE_MASSNAHMEN").OnColumn("LMK_KONTROLLPUNKTE_ID");
			this.Create.Index("IX_LMK_K_PKT_MASSN_MASSN_ID").OnTable("LMK_KONTROLLPUNKTE_MASSNAHMEN").OnColumn("MASSNAHMEN_ID");

			#endregion LMK_KONTROLLPUNKTE_MASSNAHMEN

			#region Betriebs-Kontrollbereiche

			this.Alter.Table("BETRIEBS_KONTROLLBEREICHE")
				.AddColumn("EXTERNALID").AsString(32)
				;
			this.Create.Index("IX_BETRIEBS_KONTR_BER_EXTID").OnTable("BETRIEBS_KONTROLLBEREICHE").OnColumn("EXTERNALID");

			#endregion Betriebs-Kontrollbereiche

			#region Kontrollpunkte und HK-Punkte

			// The NotNullable on its own line applies to CODE, the column declared just before it.
			// EXTERNALID here is a non-null Int64, whereas the EXTERNALID added to
			// BETRIEBS_KONTROLLBEREICHE is a 32-character string.
			this.Create.Table("CAT_HAUPT_KONTROLLPUNKTE")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.NotNullable()
				.WithColumn("EXTERNALID").AsInt64().NotNullable()
				.WithColumn("POS").AsInt32()
				.WithColumn("DELETED").AsInt16().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime()
			;
			this.Create.Index("IX_CAT_HAUPT_KONTR_PUNKTE_CODE").OnTable("CAT_HAUPT_KONTROLLPUNKTE").OnColumn("CODE");
			this.Create.Index("IX_CAT_HAUPT_KONTR_PUNKTE_EXTID").OnTable("CAT_HAUPT_KONTROLLPUNKTE").OnColumn("EXTERNALID");
			#endregion Kontrollpunkte und HK-Punkte

			#region Lebensmittel-Kontroll-Docs verknüpfungstbl
			this.Create.Table("LM_KONTROLLEN_DOCUMENTS")
				.WithColumn("LM_KONTROLLEN_ID").AsString(32)
				.WithColumn("ATTACHED_DOCUMENTS_ID").AsString(32)
				;

			this.Create.Index("IX_LM_KONTR_DOCS_LM_KONTR_ID").OnTable("LM_KONTROLLEN_DOCUMENTS").OnColumn("LM_KONTROLLEN_ID");
			this.Create.Index("IX_LM_KONTR_DOCS_ATT_DOCS_ID").OnTable("LM_KONTROLLEN_DOCUMENTS").OnColumn("ATTACHED_DOCUMENTS_ID");
			#endregion Lebensmittel-Kontroll-Docs verknüpfungstbl


			#region CAT_KONTROLLPUNKTE
			this.Alter.Table("CAT_KONTROLLPUNKTE")
				.AddColumn("VERSTOSS_TXT").AsCustom("VARCHAR(4000)")
				;

			// Must run after the Alter above has added VERSTOSS_TXT. It copies every row's
			// VERSTOSS_TEXT value into the new VARCHAR(4000) column and leaves the old column in
			// place.
			this.Execute.Sql("UPDATE CAT_KONTROLLPUNKTE SET VERSTOSS_TXT = VERSTOSS_TEXT");

			#endregion CAT_KONTROLLPUNKTE
		}
		/// <summary>
		/// Undoes Up; for each altered table, an index is deleted before the column it covers.
		/// </summary>
		public override void Down()
		{
			#region LM KONTROLLEN
			// An index is deleted before its column, because many databases refuse to drop a
			// column that an index still uses.
			this.Delete.Column("STATE").FromTable("LM_KONTROLLEN");
			this.Delete.Index("IX_LM_KONTR_KONTR_ARTEN_ID").OnTable("LM_KONTROLLEN");
			this.Delete.Column("CAT_KONTROLLARTEN_ID").FromTable("LM_KONTROLLEN");
			this.Delete.Index("IX_LM_KONTR_LMK_SCHWERPUNKTE_ID").OnTable("LM_KONTROLLEN");
			this.Delete.Column("CAT_LMK_SCHWERPUNKTE_ID").FromTable("LM_KONTROLLEN");
			this.Delete.Column("IS_NIEDERSCHRIFT_FOLGT").FromTable("LM_KONTROLLEN");
			this.Delete.Column("IS_LICHTBILDER_ANGEFERTIGT").FromTable("LM_KONTROLLEN");
			this.Delete.Column("ANZ_ENTNOMMENE_PROBEN").FromTable("LM_KONTROLLEN");
			this.Delete.Column("MERKBLAETTER").FromTable("LM_KONTROLLEN");
			this.Delete.Column("WEGSTRECKE_KM").FromTable("LM_KONTROLLEN");
			this.Delete.Column("ZEITAUFWAND_MINUTEN").FromTable("LM_KONTROLLEN");
			this.Delete.Column("BEGLEIT_PERSONAL").FromTable("LM_KONTROLLEN");
			this.Delete.Column("BETRIEBS_PERSONAL").FromTable("LM_KONTROLLEN");
			this.Delete.Column("NACHKONTROLLE_ZR_EINHEIT").FromTable("LM_KONTROLLEN");
			this.Delete.Column("NACHKONTROLLE_ZR_WERT").FromTable("LM_KONTROLLEN");
			this.Delete.Column("WIEDERVORLAGE_ZR_EINHEIT").FromTable("LM_KONTROLLEN");
			this.Delete.Column("WIEDERVORLAGE_ZR_WERT").FromTable("LM_KONTROLLEN");
			this.Delete.Column("BEMERKUNG_NACHKONTROLLE").FromTable("LM_KONTROLLEN");
			this.Delete.Column("BEMERKUNG_WIEDERVORLAGE").FromTable("LM_KONTROLLEN");
			this.Delete.Column("IS_VERANTWORTLICHER_HVA").FromTable("LM_KONTROLLEN");
			this.Delete.Column("BEMERKUNG").FromTable("LM_KONTROLLEN");
			#endregion LM KONTROLLEN

			// Dropping a table also drops its indexes, so the indexes created for these tables
			// need no separate deletion.
			this.Delete.Table("LM_KONTROLLEN_BETRIEBSARTEN");
			this.Delete.Table("LMK_KONTROLLBEREICHE");
			this.Delete.Table("LMK_KONTROLLPUNKTE");
			this.Delete.Table("TERMINE");

			// Uses the convention-generated names of the indexes Up created without a name.
			this.Delete.Index("IX_MASSNAHMEN_CAT_MASSNAHMEN_ID").OnTable("MASSNAHMEN");
			this.Delete.Column("CAT_MASSNAHMEN_ID").FromTable("MASSNAHMEN");
			this.Delete.Index("IX_MASSNAHMEN_TAETIGKEIT_ID").OnTable("MASSNAHMEN");
			this.Delete.Column("TAETIGKEIT_ID").FromTable("MASSNAHMEN");
			this.Delete.Column("TAETIGKEIT_TYPE").FromTable("MASSNAHMEN");
			this.Delete.Table("LMK_KONTROLLPUNKTE_MASSNAHMEN");

			this.Delete.Index("IX_BETRIEBS_KONTR_BER_EXTID").OnTable("BETRIEBS_KONTROLLBEREICHE");
			this.Delete.Column("EXTERNALID").FromTable("BETRIEBS_KONTROLLBEREICHE");

			this.Delete.Table("CAT_HAUPT_KONTROLLPUNKTE");

			this.Delete.Table("LM_KONTROLLEN_DOCUMENTS");

			// VERSTOSS_TEXT was never changed by Up, so dropping the copy is enough to undo the
			// data step.
			this.Delete.Column("VERSTOSS_TXT").FromTable("CAT_KONTROLLPUNKTE");
		}
	}
}
