/*
 * Defines one FluentMigrator migration whose Up builds a checklist schema and whose Down removes
 * it again; FluentMigrator applies migrations in ascending version order, so this one runs after
 * every lower-numbered one. Up creates thirteen tables: TAM_KONTROLLEN as the root record,
 * TAMK_KONTROLLBEREICHE and TAMK_KONTROLLPUNKTE chained beneath it by ID columns, seven two-column
 * link tables and three catalog tables of one shape. It also adds ANMERKUNG_BERICHT to the
 * existing FM_KONTROLLEN table. Relations are held only by 32-character string IDs; no foreign
 * keys are declared. Types like BLOB SUB_TYPE are Firebird syntax passed through AsCustom.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
  /// <summary>
  /// Adds the new checklist tables:
  /// 
  /// - tam_kontrollen: contains a checklist
  /// - tamk_kontrollbereiche: contains the subcategories (kontrollbereiche) of a checklist
  /// - tamk_kontrollpunkte: contains the items (kontrollpunkte) of a kontrollbereich
  /// - tamk_checklistentry_massnahmen: links checklist items to measures (massnahmen)
  /// </summary>
  [Migration (20140307092716)]
  public class Migration_20140307092716 : FluentMigrator.Migration
  {
    /// <summary>
    /// Executes the <c>Upgrade</c> operation.
    /// </summary>
    public override void Up()
    {
      // create table tam_kontrollen
      Create.Table ("TAM_KONTROLLEN")
        .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
        .WithColumn("BETRIEBE_ID").AsString(32)
        .WithColumn("BEZEICHNUNG").AsString(256)
        .WithColumn("AKTENZEICHEN").AsString(30)
        .WithColumn("DATUM").AsDateTime()
        .WithColumn("ACCOUNTS_ID").AsString(32)
        .WithColumn("VERANTWORTLICHER_NNAME").AsString(64)
        .WithColumn("VERANTWORTLICHER_VNAME").AsString(64)
        .WithColumn("KONTROLL_STATUS").AsString(128)
        .WithColumn("STATE").AsInt16()
        .WithColumn("CAT_KONTROLLARTEN_ID").AsString(32)
        .WithColumn("IS_NIEDERSCHRIFT_FOLGT").AsInt16()
        .WithColumn("IS_LICHTBILDER_ANGEFERTIGT").AsInt16()
        .WithColumn("ANZ_ENTNOMMENE_PROBEN").AsInt32()
        .WithColumn("MERKBLAETTER").AsString(2000)
        .WithColumn("WEGSTRECKE_KM").AsDouble()
        .WithColumn("ZEITAUFWAND_MINUTEN").AsInt32()
        .WithColumn("IS_GEBUEHRENRELEVANT").AsInt16()
        .WithColumn("GEBUEHR").AsDouble()
        .WithColumn("IS_GEBUEHR_BEZAHLT").AsInt16()
        .WithColumn("BEGLEIT_PERSONAL").AsString(2000)
        .WithColumn("BETRIEBS_PERSONAL").AsString(2000)
        .WithColumn("NACHKONTROLLE_ZR_EINHEIT").AsInt16()
        .WithColumn("NACHKONTROLLE_ZR_WERT").AsDouble()
        .WithColumn("IS_NACHKONTROLLE_OHNE_TERMIN").AsInt16()
          .WithDefaultValue(0)
        .WithColumn("WIEDERVORLAGE_ZR_EINHEIT").AsInt16()
        .WithColumn("WIEDERVORLAGE_ZR_WERT").AsDouble()
        .WithColumn("BEMERKUNG_NACHKONTROLLE").AsString(1000)
        .WithColumn("BEMERKUNG_WIEDERVORLAGE").AsString(1000)
        .WithColumn("IS_VERANTWORTLICHER_HVA").AsInt16()
        .WithColumn("BEMERKUNG").AsCustom("VARCHAR(4000)")
        .WithColumn("IS_UNTERSCHRIEBEN").AsInt16()
        .WithColumn("TRANSMISSION_DATE").AsDateTime()
        .WithColumn("STATE_TEXT").AsString(128)
        .WithColumn("UEBERWACHERVORNAME").AsString(128)
        .WithColumn("UEBERWACHERNACHNAME").AsString(128)
        .WithColumn("KONTROLLART_BEZ").AsString(200)
        .WithColumn("IS_FRISTRELEVANT").AsInt16()
        .WithColumn("DATUM_ENDE").AsDateTime()
        .WithColumn("EXTENDED_PROPERTIES").AsCustom("BLOB SUB_TYPE BINARY SEGMENT SIZE 1024")
        .WithColumn("ANMERKUNG_BERICHT").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 256")
        .WithColumn("VERANTW_ANREDE").AsString(16)
        .WithColumn("ANWESENDER_VNAME").AsString(48)
        .WithColumn("ANWESENDER_NNAME").AsString(48)
        .WithColumn("ANWESENDER_ANREDE").AsString(16)
        .WithColumn("CREATED_ON").AsDateTime()
        .WithColumn("UPDATED_ON").AsDateTime()
        .WithColumn("DELETED").AsInt32().WithDefaultValue(0);

      // create indices for tam_kontrollen
      Create.Index ("IX_TAM_KONTROLLEN_BETR_ID").OnTable ("TAM_KONTROLLEN").OnColumn ("BETRIEBE_ID");
      // Index names must be unique across the whole database, not per table, so each carries a
      // table prefix; IX_TAM_KONTROLLEN_DATUM is 23 characters.
      Create.Index ("IX_TAM_KONTROLLEN_DATUM").OnTable ("TAM_KONTROLLEN").OnColumn ("DATUM");
      Create.Index ("IX_TAM_KONTROLLEN_ACC_ID").OnTable ("TAM_KONTROLLEN").OnColumn ("ACCOUNTS_ID");
      // Spelled out, IX_TAM_KONTROLLEN_CAT_KONTROLLARTEN_ID would be 37 characters, past
      // Firebird's 31-character identifier limit, so it is shortened to
      // IX_TAM_KONTR_KONTR_ARTEN_ID at 27.
      Create.Index ("IX_TAM_KONTR_KONTR_ARTEN_ID").OnTable ("TAM_KONTROLLEN").OnColumn ("CAT_KONTROLLARTEN_ID");
      // STATE is an Int16 with no default, so rows inserted without it hold NULL; this index
      // serves lookups on its value.
      Create.Index ("IX_TAM_KONTROLLEN_STATE").OnTable ("TAM_KONTROLLEN").OnColumn ("STATE");

      // create table tamk_kontrollbereiche
      Create.Table ("TAMK_KONTROLLBEREICHE")
        .WithColumn ("ID").AsString(32).PrimaryKey()
        .WithColumn ("TAM_KONTROLLEN_ID").AsString(32)
        .WithColumn("CAT_ENTNAHMEPLATZARTEN_ID").AsString(32)
        .WithColumn("BETRIEBS_KONTROLLBEREICHE_ID").AsString(32)
        .WithColumn("NAME").AsString(255)
        .WithColumn("IS_KONTROLLIERT").AsInt16()
        .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
        .WithColumn("CREATED_ON").AsDateTime()
        .WithColumn("UPDATED_ON").AsDateTime();

      // create index for tamk_kontrollbereiche
      Create.Index ("IX_TAMK_KONTR_BEREICHE_KONTR_ID").OnTable ("TAMK_KONTROLLBEREICHE").OnColumn ("TAM_KONTROLLEN_ID");
      // Rows reach their checklist through TAM_KONTROLLEN_ID, indexed just above; with no foreign
      // key, the database does not check that the referenced TAM_KONTROLLEN row exists, nor remove
      // children when it is deleted.
      Create.Index ("IX_TAMK_KONTR_ENTN_PLATZARTE_ID").OnTable ("TAMK_KONTROLLBEREICHE").OnColumn ("CAT_ENTNAHMEPLATZARTEN_ID");
      // This name is exactly 31 characters (IX_ 3, TAMK_ 8, KONTR_ 14, BETR_ 19, KONTR_ 25, BER_
      // 29, ID 31), so any longer abbreviation would be rejected.
      Create.Index ("IX_TAMK_KONTR_BETR_KONTR_BER_ID").OnTable ("TAMK_KONTROLLBEREICHE").OnColumn ("BETRIEBS_KONTROLLBEREICHE_ID");

      // create table tamk_kontrollpunkte
      Create.Table ("TAMK_KONTROLLPUNKTE")
        .WithColumn ("ID").AsString(32).PrimaryKey()
        .WithColumn ("CAT_KONTROLLPUNKTE_ID").AsString(32)
        .WithColumn ("TAMK_KONTROLLBEREICHE_ID").AsString(32)
        .WithColumn ("KONTROLLPUNKT_BEZ").AsString (128)
        .WithColumn ("TEXT").AsCustom ("VARCHAR(8000)")
        .WithColumn ("IS_KONTROLLIERT").AsInt16()
        .WithColumn ("IS_VERSTOSS").AsInt16()
        .WithColumn ("BEHEBUNG_ZR_EINHEIT").AsInt16()
        .WithColumn ("BEHEBUNG_ZR_WERT").AsDouble()
        .WithColumn ("BEHEBUNG_DATUM").AsDateTime()
        .WithColumn ("BEHEBUNG_TYP").AsInt16().WithDefaultValue(0)
        .WithColumn ("BEHEBUNGSTEXT").AsCustom ("BLOB SUB_TYPE TEXT SEGMENT SIZE 32")
        .WithColumn ("DELETED").AsInt16().WithDefaultValue(0)
        .WithColumn ("CREATED_ON").AsDateTime()
        .WithColumn ("UPDATED_ON").AsDateTime();

      // create indices for tamk_kontrollpunkte
      Create.Index ("IX_TAMK_K_PKT_KONTR_PUNKTE_ID").OnTable ("TAMK_KONTROLLPUNKTE").OnColumn ("CAT_KONTROLLPUNKTE_ID");
      // TAMK_KONTROLLPUNKTE hangs off TAMK_KONTROLLBEREICHE, giving the chain TAM_KONTROLLEN to
      // bereich to punkt; of its columns only BEHEBUNG_TYP and DELETED get defaults (0), the rest
      // stay NULL unless set.
      Create.Index ("IX_TAMK_K_PKT_TAMK_KONTR_BER_ID").OnTable ("TAMK_KONTROLLPUNKTE").OnColumn ("TAMK_KONTROLLBEREICHE_ID");

      // create table TAMK_CHECKLISTENTRY_MASSNAHMEN
      Create.Table ("TAMK_CHECKLISTENTRY_MASSNAHMEN")
        .WithColumn ("TAMK_CHECKLISTENTRY_ID").AsString(32)
        .WithColumn ("MASSNAHMEN_ID").AsString(32)
      ;

      // create indices for TAMK_CHECKLISTENTRY_MASSNAHMEN
      Create.Index ("IX_TAMK_CHKE_MAS_TAMK_CHKE_ID").OnTable ("TAMK_CHECKLISTENTRY_MASSNAHMEN").OnColumn ("TAMK_CHECKLISTENTRY_ID");
      // The link table has no primary key, unique constraint or NOT NULL column, so the same pair
      // can be stored twice and either side may be NULL; callers must avoid duplicates themselves.
      Create.Index ("IX_TAMK_CHKE_MASSN_MASSN_ID").OnTable ("TAMK_CHECKLISTENTRY_MASSNAHMEN").OnColumn ("MASSNAHMEN_ID");

      // create table TAM_KONTROLLEN_BETRIEBSARTEN
      Create.Table ("TAM_KONTROLLEN_BETRIEBSARTEN")
        .WithColumn ("TAM_KONTROLLEN_ID").AsString(32)
        .WithColumn ("BETRIEBSARTEN_ID").AsString(32)
      ;

      // create indices for TAM_KONTROLLEN_BETRIEBSARTEN
      Create.Index ("IX_TAM_KONTR_BETR_ART_KONTR_ID").OnTable ("TAM_KONTROLLEN_BETRIEBSARTEN").OnColumn ("TAM_KONTROLLEN_ID");
      // As in each link table here, both columns are indexed separately so lookups run efficiently
      // from either side of the pairing.
      Create.Index ("IX_TAM_KONTR_BTR_ART_BTR_ART_ID").OnTable ("TAM_KONTROLLEN_BETRIEBSARTEN").OnColumn ("BETRIEBSARTEN_ID");

      // create table TAM_KONTROLLEN_BETRIEBSPERSONAL
      Create.Table ("TAM_KONTROLLEN_BETRIEBSPERSONAL")
        .WithColumn ("TAM_KONTROLLEN_ID").AsString(32)
        .WithColumn ("BETRIEBSPERSONAL_ID").AsString(32)
      ;

      // create indices for TAM_KONTROLLEN_BETRIEBSPERSONAL
      Create.Index ("IX_TAM_KONTROLLEN_BPERSO_TAMKID").OnTable ("TAM_KONTROLLEN_BETRIEBSPERSONAL").OnColumn ("TAM_KONTROLLEN_ID");
      // The table name TAM_KONTROLLEN_BETRIEBSPERSONAL is itself 31 characters, and
      // IX_TAM_KONTROLLEN_BPERSO_TAMKID also reaches 31, which is why the column parts are cut so
      // short.
      Create.Index ("IX_TAM_KONTROLLEN_BPERSO_BPID").OnTable ("TAM_KONTROLLEN_BETRIEBSPERSONAL").OnColumn ("BETRIEBSPERSONAL_ID");

      // create table TAM_KONTROLLEN_CAT_KSCHW
      Create.Table ("TAM_KONTROLLEN_CAT_KSCHW")
        .WithColumn ("TAM_KONTROLLEN_ID").AsString(32)
        .WithColumn ("CAT_K_SCHWERPUNKTE_ID").AsString(32)
      ;

      // create indices for TAM_KONTROLLEN_CAT_KSCHW
      Create.Index ("IX_TAM_KONTROLLEN_CAT_KS_1").OnTable ("TAM_KONTROLLEN_CAT_KSCHW").OnColumn ("TAM_KONTROLLEN_ID");
      // The _1 suffix marks the index on TAM_KONTROLLEN_ID and _2 the one on the catalog ID, a
      // numbering also used by the CAT_MERKB and CAT_BEPER link tables.
      Create.Index ("IX_TAM_KONTROLLEN_CAT_KS_2").OnTable ("TAM_KONTROLLEN_CAT_KSCHW").OnColumn ("CAT_K_SCHWERPUNKTE_ID");

      // create table TAM_KONTROLLEN_CAT_MERKB
      Create.Table ("TAM_KONTROLLEN_CAT_MERKB")
        .WithColumn ("TAM_KONTROLLEN_ID").AsString(32)
        .WithColumn ("CAT_MERKBLAETTER_ID").AsString(32)
      ;

      // create indices for TAM_KONTROLLEN_CAT_MERKB
      Create.Index ("IX_TAM_KONTROLLEN_CAT_MERKB_1").OnTable ("TAM_KONTROLLEN_CAT_MERKB").OnColumn ("TAM_KONTROLLEN_ID");
      Create.Index ("IX_TAM_KONTROLLEN_CAT_MERKB_2").OnTable ("TAM_KONTROLLEN_CAT_MERKB").OnColumn ("CAT_MERKBLAETTER_ID");

      // create table TAM_KONTROLLEN_CAT_BEPER
      Create.Table ("TAM_KONTROLLEN_CAT_BEPER")
        .WithColumn ("TAM_KONTROLLEN_ID").AsString(32)
        .WithColumn ("CAT_BEHOERDEN_PERSONAL_ID").AsString(32)
      ;

      // create indices for TAM_KONTROLLEN_CAT_BEPER
      Create.Index ("IX_TAM_KONTROLLEN_CAT_BEPER_1").OnTable ("TAM_KONTROLLEN_CAT_BEPER").OnColumn ("TAM_KONTROLLEN_ID");
      Create.Index ("IX_TAM_KONTROLLEN_CAT_BEPER_2").OnTable ("TAM_KONTROLLEN_CAT_BEPER").OnColumn ("CAT_BEHOERDEN_PERSONAL_ID");

      // create table TAM_KONTROLLEN_DOCUMENTS
      Create.Table ("TAM_KONTROLLEN_DOCUMENTS")
        .WithColumn ("TAM_KONTROLLEN_ID").AsString(32)
        .WithColumn ("ATTACHED_DOCUMENTS_ID").AsString(32)
      ;

      // create indices for TAM_KONTROLLEN_DOCUMENTS
      Create.Index ("IX_TAM_KONTR_DOCS_TAM_KONTR_ID").OnTable ("TAM_KONTROLLEN_DOCUMENTS").OnColumn ("TAM_KONTROLLEN_ID");
      // Same two-column pattern; documents are attached to a checklist only through this table,
      // not by a column on TAM_KONTROLLEN.
      Create.Index ("IX_TAM_KONTR_DOCS_ATT_DOCS_ID").OnTable ("TAM_KONTROLLEN_DOCUMENTS").OnColumn ("ATTACHED_DOCUMENTS_ID");

      // create table CAT_PRAXISARTEN
      Create.Table ("CAT_PRAXISARTEN")
        .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
        .WithColumn("NAME").AsString(255)
        .WithColumn("SHORTNAME").AsString(128)
        .WithColumn("CODE").AsString(128).NotNullable()
        .WithColumn("EXTERNALID").AsInt64().NotNullable()
        .WithColumn("POS").AsInt32().WithDefaultValue(-1)
        .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
        .WithColumn("CREATED_ON").AsDateTime()
        .WithColumn("UPDATED_ON").AsDateTime();

      // create indices for CAT_PRAXISARTEN
      Create.Index ().OnTable ("CAT_PRAXISARTEN").OnColumn ("CODE");
      // Inserts must supply CODE and EXTERNALID, which are NOT NULL, while POS defaults to -1 and
      // DELETED to 0; the CODE index above has no name, so FluentMigrator's naming convention
      // picks one.
      Create.Index ("IX_CAT_PRAXISARTEN_EXID").OnTable ("CAT_PRAXISARTEN").OnColumn ("EXTERNALID");

      // create table CAT_SOFTWARE
      Create.Table ("CAT_SOFTWARE")
        .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
        .WithColumn("NAME").AsString(255)
        .WithColumn("SHORTNAME").AsString(128)
      .WithColumn("CODE").AsString(128).NotNullable()
      .WithColumn("EXTERNALID").AsInt64().NotNullable()
      .WithColumn("POS").AsInt32().WithDefaultValue(-1)
      .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
        .WithColumn("CREATED_ON").AsDateTime()
        .WithColumn("UPDATED_ON").AsDateTime();

      // create indices for CAT_SOFTWARE 
      Create.Index ().OnTable ("CAT_SOFTWARE").OnColumn ("CODE");
      // CAT_SOFTWARE repeats the CAT_PRAXISARTEN layout column for column, including the unnamed
      // CODE index and the named EXTERNALID index.
      Create.Index ("IX_CAT_SOFTWARE_EXID").OnTable ("CAT_SOFTWARE").OnColumn ("EXTERNALID");

      // create table CAT_NACHWEIS_ERWERB
      Create.Table ("CAT_NACHWEIS_ERWERB")
        .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
        .WithColumn("NAME").AsString(255)
        .WithColumn("SHORTNAME").AsString(128)
        .WithColumn("CODE").AsString(128).NotNullable()
        .WithColumn("EXTERNALID").AsInt64().NotNullable()
        .WithColumn("POS").AsInt32().WithDefaultValue(-1)
        .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
        .WithColumn("CREATED_ON").AsDateTime()
        .WithColumn("UPDATED_ON").AsDateTime();

      // create indices for CAT_NACHWEIS_ERWERB
      Create.Index ().OnTable ("CAT_NACHWEIS_ERWERB").OnColumn ("CODE");
      // Third catalog of the same shape; the step after it changes an existing table instead of
      // creating one, which is why Down ends with a column drop rather than a table drop.
      Create.Index ("IX_CAT_NACHWEIS_ERWERB_EXID").OnTable ("CAT_NACHWEIS_ERWERB").OnColumn ("EXTERNALID");

      // add new FM_KONTROLLEN.ANMERKUNG_BERICHT field
      Alter.Table ("FM_KONTROLLEN").AddColumn ("ANMERKUNG_BERICHT").AsCustom ("BLOB SUB_TYPE TEXT SEGMENT SIZE 256");
    }

    /// <summary>
    /// Executes the <c>Downgrade</c> operation.
    /// </summary>
    public override void Down()
    {
      // Down drops every table Up created, which also removes their indexes, so no Delete.Index
      // calls are needed; all rows in these tables are lost.
      Delete.Table ("TAM_KONTROLLEN_DOCUMENTS");
      Delete.Table ("TAM_KONTROLLEN_CAT_BEPER");
      Delete.Table ("TAM_KONTROLLEN_CAT_MERKB");
      Delete.Table ("TAM_KONTROLLEN_CAT_KSCHW");
      Delete.Table ("TAM_KONTROLLEN_BETRIEBSPERSONAL");
      Delete.Table ("TAM_KONTROLLEN_BETRIEBSARTEN");
      // The link tables go first, then TAMK_KONTROLLPUNKTE, TAMK_KONTROLLBEREICHE and
      // TAM_KONTROLLEN, the reverse of the ID chain built in Up.
      Delete.Table ("TAMK_CHECKLISTENTRY_MASSNAHMEN");
      Delete.Table ("TAMK_KONTROLLPUNKTE");
      Delete.Table ("TAMK_KONTROLLBEREICHE");
      // TAM_KONTROLLEN is dropped only after every table holding a TAM_KONTROLLEN_ID column, so no
      // table that refers to it by ID outlives it.
      Delete.Table ("TAM_KONTROLLEN");
      // The three catalog tables have no ID columns pointing to them in this migration, so their
      // order among themselves does not matter here.
      Delete.Table ("CAT_PRAXISARTEN");
      Delete.Table ("CAT_SOFTWARE");
      Delete.Table ("CAT_NACHWEIS_ERWERB");
      // Only the added column is removed, deleting any text stored in
      // FM_KONTROLLEN.ANMERKUNG_BERICHT while the rest of that table and its rows stay intact.
      Delete.Column ("ANMERKUNG_BERICHT").FromTable ("FM_KONTROLLEN");
    }
  }
}
