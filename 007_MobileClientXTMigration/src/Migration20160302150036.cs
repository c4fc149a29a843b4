/*
 * Builds the storage for NRKP sampling records in one Up step. It creates a wide NRKP_PROBENAHMEN
 * table with four single-column indexes, an NRKP_MATERIAL table, and a stored procedure that
 * deletes one material row by ID. It also creates two link tables that pair PROBENAHMEN_ID values
 * with material IDs and with C_STOFFGRUPPE_ID values. No foreign keys are declared, so the
 * database does not check any *_ID column, each of which is a plain 32-character string. Down is
 * empty, so rolling back this version removes nothing.
 */
using System;
using System.Linq;
using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// FluentMigrator orders migrations by this number, so 20160215173300 is applied before this
    /// one because it is smaller. Changing the number changes that order and whether an existing
    /// database already counts this migration as applied.
    /// </summary>
    [Migration(20160302150036)]
    public class Migration20160302150036 : FluentMigrator.Migration
    {
#region Properties

#endregion

        /// <summary>
        /// Upgrades a model.
        /// </summary>
        public override void Up()
        {
            // Only ID, STATE and START_TIME reject nulls, and DELETED defaults to 0 when an insert
            // omits it. The AsCustom columns use Firebird blob types: text for the remark-style
            // columns and binary for EXTENDED_PROPERTIES.
            Create.Table("NRKP_PROBENAHMEN")
                  .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                  .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                  .WithColumn("CREATED_ON").AsDateTime()
                  .WithColumn("UPDATED_ON").AsDateTime()
                  .WithColumn("STATE").AsInt16().NotNullable()
                  .WithColumn("STATE_TEXT").AsString(128)
                  .WithColumn("TRANSMISSION_DATE").AsDateTime()
                  .WithColumn("BEZEICHNUNG").AsString(256)
                  .WithColumn("BETRIEBE_ID").AsString(32)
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
                  .WithColumn("C_TIERART_ID").AsString(32)
                  .WithColumn("C_PROBENAHME_ORT_ID").AsString(32)
                  .WithColumn("TIERHALTER_BQ_ID").AsString(32)
                  .WithColumn("EXT_PROBEN_KENNUNG").AsString(64)
                  .WithColumn("C_EXTERNEPROBENKENNUNG_ID").AsString(32)
                  .WithColumn("C_GESCHLECHT_ID").AsString(32)
                  .WithColumn("IS_TRAECHTIG").AsInt16()
                  .WithColumn("C_HALTUNGSFORM_WILD_ID").AsString(32)
                  .WithColumn("C_HALTUNGSFORM_GEFLUEGEL_ID").AsString(32)
                  .WithColumn("TIERALTER").AsInt32()
                  .WithColumn("C_ENTNAHMEPLATZ_ID").AsString(32)
                  .WithColumn("KUEHLTEMPERATUR").AsDouble()
                  .WithColumn("KERNTEMPERATUR").AsDouble()
                  .WithColumn("C_VERARBEITUNG_ID").AsString(32)
                  .WithColumn("C_VERPACKUNG_ID").AsString(32)
                  .WithColumn("LIEFER_DATUM").AsString(128)
                  .WithColumn("RECHNUNG_DATUM").AsString(128)
                  .WithColumn("HERSTELLUNG_DATUM").AsString(128)
                  .WithColumn("C_LAND_ID").AsString(32)
                  .WithColumn("C_POSTLEITZAHL_ID").AsString(32)
                  .WithColumn("C_HERKUNFT_ID").AsString(32)
                  .WithColumn("C_ZUS_MC_ANGABEN_ID").AsString(32);

            // These single-column indexes cover DELETED, NR, BETRIEBE_ID and STATE. None of them
            // is unique, so duplicate numbers in NR are accepted.
            Create.Index("IX_NRKP_P_DELETED")
                  .OnTable("NRKP_PROBENAHMEN")
                  .OnColumn("DELETED");

            Create.Index("IX_NRKP_P_NUMMER")
                  .OnTable("NRKP_PROBENAHMEN")
                  .OnColumn("NR");

            Create.Index("IX_NRKP_P_BETRIEBE_ID")
                  .OnTable("NRKP_PROBENAHMEN")
                  .OnColumn("BETRIEBE_ID");

            Create.Index("IX_NRKP_P_STATE")
                  .OnTable("NRKP_PROBENAHMEN")
                  .OnColumn("STATE");

            // Material rows carry their own ID and soft-delete flag but no reference to a sample,
            // so they are tied to samples only through PROBENAHMEN_NRKP_MATERIAL.
            Create.Table("NRKP_MATERIAL")
                  .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                  .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                  .WithColumn("CREATED_ON").AsDateTime()
                  .WithColumn("UPDATED_ON").AsDateTime()
                  .WithColumn("CAT_MATERIAL_ID").AsString(32)
                  .WithColumn("ANZAHL").AsDouble()
                  .WithColumn("C_GEBINDE_ID").AsString(32)
                  .WithColumn("MENGE_CA").AsInt16()
                  .WithColumn("MENGE").AsDouble()
                  .WithColumn("C_EINHEIT_ID").AsString(32);

            Create.Index("IX_NRKP_MATERIAL_ID")
                  .OnTable("NRKP_MATERIAL")
                  .OnColumn("ID");

            // RECREATE drops any existing procedure of this name before creating it, so running
            // the statement twice does not fail. The procedure deletes only the NRKP_MATERIAL row
            // and leaves any link rows that still name that ID.
            Execute.Sql(                      
                "RECREATE PROCEDURE DELETE_NRKPMAT_BY_ID ( NRKPM_ID VARCHAR(32) )"
              + " AS"
              + " BEGIN"
              + " DELETE FROM NRKP_MATERIAL WHERE ID = :NRKPM_ID;"
              + " END");


            // Marking both columns as primary key makes one composite key. A given pair of sample
            // ID and material ID can therefore appear only once, while either ID may repeat with
            // other partners.
            Create.Table("PROBENAHMEN_NRKP_MATERIAL")
                  .WithColumn("PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
                  .WithColumn("NRKP_MATERIAL_ID").AsString(32).NotNullable().PrimaryKey();

            // Separate indexes on each column let lookups start from either the sample ID or the
            // material ID.
            Create.Index("IX_PROBENAHMEN_NRKP_M_P_ID")
                  .OnTable("PROBENAHMEN_NRKP_MATERIAL")
                  .OnColumn("PROBENAHMEN_ID");

            Create.Index("IX_PROBENAHMEN_NRKP_M_M_ID")
                  .OnTable("PROBENAHMEN_NRKP_MATERIAL")
                  .OnColumn("NRKP_MATERIAL_ID");

            // This link table follows the same composite-key pattern as the material link, so each
            // sample may list several C_STOFFGRUPPE_ID values but each pair only once.
            Create.Table("PROBENAHMEN_C_STOFFGRUPPEN")
                  .WithColumn("PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
                  .WithColumn("C_STOFFGRUPPE_ID").AsString(32).NotNullable().PrimaryKey();

            Create.Index("IX_PROBENAHMEN_NRKP_S_P_ID")
                  .OnTable("PROBENAHMEN_C_STOFFGRUPPEN")
                  .OnColumn("PROBENAHMEN_ID");

            Create.Index("IX_PROBENAHMEN_NRKP_S_S_ID")
                  .OnTable("PROBENAHMEN_C_STOFFGRUPPEN")
                  .OnColumn("C_STOFFGRUPPE_ID");

        }

        /// <summary>
        /// The method is empty, so migrating down past this version keeps all the tables, indexes
        /// and the procedure that Up created.
        /// </summary>
        public override void Down()
        {
            
        }
    }
}
