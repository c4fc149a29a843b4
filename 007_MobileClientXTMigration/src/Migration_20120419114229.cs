/*
 * Replaces the catalog tables CAT_LMK_SCHWERPUNKTE and CAT_LMP_SCHWERPUNKTE with
 * CAT_K_SCHWERPUNKTE and CAT_P_SCHWERPUNKTE and moves their rows across. It also creates
 * FM_KONTROLLEN, its child tables FMK_KONTROLLBEREICHE and FMK_KONTROLLPUNKTE, and seven
 * two-column link tables. Up and Down only queue expressions, which the FluentMigrator runner then
 * executes in the order they were declared. Down reverses Up: it drops the new tables, rebuilds
 * the two old catalog tables from the new ones, and then drops the new catalog tables.
 */
using FluentMigrator;
using System;
using System.Linq;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// FluentMigrator sorts migrations by this version number and stores it in its version table
    /// once Up succeeds. If the number changes, an already migrated database treats this as a new,
    /// unapplied migration.
    /// </summary>
    [Migration(20120419114229)]
    public class Migration_20120419114229 : FluentMigrator.Migration
    {
        /// <summary>
        /// Each catalog move runs in a fixed order: create the new table and its indexes, copy the
        /// rows with INSERT ... SELECT, then drop the old table. Dropping first would lose the
        /// rows, and the copy needs the new table to exist.
        /// </summary>
        public override void Up()
        {
            // CODE and EXTERNALID are NOT NULL here, so any source row with NULL in either column
            // makes the INSERT below fail and stops the migration.
            Create.Table("CAT_K_SCHWERPUNKTE")
                 .WithColumn("ID").AsString(32)
                 .NotNullable().PrimaryKey()
                 .WithColumn("NAME").AsString(255)
                 .WithColumn("SHORTNAME").AsString(128)
                 .WithColumn("CODE").AsString(128).NotNullable()
                 .WithColumn("EXTERNALID").AsInt64().NotNullable()
                 .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                 .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                 .WithColumn("CREATED_ON").AsDateTime()
                 .WithColumn("UPDATED_ON").AsDateTime();
            // No name is given, so FluentMigrator derives one for this index; the EXTERNALID index
            // below gets an explicit name.
            Create.Index().OnTable("CAT_K_SCHWERPUNKTE").OnColumn("CODE");
            Create.Index("IX_CAT_K_SCHWERPUNKTE_EXID").OnTable("CAT_K_SCHWERPUNKTE").OnColumn("EXTERNALID");
            // DELETED is not in the column list, so every copied row takes the default 0 whatever
            // the old row held. POS is listed, so a NULL POS in the source stays NULL instead of
            // getting the default -1, which applies only to later inserts that omit POS.
            Execute.Sql("INSERT INTO CAT_K_SCHWERPUNKTE (ID, NAME, SHORTNAME, CODE, EXTERNALID, CREATED_ON, UPDATED_ON, POS) SELECT c.ID, c.NAME, c.SHORTNAME, c.CODE, c.EXTERNALID, c.CREATED_ON, c.UPDATED_ON, c.POS FROM CAT_LMK_SCHWERPUNKTE c");
            // This drop comes after the INSERT in the queued order, so the rows are already in the
            // new table before the old one goes.
            Delete.Table("CAT_LMK_SCHWERPUNKTE");

            // Same layout, indexes and copy-then-drop steps as CAT_K_SCHWERPUNKTE, fed from
            // CAT_LMP_SCHWERPUNKTE, with the same NULL and DELETED behaviour during the copy.
            Create.Table("CAT_P_SCHWERPUNKTE")
                 .WithColumn("ID").AsString(32)
                 .NotNullable().PrimaryKey()
                 .WithColumn("NAME").AsString(255)
                 .WithColumn("SHORTNAME").AsString(128)
                 .WithColumn("CODE").AsString(128).NotNullable()
                 .WithColumn("EXTERNALID").AsInt64().NotNullable()
                 .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                 .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                 .WithColumn("CREATED_ON").AsDateTime()
                 .WithColumn("UPDATED_ON").AsDateTime();
            Create.Index().OnTable("CAT_P_SCHWERPUNKTE").OnColumn("CODE");
            Create.Index("IX_CAT_P_SCHWERPUNKTE_EXID").OnTable("CAT_P_SCHWERPUNKTE").OnColumn("EXTERNALID"); 
            Execute.Sql("INSERT INTO CAT_P_SCHWERPUNKTE (ID, NAME, SHORTNAME, CODE, EXTERNALID, CREATED_ON, UPDATED_ON, POS) SELECT c.ID, c.NAME, c.SHORTNAME, c.CODE, c.EXTERNALID, c.CREATED_ON, c.UPDATED_ON, c.POS FROM CAT_LMP_SCHWERPUNKTE c");
            Delete.Table("CAT_LMP_SCHWERPUNKTE");



            // Created empty, with ID as primary key. The *_ID columns hold 32-character string
            // keys of other rows, but no foreign key is declared, so the database does not check
            // them. AsCustom hands its string to the database unchanged as the column type, so
            // EXTENDED_PROPERTIES needs a database that accepts that BLOB syntax.
            Create.Table("FM_KONTROLLEN")
                 .WithColumn("ID").AsString(32)
                 .NotNullable().PrimaryKey()
                 .WithColumn("BETRIEBE_ID").AsString(32)
                 .WithColumn("BEZEICHNUNG").AsString(256)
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
                 .WithColumn("WEGSTRECKE_KM").AsDouble()
                 .WithColumn("ZEITAUFWAND_MINUTEN").AsInt32()
                 .WithColumn("BEGLEIT_PERSONAL").AsString(2000)
                 .WithColumn("BETRIEBS_PERSONAL").AsString(2000)
                 .WithColumn("NACHKONTROLLE_ZR_EINHEIT").AsInt16()
                 .WithColumn("NACHKONTROLLE_ZR_WERT").AsDouble()
                 .WithColumn("WIEDERVORLAGE_ZR_EINHEIT").AsInt16()
                 .WithColumn("WIEDERVORLAGE_ZR_WERT").AsDouble()
                 .WithColumn("BEMERKUNG_NACHKONTROLLE").AsString(1000)
                 .WithColumn("BEMERKUNG_WIEDERVORLAGE").AsString(1000)
                 .WithColumn("IS_VERANTWORTLICHER_HVA").AsInt16()
                 .WithColumn("BEMERKUNG").AsCustom("VARCHAR(4000)") // direkt kein .AsString(4000),, weil zu lang fÃ¼r DB-Index-Key bei CLONE DB
                 .WithColumn("TRANSMISSION_DATE").AsDateTime()
                 .WithColumn("STATE_TEXT").AsString(128)
                 .WithColumn("UEBERWACHERVORNAME").AsString(128)
                 .WithColumn("UEBERWACHERNACHNAME").AsString(128)
                 .WithColumn("KONTROLLART_BEZ").AsString(200)
                 .WithColumn("IS_FRISTRELEVANT").AsInt16()
                 .WithColumn("DATUM_ENDE").AsDateTime()
                 .WithColumn("EXTENDED_PROPERTIES").AsCustom("BLOB SUB_TYPE BINARY SEGMENT SIZE 1024")
                 .WithColumn("VERANTW_ANREDE").AsString(16)
                 .WithColumn("ANWESENDER_VNAME").AsString(48)
                 .WithColumn("ANWESENDER_NNAME").AsString(48)
                 .WithColumn("ANWESENDER_ANREDE").AsString(16)
                 .WithColumn("CREATED_ON").AsDateTime()
                 .WithColumn("UPDATED_ON").AsDateTime()
                 .WithColumn("DELETED").AsInt32().WithDefaultValue(0);
            // Five single-column indexes are created, and only the ACCOUNTS_ID one is left for
            // FluentMigrator to name.
            Create.Index("IX_FM_KONTROLLEN_BID").OnTable("FM_KONTROLLEN").OnColumn("BETRIEBE_ID");
            Create.Index("IX_FM_KONTROLLEN_DATUM").OnTable("FM_KONTROLLEN").OnColumn("DATUM");
            Create.Index().OnTable("FM_KONTROLLEN").OnColumn("ACCOUNTS_ID");
            Create.Index("IX_FM_KONTR_KONTR_ARTEN_ID").OnTable("FM_KONTROLLEN").OnColumn("CAT_KONTROLLARTEN_ID");
            Create.Index("IX_FM_KONTROLLEN_STATE").OnTable("FM_KONTROLLEN").OnColumn("STATE");


            // Each row points to a FM_KONTROLLEN row through FM_KONTROLLEN_ID by value only.
            // Without a constraint, deleting a FM_KONTROLLEN row leaves its rows here in place.
            Create.Table("FMK_KONTROLLBEREICHE")
                .WithColumn("ID").AsString(32).PrimaryKey()
                .WithColumn("FM_KONTROLLEN_ID").AsString(32)
                .WithColumn("CAT_ENTNAHMEPLATZARTEN_ID").AsString(32)
                .WithColumn("BETRIEBS_KONTROLLBEREICHE_ID").AsString(32)
                .WithColumn("NAME").AsString(255)
                .WithColumn("IS_KONTROLLIERT").AsInt16()
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();
                
            // Each reference column gets its own index, so rows can be looked up by the control,
            // the sampling-place kind or the business area they belong to.
            Create.Index("IX_FMK_KONTR_BEREICHE_KONTR_ID").OnTable("FMK_KONTROLLBEREICHE").OnColumn("FM_KONTROLLEN_ID");
            Create.Index("IX_FMK_KONTR_ENTN_PLATZARTEN_ID").OnTable("FMK_KONTROLLBEREICHE").OnColumn("CAT_ENTNAHMEPLATZARTEN_ID");
            Create.Index("IX_FMK_KONTR_BETR_KONTR_BER_ID").OnTable("FMK_KONTROLLBEREICHE").OnColumn("BETRIEBS_KONTROLLBEREICHE_ID");

            // Rows point up to FMK_KONTROLLBEREICHE through FMK_KONTROLLBEREICHE_ID, which gives
            // the chain FM_KONTROLLEN, FMK_KONTROLLBEREICHE, FMK_KONTROLLPUNKTE. TEXT uses a
            // custom VARCHAR(8000) that is passed to the database as written, and BEHEBUNG_TYP
            // starts at 0 when an insert omits it.
            Create.Table("FMK_KONTROLLPUNKTE")
                .WithColumn("ID").AsString(32).PrimaryKey()
                .WithColumn("CAT_KONTROLLPUNKTE_ID").AsString(32)
                .WithColumn("FMK_KONTROLLBEREICHE_ID").AsString(32)
                .WithColumn("KONTROLLPUNKT_BEZ").AsString(128)
                .WithColumn("TEXT").AsCustom("VARCHAR(8000)")
                .WithColumn("IS_KONTROLLIERT").AsInt16()
                .WithColumn("IS_VERSTOSS").AsInt16()
                .WithColumn("BEHEBUNG_ZR_EINHEIT").AsInt16()
                .WithColumn("BEHEBUNG_ZR_WERT").AsDouble()
                .WithColumn("BEHEBUNG_DATUM").AsDateTime()
                .WithColumn("BEHEBUNG_TYP").AsInt16().WithDefaultValue(0)
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();

            Create.Index("IX_FMK_K_PKT_KONTR_PUNKTE_ID").OnTable("FMK_KONTROLLPUNKTE").OnColumn("CAT_KONTROLLPUNKTE_ID");
            Create.Index("IX_FMK_K_PKT_FMK_KONTR_BER_ID").OnTable("FMK_KONTROLLPUNKTE").OnColumn("FMK_KONTROLLBEREICHE_ID");

            // Link table with two string columns and no primary key or unique index, so nothing
            // stops the same pair being stored twice. One index per column serves lookups from
            // either side.
            Create.Table("FMK_KONTROLLPUNKTE_MASSNAHMEN")
                .WithColumn("FMK_KONTROLLPUNKTE_ID").AsString(32)
                .WithColumn("MASSNAHMEN_ID").AsString(32);
            Create.Index("IX_FMK_K_PKT_MASSN_LMK_K_PKT_ID").OnTable("FMK_KONTROLLPUNKTE_MASSNAHMEN").OnColumn("FMK_KONTROLLPUNKTE_ID");
            Create.Index("IX_FMK_K_PKT_MASSN_MASSN_ID").OnTable("FMK_KONTROLLPUNKTE_MASSNAHMEN").OnColumn("MASSNAHMEN_ID");



            // This and the five tables after it share the link-table shape above, and each has
            // FM_KONTROLLEN_ID as one side.
            Create.Table("FM_KONTROLLEN_BETRIEBSARTEN")
                .WithColumn("FM_KONTROLLEN_ID").AsString(32)
                .WithColumn("BETRIEBSARTEN_ID").AsString(32);
            Create.Index("IX_FM_KONTR_BETR_ARTEN_KONTR_ID").OnTable("FM_KONTROLLEN_BETRIEBSARTEN").OnColumn("FM_KONTROLLEN_ID");
            Create.Index("IX_FM_KONTR_BTR_ART_BTR_ART_ID").OnTable("FM_KONTROLLEN_BETRIEBSARTEN").OnColumn("BETRIEBSARTEN_ID");

            Create.Table("FM_KONTROLLEN_BETRIEBSPERSONAL")
                .WithColumn("FM_KONTROLLEN_ID").AsString(32)
                .WithColumn("BETRIEBSPERSONAL_ID").AsString(32);
            Create.Index("IX_FM_KONTROLLEN_BPERSON_LMKID").OnTable("FM_KONTROLLEN_BETRIEBSPERSONAL").OnColumn("FM_KONTROLLEN_ID");
            Create.Index("IX_FM_KONTROLLEN_BPERSON_BPID").OnTable("FM_KONTROLLEN_BETRIEBSPERSONAL").OnColumn("BETRIEBSPERSONAL_ID");

            // CAT_K_SCHWERPUNKTE_ID refers by value to the catalog table created at the top of Up.
            Create.Table("FM_KONTROLLEN_CAT_KSCHW")
                .WithColumn("FM_KONTROLLEN_ID").AsString(32)
                .WithColumn("CAT_K_SCHWERPUNKTE_ID").AsString(32);
            Create.Index("IX_FM_KONTROLLEN_CAT_KS_1").OnTable("FM_KONTROLLEN_CAT_KSCHW").OnColumn("FM_KONTROLLEN_ID");
            Create.Index("IX_FM_KONTROLLEN_CAT_KS_2").OnTable("FM_KONTROLLEN_CAT_KSCHW").OnColumn("CAT_K_SCHWERPUNKTE_ID");


            Create.Table("FM_KONTROLLEN_CAT_MERKB")
                .WithColumn("FM_KONTROLLEN_ID").AsString(32)
                .WithColumn("CAT_MERKBLAETTER_ID").AsString(32);
            Create.Index("IX_FM_KONTROLLEN_CAT_MERKB_1").OnTable("FM_KONTROLLEN_CAT_MERKB").OnColumn("FM_KONTROLLEN_ID");
            Create.Index("IX_FM_KONTROLLEN_CAT_MERKB_2").OnTable("FM_KONTROLLEN_CAT_MERKB").OnColumn("CAT_MERKBLAETTER_ID");

            Create.Table("FM_KONTROLLEN_CAT_BEPER")
                .WithColumn("FM_KONTROLLEN_ID").AsString(32)
                .WithColumn("CAT_BEHOERDEN_PERSONAL_ID").AsString(32);
            Create.Index("IX_FM_KONTROLLEN_CAT_BEPER_1").OnTable("FM_KONTROLLEN_CAT_BEPER").OnColumn("FM_KONTROLLEN_ID");
            Create.Index("IX_FM_KONTROLLEN_CAT_BEPER_2").OnTable("FM_KONTROLLEN_CAT_BEPER").OnColumn("CAT_BEHOERDEN_PERSONAL_ID");


            Create.Table("FM_KONTROLLEN_DOCUMENTS")
                .WithColumn("FM_KONTROLLEN_ID").AsString(32)
                .WithColumn("ATTACHED_DOCUMENTS_ID").AsString(32);
            Create.Index("IX_FM_KONTR_DOCS_LM_KONTR_ID").OnTable("FM_KONTROLLEN_DOCUMENTS").OnColumn("FM_KONTROLLEN_ID");
            Create.Index("IX_FM_KONTR_DOCS_ATT_DOCS_ID").OnTable("FM_KONTROLLEN_DOCUMENTS").OnColumn("ATTACHED_DOCUMENTS_ID");




        }


        /// <summary>
        /// absteigend im Vergleich zu Up(), man aber auf die FK Constraints achten (Reihenfolge, sonst werden die constraint vorher nicht gelöscht und der drop schlägt fehl)
        /// </summary>
        public override void Down()
        {
            // The link tables come first. FM_KONTROLLEN, which they all refer to, is dropped after them.
            Delete.Table("FM_KONTROLLEN_DOCUMENTS");

            Delete.Table("FM_KONTROLLEN_CAT_BEPER");

            Delete.Table("FM_KONTROLLEN_CAT_MERKB");

            Delete.Table("FM_KONTROLLEN_CAT_KSCHW");

            Delete.Table("FM_KONTROLLEN_BETRIEBSPERSONAL");

            Delete.Table("FM_KONTROLLEN_BETRIEBSARTEN");

            Delete.Table("FMK_KONTROLLPUNKTE_MASSNAHMEN");

            // The child tables are dropped from the bottom of their chain up, points before areas,
            // so FM_KONTROLLEN is the last of the new tables to go.
            Delete.Table("FMK_KONTROLLPUNKTE");

            Delete.Table("FMK_KONTROLLBEREICHE");

            Delete.Table("FM_KONTROLLEN");

            // The old catalog tables are rebuilt in reverse of Up, P before K. Each is created,
            // indexed and refilled from its replacement, and only then is the replacement dropped.
            Create.Table("CAT_LMP_SCHWERPUNKTE")
                 .WithColumn("ID").AsString(32)
                 .NotNullable().PrimaryKey()
                 .WithColumn("NAME").AsString(255)
                 .WithColumn("SHORTNAME").AsString(128)
                 .WithColumn("CODE").AsString(128).NotNullable()
                 .WithColumn("EXTERNALID").AsInt64().NotNullable()
                 .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                 .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                 .WithColumn("CREATED_ON").AsDateTime()
                 .WithColumn("UPDATED_ON").AsDateTime();
            // Both indexes here are named by FluentMigrator, whereas Up named the EXTERNALID index
            // explicitly.
            Create.Index().OnTable("CAT_LMP_SCHWERPUNKTE").OnColumn("CODE");
            Create.Index().OnTable("CAT_LMP_SCHWERPUNKTE").OnColumn("EXTERNALID");
            // As in Up, DELETED is not copied, so a row marked deleted in CAT_P_SCHWERPUNKTE comes
            // back with 0.
            Execute.Sql("INSERT INTO CAT_LMP_SCHWERPUNKTE (ID, NAME, SHORTNAME, CODE, EXTERNALID, CREATED_ON, UPDATED_ON, POS) SELECT c.ID, c.NAME, c.SHORTNAME, c.CODE, c.EXTERNALID, c.CREATED_ON, c.UPDATED_ON, c.POS FROM CAT_P_SCHWERPUNKTE c");
            Delete.Table("CAT_P_SCHWERPUNKTE");

            // Same steps as for CAT_LMP_SCHWERPUNKTE, now filled from CAT_K_SCHWERPUNKTE.
            Create.Table("CAT_LMK_SCHWERPUNKTE")
                 .WithColumn("ID").AsString(32)
                 .NotNullable().PrimaryKey()
                 .WithColumn("NAME").AsString(255)
                 .WithColumn("SHORTNAME").AsString(128)
                 .WithColumn("CODE").AsString(128).NotNullable()
                 .WithColumn("EXTERNALID").AsInt64().NotNullable()
                 .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                 .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                 .WithColumn("CREATED_ON").AsDateTime()
                 .WithColumn("UPDATED_ON").AsDateTime();
            Create.Index().OnTable("CAT_LMK_SCHWERPUNKTE").OnColumn("CODE");
            Create.Index().OnTable("CAT_LMK_SCHWERPUNKTE").OnColumn("EXTERNALID");
            Execute.Sql("INSERT INTO CAT_LMK_SCHWERPUNKTE (ID, NAME, SHORTNAME, CODE, EXTERNALID, CREATED_ON, UPDATED_ON, POS) SELECT c.ID, c.NAME, c.SHORTNAME, c.CODE, c.EXTERNALID, c.CREATED_ON, c.UPDATED_ON, c.POS FROM CAT_K_SCHWERPUNKTE c");
            // Dropped last, after its rows have been copied back. A round trip through Up and then
            // Down keeps ID, NAME, SHORTNAME, CODE, EXTERNALID, POS and both timestamps, but
            // resets DELETED to 0.
            Delete.Table("CAT_K_SCHWERPUNKTE");
        }

    }

}
