/*
 * Merges the separate LM_, FM_ and TAM_ link tables for PROBENAHMEN_ and KONTROLLEN_ records into
 * single shared link tables, copying the old rows into them and then dropping the old tables. Up
 * also replaces or renames the prefixed control key columns with KONTROLLEN_ID and re-creates the
 * stored procedure that filters on that column. It moves PROBENPLAN_POSITIONEN into
 * LM_PROBENPLAN_POSITIONEN and adds FM_PROBENPLAN_POSITIONEN, three plan-position link tables and
 * two category catalog tables. FluentMigrator collects the expressions and runs them in the order
 * written, so each INSERT reads its source before the matching Delete.Table removes it. Down drops
 * what Up created and re-creates the old tables and columns, copying data back only for
 * FMK_KONTROLLBEREICHE.
 */
using System;
using System.Linq;
using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// The runner records this number once Up has succeeded and applies migrations in ascending
    /// version order, so this one runs after every lower-numbered migration and is undone before
    /// them.
    /// </summary>
    [Migration(20140530102142)]
    public class Migration20140530102142 : FluentMigrator.Migration
    {
        /// <summary>
        /// Each link-table block follows one order: create the merged table, index both columns,
        /// copy the rows from every old source with INSERT ... SELECT, then drop the sources. If a
        /// Delete.Table were moved above its INSERT, the INSERT would read a missing table and the
        /// migration would stop. Every merged link table except PPLAN_POS_PROBENAHMEN marks both
        /// columns as primary key, so one pair found in two sources, or twice in one source, makes
        /// its INSERT fail.
        /// </summary>
        public override void Up()
        {
            // Neue Tabellen anlegen
            #region Create PROBENAHMEN_BEZUGSQUELLEN
            Create.Table("PROBENAHMEN_BEZUGSQUELLEN")
                .WithColumn("PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("BEZUGSQUELLEN_ID").AsString(32).NotNullable().PrimaryKey();

            // Besides the composite key, each column gets its own index, so a query filtering on
            // PROBENAHMEN_ID alone or on BEZUGSQUELLEN_ID alone has a single-column index to use.
            Create.Index("IX_PROB_BEZQUELLEN_PROBEN_ID").OnTable("PROBENAHMEN_BEZUGSQUELLEN").OnColumn("PROBENAHMEN_ID");
            // Down drops PROBENAHMEN_BEZUGSQUELLEN as a whole, which removes both of these indexes
            // with the table, so Down has no separate Delete.Index for them.
            Create.Index("IX_PROB_BEZQUELLEN_QUELLE_ID").OnTable("PROBENAHMEN_BEZUGSQUELLEN").OnColumn("BEZUGSQUELLEN_ID");

            //Daten in die neue Tabelle migrieren: Join die Idenziationsspalten
            Execute.Sql("INSERT INTO PROBENAHMEN_BEZUGSQUELLEN (PROBENAHMEN_ID, BEZUGSQUELLEN_ID) SELECT b.LM_PROBENAHMEN_ID, b.BEZUGSQUELLEN_ID FROM LM_PROBENAHMEN_BEZUGSQUELLEN b ");
            // FM_ rows are added after the LM_ rows; the old key columns are named
            // LM_PROBENAHMEN_ID and FM_PROBENAHMEN_ID, and both land in PROBENAHMEN_ID. Example:
            // LM_ row (A, Q1) and FM_ row (B, Q1) become rows (A, Q1) and (B, Q1); an FM_ row (A,
            // Q1) would repeat the key and fail.
            Execute.Sql("INSERT INTO PROBENAHMEN_BEZUGSQUELLEN (PROBENAHMEN_ID, BEZUGSQUELLEN_ID) SELECT b.FM_PROBENAHMEN_ID, b.BEZUGSQUELLEN_ID FROM FM_PROBENAHMEN_BEZUGSQUELLEN b ");

            //Alte Tabellen l旦chen
            Delete.Table("LM_PROBENAHMEN_BEZUGSQUELLEN");
            // Once both drops have run, the old table names are free again, which Down relies on
            // when it re-creates them with Create.Table.
            Delete.Table("FM_PROBENAHMEN_BEZUGSQUELLEN");
            #endregion Create PROBENAHMEN_BEZUGSQUELLEN

            #region Create PROBENAHMEN_DOCUMENTS
            // Same merge for attached documents: LM_PROBENAHMEN_DOCUMENTS and
            // FM_PROBENAHMEN_DOCUMENTS feed one table keyed on (PROBENAHMEN_ID,
            // ATTACHED_DOCUMENTS_ID).
            Create.Table("PROBENAHMEN_DOCUMENTS")
                .WithColumn("PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("ATTACHED_DOCUMENTS_ID").AsString(32).NotNullable().PrimaryKey();

            Create.Index("IX_PROB_DOCUMENTS_PROBEN_ID").OnTable("PROBENAHMEN_DOCUMENTS").OnColumn("PROBENAHMEN_ID");
            Create.Index("IX_PROB_DOCUMENTS_ATTDOC_ID").OnTable("PROBENAHMEN_DOCUMENTS").OnColumn("ATTACHED_DOCUMENTS_ID");

            //Daten in die neue Tabelle migrieren: Join die Idenziationsspalten
            Execute.Sql("INSERT INTO PROBENAHMEN_DOCUMENTS (PROBENAHMEN_ID, ATTACHED_DOCUMENTS_ID) SELECT b.LM_PROBENAHMEN_ID, b.ATTACHED_DOCUMENTS_ID FROM LM_PROBENAHMEN_DOCUMENTS b ");
            // One ATTACHED_DOCUMENTS_ID may appear with several PROBENAHMEN_ID values without
            // conflict; only an identical pair from both sources breaks the key.
            Execute.Sql("INSERT INTO PROBENAHMEN_DOCUMENTS (PROBENAHMEN_ID, ATTACHED_DOCUMENTS_ID) SELECT b.FM_PROBENAHMEN_ID, b.ATTACHED_DOCUMENTS_ID FROM FM_PROBENAHMEN_DOCUMENTS b ");

            //Alte Tabellen l旦chen
            Delete.Table("LM_PROBENAHMEN_DOCUMENTS");
            Delete.Table("FM_PROBENAHMEN_DOCUMENTS");
            #endregion Create PROBENAHMEN_DOCUMENTS

            #region Create PROBENAHMEN_EINMISCHQUOTEN
            // Only an FM_ source exists for this link, so the block has a single INSERT; rows are
            // copied unchanged except that FM_PROBENAHMEN_ID becomes PROBENAHMEN_ID.
            Create.Table("PROBENAHMEN_EINMISCHQUOTEN")
                .WithColumn("PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("EINMISCHQUOTEN_ID").AsString(32).NotNullable().PrimaryKey();

            // The two index names share the IX_PROB_QUOTEN prefix and differ only in the last
            // part, since each index needs its own name.
            Create.Index("IX_PROB_QUOTEN_PROBEN_ID").OnTable("PROBENAHMEN_EINMISCHQUOTEN").OnColumn("PROBENAHMEN_ID");
            Create.Index("IX_PROB_QUOTEN_QUOTEN_ID").OnTable("PROBENAHMEN_EINMISCHQUOTEN").OnColumn("EINMISCHQUOTEN_ID");

            //Daten in die neue Tabelle migrieren: Join die Idenziationsspalten
            Execute.Sql("INSERT INTO PROBENAHMEN_EINMISCHQUOTEN (PROBENAHMEN_ID, EINMISCHQUOTEN_ID) SELECT b.FM_PROBENAHMEN_ID, b.EINMISCHQUOTEN_ID FROM FM_PROBENAHMEN_EINMISCHQUOTEN b ");

            //Alte Tabellen l旦chen
            Delete.Table("FM_PROBENAHMEN_EINMISCHQUOTEN");
            #endregion Create PROBENAHMEN_EINMISCHQUOTEN

            #region Create PROBENAHMEN_UAUFTRAEGE
            // Again a single FM_ source; UNTERSUCHUNGSAUFTRAG_ID keeps its name and only the
            // PROBENAHMEN_ key column is renamed by the copy.
            Create.Table("PROBENAHMEN_UAUFTRAEGE")
                .WithColumn("PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("UNTERSUCHUNGSAUFTRAG_ID").AsString(32).NotNullable().PrimaryKey();

            Create.Index("IX_PROB_UAUFTRAEGE_PROBEN_ID").OnTable("PROBENAHMEN_UAUFTRAEGE").OnColumn("PROBENAHMEN_ID");
            Create.Index("IX_PROB_UAUFTRAEGE_UAUFTR_ID").OnTable("PROBENAHMEN_UAUFTRAEGE").OnColumn("UNTERSUCHUNGSAUFTRAG_ID");

            //Daten in die neue Tabelle migrieren: Join die Idenziationsspalten
            Execute.Sql("INSERT INTO PROBENAHMEN_UAUFTRAEGE (PROBENAHMEN_ID, UNTERSUCHUNGSAUFTRAG_ID) SELECT b.FM_PROBENAHMEN_ID, b.UNTERSUCHUNGSAUFTRAG_ID FROM FM_PROBENAHMEN_UAUFTRAEGE b ");

            //Alte Tabelle l旦chen
            Delete.Table("FM_PROBENAHMEN_UAUFTRAEGE");
            #endregion Create PROBENAHMEN_UAUFTRAEGE

            #region PROBENAHMEN_CAT_AUSZ
            // Only an LM_ source here: LM_PROBENAHMEN_CAT_AUSZ feeds the table, with
            // LM_PROBENAHMEN_ID mapped to PROBENAHMEN_ID.
            Create.Table("PROBENAHMEN_CAT_AUSZ")
                .WithColumn("PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("CAT_AUSZEICHNUNGEN_ID").AsString(32).NotNullable().PrimaryKey();

            Create.Index("IX_PROB_CAT_AUSZ_PROBEN_ID").OnTable("PROBENAHMEN_CAT_AUSZ").OnColumn("PROBENAHMEN_ID");
            Create.Index("IX_PROB_CAT_AUSZ_AUSZ_ID").OnTable("PROBENAHMEN_CAT_AUSZ").OnColumn("CAT_AUSZEICHNUNGEN_ID");

            //Daten in die neue Tabelle migrieren: Join die Idenziationsspalten
            Execute.Sql("INSERT INTO PROBENAHMEN_CAT_AUSZ (PROBENAHMEN_ID, CAT_AUSZEICHNUNGEN_ID) SELECT b.LM_PROBENAHMEN_ID, b.CAT_AUSZEICHNUNGEN_ID FROM LM_PROBENAHMEN_CAT_AUSZ b ");

            //Alte Tabelle l旦chen
            Delete.Table("LM_PROBENAHMEN_CAT_AUSZ");
            #endregion Create PROBENAHMEN_CAT_AUSZ

            #region PROBENAHMEN_CAT_UZIELE
            // Single LM_ source as in the block above; CAT_UZIELE_ID is copied under the same
            // name.
            Create.Table("PROBENAHMEN_CAT_UZIELE")
                .WithColumn("PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("CAT_UZIELE_ID").AsString(32).NotNullable().PrimaryKey();

            Create.Index("IX_PROB_CAT_UZIELE_PROBEN_ID").OnTable("PROBENAHMEN_CAT_UZIELE").OnColumn("PROBENAHMEN_ID");
            Create.Index("IX_PROB_CAT_UZIELE_UZIELE_ID").OnTable("PROBENAHMEN_CAT_UZIELE").OnColumn("CAT_UZIELE_ID");

            //Daten in die neue Tabelle migrieren: Join die Idenziationsspalten
            Execute.Sql("INSERT INTO PROBENAHMEN_CAT_UZIELE (PROBENAHMEN_ID, CAT_UZIELE_ID) SELECT b.LM_PROBENAHMEN_ID, b.CAT_UZIELE_ID FROM LM_PROBENAHMEN_CAT_UZIELE b ");

            //Alte Tabelle l旦chen
            Delete.Table("LM_PROBENAHMEN_CAT_UZIELE");
            #endregion Create PROBENAHMEN_CAT_UZIELE

            #region PPLAN_POS_PROBENAHMEN
            // Unlike the other merged tables, this one has no primary key, so duplicate pairs in
            // PPLAN_POS_LM_PROBENAHMEN are copied as they are. Its INSERT lists the target columns
            // as (PROBENAHMEN_ID, PROBENPLAN_POSITIONEN_ID), the reverse of the order declared
            // here, so values map by name and not by position.
            Create.Table("PPLAN_POS_PROBENAHMEN")
                .WithColumn("PROBENPLAN_POSITIONEN_ID").AsString(32)
                .WithColumn("PROBENAHMEN_ID").AsString(32);

            // With no key on this table, these two single-column indexes are the only indexes it
            // has.
            Create.Index("IX_PPLANPOS_PPOS_ID").OnTable("PPLAN_POS_PROBENAHMEN").OnColumn("PROBENPLAN_POSITIONEN_ID");
            Create.Index("IX_PPLANPOS_PROBEN_ID").OnTable("PPLAN_POS_PROBENAHMEN").OnColumn("PROBENAHMEN_ID");

            //Daten in die neue Tabelle migrieren: Join die Idenziationsspalten
            Execute.Sql("INSERT INTO PPLAN_POS_PROBENAHMEN (PROBENAHMEN_ID, PROBENPLAN_POSITIONEN_ID) SELECT b.LM_PROBENAHMEN_ID, b.PROBENPLAN_POSITIONEN_ID FROM PPLAN_POS_LM_PROBENAHMEN b ");

            //Alte Tabelle l旦chen
            Delete.Table("PPLAN_POS_LM_PROBENAHMEN");
            #endregion PPLAN_POS_PROBENAHMEN

            #region Create KONTROLLEN_DOCUMENTS
            // Each KONTROLLEN_ block merges three sources, LM_, FM_ and TAM_, into one table. A
            // source row with a null in either column is rejected by the NotNullable key columns,
            // and the same pair from two sources fails on the composite key.
            Create.Table("KONTROLLEN_DOCUMENTS")
                .WithColumn("KONTROLLEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("ATTACHED_DOCUMENTS_ID").AsString(32).NotNullable().PrimaryKey();

            Create.Index("IX_KONTR_DOCS_LM_KONTR_ID").OnTable("KONTROLLEN_DOCUMENTS").OnColumn("KONTROLLEN_ID");
            Create.Index("IX_KONTR_DOCS_ATT_DOCS_ID").OnTable("KONTROLLEN_DOCUMENTS").OnColumn("ATTACHED_DOCUMENTS_ID");

            //Daten in die neue Tabelle migrieren: Join die Idenziationsspalten
            Execute.Sql("INSERT INTO KONTROLLEN_DOCUMENTS (KONTROLLEN_ID, ATTACHED_DOCUMENTS_ID) SELECT b.LM_KONTROLLEN_ID, b.ATTACHED_DOCUMENTS_ID FROM LM_KONTROLLEN_DOCUMENTS b ");
            // Example: LM_ row (K1, D1), FM_ row (K2, D1) and TAM_ row (K3, D2) end up as three
            // rows keyed by KONTROLLEN_ID, with no column recording which source each row came
            // from.
            Execute.Sql("INSERT INTO KONTROLLEN_DOCUMENTS (KONTROLLEN_ID, ATTACHED_DOCUMENTS_ID) SELECT b.FM_KONTROLLEN_ID, b.ATTACHED_DOCUMENTS_ID FROM FM_KONTROLLEN_DOCUMENTS b ");
            // Each INSERT stands on its own, so an empty source table simply adds no rows and the
            // later statements still run.
            Execute.Sql("INSERT INTO KONTROLLEN_DOCUMENTS (KONTROLLEN_ID, ATTACHED_DOCUMENTS_ID) SELECT b.TAM_KONTROLLEN_ID, b.ATTACHED_DOCUMENTS_ID FROM TAM_KONTROLLEN_DOCUMENTS b ");

            //Alte Tabellen l旦chen
            Delete.Table("LM_KONTROLLEN_DOCUMENTS");
            // The three drops come only after all three INSERTs above have read their tables.
            Delete.Table("FM_KONTROLLEN_DOCUMENTS");
            Delete.Table("TAM_KONTROLLEN_DOCUMENTS");
            #endregion Create KONTROLLEN_DOCUMENTS

            #region Create KONTROLLEN_BETRIEBSARTEN
            // Same three-source merge for BETRIEBSARTEN_ID links, with the prefixed key columns
            // mapped to KONTROLLEN_ID.
            Create.Table("KONTROLLEN_BETRIEBSARTEN")
                .WithColumn("KONTROLLEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("BETRIEBSARTEN_ID").AsString(32).NotNullable().PrimaryKey();

            Create.Index("IX_KONTR_BETR_ARTEN_KONTR_ID").OnTable("KONTROLLEN_BETRIEBSARTEN").OnColumn("KONTROLLEN_ID");
            Create.Index("IX_KONTR_BTR_ART_BTR_ART_ID").OnTable("KONTROLLEN_BETRIEBSARTEN").OnColumn("BETRIEBSARTEN_ID");

            //Daten in die neue Tabelle migrieren: Join die Idenziationsspalten
            Execute.Sql("INSERT INTO KONTROLLEN_BETRIEBSARTEN (KONTROLLEN_ID, BETRIEBSARTEN_ID) SELECT b.LM_KONTROLLEN_ID, b.BETRIEBSARTEN_ID FROM LM_KONTROLLEN_BETRIEBSARTEN b ");
            // FM_ and TAM_ rows are appended to the LM_ rows already copied; a pair repeated
            // across sources stops the statement that brings the second copy.
            Execute.Sql("INSERT INTO KONTROLLEN_BETRIEBSARTEN (KONTROLLEN_ID, BETRIEBSARTEN_ID) SELECT b.FM_KONTROLLEN_ID, b.BETRIEBSARTEN_ID FROM FM_KONTROLLEN_BETRIEBSARTEN b ");
            Execute.Sql("INSERT INTO KONTROLLEN_BETRIEBSARTEN (KONTROLLEN_ID, BETRIEBSARTEN_ID) SELECT b.TAM_KONTROLLEN_ID, b.BETRIEBSARTEN_ID FROM TAM_KONTROLLEN_BETRIEBSARTEN b ");

            //Alte Tabellen l旦chen
            Delete.Table("LM_KONTROLLEN_BETRIEBSARTEN");
            Delete.Table("FM_KONTROLLEN_BETRIEBSARTEN");
            Delete.Table("TAM_KONTROLLEN_BETRIEBSARTEN");
            #endregion Create KONTROLLEN_BETRIEBSARTEN

            #region Create KONTROLLEN_BETRIEBSPERSONAL
            // Same three-source merge for BETRIEBSPERSONAL_ID links.
            Create.Table("KONTROLLEN_BETRIEBSPERSONAL")
                .WithColumn("KONTROLLEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("BETRIEBSPERSONAL_ID").AsString(32).NotNullable().PrimaryKey();

            Create.Index("IX_KONTROLLEN_BPERSON_LMKID").OnTable("KONTROLLEN_BETRIEBSPERSONAL").OnColumn("KONTROLLEN_ID");
            Create.Index("IX_KONTROLLEN_BPERSON_BPID").OnTable("KONTROLLEN_BETRIEBSPERSONAL").OnColumn("BETRIEBSPERSONAL_ID");

            //Daten in die neue Tabelle migrieren: Join die Idenziationsspalten
            Execute.Sql("INSERT INTO KONTROLLEN_BETRIEBSPERSONAL (KONTROLLEN_ID, BETRIEBSPERSONAL_ID) SELECT b.LM_KONTROLLEN_ID, b.BETRIEBSPERSONAL_ID FROM LM_KONTROLLEN_BETRIEBSPERSONAL b ");
            // As in the blocks above, the LM_ copy runs first and the FM_ and TAM_ copies add to
            // it.
            Execute.Sql("INSERT INTO KONTROLLEN_BETRIEBSPERSONAL (KONTROLLEN_ID, BETRIEBSPERSONAL_ID) SELECT b.FM_KONTROLLEN_ID, b.BETRIEBSPERSONAL_ID FROM FM_KONTROLLEN_BETRIEBSPERSONAL b ");
            Execute.Sql("INSERT INTO KONTROLLEN_BETRIEBSPERSONAL (KONTROLLEN_ID, BETRIEBSPERSONAL_ID) SELECT b.TAM_KONTROLLEN_ID, b.BETRIEBSPERSONAL_ID FROM TAM_KONTROLLEN_BETRIEBSPERSONAL b ");

            //Alte Tabellen l旦chen
            Delete.Table("LM_KONTROLLEN_BETRIEBSPERSONAL");
            Delete.Table("FM_KONTROLLEN_BETRIEBSPERSONAL");
            Delete.Table("TAM_KONTROLLEN_BETRIEBSPERSONAL");
            #endregion Create KONTROLLEN_BETRIEBSPERSONAL

            #region Create KONTROLLEN_CAT_MERKB
            // Same pattern; the table name is shortened to KONTROLLEN_CAT_MERKB while the second
            // column keeps the full name CAT_MERKBLAETTER_ID from the sources.
            Create.Table("KONTROLLEN_CAT_MERKB")
                .WithColumn("KONTROLLEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("CAT_MERKBLAETTER_ID").AsString(32).NotNullable().PrimaryKey();

            Create.Index("IX_KONTROLLEN_MERKB_KID").OnTable("KONTROLLEN_CAT_MERKB").OnColumn("KONTROLLEN_ID");
            Create.Index("IX_KONTROLLEN_MERKB_BPID").OnTable("KONTROLLEN_CAT_MERKB").OnColumn("CAT_MERKBLAETTER_ID");

            //Daten in die neue Tabelle migrieren: Join die Idenziationsspalten
            Execute.Sql("INSERT INTO KONTROLLEN_CAT_MERKB (KONTROLLEN_ID, CAT_MERKBLAETTER_ID) SELECT b.LM_KONTROLLEN_ID, b.CAT_MERKBLAETTER_ID FROM LM_KONTROLLEN_CAT_MERKB b ");
            Execute.Sql("INSERT INTO KONTROLLEN_CAT_MERKB (KONTROLLEN_ID, CAT_MERKBLAETTER_ID) SELECT b.FM_KONTROLLEN_ID, b.CAT_MERKBLAETTER_ID FROM FM_KONTROLLEN_CAT_MERKB b ");
            Execute.Sql("INSERT INTO KONTROLLEN_CAT_MERKB (KONTROLLEN_ID, CAT_MERKBLAETTER_ID) SELECT b.TAM_KONTROLLEN_ID, b.CAT_MERKBLAETTER_ID FROM TAM_KONTROLLEN_CAT_MERKB b ");

            //Alte Tabellen l旦chen
            Delete.Table("LM_KONTROLLEN_CAT_MERKB");
            Delete.Table("FM_KONTROLLEN_CAT_MERKB");
            Delete.Table("TAM_KONTROLLEN_CAT_MERKB");
            #endregion Create KONTROLLEN_CAT_MERKB

            #region Create KONTROLLEN_CAT_BEPER
            // Same three-source merge for CAT_BEHOERDEN_PERSONAL_ID links.
            Create.Table("KONTROLLEN_CAT_BEPER")
                .WithColumn("KONTROLLEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("CAT_BEHOERDEN_PERSONAL_ID").AsString(32).NotNullable().PrimaryKey();

            Create.Index("IX_KONTR_CAT_BEPER_KID").OnTable("KONTROLLEN_CAT_BEPER").OnColumn("KONTROLLEN_ID");
            Create.Index("IX_KONTR_CAT_BEPER_BEPERID").OnTable("KONTROLLEN_CAT_BEPER").OnColumn("CAT_BEHOERDEN_PERSONAL_ID");

            //Daten in die neue Tabelle migrieren: Join die Idenziationsspalten
            Execute.Sql("INSERT INTO KONTROLLEN_CAT_BEPER (KONTROLLEN_ID, CAT_BEHOERDEN_PERSONAL_ID) SELECT b.LM_KONTROLLEN_ID, b.CAT_BEHOERDEN_PERSONAL_ID FROM LM_KONTROLLEN_CAT_BEPER b ");
            // Example: LM_ row (K1, P1) and TAM_ row (K1, P2) become two rows for K1; LM_ row (K1,
            // P1) together with FM_ row (K1, P1) would clash on the composite key.
            Execute.Sql("INSERT INTO KONTROLLEN_CAT_BEPER (KONTROLLEN_ID, CAT_BEHOERDEN_PERSONAL_ID) SELECT b.FM_KONTROLLEN_ID, b.CAT_BEHOERDEN_PERSONAL_ID FROM FM_KONTROLLEN_CAT_BEPER b ");
            Execute.Sql("INSERT INTO KONTROLLEN_CAT_BEPER (KONTROLLEN_ID, CAT_BEHOERDEN_PERSONAL_ID) SELECT b.TAM_KONTROLLEN_ID, b.CAT_BEHOERDEN_PERSONAL_ID FROM TAM_KONTROLLEN_CAT_BEPER b ");

            //Alte Tabellen l旦chen
            Delete.Table("LM_KONTROLLEN_CAT_BEPER");
            Delete.Table("FM_KONTROLLEN_CAT_BEPER");
            Delete.Table("TAM_KONTROLLEN_CAT_BEPER");
            #endregion Create KONTROLLEN_CAT_BEPER

            #region Create KONTROLLEN_CAT_K_SCHWERPKTE
            // Here the sources differ in names: the LM_ table is LM_KONTROLLEN_CAT_LMKSCHW with
            // column CAT_LMK_SCHWERPUNKTE_ID, while the FM_ and TAM_ tables are ..._CAT_KSCHW with
            // column CAT_K_SCHWERPUNKTE_ID. All three land in CAT_K_SCHWERPUNKTE_ID of the merged
            // table.
            Create.Table("KONTROLLEN_CAT_K_SCHWERPKTE")
                .WithColumn("KONTROLLEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("CAT_K_SCHWERPUNKTE_ID").AsString(32).NotNullable().PrimaryKey();

            Create.Index("IX_KONTR_CAT_SCHW_KID").OnTable("KONTROLLEN_CAT_K_SCHWERPKTE").OnColumn("KONTROLLEN_ID");
            Create.Index("IX_KONTR_CAT_SCHW_SCHWID").OnTable("KONTROLLEN_CAT_K_SCHWERPKTE").OnColumn("CAT_K_SCHWERPUNKTE_ID");

            //Daten in die neue Tabelle migrieren: Join die Idenziationsspalten
            Execute.Sql("INSERT INTO KONTROLLEN_CAT_K_SCHWERPKTE (KONTROLLEN_ID, CAT_K_SCHWERPUNKTE_ID) SELECT b.LM_KONTROLLEN_ID, b.CAT_LMK_SCHWERPUNKTE_ID FROM LM_KONTROLLEN_CAT_LMKSCHW b ");
            // FM_ and TAM_ rows add to the LM_ rows; because the LM_ values came from a column
            // with a different name, a value present in both the LM_ and FM_ source for the same
            // control still counts as a duplicate pair.
            Execute.Sql("INSERT INTO KONTROLLEN_CAT_K_SCHWERPKTE (KONTROLLEN_ID, CAT_K_SCHWERPUNKTE_ID) SELECT b.FM_KONTROLLEN_ID, b.CAT_K_SCHWERPUNKTE_ID FROM FM_KONTROLLEN_CAT_KSCHW b ");
            Execute.Sql("INSERT INTO KONTROLLEN_CAT_K_SCHWERPKTE (KONTROLLEN_ID, CAT_K_SCHWERPUNKTE_ID) SELECT b.TAM_KONTROLLEN_ID, b.CAT_K_SCHWERPUNKTE_ID FROM TAM_KONTROLLEN_CAT_KSCHW b ");

            //Alte Tabellen l旦chen
            Delete.Table("LM_KONTROLLEN_CAT_LMKSCHW");
            // The drops use the same source names as the INSERTs, including
            // LM_KONTROLLEN_CAT_LMKSCHW for the LM_ table.
            Delete.Table("FM_KONTROLLEN_CAT_KSCHW");
            Delete.Table("TAM_KONTROLLEN_CAT_KSCHW");
            #endregion Create KONTROLLEN_CAT_K_SCHWERPKTE

            #region Neue Spalte KONTROLLEN_ID
            // FMK_KONTROLLBEREICHE
            Alter.Table("FMK_KONTROLLBEREICHE")
                .AddColumn("KONTROLLEN_ID").AsString(32);

            // Copies each row's FM_KONTROLLEN_ID into the new KONTROLLEN_ID column; it has to run
            // after the AddColumn above and before FM_KONTROLLEN_ID is deleted below. The RECREATE
            // PROCEDURE that follows filters on FMK_KONTROLLBEREICHE.KONTROLLEN_ID, so it also
            // depends on the column added just above.
            Execute.Sql("UPDATE FMK_KONTROLLBEREICHE SET KONTROLLEN_ID = FM_KONTROLLEN_ID");

            // Procedure DELETE_KK_POSITIONEN_BY_FMK
            Execute.Sql("RECREATE PROCEDURE DELETE_KK_POSITIONEN_BY_FMK ( " +
                "FMK_ID VARCHAR(32)" +
                ") " +
                "AS " +
                "BEGIN " +
                "DELETE FROM " +
                "KENNZ_KONTROLL_POSITIONEN " +
                "WHERE " +
                "KENNZ_KONTROLL_POSITIONEN.KONTROLL_PUNKT_ID IN (" +
                "SELECT " +
                "FMK_KONTROLLPUNKTE.ID " +
                "from " +
                "FMK_KONTROLLPUNKTE " +
                "join FMK_KONTROLLBEREICHE on FMK_KONTROLLBEREICHE.ID = FMK_KONTROLLPUNKTE.FMK_KONTROLLBEREICHE_ID " +
                "WHERE " +
                "FMK_KONTROLLBEREICHE.KONTROLLEN_ID = :FMK_ID" +
                "); " +
                "END");


            // Index und Spalte FM_KONTROLLEN_ID entfernen
            Delete.Index("IX_FMK_KONTR_BEREICHE_KONTR_ID").OnTable("FMK_KONTROLLBEREICHE").OnColumn("FM_KONTROLLEN_ID");
            // The procedure now deletes KENNZ_KONTROLL_POSITIONEN rows whose KONTROLL_PUNKT_ID is
            // the ID of an FMK_KONTROLLPUNKTE row belonging to an FMK_KONTROLLBEREICHE row whose
            // KONTROLLEN_ID equals FMK_ID, so it no longer refers to FM_KONTROLLEN_ID. The old
            // index on FM_KONTROLLEN_ID is removed just above, because it depends on the column,
            // and removing it frees its name for reuse on KONTROLLEN_ID right below.
            Delete.Column("FM_KONTROLLEN_ID").FromTable("FMK_KONTROLLBEREICHE");

            // Index anlegen
            Create.Index("IX_FMK_KONTR_BEREICHE_KONTR_ID").OnTable("FMK_KONTROLLBEREICHE").OnColumn("KONTROLLEN_ID");



            // LMK_KONTROLLBEREICHE
            Rename.Column("LM_KONTROLLEN_ID").OnTable("LMK_KONTROLLBEREICHE").To("KONTROLLEN_ID");

            // TAMK_KONTROLLBEREICHE
            Rename.Column("TAM_KONTROLLEN_ID").OnTable("TAMK_KONTROLLBEREICHE").To("KONTROLLEN_ID");
            #endregion Neue Spalte KONTROLLEN_ID

            // Risikobewertung
            Rename.Column("LM_KONTROLLEN_ID").OnTable("RISIKO_BEWERTUNGEN").To("KONTROLLEN_ID");
            // After the rename, the column gets an index under its new name. Down drops this index
            // before renaming the column back.
            Create.Index("IX_RISIKO_BEW_K_ID").OnTable("RISIKO_BEWERTUNGEN").OnColumn("KONTROLLEN_ID");


            #region PPLAN_POS_SND sometimes not created
            // LM_PROBENPLAN_POSITIONEN takes the column list of the old PROBENPLAN_POSITIONEN so
            // that the SELECT * copy below lines up. BEMERKUNG is VARCHAR(4000) here, so a source
            // text longer than 4000 characters cannot be stored and would stop the copy. Defaults
            // such as DELETED = 0 do not affect copied rows, because SELECT * supplies every
            // column.
            Create.Table("LM_PROBENPLAN_POSITIONEN")
                .WithColumn("ID")
                .AsString(32)
                .PrimaryKey()
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime()
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("STATE").AsInt16()
                .WithColumn("TRANSMISSION_DATE").AsDateTime()
                .WithColumn("STATE_TEXT").AsString(128)
                .WithColumn("CAT_PROBENARTEN_ID").AsString(32)
                .WithColumn("CAT_PRODUKTARTEN_ID").AsString(32)
                .WithColumn("CAT_GEBINDE_ID").AsString(32)
                .WithColumn("CAT_EINHEITEN_ID").AsString(32)
                .WithColumn("CAT_ANLIEFERORTE_ID").AsString(32)
                .WithColumn("EXTERNALID").AsString(32)
                .WithColumn("NUMMER_EXTERN").AsString(48)
                .WithColumn("NUMMER_INTERN").AsString(48)
                .WithColumn("PROJEKT_NUMMER").AsString(48)
                .WithColumn("PROJEKT_BEZ").AsString(48)
                .WithColumn("BEZEICHNUNG").AsString(64)
                .WithColumn("ZUSATZ_BEZ").AsString(64)
                .WithColumn("BEMERKUNG").AsCustom("VARCHAR(4000)")
                .WithColumn("AMOUNT").AsInt16()
                .WithColumn("PUMFANG_ANZAHL").AsInt32()
                .WithColumn("PUMFANG_MENGE").AsDouble()
                .WithColumn("ENTNAHME_ZR_VON").AsDateTime()
                .WithColumn("ENTNAHME_ZR_BIS").AsDateTime()
                .WithColumn("ANLIEFER_ZR_VON").AsDateTime()
                .WithColumn("ANLIEFER_ZR_BIS").AsDateTime()
                .WithColumn("LABOR_ADV_KENNUNG").AsString(32)
                .WithColumn("LABOR_BEZ").AsString(64)
                .WithColumn("LABOR_BEARBEITER").AsString(64)
                .WithColumn("LABOR_AZGZ").AsString(32)
                .WithColumn("UEBERWACHER").AsString(128);
            // EXTERNALID is a 32-character string in the plan-position tables, unlike the Int64
            // EXTERNALID of the catalog category tables at the end of Up.
            Create.Index("IX_LM_PPLAN_POS_EXID").OnTable("LM_PROBENPLAN_POSITIONEN").OnColumn("EXTERNALID");
            // SELECT * matches columns by position, not by name. PROBENPLAN_POSITIONEN must hold
            // the same columns in the same order as the list above, including UEBERWACHER as the
            // last column, or the insert fails or shifts values into the wrong columns. Down
            // rebuilds PROBENPLAN_POSITIONEN with UEBERWACHER as its last column as well.
            Execute.Sql("INSERT INTO LM_PROBENPLAN_POSITIONEN SELECT * FROM PROBENPLAN_POSITIONEN ");
            // Dropped right after the INSERT has read it, so its rows survive only in
            // LM_PROBENPLAN_POSITIONEN.
            Delete.Table("PROBENPLAN_POSITIONEN");
            
            // FM_PROBENPLAN_POSITIONEN starts empty, since nothing is copied into it. Its columns
            // differ from the LM_ table: CAT_PRODUKTARTEN_ID is absent, and
            // CAT_FM_ART_KATEGORIE_ID and CAT_BETRIEBSARTEN_KATEGORIE_ID follow
            // CAT_ANLIEFERORTE_ID, so a positional SELECT * between the two tables would not line
            // up.
            Create.Table("FM_PROBENPLAN_POSITIONEN")
                .WithColumn("ID")
                .AsString(32)
                .PrimaryKey()
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime()
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("STATE").AsInt16()
                .WithColumn("TRANSMISSION_DATE").AsDateTime()
                .WithColumn("STATE_TEXT").AsString(128)
                .WithColumn("CAT_PROBENARTEN_ID").AsString(32)
                .WithColumn("CAT_GEBINDE_ID").AsString(32)
                .WithColumn("CAT_EINHEITEN_ID").AsString(32)
                .WithColumn("CAT_ANLIEFERORTE_ID").AsString(32)
                .WithColumn("CAT_FM_ART_KATEGORIE_ID").AsString(32)
                .WithColumn("CAT_BETRIEBSARTEN_KATEGORIE_ID").AsString(32)
                .WithColumn("EXTERNALID").AsString(32)
                .WithColumn("NUMMER_EXTERN").AsString(48)
                .WithColumn("NUMMER_INTERN").AsString(48)
                .WithColumn("PROJEKT_NUMMER").AsString(48)
                .WithColumn("PROJEKT_BEZ").AsString(48)
                .WithColumn("BEZEICHNUNG").AsString(64)
                .WithColumn("ZUSATZ_BEZ").AsString(64)
                .WithColumn("BEMERKUNG").AsCustom("VARCHAR(4000)")
                .WithColumn("AMOUNT").AsInt16()
                .WithColumn("PUMFANG_ANZAHL").AsInt32()
                .WithColumn("PUMFANG_MENGE").AsDouble()
                .WithColumn("ENTNAHME_ZR_VON").AsDateTime()
                .WithColumn("ENTNAHME_ZR_BIS").AsDateTime()
                .WithColumn("ANLIEFER_ZR_VON").AsDateTime()
                .WithColumn("ANLIEFER_ZR_BIS").AsDateTime()
                .WithColumn("LABOR_ADV_KENNUNG").AsString(32)
                .WithColumn("LABOR_BEZ").AsString(64)
                .WithColumn("LABOR_BEARBEITER").AsString(64)
                .WithColumn("LABOR_AZGZ").AsString(32)
                .WithColumn("UEBERWACHER").AsString(128); 
            // The index name differs from the LM_ one only in its prefix, as each table needs its
            // own index name.
            Create.Index("IX_FM_PPLAN_POS_EXID").OnTable("FM_PROBENPLAN_POSITIONEN").OnColumn("EXTERNALID");



            // The three PPLAN_POS_CAT_ link tables have no primary key. PPLAN_POS_CAT_FM_ARTEN and
            // PPLAN_POS_CAT_UAUFTRAEGE start empty; only PPLAN_POS_CAT_P_SCHWERPUNKTE receives
            // rows, from PPLAN_POS_CAT_LMP_SCHWERPUNKTE.
            Create.Table("PPLAN_POS_CAT_FM_ARTEN")
                .WithColumn("PROBENPLAN_POSITIONEN_ID").AsString(32)
                .WithColumn("CAT_FUTTERMITTELARTEN_ID").AsString(32);
            // PROBENPLAN_POSITIONEN_ID is indexed in all three tables under IX_, IX1_ and IX2_
            // prefixed names, since one index name cannot be used for two tables.
            Create.Index("IX_PPLANPOS_PPLPOS_ID").OnTable("PPLAN_POS_CAT_FM_ARTEN").OnColumn("PROBENPLAN_POSITIONEN_ID");
            Create.Index("IX_PPLANPOS_FM_ART_ID").OnTable("PPLAN_POS_CAT_FM_ARTEN").OnColumn("CAT_FUTTERMITTELARTEN_ID");

            // Created empty with one index per column, like PPLAN_POS_CAT_FM_ARTEN above.
            Create.Table("PPLAN_POS_CAT_UAUFTRAEGE")
                .WithColumn("PROBENPLAN_POSITIONEN_ID").AsString(32)
                .WithColumn("CAT_UNTERSUCHUNGSAUFTRAG_ID").AsString(32);
            Create.Index("IX1_PPLANPOS_PPLPOS_ID").OnTable("PPLAN_POS_CAT_UAUFTRAEGE").OnColumn("PROBENPLAN_POSITIONEN_ID");
            Create.Index("IX_PPLANPOS_UAUFTR_ID").OnTable("PPLAN_POS_CAT_UAUFTRAEGE").OnColumn("CAT_UNTERSUCHUNGSAUFTRAG_ID");

            Create.Table("PPLAN_POS_CAT_P_SCHWERPUNKTE")
                .WithColumn("PROBENPLAN_POSITIONEN_ID").AsString(32)
                .WithColumn("CAT_P_SCHWERPUNKTE_ID").AsString(32);
            Create.Index("IX2_PPLANPOS_PPLPOS_ID").OnTable("PPLAN_POS_CAT_P_SCHWERPUNKTE").OnColumn("PROBENPLAN_POSITIONEN_ID");
            Create.Index("IX_PPLANPOS_SCHWER_ID").OnTable("PPLAN_POS_CAT_P_SCHWERPUNKTE").OnColumn("CAT_P_SCHWERPUNKTE_ID");
            // SELECT * maps by position: the source's first column goes to
            // PROBENPLAN_POSITIONEN_ID and its second to CAT_P_SCHWERPUNKTE_ID. With the column
            // order Down builds, (PROBENPLAN_POSITIONEN_ID, CAT_LMP_SCHWERPUNKTE_ID), a row (P1,
            // S1) arrives as (P1, S1); a source with its columns in the other order would swap the
            // values without any error.
            Execute.Sql("INSERT INTO PPLAN_POS_CAT_P_SCHWERPUNKTE SELECT * FROM PPLAN_POS_CAT_LMP_SCHWERPUNKTE ");
            // Dropped only after the copy; Down re-creates it under the same name with the same
            // two columns.
            Delete.Table("PPLAN_POS_CAT_LMP_SCHWERPUNKTE");
            #endregion PPLAN_POS_SND sometimes not created


            #region Fn- und BA-Katalogkategorien
            // Catalog category table with an explicitly named primary key. CODE and EXTERNALID are
            // NotNullable and each gets a plain, non-unique index, so duplicate values in either
            // column are accepted. POS defaults to -1 and DELETED to 0 when an insert omits them.
            Create.Table("CAT_FUTTERMITTELARTEN_KATEGORIE")
            .WithColumn("ID").AsString(32).NotNullable().PrimaryKey("PK_CAT_FM_ARTEN_KATEGORIE")
            .WithColumn("NAME").AsString(255)
            .WithColumn("SHORTNAME").AsString(128)
            .WithColumn("CODE").AsString(128).NotNullable()
            .WithColumn("EXTERNALID").AsInt64().NotNullable()
            .WithColumn("POS").AsInt32().WithDefaultValue(-1)
            .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
            .WithColumn("CREATED_ON").AsDateTime()
            .WithColumn("UPDATED_ON").AsDateTime();
            // Both indexes are created on the still-empty table, since no data is copied into
            // these catalog tables.
            Create.Index("IX_CAT_FM_ARTEN_KAT_CODE").OnTable("CAT_FUTTERMITTELARTEN_KATEGORIE").OnColumn("CODE");
            Create.Index("IX_CAT_FM_ARTEN_KAT_EXID").OnTable("CAT_FUTTERMITTELARTEN_KATEGORIE").OnColumn("EXTERNALID");

            // Same layout as CAT_FUTTERMITTELARTEN_KATEGORIE, with its own constraint and index
            // names; both tables start empty.
            Create.Table("CAT_BETRIEBSARTEN_KATEGORIE")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey("PK_CAT_BETR_ARTEN_KATEGORIE")
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("CODE").AsString(128).NotNullable()
                .WithColumn("EXTERNALID").AsInt64().NotNullable()
                .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();
            Create.Index("IX_CAT_BETR_ARTEN_KAT_CODE").OnTable("CAT_BETRIEBSARTEN_KATEGORIE").OnColumn("CODE");
            Create.Index("IX_CAT_BETR_ARTEN_KAT_EXID").OnTable("CAT_BETRIEBSARTEN_KATEGORIE").OnColumn("EXTERNALID");
            #endregion Fn- und BA-Katalogkategorien
        }

        /// <summary>
        /// Undoes Up block by block: each merged table is dropped and its old prefixed tables are
        /// re-created with their old column names and indexes. No rows are moved back, so the
        /// re-created link tables start empty and the merged rows are gone. Only
        /// FMK_KONTROLLBEREICHE keeps its data, because KONTROLLEN_ID is copied back into
        /// FM_KONTROLLEN_ID before the column is removed.
        /// </summary>
        public override void Down()
        {
            // 	  PROBENAHMEN_BEZUGSQUELLEN
            Delete.Table("PROBENAHMEN_BEZUGSQUELLEN");
            // The composite key is rebuilt on (FM_PROBENAHMEN_ID, BEZUGSQUELLEN_ID), with one
            // extra index on each column.
            Create.Table("FM_PROBENAHMEN_BEZUGSQUELLEN")
                .WithColumn("FM_PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("BEZUGSQUELLEN_ID").AsString(32).NotNullable().PrimaryKey();
            Create.Index("IX_FM_PROB_BEZQUELLEN_FMPROB_ID").OnTable("FM_PROBENAHMEN_BEZUGSQUELLEN").OnColumn("FM_PROBENAHMEN_ID");
            Create.Index("IX_FM_PROB_BEZQUELLEN_QUOTEN_ID").OnTable("FM_PROBENAHMEN_BEZUGSQUELLEN").OnColumn("BEZUGSQUELLEN_ID");
            // The LM_ table gets only its composite key, with no single-column indexes.
            Create.Table("LM_PROBENAHMEN_BEZUGSQUELLEN")
                .WithColumn("LM_PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("BEZUGSQUELLEN_ID").AsString(32).NotNullable().PrimaryKey();

            // 	  PROBENAHMEN_DOCUMENTS
            Delete.Table("PROBENAHMEN_DOCUMENTS");
            // Same rebuild for the documents link: FM_ table with key and two indexes, LM_ table
            // below with key only.
            Create.Table("FM_PROBENAHMEN_DOCUMENTS")
                .WithColumn("FM_PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("ATTACHED_DOCUMENTS_ID").AsString(32).NotNullable().PrimaryKey();
            Create.Index("IX_FM_PROB_DOCUMENTS_FMPROB_ID").OnTable("FM_PROBENAHMEN_DOCUMENTS").OnColumn("FM_PROBENAHMEN_ID");
            Create.Index("IX_FM_PROB_DOCUMENTS_QUOTEN_ID").OnTable("FM_PROBENAHMEN_DOCUMENTS").OnColumn("ATTACHED_DOCUMENTS_ID");
            Create.Table("LM_PROBENAHMEN_DOCUMENTS")
                .WithColumn("LM_PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("ATTACHED_DOCUMENTS_ID").AsString(32).NotNullable().PrimaryKey();

            // 	  PROBENAHMEN_EINMISCHQUOTEN
            Delete.Table("PROBENAHMEN_EINMISCHQUOTEN");
            // The first key column carries the explicit constraint name
            // PF_FM_PROBENAHME_EINMISCHQUOTE; the second is marked PrimaryKey() without a name.
            Create.Table("FM_PROBENAHMEN_EINMISCHQUOTEN")
                .WithColumn("FM_PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey("PF_FM_PROBENAHME_EINMISCHQUOTE")
                .WithColumn("EINMISCHQUOTEN_ID").AsString(32).NotNullable().PrimaryKey();
            Create.Index("IX_FM_PROB_QUOTEN_FMPROB_ID").OnTable("FM_PROBENAHMEN_EINMISCHQUOTEN").OnColumn("FM_PROBENAHMEN_ID");
            Create.Index("IX_FM_PROB_QUOTEN_QUOTEN_ID").OnTable("FM_PROBENAHMEN_EINMISCHQUOTEN").OnColumn("EINMISCHQUOTEN_ID");

            // 	  PROBENAHMEN_UAUFTRAEGE
            Delete.Table("PROBENAHMEN_UAUFTRAEGE");
            // Only the FM_ table is rebuilt here, matching the single FM_ source Up read from.
            Create.Table("FM_PROBENAHMEN_UAUFTRAEGE")
                .WithColumn("FM_PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("UNTERSUCHUNGSAUFTRAG_ID").AsString(32).NotNullable().PrimaryKey();
            Create.Index("IX_FM_PROB_UAUFTRAEGE_FMPROB_ID").OnTable("FM_PROBENAHMEN_UAUFTRAEGE").OnColumn("FM_PROBENAHMEN_ID");
            Create.Index("IX_FM_PROB_UAUFTRAEGE_UAUFTR_ID").OnTable("FM_PROBENAHMEN_UAUFTRAEGE").OnColumn("UNTERSUCHUNGSAUFTRAG_ID");

            // 	  PROBENAHMEN_CAT_AUSZ
            Delete.Table("PROBENAHMEN_CAT_AUSZ");
            // Only the LM_ table is rebuilt, matching the single LM_ source Up read from.
            Create.Table("LM_PROBENAHMEN_CAT_AUSZ")
                .WithColumn("LM_PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("CAT_AUSZEICHNUNGEN_ID").AsString(32).NotNullable().PrimaryKey();

            // 	  PROBENAHMEN_CAT_UZIELE
            Delete.Table("PROBENAHMEN_CAT_UZIELE");
            // Single LM_ table again, key on both columns and no extra indexes.
            Create.Table("LM_PROBENAHMEN_CAT_UZIELE")
                .WithColumn("LM_PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("CAT_UZIELE_ID").AsString(32).NotNullable().PrimaryKey();

            // 	  PPLAN_POS_PROBENAHMEN
            Delete.Table("PPLAN_POS_PROBENAHMEN");
            // Rebuilt without a key, like the PPLAN_POS_PROBENAHMEN table it replaces, with
            // columns (PROBENPLAN_POSITIONEN_ID, LM_PROBENAHMEN_ID).
            Create.Table("PPLAN_POS_LM_PROBENAHMEN")
                .WithColumn("PROBENPLAN_POSITIONEN_ID").AsString(32)
                .WithColumn("LM_PROBENAHMEN_ID").AsString(32); ;
            Create.Index("IX_PPLANPOS_LMPROB_1").OnTable("PPLAN_POS_LM_PROBENAHMEN").OnColumn("PROBENPLAN_POSITIONEN_ID");
            Create.Index("IX_PPLANPOS_LMPROB_2").OnTable("PPLAN_POS_LM_PROBENAHMEN").OnColumn("LM_PROBENAHMEN_ID");

            #region Create KONTROLLEN_DOCUMENTS
            // Dropping KONTROLLEN_DOCUMENTS removes its two indexes with it; the three old tables
            // are then re-created without primary keys, each with one index per column.
            Delete.Table("KONTROLLEN_DOCUMENTS");

            Create.Table("LM_KONTROLLEN_DOCUMENTS")
                .WithColumn("LM_KONTROLLEN_ID").AsString(32)
                .WithColumn("ATTACHED_DOCUMENTS_ID").AsString(32);
            Create.Index("IX_LM_KONTR_DOCS_LM_KONTR_ID").OnTable("LM_KONTROLLEN_DOCUMENTS").OnColumn("LM_KONTROLLEN_ID");
            Create.Index("IX_LM_KONTR_DOCS_ATT_DOCS_ID").OnTable("LM_KONTROLLEN_DOCUMENTS").OnColumn("ATTACHED_DOCUMENTS_ID");

            Create.Table("FM_KONTROLLEN_DOCUMENTS")
                .WithColumn("FM_KONTROLLEN_ID").AsString(32)
                .WithColumn("ATTACHED_DOCUMENTS_ID").AsString(32);
            Create.Index("IX_FM_KONTR_DOCS_LM_KONTR_ID").OnTable("FM_KONTROLLEN_DOCUMENTS").OnColumn("FM_KONTROLLEN_ID");
            Create.Index("IX_FM_KONTR_DOCS_ATT_DOCS_ID").OnTable("FM_KONTROLLEN_DOCUMENTS").OnColumn("ATTACHED_DOCUMENTS_ID");

            Create.Table("TAM_KONTROLLEN_DOCUMENTS")
                .WithColumn("TAM_KONTROLLEN_ID").AsString(32)
                .WithColumn("ATTACHED_DOCUMENTS_ID").AsString(32);
            Create.Index("IX_TAM_KONTR_DOCS_TAM_KONTR_ID").OnTable("TAM_KONTROLLEN_DOCUMENTS").OnColumn("TAM_KONTROLLEN_ID");
            Create.Index("IX_TAM_KONTR_DOCS_ATT_DOCS_ID").OnTable("TAM_KONTROLLEN_DOCUMENTS").OnColumn("ATTACHED_DOCUMENTS_ID");
            #endregion Create KONTROLLEN_DOCUMENTS

            #region Create KONTROLLEN_BETRIEBSARTEN
            // Same rebuild as the documents block: drop the merged table, then three keyless
            // prefixed tables with one index per column.
            Delete.Table("KONTROLLEN_BETRIEBSARTEN");

            Create.Table("LM_KONTROLLEN_BETRIEBSARTEN")
                .WithColumn("LM_KONTROLLEN_ID").AsString(32)
                .WithColumn("BETRIEBSARTEN_ID").AsString(32);
            Create.Index("IX_LM_KONTR_BETR_ARTEN_KONTR_ID").OnTable("LM_KONTROLLEN_BETRIEBSARTEN").OnColumn("LM_KONTROLLEN_ID");
            Create.Index("IX_LM_KONTR_BTR_ART_BTR_ART_ID").OnTable("LM_KONTROLLEN_BETRIEBSARTEN").OnColumn("BETRIEBSARTEN_ID");

            Create.Table("FM_KONTROLLEN_BETRIEBSARTEN")
                .WithColumn("FM_KONTROLLEN_ID").AsString(32)
                .WithColumn("BETRIEBSARTEN_ID").AsString(32);
            Create.Index("IX_FM_KONTR_BETR_ARTEN_KONTR_ID").OnTable("FM_KONTROLLEN_BETRIEBSARTEN").OnColumn("FM_KONTROLLEN_ID");
            Create.Index("IX_FM_KONTR_BTR_ART_BTR_ART_ID").OnTable("FM_KONTROLLEN_BETRIEBSARTEN").OnColumn("BETRIEBSARTEN_ID");

            Create.Table("TAM_KONTROLLEN_BETRIEBSARTEN")
                .WithColumn("TAM_KONTROLLEN_ID").AsString(32)
                .WithColumn("BETRIEBSARTEN_ID").AsString(32);
            Create.Index("IX_TAM_KONTR_BETR_ART_KONTR_ID").OnTable("TAM_KONTROLLEN_BETRIEBSARTEN").OnColumn("TAM_KONTROLLEN_ID");
            Create.Index("IX_TAM_KONTR_BTR_ART_BTR_ART_ID").OnTable("TAM_KONTROLLEN_BETRIEBSARTEN").OnColumn("BETRIEBSARTEN_ID");
            #endregion Create KONTROLLEN_BETRIEBSARTEN

            #region Create KONTROLLEN_BETRIEBSPERSONAL
            // Same rebuild for the BETRIEBSPERSONAL_ID links.
            Delete.Table("KONTROLLEN_BETRIEBSPERSONAL");

            Create.Table("LM_KONTROLLEN_BETRIEBSPERSONAL")
                .WithColumn("LM_KONTROLLEN_ID").AsString(32)
                .WithColumn("BETRIEBSPERSONAL_ID").AsString(32);
            Create.Index("IX_LM_KONTROLLEN_BPERSON_LMKID").OnTable("LM_KONTROLLEN_BETRIEBSPERSONAL").OnColumn("LM_KONTROLLEN_ID");
            Create.Index("IX_LM_KONTROLLEN_BPERSON_BPID").OnTable("LM_KONTROLLEN_BETRIEBSPERSONAL").OnColumn("BETRIEBSPERSONAL_ID");

            Create.Table("FM_KONTROLLEN_BETRIEBSPERSONAL")
                .WithColumn("FM_KONTROLLEN_ID").AsString(32)
                .WithColumn("BETRIEBSPERSONAL_ID").AsString(32);
            Create.Index("IX_FM_KONTROLLEN_BPERSON_LMKID").OnTable("FM_KONTROLLEN_BETRIEBSPERSONAL").OnColumn("FM_KONTROLLEN_ID");
            Create.Index("IX_FM_KONTROLLEN_BPERSON_BPID").OnTable("FM_KONTROLLEN_BETRIEBSPERSONAL").OnColumn("BETRIEBSPERSONAL_ID");

            Create.Table("TAM_KONTROLLEN_BETRIEBSPERSONAL")
                .WithColumn("TAM_KONTROLLEN_ID").AsString(32)
                .WithColumn("BETRIEBSPERSONAL_ID").AsString(32);
            Create.Index("IX_TAM_KONTROLLEN_BPERSO_TAMKID").OnTable("TAM_KONTROLLEN_BETRIEBSPERSONAL").OnColumn("TAM_KONTROLLEN_ID");
            Create.Index("IX_TAM_KONTROLLEN_BPERSO_BPID").OnTable("TAM_KONTROLLEN_BETRIEBSPERSONAL").OnColumn("BETRIEBSPERSONAL_ID");
            #endregion Create KONTROLLEN_BETRIEBSPERSONAL

            #region Create KONTROLLEN_CAT_MERKB
            // Same rebuild for the CAT_MERKBLAETTER_ID links; the indexes use numbered _1 and _2
            // suffixes.
            Delete.Table("KONTROLLEN_CAT_MERKB");

            Create.Table("LM_KONTROLLEN_CAT_MERKB")
                .WithColumn("LM_KONTROLLEN_ID").AsString(32)
                .WithColumn("CAT_MERKBLAETTER_ID").AsString(32);
            Create.Index("IX_LM_KONTROLLEN_CAT_MERKB_1").OnTable("LM_KONTROLLEN_CAT_MERKB").OnColumn("LM_KONTROLLEN_ID");
            Create.Index("IX_LM_KONTROLLEN_CAT_MERKB_2").OnTable("LM_KONTROLLEN_CAT_MERKB").OnColumn("CAT_MERKBLAETTER_ID");

            Create.Table("FM_KONTROLLEN_CAT_MERKB")
                .WithColumn("FM_KONTROLLEN_ID").AsString(32)
                .WithColumn("CAT_MERKBLAETTER_ID").AsString(32);
            Create.Index("IX_FM_KONTROLLEN_CAT_MERKB_1").OnTable("FM_KONTROLLEN_CAT_MERKB").OnColumn("FM_KONTROLLEN_ID");
            Create.Index("IX_FM_KONTROLLEN_CAT_MERKB_2").OnTable("FM_KONTROLLEN_CAT_MERKB").OnColumn("CAT_MERKBLAETTER_ID");

            Create.Table("TAM_KONTROLLEN_CAT_MERKB")
                .WithColumn("TAM_KONTROLLEN_ID").AsString(32)
                .WithColumn("CAT_MERKBLAETTER_ID").AsString(32);
            Create.Index("IX_TAM_KONTROLLEN_CAT_MERKB_1").OnTable("TAM_KONTROLLEN_CAT_MERKB").OnColumn("TAM_KONTROLLEN_ID");
            Create.Index("IX_TAM_KONTROLLEN_CAT_MERKB_2").OnTable("TAM_KONTROLLEN_CAT_MERKB").OnColumn("CAT_MERKBLAETTER_ID");
            #endregion Create KONTROLLEN_CAT_MERKB

            #region Create KONTROLLEN_CAT_BEPER
            // Same rebuild for the CAT_BEHOERDEN_PERSONAL_ID links.
            Delete.Table("KONTROLLEN_CAT_BEPER");

            Create.Table("LM_KONTROLLEN_CAT_BEPER")
                .WithColumn("LM_KONTROLLEN_ID").AsString(32)
                .WithColumn("CAT_BEHOERDEN_PERSONAL_ID").AsString(32);
            Create.Index("IX_LM_KONTROLLEN_CAT_BEPER_1").OnTable("LM_KONTROLLEN_CAT_BEPER").OnColumn("LM_KONTROLLEN_ID");
            Create.Index("IX_LM_KONTROLLEN_CAT_BEPER_2").OnTable("LM_KONTROLLEN_CAT_BEPER").OnColumn("CAT_BEHOERDEN_PERSONAL_ID");

            Create.Table("FM_KONTROLLEN_CAT_BEPER")
                .WithColumn("FM_KONTROLLEN_ID").AsString(32)
                .WithColumn("CAT_BEHOERDEN_PERSONAL_ID").AsString(32);
            Create.Index("IX_FM_KONTROLLEN_CAT_BEPER_1").OnTable("FM_KONTROLLEN_CAT_BEPER").OnColumn("FM_KONTROLLEN_ID");
            Create.Index("IX_FM_KONTROLLEN_CAT_BEPER_2").OnTable("FM_KONTROLLEN_CAT_BEPER").OnColumn("CAT_BEHOERDEN_PERSONAL_ID");

            Create.Table("TAM_KONTROLLEN_CAT_BEPER")
                .WithColumn("TAM_KONTROLLEN_ID").AsString(32)
                .WithColumn("CAT_BEHOERDEN_PERSONAL_ID").AsString(32);
            Create.Index("IX_TAM_KONTROLLEN_CAT_BEPER_1").OnTable("TAM_KONTROLLEN_CAT_BEPER").OnColumn("TAM_KONTROLLEN_ID");
            Create.Index("IX_TAM_KONTROLLEN_CAT_BEPER_2").OnTable("TAM_KONTROLLEN_CAT_BEPER").OnColumn("CAT_BEHOERDEN_PERSONAL_ID");
            #endregion Create KONTROLLEN_CAT_BEPER

            #region Create KONTROLLEN_CAT_K_SCHWERPKTE
            Delete.Table("KONTROLLEN_CAT_K_SCHWERPKTE");

            // The LM_ table regains its own column name CAT_LMK_SCHWERPUNKTE_ID, while the FM_ and
            // TAM_ tables use CAT_K_SCHWERPUNKTE_ID, the same split Up read from.
            Create.Table("LM_KONTROLLEN_CAT_LMKSCHW")
                .WithColumn("LM_KONTROLLEN_ID").AsString(32)
                .WithColumn("CAT_LMK_SCHWERPUNKTE_ID").AsString(32);
            Create.Index("IX_LM_KONTROLLEN_CAT_LMKS_1").OnTable("LM_KONTROLLEN_CAT_LMKSCHW").OnColumn("LM_KONTROLLEN_ID");
            Create.Index("IX_LM_KONTROLLEN_CAT_LMKS_2").OnTable("LM_KONTROLLEN_CAT_LMKSCHW").OnColumn("CAT_LMK_SCHWERPUNKTE_ID");

            Create.Table("FM_KONTROLLEN_CAT_KSCHW")
                .WithColumn("FM_KONTROLLEN_ID").AsString(32)
                .WithColumn("CAT_K_SCHWERPUNKTE_ID").AsString(32);
            Create.Index("IX_FM_KONTROLLEN_CAT_KS_1").OnTable("FM_KONTROLLEN_CAT_KSCHW").OnColumn("FM_KONTROLLEN_ID");
            Create.Index("IX_FM_KONTROLLEN_CAT_KS_2").OnTable("FM_KONTROLLEN_CAT_KSCHW").OnColumn("CAT_K_SCHWERPUNKTE_ID");

            Create.Table("TAM_KONTROLLEN_CAT_KSCHW")
                .WithColumn("TAM_KONTROLLEN_ID").AsString(32)
                .WithColumn("CAT_K_SCHWERPUNKTE_ID").AsString(32);
            Create.Index("IX_TAM_KONTROLLEN_CAT_KS_1").OnTable("TAM_KONTROLLEN_CAT_KSCHW").OnColumn("TAM_KONTROLLEN_ID");
            Create.Index("IX_TAM_KONTROLLEN_CAT_KS_2").OnTable("TAM_KONTROLLEN_CAT_KSCHW").OnColumn("CAT_K_SCHWERPUNKTE_ID");
            #endregion Create KONTROLLEN_CAT_K_SCHWERPKTE

            // FMK_KONTROLLBEREICHE
            Alter.Table("FMK_KONTROLLBEREICHE")
                .AddColumn("FM_KONTROLLEN_ID").AsString(32);

            // Restores FM_KONTROLLEN_ID from KONTROLLEN_ID row by row; this must run after the
            // AddColumn above and before KONTROLLEN_ID is deleted below. The procedure that
            // follows is switched back to filtering on FM_KONTROLLEN_ID, so after it runs nothing
            // in it refers to KONTROLLEN_ID.
            Execute.Sql("UPDATE FMK_KONTROLLBEREICHE SET FM_KONTROLLEN_ID = KONTROLLEN_ID");

            // Procedure DELETE_KK_POSITIONEN_BY_FMK
            Execute.Sql("RECREATE PROCEDURE DELETE_KK_POSITIONEN_BY_FMK ( " +
                "FMK_ID VARCHAR(32)" +
                ") " +
                "AS " +
                "BEGIN " +
                "DELETE FROM " +
                "KENNZ_KONTROLL_POSITIONEN " +
                "WHERE " +
                "KENNZ_KONTROLL_POSITIONEN.KONTROLL_PUNKT_ID IN (" +
                "SELECT " +
                "FMK_KONTROLLPUNKTE.ID " +
                "from " +
                "FMK_KONTROLLPUNKTE " +
                "join FMK_KONTROLLBEREICHE on FMK_KONTROLLBEREICHE.ID = FMK_KONTROLLPUNKTE.FMK_KONTROLLBEREICHE_ID " +
                "WHERE " +
                "FMK_KONTROLLBEREICHE.FM_KONTROLLEN_ID = :FMK_ID" +
                "); " +
                "END");


            // Spalte KONTROLLEN_ID entfernen
            Delete.Index("IX_FMK_KONTR_BEREICHE_KONTR_ID").OnTable("FMK_KONTROLLBEREICHE").OnColumn("KONTROLLEN_ID");
            // The index on KONTROLLEN_ID is removed just above because it depends on the column,
            // and the procedure no longer uses the column, so it can be dropped.
            Delete.Column("KONTROLLEN_ID").FromTable("FMK_KONTROLLBEREICHE");
            // The freed index name goes back onto FM_KONTROLLEN_ID, the column it covered before
            // Up ran.
            Create.Index("IX_FMK_KONTR_BEREICHE_KONTR_ID").OnTable("FMK_KONTROLLBEREICHE").OnColumn("FM_KONTROLLEN_ID");


            // LMK_KONTROLLBEREICHE
            Rename.Column("KONTROLLEN_ID").OnTable("LMK_KONTROLLBEREICHE").To("LM_KONTROLLEN_ID");

            // TAMK_KONTROLLBEREICHE
            Rename.Column("KONTROLLEN_ID").OnTable("TAMK_KONTROLLBEREICHE").To("TAM_KONTROLLEN_ID");

            // Risikobewertung
            Delete.Index("IX_RISIKO_BEW_K_ID").OnTable("RISIKO_BEWERTUNGEN").OnColumn("KONTROLLEN_ID");
            // The LMK_ and TAMK_ renames above need no index work, since Up added no index for
            // those columns.
            Rename.Column("KONTROLLEN_ID").OnTable("RISIKO_BEWERTUNGEN").To("LM_KONTROLLEN_ID");
            #region PPLAN_POS_SND sometimes not created
            // PROBENPLAN_POSITIONEN
            Create.Table("PROBENPLAN_POSITIONEN")
                .WithColumn("ID")
                .AsString(32)
                .PrimaryKey()
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime()
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("STATE").AsInt16()
                .WithColumn("TRANSMISSION_DATE").AsDateTime()
                .WithColumn("STATE_TEXT").AsString(128)
                .WithColumn("CAT_PROBENARTEN_ID").AsString(32)
                .WithColumn("CAT_PRODUKTARTEN_ID").AsString(32)
                .WithColumn("CAT_GEBINDE_ID").AsString(32)
                .WithColumn("CAT_EINHEITEN_ID").AsString(32)
                .WithColumn("CAT_ANLIEFERORTE_ID").AsString(32)
                .WithColumn("EXTERNALID").AsString(32)
                .WithColumn("NUMMER_EXTERN").AsString(48)
                .WithColumn("NUMMER_INTERN").AsString(48)
                .WithColumn("PROJEKT_NUMMER").AsString(48)
                .WithColumn("PROJEKT_BEZ").AsString(48)
                .WithColumn("BEZEICHNUNG").AsString(64)
                .WithColumn("ZUSATZ_BEZ").AsString(64)
                .WithColumn("BEMERKUNG").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20")
                .WithColumn("AMOUNT").AsInt16()
                .WithColumn("PUMFANG_ANZAHL").AsInt32()
                .WithColumn("PUMFANG_MENGE").AsDouble()
                .WithColumn("ENTNAHME_ZR_VON").AsDateTime()
                .WithColumn("ENTNAHME_ZR_BIS").AsDateTime()
                .WithColumn("ANLIEFER_ZR_VON").AsDateTime()
                .WithColumn("ANLIEFER_ZR_BIS").AsDateTime()
                .WithColumn("LABOR_ADV_KENNUNG").AsString(32)
                .WithColumn("LABOR_BEZ").AsString(64)
                .WithColumn("LABOR_BEARBEITER").AsString(64)
                .WithColumn("LABOR_AZGZ").AsString(32)
                .WithColumn("UEBERWACHER").AsString(128);
            
            // LM_PROBENPLAN_POSITIONEN
            Delete.Table("LM_PROBENPLAN_POSITIONEN");

            // FM_PROBENPLAN_POSITIONEN
            Delete.Table("FM_PROBENPLAN_POSITIONEN");

            // PPLAN_POS_CAT_FM_ARTEN
            Delete.Table("PPLAN_POS_CAT_FM_ARTEN");

            // PPLAN_POS_CAT_UAUFTRAEGE
            Delete.Table("PPLAN_POS_CAT_UAUFTRAEGE");

            // PPLAN_POS_CAT_P_SCHWERPUNKTE
            Delete.Table("PPLAN_POS_CAT_P_SCHWERPUNKTE");

            // PPLAN_POS_CAT_LMP_SCHWERPUNKTE is rebuilt with two columns and no indexes.
            // PROBENPLAN_POSITIONEN above is created empty, with BEMERKUNG as a text BLOB rather
            // than VARCHAR(4000), and LM_PROBENPLAN_POSITIONEN and FM_PROBENPLAN_POSITIONEN are
            // dropped with their rows.
            Create.Table("PPLAN_POS_CAT_LMP_SCHWERPUNKTE")
                .WithColumn("PROBENPLAN_POSITIONEN_ID").AsString(32)
                .WithColumn("CAT_LMP_SCHWERPUNKTE_ID").AsString(32);
            #endregion PPLAN_POS_SND sometimes not created

            #region Fn- und BA-Katalogkategorien
            // The catalog category tables are dropped last, and their named primary keys and
            // indexes go with them.
            Delete.Table("CAT_FUTTERMITTELARTEN_KATEGORIE");
            Delete.Table("CAT_BETRIEBSARTEN_KATEGORIE");
            #endregion Fn- und BA-Katalogkategorien
        }
    }
}
