/*
 * Adds a plan-item schema in one versioned FluentMigrator step. Up creates two catalog tables, the
 * PROBENPLAN_POSITIONEN table and five two-column link tables that tie a plan item to catalog rows
 * or to BETRIEBE rows. It then gives LM_PROBENAHMEN a single plan-item reference column and
 * resizes two of its postal-code columns to 16 characters. Every key and reference column is a
 * 32-character string, so an id stored in one table fits the columns that point at it, but no
 * foreign keys are declared. Down removes what Up created, in reverse order.
 */
using System;
using System.Linq;
using FluentMigrator;
using FluentMigrator.Builders;
using MobileClientXT.Foundation;


/* -------------------------------------------------------------------------------
 * Foundation / Aenderungen 2011 
 * --------------------------------------------------------------------------------
 */
namespace MobileClientXT.Migration
{
    /// <summary>
    /// FluentMigrator records this number as the applied version and runs migrations in ascending
    /// order of it, so it must differ from every other migration's number.
    /// </summary>
    [FluentMigrator.Migration(20110815120830)]
    public class Migration_20110815120830 : FluentMigrator.Migration
    {
        /// <summary>
        /// Steps run in the written order: the new tables and their indexes first, then the changes
        /// to the existing LM_PROBENAHMEN table.
        /// </summary>
        public override void Up()
        {
            /* -----------------------------------
             * 1. Neue Tabellen
             * -----------------------------------
             */

            // CAT_LMP_SCHWERPUNKTE
            //
            this.Create.Table("CAT_LMP_SCHWERPUNKTE")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("CODE").AsString(128).NotNullable()                 /* NTD */
                .WithColumn("EXTERNALID").AsInt64().NotNullable()               /* System.Int64 / NTD */
                .WithColumn("POS").AsInt32().WithDefaultValue(-1)               /* System.Int32 */
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)            /* System.Int16 */
                .WithColumn("CREATED_ON").AsDateTime()                          /* date time */
                .WithColumn("UPDATED_ON").AsDateTime()                          /* date time */
            ;
            // The CODE index is left unnamed, so FluentMigrator derives its name, while the
            // EXTERNALID index is named explicitly. Neither index is declared unique, so the
            // database accepts repeated codes or external ids.
            this.Create.Index().OnTable("CAT_LMP_SCHWERPUNKTE").OnColumn("CODE");
            this.Create.Index("IX_CAT_LMP_SCHWERPUNKTE_EXID").OnTable("CAT_LMP_SCHWERPUNKTE").OnColumn("EXTERNALID");

            // CAT_ANLIEFERORTE
            //
            this.Create.Table("CAT_ANLIEFERORTE")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("CODE").AsString(128).NotNullable()                 /* NTD */
                .WithColumn("EXTERNALID").AsInt64().NotNullable()               /* System.Int64 / NTD */
                .WithColumn("POS").AsInt32().WithDefaultValue(-1)               /* System.Int32 */
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)            /* System.Int16 */
                .WithColumn("CREATED_ON").AsDateTime()                          /* date time */
                .WithColumn("UPDATED_ON").AsDateTime()                          /* date time */
            ;
            // This is the same index pair as for CAT_LMP_SCHWERPUNKTE: an unnamed non-unique index
            // on CODE and a named one on EXTERNALID.
            this.Create.Index().OnTable("CAT_ANLIEFERORTE").OnColumn("CODE");
            this.Create.Index("IX_CAT_ANLIEFERORTE_EXID").OnTable("CAT_ANLIEFERORTE").OnColumn("EXTERNALID");

