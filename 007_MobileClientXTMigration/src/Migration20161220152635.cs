/*
 * Adds tables for Probenplan positions and HYG_MATERIAL entries, plus a table that pairs the two
 * by ID, and a stored procedure that deletes one HYG_MATERIAL row by ID. The position table needs
 * only EXTERNALID indexed; the pairing table is indexed on both ID columns so it can be searched
 * from either side. Down is empty, so rolling back leaves the tables and the procedure in place.
 */
using FluentMigrator;

namespace MobileClientXT.Migration {
  /// <summary>
  /// FluentMigrator sorts migrations by this number and stores it once applied, so it must stay
  /// unique and greater than that of any migration meant to run before this one.
  /// </summary>
  [Migration(20161220152635)]
  public class Migration20161220152635 : FluentMigrator.Migration {

    /// <summary>
    /// Executes the routines applied if the migration are going to be migrated
    /// </summary>
    public override void Up() {
      // The *_ID columns hold 32-character IDs of rows in other tables by value only; no foreign
      // keys are declared, so the database does not check that those rows exist.
      Create.Table("HYG_PROBENPLAN_POSITIONEN")
        .WithColumn("ID").AsString(32).PrimaryKey()
        .WithColumn("CREATED_ON").AsDateTime()
        .WithColumn("UPDATED_ON").AsDateTime()
        .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
        .WithColumn("EXTERNALID").AsString(32)
        .WithColumn("STATE").AsInt16()
        .WithColumn("TRANSMISSION_DATE").AsDateTime()
        .WithColumn("STATE_TEXT").AsString(128)
        .WithColumn("CAT_PROBENARTEN_ID").AsString(32)
        .WithColumn("CAT_GEBINDE_ID").AsString(32)
        .WithColumn("CAT_EINHEITEN_ID").AsString(32)
        .WithColumn("CAT_ANLIEFERORTE_ID").AsString(32)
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
        .WithColumn("UEBERWACHER").AsString(128)
        .WithColumn("CAT_TIERART_ID").AsString(32);

      Create.Index("IX_HYG_PPLAN_POS_EXID")
        .OnTable("HYG_PROBENPLAN_POSITIONEN")
        .OnColumn("EXTERNALID");

      // Neither column has a key or a unique index, so the same position and material pair can be
      // stored more than once.
      Create.Table("PPLAN_POS_HYG_MATERIAL")
        .WithColumn("PROBENPLAN_POSITIONEN_ID").AsString(32)
        .WithColumn("HYG_MATERIAL_ID").AsString(32);

      Create.Index("IX_PPLANPOS_PPLPOS_IDHMAT")
        .OnTable("PPLAN_POS_HYG_MATERIAL")
        .OnColumn("PROBENPLAN_POSITIONEN_ID");

      Create.Index("IX_PPLANPOS_HYG_MATERIAL_ID")
        .OnTable("PPLAN_POS_HYG_MATERIAL")
        .OnColumn("HYG_MATERIAL_ID");

      Create.Table("HYG_MATERIAL")
        .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
        .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
        .WithColumn("CREATED_ON").AsDateTime()
        .WithColumn("UPDATED_ON").AsDateTime()
        .WithColumn("C_MATERIAL_ID").AsString(32)
        .WithColumn("C_TIERART_ID").AsString(32)
        .WithColumn("ANZAHL").AsInt32()
        .WithColumn("IS_VORBELEGUNG").AsInt16();

      Create.Index("IX_HYG_MATERIAL_ID")
        .OnTable("HYG_MATERIAL")
        .OnColumn("ID");

      // RECREATE PROCEDURE is Firebird syntax that replaces an existing procedure of that name,
      // and the colon in :HYGM_ID marks the parameter inside the procedure body.
      this.Execute.Sql("RECREATE PROCEDURE DELETE_HYGMAT_BY_ID ( HYGM_ID VARCHAR(32) ) AS BEGIN DELETE FROM HYG_MATERIAL WHERE ID = :HYGM_ID; END");
    }

    public override void Down() {
    }
  }
}
