/*
 * Adds the table of sample plan positions (NRKP_PROBENPLAN_POSITIONEN) and two link tables that
 * attach substance groups and materials to a position. Up creates each table before the indexes
 * that cover it. Down is empty, so migrating below this version leaves all three tables in place.
 */
namespace MobileClientXT.Migration
{
    using FluentMigrator;

    /// <summary>
    /// FluentMigrator orders migrations by this number, so later migrations that alter these tables
    /// must carry higher numbers.
    /// </summary>
    [Migration(20160624163031)]
    public class Migration20160624163031 : Migration
    {
        public override void Up()
        {
            // Reference columns such as CAT_TIERART_ID are plain 32-character strings that match
            // the ID format. No foreign key constraint is declared, so the database does not check
            // them. DELETED starts at 0 for new rows, and BEMERKUNG uses a raw VARCHAR(4000) type
            // that is passed to the database as written.
            Create.Table("NRKP_PROBENPLAN_POSITIONEN")
                // Common columns
                .WithColumn("ID").AsString(32).PrimaryKey()
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime()
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("STATE").AsInt16()
                .WithColumn("TRANSMISSION_DATE").AsDateTime()
                .WithColumn("STATE_TEXT").AsString(128)

                // Fremdschlüsselbeziehungen
                .WithColumn("CAT_PROBENARTEN_ID").AsString(32)
                .WithColumn("CAT_GEBINDE_ID").AsString(32)
                .WithColumn("CAT_EINHEITEN_ID").AsString(32)
                .WithColumn("CAT_ANLIEFERORTE_ID").AsString(32)
                .WithColumn("CAT_PROBENAHME_ORT_ID").AsString(32)
                .WithColumn("CAT_TIERART_ID").AsString(32)
                // StoffGruppen & Material per Intersection ausgelagert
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

            // The index is not unique, so several positions may share one EXTERNALID.
            Create.Index("IX_NRKP_PPLAN_POS_EXID")
                .OnTable("NRKP_PROBENPLAN_POSITIONEN")
                .OnColumn("EXTERNALID");

            // Each row pairs one position ID with one substance group ID. There is no key or
            // unique constraint, so repeated pairs are accepted.
            Create.Table("PPLAN_POS_CAT_STOFFGRUPPEN")
                .WithColumn("PROBENPLAN_POSITIONEN_ID").AsString(32)
                .WithColumn("CAT_STOFFGRUPPEN_ID").AsString(32);

            Create.Index("IX_PPLANPOS_PPLPOS_IDSTG")
                .OnTable("PPLAN_POS_CAT_STOFFGRUPPEN")
                .OnColumn("PROBENPLAN_POSITIONEN_ID");

            // Indexing each side separately lets queries go from a group to its positions as well
            // as the reverse.
            Create.Index("IX_PPLANPOS_STOOFGR_ID")
                .OnTable("PPLAN_POS_CAT_STOFFGRUPPEN")
                .OnColumn("CAT_STOFFGRUPPEN_ID");

            // Follows the same pattern as the substance group link, but for materials.
            Create.Table("PPLAN_POS_NRKP_MATERIAL")
                .WithColumn("PROBENPLAN_POSITIONEN_ID").AsString(32)
                .WithColumn("NRKP_MATERIAL_ID").AsString(32);

            Create.Index("IX_PPLANPOS_PPLPOS_IDMAT")
                .OnTable("PPLAN_POS_NRKP_MATERIAL")
                .OnColumn("PROBENPLAN_POSITIONEN_ID");

            Create.Index("IX_PPLANPOS_NRKP_MATERIAL_ID")
                .OnTable("PPLAN_POS_NRKP_MATERIAL")
                .OnColumn("NRKP_MATERIAL_ID");
        }

        public override void Down()
        {
            // NOP
        }
    }
}