            // Table: PROBENPLAN_POSITIONEN
            //
            this.Create.Table("PROBENPLAN_POSITIONEN").
                WithColumn("ID").AsString(32).PrimaryKey().
                WithColumn("CREATED_ON").AsDateTime().
                WithColumn("UPDATED_ON").AsDateTime().
                WithColumn("DELETED").AsInt16().WithDefaultValue(0).
                WithColumn("STATE").AsInt16().
                WithColumn("TRANSMISSION_DATE").AsDateTime().
                WithColumn("STATE_TEXT").AsString(128).
                /* links */
                WithColumn("CAT_PROBENARTEN_ID").AsString(32).
                WithColumn("CAT_PRODUKTARTEN_ID").AsString(32).
                WithColumn("CAT_GEBINDE_ID").AsString(32).
                WithColumn("CAT_EINHEITEN_ID").AsString(32).
                WithColumn("CAT_ANLIEFERORTE_ID").AsString(32).
                /* data */
                WithColumn("EXTERNALID").AsString(32).
                WithColumn("NUMMER_EXTERN").AsString(48).
                WithColumn("NUMMER_INTERN").AsString(48).
                WithColumn("PROJEKT_NUMMER").AsString(48).
                WithColumn("PROJEKT_BEZ").AsString(48).
                WithColumn("BEZEICHNUNG").AsString(64).
                WithColumn("ZUSATZ_BEZ").AsString(64).
                WithColumn("BEMERKUNG").AsCustom("VARCHAR(4000)").
                WithColumn("AMOUNT").AsInt16().
                WithColumn("PUMFANG_ANZAHL").AsInt32().                      /* Anzahl zu untersuchender Proben */
                WithColumn("PUMFANG_MENGE").AsDouble().                      /* Menge an entnehmenden Proben */
                WithColumn("ENTNAHME_ZR_VON").AsDateTime().
                WithColumn("ENTNAHME_ZR_BIS").AsDateTime().
                WithColumn("ANLIEFER_ZR_VON").AsDateTime().
                WithColumn("ANLIEFER_ZR_BIS").AsDateTime().
                WithColumn("LABOR_ADV_KENNUNG").AsString(32).
                WithColumn("LABOR_BEZ").AsString(64).
                WithColumn("LABOR_BEARBEITER").AsString(64).
                WithColumn("LABOR_AZGZ").AsString(32)
            ;

            // Only EXTERNALID is indexed here, and unlike the catalogs it is a 32-character string
            // rather than Int64. The five CAT_*_ID link columns get no index.
            this.Create.Index("IX_PROBENPLAN_POSITIONEN_EXID").OnTable("PROBENPLAN_POSITIONEN").OnColumn("EXTERNALID");


            // M:N

            this.Create.Table("PPLAN_POS_CAT_PRODUKTARTEN").
                WithColumn("PROBENPLAN_POSITIONEN_ID").AsString(32).
                WithColumn("CAT_PRODUKTARTEN_ID").AsString(32);

            // Each link table gets one index per column, so rows can be found from either the plan
            // item or the linked row. The tables have no primary key or unique constraint, so the
            // same pair can be stored twice.
            this.Create.Index("IX_PPLANPOS_CPROD_1").OnTable("PPLAN_POS_CAT_PRODUKTARTEN").OnColumn("PROBENPLAN_POSITIONEN_ID");
            this.Create.Index("IX_PPLANPOS_CPROD_2").OnTable("PPLAN_POS_CAT_PRODUKTARTEN").OnColumn("CAT_PRODUKTARTEN_ID");


            // Links plan items to CAT_LMP_SCHWERPUNKTE, which is created at the start of Up.
            this.Create.Table("PPLAN_POS_CAT_LMP_SCHWERPUNKTE").
                WithColumn("PROBENPLAN_POSITIONEN_ID").AsString(32).
                WithColumn("CAT_LMP_SCHWERPUNKTE_ID").AsString(32);

            this.Create.Index("IX_PPLANPOS_CPSCH_1").OnTable("PPLAN_POS_CAT_LMP_SCHWERPUNKTE").OnColumn("PROBENPLAN_POSITIONEN_ID");
            this.Create.Index("IX_PPLANPOS_CPSCH_2").OnTable("PPLAN_POS_CAT_LMP_SCHWERPUNKTE").OnColumn("CAT_LMP_SCHWERPUNKTE_ID");


            // CAT_BETRIEBSARTEN is not created in this migration. The link table only stores its
            // ids as strings, and nothing in the database checks that they exist.
            this.Create.Table("PPLAN_POS_CAT_BETRIEBSARTEN").
                WithColumn("PROBENPLAN_POSITIONEN_ID").AsString(32).
                WithColumn("CAT_BETRIEBSARTEN_ID").AsString(32);

