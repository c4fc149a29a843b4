/*
 * Schema changes for FluentMigrator: Up adds columns to three existing tables, creates five new
 * tables and adds indexes, and Down takes those changes back so the schema returns to its previous
 * state. The runner calls Up or Down depending on the version number in the attribute below. The
 * two methods must stay symmetric: whatever Up adds, Down has to remove, or a rollback leaves
 * columns or tables behind and running Up again collides with them. Two of the new tables hold
 * records of their own, while three link FM_PROBENAHMEN rows to other rows by pairs of
 * 32-character string IDs.
 */
using System;
using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// The number is the migration's version. The runner applies migrations in ascending version
    /// order and records each applied number, so changing it makes the runner treat this class as a
    /// new, unapplied migration.
    /// </summary>
    [Migration(20140513135100)]
    public class Migration_20140513135100 : FluentMigrator.Migration
    {
        /// <summary>
        /// Steps run in the order written. No foreign keys are declared, so the new tables could be
        /// created in any order among themselves. The FM_PROBENAHMEN_BEZUGSQUELLEN indexes near the
        /// end depend on that table already existing.
        /// </summary>
        public override void Up()
        {
            // The new column stays nullable, as rows already in the table have no value for it, and
            // gets its own index below. The Down method drops that index before it drops the column.
            Alter.Table("SORTIMENTS_POSITIONEN").AddColumn("CAT_FUTTERMITTELARTEN_ID").AsString(32);
            // Down drops this index by this exact name, so renaming it here requires the same
            // change there; the same holds for every named index in this method.
            Create.Index("IX_SORTIMENTS_POSITIONEN_CFID").OnTable("SORTIMENTS_POSITIONEN").OnColumn("CAT_FUTTERMITTELARTEN_ID");

            //CORE.BETRIEBE
            Alter.Table("BETRIEBE")
                .AddColumn("KREIS").AsString(128)
                .AddColumn("KFZKZ").AsString(10);

            //FM_PROBENAHMEN
            Alter.Table("FM_PROBENAHMEN")
                .AddColumn("VERANTWORTLICHERVORNAME").AsString(128)
                .AddColumn("VERANTWORTLICHERNACHNAME").AsString(128)
                .AddColumn("LABOR_NR").AsString(50)
                .AddColumn("EXTENDED_PROPERTIES").AsCustom("BLOB SUB_TYPE  BINARY SEGMENT SIZE 1024")
                .AddColumn("ENDE_DATUM").AsDateTime()
                .AddColumn("VERANTWORTLICHER_ID").AsString(32)
                .AddColumn("NACHPROBE_ZU_NR").AsString(50)
                .AddColumn("CAT_FUTTERMITTEL_ART_ID").AsString(32)
                .AddColumn("PARTIE_ID").AsString(128)
                .AddColumn("CAT_INVERKEHRBRINGERARTEN_ID").AsString(32)
                .AddColumn("CAT_FUTTERMITTELFORMEN_ID").AsString(32)
                .AddColumn("CAT_HERKUNFT_ID").AsString(32)
                .AddColumn("CAT_LAENDER_ID").AsString(32)
                .AddColumn("IS_OEKO_FUTTERMITTEL").AsInt16()
                .AddColumn("HERSTELLUNG_DATUM").AsDateTime()
                .AddColumn("LIEFER_DATUM").AsDateTime()
                .AddColumn("LIEFER_NR").AsString(128)
                .AddColumn("CAT_LIEFERNACHWEISARTEN_ID").AsString(32)
                .AddColumn("CAT_HALTBARKEITSARTEN_ID").AsString(32)
                .AddColumn("HALTBARKEIT").AsString(128)
                .AddColumn("ENTNAHME_ORT").AsString(255)
                .AddColumn("CAT_ENTNAHMEPLATZ_ID").AsString(32)
                .AddColumn("CAT_VERSCHLUSSARTEN_ID").AsString(32)
                .AddColumn("CAT_GEBINDE_ID").AsString(32)
                .AddColumn("BEPROBT_MENGE").AsDouble()
                .AddColumn("BEPROBT_ANZAHL").AsDouble()
                .AddColumn("BEPROBT_CAT_GEBINDE_ID").AsString(32)
                .AddColumn("BEPROBT_CAT_EINHEITEN_ID").AsString(32)
                .AddColumn("BEPROBT_IS_CA").AsInt16()
                .AddColumn("BEPROBT_GESAMT").AsString(128)
                .AddColumn("VORGEFUNDEN_MENGE").AsDouble()
                .AddColumn("VORGEFUNDEN_ANZAHL").AsDouble()
                .AddColumn("VORGEFUNDEN_CAT_GEBINDE_ID").AsString(32)
                .AddColumn("VORGEFUNDEN_CAT_EINHEITEN_ID").AsString(32)
                .AddColumn("VORGEFUNDEN_IS_CA").AsInt16()
                .AddColumn("VORGEFUNDEN_GESAMT").AsString(128)
                .AddColumn("GELIEFERT_MENGE").AsDouble()
                .AddColumn("GELIEFERT_ANZAHL").AsDouble()
                .AddColumn("GELIEFERT_CAT_GEBINDE_ID").AsString(32)
                .AddColumn("GELIEFERT_CAT_EINHEITEN_ID").AsString(32)
                .AddColumn("GELIEFERT_IS_CA").AsInt16()
                .AddColumn("GELIEFERT_GESAMT").AsString(128)
                .AddColumn("VERSAND_DATUM").AsDateTime()
                .AddColumn("VERSAND_TEMPERATUR").AsDouble()
                .AddColumn("CAT_VERSANDARTEN_ID").AsString(32)
                .AddColumn("LOGGER_NR").AsString(128)
                .AddColumn("CAT_LAGER_ID").AsString(32)
                .AddColumn("LABOR_ID").AsString(32)
                .AddColumn("LABOR_ADV_KENNUNG").AsString(32)
                .AddColumn("LABOR_BEZ").AsString(255)
                .AddColumn("LABOR_SACHGEBIET").AsString(255)
                .AddColumn("PROBENPLAN_ID").AsString(32)
                .AddColumn("PROBEN_NR_EXTERN").AsString(20)
                .AddColumn("PROBENPLAN_BEZ").AsString(128)
                .AddColumn("PROBENPLAN_ZUSATZ_BEZ").AsString(128)
                .AddColumn("CAT_KENNZEICHNUNG_ID").AsString(32);

            //UNTERSUCHUNGSAUFTRAEGE
            Create.Table("UNTERSUCHUNGSAUFTRAEGE")
                    .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                    .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                    .WithColumn("CREATED_ON").AsDateTime()
                    .WithColumn("UPDATED_ON").AsDateTime()
                    .WithColumn("CAT_UNTERSUCHUNGSAUFTRAG_ID").AsString(32).NotNullable()
                    .WithColumn("CAT_EINHEITEN_ID").AsString(32)
                    .WithColumn("CAT_BEZUGSMASSEINHEIT_ID").AsString(32)
                    .WithColumn("DEKLARIERTER_WERT").AsString(64)
                    .WithColumn("BEMERKUNG").AsString(1000);

            // DELETED is filled with 0 when an insert leaves it out, as in FM_EINMISCHQUOTEN
            // below. CAT_UNTERSUCHUNGSAUFTRAG_ID is the only non-key column in this table that
            // must be filled.
            Create.Index("IX_UNTERSUCHUNGSAUFTRAEGE_ID").OnTable("UNTERSUCHUNGSAUFTRAEGE").OnColumn("ID");

            //FM_PROBENAHMEN_UAUFTRAEGE
            Create.Table("FM_PROBENAHMEN_UAUFTRAEGE")
                    .WithColumn("FM_PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
                    .WithColumn("UNTERSUCHUNGSAUFTRAG_ID").AsString(32).NotNullable().PrimaryKey();

            // Both columns carry PrimaryKey(), which FluentMigrator combines into one composite
            // key. A pair such as (P1, U1) can therefore appear only once, while P1 may still pair
            // with U2. The two indexes let lookups start from either column alone.
            Create.Index("IX_FM_PROB_UAUFTRAEGE_FMPROB_ID").OnTable("FM_PROBENAHMEN_UAUFTRAEGE").OnColumn("FM_PROBENAHMEN_ID");
            Create.Index("IX_FM_PROB_UAUFTRAEGE_UAUFTR_ID").OnTable("FM_PROBENAHMEN_UAUFTRAEGE").OnColumn("UNTERSUCHUNGSAUFTRAG_ID");

            //FM_EINMISCHQUOTEN
            Create.Table("FM_EINMISCHQUOTEN")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime()
                .WithColumn("CAT_TIERARTEN_ID").AsString(32)
                .WithColumn("QUOTE").AsDouble();

            // Rows here are tied to FM_PROBENAHMEN only through the link table created next; this
            // table itself holds no reference to a sample.
            Create.Index("IX_EINMISCHQUOTEN_ID").OnTable("FM_EINMISCHQUOTEN").OnColumn("ID");

            //FM_PROBENAHMEN_EINMISCHQUOTEN
            Create.Table("FM_PROBENAHMEN_EINMISCHQUOTEN")
                .WithColumn("FM_PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey("PF_FM_PROBENAHME_EINMISCHQUOTE")
                .WithColumn("EINMISCHQUOTEN_ID").AsString(32).NotNullable().PrimaryKey();

            // Same two-column key and two-index layout as the other link tables, except that the
            // key constraint gets an explicit name through the PrimaryKey argument on the first
            // column.
            Create.Index("IX_FM_PROB_QUOTEN_FMPROB_ID").OnTable("FM_PROBENAHMEN_EINMISCHQUOTEN").OnColumn("FM_PROBENAHMEN_ID");
            Create.Index("IX_FM_PROB_QUOTEN_QUOTEN_ID").OnTable("FM_PROBENAHMEN_EINMISCHQUOTEN").OnColumn("EINMISCHQUOTEN_ID");

            // FM_PROBENAHMEN_BEZUGSQUELLEN
            Create.Index("IX_FM_PROB_BEZQUELLEN_FMPROB_ID").OnTable("FM_PROBENAHMEN_BEZUGSQUELLEN").OnColumn("FM_PROBENAHMEN_ID");
            // Only indexes are created for FM_PROBENAHMEN_BEZUGSQUELLEN, because the table itself
            // is not created in this migration. Up stops with an error at this point if the table
            // does not already exist.
            Create.Index("IX_FM_PROB_BEZQUELLEN_QUOTEN_ID").OnTable("FM_PROBENAHMEN_BEZUGSQUELLEN").OnColumn("BEZUGSQUELLEN_ID");

            // FM_PROBENAHMEN_DOCUMENTS
            Create.Table("FM_PROBENAHMEN_DOCUMENTS")
                .WithColumn("FM_PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("ATTACHED_DOCUMENTS_ID").AsString(32).NotNullable().PrimaryKey();

            // Links FM_PROBENAHMEN rows to ATTACHED_DOCUMENTS_ID values with the same composite
            // key and per-column indexes as the other link tables.
            Create.Index("IX_FM_PROB_DOCUMENTS_FMPROB_ID").OnTable("FM_PROBENAHMEN_DOCUMENTS").OnColumn("FM_PROBENAHMEN_ID");
            Create.Index("IX_FM_PROB_DOCUMENTS_QUOTEN_ID").OnTable("FM_PROBENAHMEN_DOCUMENTS").OnColumn("ATTACHED_DOCUMENTS_ID");
        }

        /// <summary>
        /// Undoes Up in groups: the added columns first, then the new tables and the BEZUGSQUELLEN
        /// indexes, and the SORTIMENTS_POSITIONEN change last, where Up has it first. A rollback
        /// loses all rows in the new tables and all values in the new columns.
        /// </summary>
        public override void Down()
        {

            // BETRIEBE gets back exactly the shape it had before Up, with both added columns
            // removed.
            Delete.Column("KREIS").FromTable("BETRIEBE");
            Delete.Column("KFZKZ").FromTable("BETRIEBE");

            // Columns are dropped one statement at a time, in an order different from Up. None of
            // them depends on another, so the order within this list does not matter. A column
            // added to the Up list for FM_PROBENAHMEN must also get a line here.
            Delete.Column("VERANTWORTLICHERVORNAME").FromTable("FM_PROBENAHMEN");
            Delete.Column("VERANTWORTLICHERNACHNAME").FromTable("FM_PROBENAHMEN");
            // Up created EXTENDED_PROPERTIES with a custom type string that FluentMigrator writes
            // into the DDL unchanged, a Firebird-style blob declaration, so Up only runs against a
            // database that accepts that syntax. Dropping the column needs no type information.
            Delete.Column("EXTENDED_PROPERTIES").FromTable("FM_PROBENAHMEN");
            Delete.Column("ENDE_DATUM").FromTable("FM_PROBENAHMEN");
            Delete.Column("VERANTWORTLICHER_ID").FromTable("FM_PROBENAHMEN");
            Delete.Column("LABOR_NR").FromTable("FM_PROBENAHMEN");
            Delete.Column("NACHPROBE_ZU_NR").FromTable("FM_PROBENAHMEN");
            Delete.Column("CAT_FUTTERMITTEL_ART_ID").FromTable("FM_PROBENAHMEN");
            Delete.Column("CAT_INVERKEHRBRINGERARTEN_ID").FromTable("FM_PROBENAHMEN");
            Delete.Column("PARTIE_ID").FromTable("FM_PROBENAHMEN");
            Delete.Column("CAT_FUTTERMITTELFORMEN_ID").FromTable("FM_PROBENAHMEN");
            Delete.Column("CAT_HERKUNFT_ID").FromTable("FM_PROBENAHMEN");
            Delete.Column("CAT_LAENDER_ID").FromTable("FM_PROBENAHMEN");
            Delete.Column("IS_OEKO_FUTTERMITTEL").FromTable("FM_PROBENAHMEN");
            Delete.Column("HERSTELLUNG_DATUM").FromTable("FM_PROBENAHMEN");
            Delete.Column("LIEFER_DATUM").FromTable("FM_PROBENAHMEN");
            Delete.Column("LIEFER_NR").FromTable("FM_PROBENAHMEN");
            Delete.Column("CAT_LIEFERNACHWEISARTEN_ID").FromTable("FM_PROBENAHMEN");
            Delete.Column("CAT_HALTBARKEITSARTEN_ID").FromTable("FM_PROBENAHMEN");
            Delete.Column("HALTBARKEIT").FromTable("FM_PROBENAHMEN");
            Delete.Column("ENTNAHME_ORT").FromTable("FM_PROBENAHMEN");
            Delete.Column("CAT_ENTNAHMEPLATZ_ID").FromTable("FM_PROBENAHMEN");
            Delete.Column("CAT_VERSCHLUSSARTEN_ID").FromTable("FM_PROBENAHMEN");
            Delete.Column("CAT_GEBINDE_ID").FromTable("FM_PROBENAHMEN");
            Delete.Column("BEPROBT_MENGE").FromTable("FM_PROBENAHMEN");
            Delete.Column("BEPROBT_ANZAHL").FromTable("FM_PROBENAHMEN");
            Delete.Column("BEPROBT_CAT_GEBINDE_ID").FromTable("FM_PROBENAHMEN");
            Delete.Column("BEPROBT_CAT_EINHEITEN_ID").FromTable("FM_PROBENAHMEN");
            Delete.Column("BEPROBT_IS_CA").FromTable("FM_PROBENAHMEN");
            Delete.Column("BEPROBT_GESAMT").FromTable("FM_PROBENAHMEN");
            Delete.Column("VORGEFUNDEN_MENGE").FromTable("FM_PROBENAHMEN");
            Delete.Column("VORGEFUNDEN_ANZAHL").FromTable("FM_PROBENAHMEN");
            Delete.Column("VORGEFUNDEN_CAT_GEBINDE_ID").FromTable("FM_PROBENAHMEN");
            Delete.Column("VORGEFUNDEN_CAT_EINHEITEN_ID").FromTable("FM_PROBENAHMEN");
            Delete.Column("VORGEFUNDEN_IS_CA").FromTable("FM_PROBENAHMEN");
            Delete.Column("VORGEFUNDEN_GESAMT").FromTable("FM_PROBENAHMEN");
            Delete.Column("GELIEFERT_MENGE").FromTable("FM_PROBENAHMEN");
            Delete.Column("GELIEFERT_ANZAHL").FromTable("FM_PROBENAHMEN");
            Delete.Column("GELIEFERT_CAT_GEBINDE_ID").FromTable("FM_PROBENAHMEN");
            Delete.Column("GELIEFERT_CAT_EINHEITEN_ID").FromTable("FM_PROBENAHMEN");
            Delete.Column("GELIEFERT_IS_CA").FromTable("FM_PROBENAHMEN");
            Delete.Column("GELIEFERT_GESAMT").FromTable("FM_PROBENAHMEN");
            Delete.Column("VERSAND_DATUM").FromTable("FM_PROBENAHMEN");
            Delete.Column("VERSAND_TEMPERATUR").FromTable("FM_PROBENAHMEN");
            Delete.Column("CAT_VERSANDARTEN_ID").FromTable("FM_PROBENAHMEN");
            Delete.Column("LOGGER_NR").FromTable("FM_PROBENAHMEN");
            Delete.Column("CAT_LAGER_ID").FromTable("FM_PROBENAHMEN");
            Delete.Column("LABOR_ID").FromTable("FM_PROBENAHMEN");
            Delete.Column("LABOR_ADV_KENNUNG").FromTable("FM_PROBENAHMEN");
            Delete.Column("LABOR_BEZ").FromTable("FM_PROBENAHMEN");
            Delete.Column("LABOR_SACHGEBIET").FromTable("FM_PROBENAHMEN");
            Delete.Column("PROBENPLAN_ID").FromTable("FM_PROBENAHMEN");
            Delete.Column("PROBEN_NR_EXTERN").FromTable("FM_PROBENAHMEN");
            Delete.Column("PROBENPLAN_BEZ").FromTable("FM_PROBENAHMEN");
            Delete.Column("PROBENPLAN_ZUSATZ_BEZ").FromTable("FM_PROBENAHMEN");
            Delete.Column("CAT_KENNZEICHNUNG_ID").FromTable("FM_PROBENAHMEN");

            // Dropping a table also removes its primary key and the indexes Up created on it. That
            // is why no Delete.Index calls come before these table drops.
            Delete.Table("UNTERSUCHUNGSAUFTRAEGE");
            Delete.Table("FM_PROBENAHMEN_UAUFTRAEGE");
            Delete.Table("FM_EINMISCHQUOTEN");
            Delete.Table("FM_PROBENAHMEN_EINMISCHQUOTEN");
            // FM_PROBENAHMEN_BEZUGSQUELLEN was not created by Up, so it stays in place, and only
            // the two indexes Up added to it are removed here.
            Delete.Index("IX_FM_PROB_BEZQUELLEN_FMPROB_ID").OnTable("FM_PROBENAHMEN_BEZUGSQUELLEN");
            Delete.Index("IX_FM_PROB_BEZQUELLEN_QUOTEN_ID").OnTable("FM_PROBENAHMEN_BEZUGSQUELLEN");
            Delete.Table("FM_PROBENAHMEN_DOCUMENTS");

            Delete.Index("IX_SORTIMENTS_POSITIONEN_CFID").OnTable("SORTIMENTS_POSITIONEN");
            Delete.Column("CAT_FUTTERMITTELARTEN_ID").FromTable("SORTIMENTS_POSITIONEN");
        }
    }
}
