/*
 * Sets up a Firebird schema for position records linked to control points. Up creates the table,
 * adds a flag column to control areas and installs a procedure that deletes one control's
 * positions. Down undoes these steps in reverse.
 */
using MobileClientXT.Foundation;
using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// FluentMigrator applies migrations in ascending order of this version number.
    /// </summary>
    [Migration(20140519104026)]
    public class Migration20140519104026 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Create
                .Table("KENNZ_KONTROLL_POSITIONEN")
                    .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                    .WithColumn("HANDELS_BEZEICHNUNG").AsString(256)
                    .WithColumn("ANZAHL").AsDouble()
                    .WithColumn("IDENT_PARTIE").AsString(64)
                    .WithColumn("LIEFERNACHWEIS_NR").AsString(64)
                    .WithColumn("MHD").AsString(64)
                    .WithColumn("BEMERKUNG").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 256")
                    .WithColumn("KONTROLL_PUNKT_ID").AsString(32).NotNullable()
                    .WithColumn("CAT_FUTTERMITTELARTEN_ID").AsString(32)
                    .WithColumn("CAT_LAENDER_ID").AsString(32)
                    .WithColumn("CAT_HERSTELLER_ID").AsString(32)
                    .WithColumn("CREATED_ON").AsDateTime().NotNullable()
                    .WithColumn("UPDATED_ON").AsDateTime().NotNullable();

            // No default or NotNullable, so existing rows get null.
            Alter.Table("FMK_KONTROLLBEREICHE").AddColumn("IS_KENNZKONTROLLE").AsInt16();


            // RECREATE replaces any procedure of this name. It deletes every position whose
            // control point belongs to an area of the given control.
            Execute.Sql("RECREATE PROCEDURE DELETE_KK_POSITIONEN_BY_FMK ( FMK_ID VARCHAR(32)) AS BEGIN DELETE FROM KENNZ_KONTROLL_POSITIONEN WHERE KENNZ_KONTROLL_POSITIONEN.KONTROLL_PUNKT_ID IN (SELECT FMK_KONTROLLPUNKTE.ID from FMK_KONTROLLPUNKTE join FMK_KONTROLLBEREICHE on FMK_KONTROLLBEREICHE.ID = FMK_KONTROLLPUNKTE.FMK_KONTROLLBEREICHE_ID WHERE FMK_KONTROLLBEREICHE.FM_KONTROLLEN_ID = :FMK_ID); END");
        }

        public override void Down()
        {
            // The procedure refers to the table, so it is dropped before the table is deleted.
            Execute.Sql("DROP PROCEDURE DELETE_KK_POSITIONEN_BY_FMK");

            Delete.Table("KENNZ_KONTROLL_POSITIONEN");

            Delete.Column("IS_KENNZKONTROLLE").FromTable("FMK_KONTROLLBEREICHE");
        }
    }
}