            this.Create.Index("IX_PPLANPOS_CBTA_1").OnTable("PPLAN_POS_CAT_BETRIEBSARTEN").OnColumn("PROBENPLAN_POSITIONEN_ID");
            this.Create.Index("IX_PPLANPOS_CBTA_2").OnTable("PPLAN_POS_CAT_BETRIEBSARTEN").OnColumn("CAT_BETRIEBSARTEN_ID");

            // Same two-column layout as the other link tables, here pairing plan items with
            // CAT_UZIELE ids.
            this.Create.Table("PPLAN_POS_CAT_UZIELE").
                WithColumn("PROBENPLAN_POSITIONEN_ID").AsString(32).
                WithColumn("CAT_UZIELE_ID").AsString(32);

            this.Create.Index("IX_PPLANPOS_CUZI_1").OnTable("PPLAN_POS_CAT_UZIELE").OnColumn("PROBENPLAN_POSITIONEN_ID");
            this.Create.Index("IX_PPLANPOS_CUZI_2").OnTable("PPLAN_POS_CAT_UZIELE").OnColumn("CAT_UZIELE_ID");


            // pplanpos_kunden
            //
            this.Create.Table("PPLAN_POS_BETRIEBE").
                WithColumn("PROBENPLAN_POSITIONEN_ID").AsString(32).
                WithColumn("BETRIEBE_ID").AsString(32);

            // Links plan items to BETRIEBE rows. The index names spell out BETRIEBE instead of
            // using a short code like the catalog link tables.
            this.Create.Index("IX_PPLANPOS_BETRIEBE_1").OnTable("PPLAN_POS_BETRIEBE").OnColumn("PROBENPLAN_POSITIONEN_ID");
            this.Create.Index("IX_PPLANPOS_BETRIEBE_2").OnTable("PPLAN_POS_BETRIEBE").OnColumn("BETRIEBE_ID");


            /* -----------------------------------
             * 2. Anpassen der Tabellen
             * -----------------------------------
             */

            // LM_PROBENAHME
            //
            this.Alter.Table("LM_PROBENAHMEN").AddColumn("PROBENPLAN_POSITIONEN_ID").AsString(32);
            // Lets all samples that refer to one plan item be found through the new reference
            // column without scanning LM_PROBENAHMEN.
            this.Create.Index("IX_LM_PROBENAHMEN_PPOS_ID").OnTable("LM_PROBENAHMEN").OnColumn("PROBENPLAN_POSITIONEN_ID");

            // LM_PROBENAHMEN/BQ_POSTLEITZAHL
            //
            this.Alter.Column("BQ_POSTLEITZAHL").OnTable("LM_PROBENAHMEN").AsString(16);

            // LM_PROBENAHMEN/BTR_POSTLEITZAHL
            //
            this.Alter.Column("BTR_POSTLEITZAHL").OnTable("LM_PROBENAHMEN").AsString(16);
        }

        /// <summary>
        /// Work runs back to front: first the LM_PROBENAHMEN column, then the link tables, then
        /// PROBENPLAN_POSITIONEN and finally the two catalogs.
        /// </summary>
        public override void Down()
        {
            // The index goes first, so no index still refers to PROBENPLAN_POSITIONEN_ID when that
            // column is dropped on the next line.
            this.Delete.Index("IX_LM_PROBENAHMEN_PPOS_ID").OnTable("LM_PROBENAHMEN");
            this.Delete.Column("PROBENPLAN_POSITIONEN_ID").FromTable("LM_PROBENAHMEN");

            // Dropping a table also removes the indexes created on it, so the IX_PPLANPOS_*
            // indexes need no separate Delete.Index calls.
            this.Delete.Table("PPLAN_POS_BETRIEBE");
            this.Delete.Table("PPLAN_POS_CAT_UZIELE");
            this.Delete.Table("PPLAN_POS_CAT_BETRIEBSARTEN");
            this.Delete.Table("PPLAN_POS_CAT_LMP_SCHWERPUNKTE");
            this.Delete.Table("PPLAN_POS_CAT_PRODUKTARTEN");
            // The link tables are dropped before PROBENPLAN_POSITIONEN, reversing the creation
            // order. With no foreign keys declared, the database itself does not enforce this
            // order.
            this.Delete.Table("PROBENPLAN_POSITIONEN");
            this.Delete.Table("CAT_ANLIEFERORTE");
            this.Delete.Table("CAT_LMP_SCHWERPUNKTE");
        }

    }
}
