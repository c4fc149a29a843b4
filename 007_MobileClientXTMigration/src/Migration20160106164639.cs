/*
 * Creates the Firebird schema for sampling records, inspection records and the control areas and
 * control points under each inspection, plus a stored procedure that deletes positions linked to
 * an inspection's control points. Up builds the tables first, then their indexes, and creates the
 * procedure last because its body refers to both DMK tables. The tables are linked only through
 * 32-character string ID columns, and no foreign key constraints are declared. Down makes no
 * schema changes.
 */
using System;
using System.Linq;
using FluentMigrator;

namespace MobileClientXT.Migration
{
	
	/// <summary>
	/// FluentMigrator applies migrations in ascending order of this version number and records it
	/// once Up has run, so the number must stay unique among the program's migrations.
	/// </summary>
	[Migration(20160106164639)]
	public class Migration20160106164639 : FluentMigrator.Migration
	{
		#region Miscellaneous	
		/// <summary>
		/// Every table shares the same bookkeeping columns: a string ID primary key, a DELETED flag
		/// that defaults to 0, and CREATED_ON and UPDATED_ON timestamps.
		/// </summary>
		public override void Up()
		{
            #region DM_PROBENAHMEN
            // Flags such as IS_UNTERSCHRIEBEN are stored as Int16. The AsCustom columns use
            // Firebird BLOB syntax: TEXT subtypes hold unbounded text and BINARY holds raw bytes,
            // which FluentMigrator's portable types cannot express.
            Create.Table("DM_PROBENAHMEN")
                .WithColumn("ID").AsString(32).PrimaryKey()
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime()
                .WithColumn("STATE").AsInt16()
                .WithColumn("STATE_TEXT").AsString(128)
                .WithColumn("TRANSMISSION_DATE").AsDateTime()
                .WithColumn("BEZEICHNUNG").AsString(256)
                .WithColumn("BETRIEBE_ID").AsString(32).NotNullable()
                .WithColumn("ACCOUNTS_ID").AsString(32)
                .WithColumn("START_TIME").AsDateTime().NotNullable()
                .WithColumn("END_TIME").AsDateTime()
                .WithColumn("UEBERWACHERVORNAME").AsString(128)
                .WithColumn("UEBERWACHERNACHNAME").AsString(128)
                .WithColumn("NR").AsString(50)
                .WithColumn("BEMERKUNG").AsCustom("BLOB SUB_TYPE TEXT")
                .WithColumn("EXTENDED_PROPERTIES").AsCustom("BLOB SUB_TYPE  BINARY SEGMENT SIZE 1024")
                .WithColumn("BEANSTANDUNGEN").AsCustom("BLOB SUB_TYPE TEXT")
                .WithColumn("BETRIEBSARTEN_ID").AsString(32)
                .WithColumn("BETRIEBSART_BEZ").AsString(256)
                .WithColumn("VERANTWORTLICHER_ID").AsString(32)
                .WithColumn("VERANTWORTLICHERVORNAME").AsString(128)
                .WithColumn("VERANTWORTLICHERNACHNAME").AsString(128)
                .WithColumn("CAT_PROBENARTEN_ID").AsString(32)
                .WithColumn("STAND_AUSGANG").AsString(128)
                .WithColumn("IS_UNTERSCHRIEBEN").AsInt16()
                .WithColumn("VERSAND_DATUM").AsDateTime()
                .WithColumn("VERSAND_TEMPERATUR").AsDouble()
                .WithColumn("CAT_VERSANDARTEN_ID").AsString(32)
                .WithColumn("LOGGER_NR").AsString(128)
                .WithColumn("C_AUFBEWAHRUNG_BIS_VERSAND_ID").AsString(32)
                .WithColumn("LABOR_ID").AsString(32)
                .WithColumn("LABOR_ADV_KENNUNG").AsString(32)
                .WithColumn("LABOR_BEZ").AsString(255)
                .WithColumn("C_LABOR_SACHGEBIET_ID").AsString(32)
                .WithColumn("LABOR_NR").AsString(32)
                .WithColumn("SELECTED_EXTENSIONS_AND_REPORTS").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20")
                ;

            // These indexes support lookups of sampling records by BETRIEBE_ID and by STATE.
            Create.Index("IX_DM_PROBENAHMEN_BETRIEBE_ID").OnTable("DM_PROBENAHMEN")
                .OnColumn("BETRIEBE_ID");
            Create.Index("IX_DM_PROBENAHMEN_STATE").OnTable("DM_PROBENAHMEN")
                .OnColumn("STATE");
            // Firebird's computed-by index indexes the expression UPPER(NR), so queries filtering
            // on UPPER(NR) can use it. For example, 'ab12' and 'AB12' both index as 'AB12'.
            // FluentMigrator's fluent index API has no expression form, hence raw SQL.
            Execute.Sql("CREATE INDEX IX_DM_PROBENAHMEN_UPPERNR ON DM_PROBENAHMEN computed BY (UPPER(NR))");
            #endregion

            #region DM_KONTROLLEN
            // The inspection table follows the same base layout as DM_PROBENAHMEN, but DATUM
            // replaces START_TIME as the required start timestamp. Each *_ZR_EINHEIT and *_ZR_WERT
            // pair stores a time span as a unit code plus an amount.
            Create.Table("DM_KONTROLLEN")
                .WithColumn("ID").AsString(32).PrimaryKey()
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime()
                .WithColumn("STATE").AsInt16()
                .WithColumn("STATE_TEXT").AsString(128)
                .WithColumn("TRANSMISSION_DATE").AsDateTime()
                .WithColumn("BEZEICHNUNG").AsString(256)
                .WithColumn("BETRIEBE_ID").AsString(32).NotNullable()
                .WithColumn("ACCOUNTS_ID").AsString(32)
                .WithColumn("DATUM").AsDateTime().NotNullable()
                .WithColumn("DATUM_ENDE").AsDateTime()
                .WithColumn("UEBERWACHERVORNAME").AsString(128)
                .WithColumn("UEBERWACHERNACHNAME").AsString(128)
                .WithColumn("AKTENZEICHEN").AsString(30)
                .WithColumn("EXTENDED_PROPERTIES").AsCustom("BLOB SUB_TYPE BINARY SEGMENT SIZE 1024")
                .WithColumn("VERANTWORTLICHER_NNAME").AsString(64)
                .WithColumn("IS_NICHT_KONTROLLIERT").AsInt16()
                .WithColumn("KONTROLL_STATUS").AsString(128)
                .WithColumn("CAT_KONTROLLARTEN_ID").AsString(32)
                .WithColumn("IS_FRISTRELEVANT").AsInt16()
                .WithColumn("IS_GEBUEHRENRELEVANT").AsInt16()
                .WithColumn("IS_GEBUEHR_BEZAHLT").AsInt16()
                .WithColumn("IS_NIEDERSCHRIFT_FOLGT").AsInt16()
                .WithColumn("IS_LICHTBILDER_ANGEFERTIGT").AsInt16()
                .WithColumn("ANZ_ENTNOMMENE_PROBEN").AsInt32()
                .WithColumn("GEBUEHR").AsDouble()
                .WithColumn("WEGSTRECKE_KM").AsDouble()
                .WithColumn("ZEITAUFWAND_MINUTEN").AsInt32()
                .WithColumn("BETRIEBS_PERSONAL").AsString(2000)
                .WithColumn("BEGLEIT_PERSONAL").AsString(2000)
                .WithColumn("NACHKONTROLLE_ZR_EINHEIT").AsInt16()
                .WithColumn("NACHKONTROLLE_ZR_WERT").AsDouble()
                .WithColumn("BEMERKUNG_NACHKONTROLLE").AsString(1000)
                .WithColumn("WIEDERVORLAGE_ZR_EINHEIT").AsInt16()
                .WithColumn("WIEDERVORLAGE_ZR_WERT").AsDouble()
                .WithColumn("BEMERKUNG_WIEDERVORLAGE").AsString(1000)
                .WithColumn("IS_NACHKONTROLLE_OHNE_TERMIN").AsInt16().WithDefaultValue(0)
                .WithColumn("BETRIEBSPERSONAL_ID_V").AsString(32)
                .WithColumn("BETRIEBSPERSONAL_ID_A").AsString(32)
                .WithColumn("BEMERKUNG").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20")
                .WithColumn("ANMERKUNG_BERICHT").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20")
                .WithColumn("IS_UNTERSCHRIEBEN").AsInt16()
                .WithColumn("REP_VERTEILWEG_DRUCK").AsInt16()
                .WithColumn("REP_VERTEILWEG_POST").AsInt16()
                .WithColumn("REP_VERTEILWEG_EMAIL").AsInt16()
                .WithColumn("REP_VERTEILWEG_FAX").AsInt16()
                .WithColumn("REP_OHNE_UNTERSCHRIFT_GUELTIG").AsInt16()
                .WithColumn("SELECTED_EXTENSIONS_AND_REPORTS").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20")
                .WithColumn("CAT_K_ZUSATZANGABEN_ID").AsString(32);
            ;

            // Indexes on BETRIEBE_ID, DATUM, ACCOUNTS_ID, CAT_KONTROLLARTEN_ID and STATE cover the
            // lookups the inspection table is expected to serve.
            Create.Index("IX_DM_KONTROLLEN_BID").OnTable("DM_KONTROLLEN")
                .OnColumn("BETRIEBE_ID");
            Create.Index("IX_DM_KONTROLLEN_STIME").OnTable("DM_KONTROLLEN")
                .OnColumn("DATUM");
            // No name is given here, so FluentMigrator builds the index name from its own naming
            // convention.
            Create.Index().OnTable("DM_KONTROLLEN")
                .OnColumn("ACCOUNTS_ID");
            Create.Index("IX_DM_KONTR_KONTR_ARTEN_ID").OnTable("DM_KONTROLLEN")
                .OnColumn("CAT_KONTROLLARTEN_ID");
            Create.Index("IX_DM_KONTROLLEN_STATE").OnTable("DM_KONTROLLEN")
                .OnColumn("STATE");
            #endregion

            #region DMK_KONTROLLBEREICHE
            // Each row is one control area of an inspection and points back to DM_KONTROLLEN
            // through KONTROLLEN_ID. IS_KONTROLLIERT and IS_CHECKLISTKB default to 0 when an
            // insert omits them.
            Create.Table("DMK_KONTROLLBEREICHE")
               .WithColumn("ID").AsString(32).PrimaryKey()
               .WithColumn("CAT_ENTNAHMEPLATZARTEN_ID").AsString(32)
               .WithColumn("BETRIEBS_KONTROLLBEREICHE_ID").AsString(32)
               .WithColumn("KONTROLLEN_ID").AsString(32)
               .WithColumn("NAME").AsString(255)
               .WithColumn("IS_KONTROLLIERT").AsInt16().WithDefaultValue(0)
               .WithColumn("IS_CHECKLISTKB").AsInt16().WithDefaultValue(0)
               .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
               .WithColumn("CREATED_ON").AsDateTime()
               .WithColumn("UPDATED_ON").AsDateTime()
               .WithColumn("IS_KENNZKONTROLLE").AsInt16()
                ;

            // Both indexes are single-column. KONTROLLEN_ID, which the stored procedure below
            // joins on, receives none in this migration.
            Create.Index("IX_DMK_KONTR_ENTN_PLATZARTEN_ID").OnTable("DMK_KONTROLLBEREICHE")
                .OnColumn("CAT_ENTNAHMEPLATZARTEN_ID");
            Create.Index("IX_DMK_KONTR_BETR_KONTR_BER_ID").OnTable("DMK_KONTROLLBEREICHE")
                .OnColumn("BETRIEBS_KONTROLLBEREICHE_ID");
            #endregion

            #region DMK_KONTROLLPUNKTE
            // Each row is one control point and belongs to a control area through
            // DMK_KONTROLLBEREICHE_ID. POS defaults to -1 when no position is supplied, and
            // BEHEBUNG_TYP defaults to 0. TEXT is a VARCHAR(8000) rather than a BLOB, so it stays
            // an ordinary bounded string column.
            Create.Table("DMK_KONTROLLPUNKTE")
                .WithColumn("ID").AsString(32).PrimaryKey()
                .WithColumn("CAT_KONTROLLPUNKTE_ID").AsString(32)
                .WithColumn("DMK_KONTROLLBEREICHE_ID").AsString(32)
                .WithColumn("KONTROLLPUNKT_BEZ").AsString(128)
                .WithColumn("TEXT").AsCustom("VARCHAR(8000)")
                .WithColumn("IS_KONTROLLIERT").AsInt16()
                .WithColumn("IS_VERSTOSS").AsInt16()
                .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                .WithColumn("BEHEBUNG_ZR_EINHEIT").AsInt16()
                .WithColumn("BEHEBUNG_ZR_WERT").AsDouble()
                .WithColumn("BEHEBUNG_DATUM").AsDateTime()
                .WithColumn("BEHEBUNG_TYP").AsInt16().WithDefaultValue(0)
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime()
                .WithColumn("BEHEBUNGSTEXT").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 32")
                ;
            // Indexing DMK_KONTROLLBEREICHE_ID supports the join from control areas to their
            // points, which the procedure below relies on.
            Create.Index("IX_DMK_K_PKT_KONTR_PUNKTE_ID").OnTable("DMK_KONTROLLPUNKTE")
                .OnColumn("CAT_KONTROLLPUNKTE_ID");
            Create.Index("IX_DMK_K_PKT_DMK_KONTR_BER_ID").OnTable("DMK_KONTROLLPUNKTE")
                .OnColumn("DMK_KONTROLLBEREICHE_ID");
            #endregion

            #region DELETE_KK_POSITIONEN_BY_DMK
            // RECREATE drops any existing procedure with this name before creating it, so
            // rerunning the statement does not fail on a duplicate. Firebird compiles the body at
            // creation time, so KENNZ_KONTROLL_POSITIONEN and both DMK tables must already exist;
            // that is why this statement runs after the CREATE TABLE calls above. The procedure
            // deletes every position whose KONTROLL_PUNKT_ID matches a control point under any
            // control area whose KONTROLLEN_ID equals the DMK_ID argument. For example, if an
            // inspection has two areas with three points between them, positions for all three
            // points are removed. Passing an ID that matches nothing deletes no rows.
            Execute.Sql("RECREATE PROCEDURE DELETE_KK_POSITIONEN_BY_DMK ( DMK_ID VARCHAR(32)) AS BEGIN DELETE FROM KENNZ_KONTROLL_POSITIONEN WHERE KENNZ_KONTROLL_POSITIONEN.KONTROLL_PUNKT_ID IN (SELECT DMK_KONTROLLPUNKTE.ID from DMK_KONTROLLPUNKTE join DMK_KONTROLLBEREICHE on DMK_KONTROLLBEREICHE.ID = DMK_KONTROLLPUNKTE.DMK_KONTROLLBEREICHE_ID WHERE DMK_KONTROLLBEREICHE.KONTROLLEN_ID = :DMK_ID); END");
            #endregion
        }

		/// <summary>
		/// Down contains no operations, so migrating below this version leaves the tables, indexes
		/// and procedure in place.
		/// </summary>
		public override void Down()
		{
        }
        #endregion
    }
}
