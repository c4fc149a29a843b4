/*
 * Creates the BETREIBER operator table with address, contact and soft-delete columns, gives
 * BETRIEBE a string key column pointing at it, renames one catalog entry and adds state and
 * description columns to several tables. Up runs these steps in order. Down drops the table and
 * removes the added columns again. Index creation in Up follows the column or table it covers.
 */
using System;
using FluentMigrator;
using MobileClientXT.Foundation;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// The number in the Migration attribute places this class among the other migrations, because
    /// the runner applies Up in ascending version order and Down in descending order.
    /// </summary>
    [Migration(20110715104144)]
    public class Migration_20110715104144 : FluentMigrator.Migration
    {
        public override void Up()
        {
            // ID is the non-null primary key and EXTERNALID is also required, both at 32
            // characters. DELETED gets 0 when an insert leaves it out, so rows start as not
            // deleted.
            Create.Table("BETREIBER")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("EXTERNALID").AsString(32).NotNullable()
                .WithColumn("BEZEICHNUNG").AsString(200)
                .WithColumn("ZUS_BEZEICHNUNG").AsString(200)
                .WithColumn("STRASSE").AsString(128)
                .WithColumn("HAUSNR").AsString(64)
                .WithColumn("PLZ").AsString(16)
                .WithColumn("ORT").AsString(128)
                .WithColumn("ORTSTEIL").AsString(128)
                .WithColumn("LAND").AsString(128)
                .WithColumn("TELEFON").AsString(64)
                .WithColumn("TELEFAX").AsString(64)
                .WithColumn("EMAIL").AsString(128)
                .WithColumn("VERANTWORTLICHER_NNAME").AsString(64)
                .WithColumn("VERANTWORTLICHER_VNAME").AsString(64)
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();

            // This index is not unique, so two operators can share one EXTERNALID value.
            Create.Index("IX_BETREIBER_EXTERNALID").OnTable("BETREIBER")
               .OnColumn("EXTERNALID");

            // 2011-07-18 Alle BETRIEBE mit Betreiber ausstatten
            Alter.Table("BETRIEBE")
               .AddColumn("BETREIBER_ID").AsString(32);

            // The new BETREIBER_ID column has no default, so rows that already exist in BETRIEBE
            // have no operator until one is written.
            Create.Index("IX_BETRIEBE_BETREIBER_ID").OnTable("BETRIEBE")
              .OnColumn("BETREIBER_ID");

            // 2011-07-19 Sieh EAN Code
            Update.Table("CAT_BEZUGSQUELLENARTEN")
                .Set(new
                {
                    NAME = "sieheEANcode"
                })
                .Where(new
                {
                    ID = "4"
                });

            // 2011-07-24 MASSNAHMEN brauchen STATE
            Alter.Table("MASSNAHMEN")
                .AddColumn("STATE").AsInt32();

            // WEITERE_TAETIGKEITEN gets the same integer STATE column as MASSNAHMEN above.
            Alter.Table("WEITERE_TAETIGKEITEN")
                .AddColumn("STATE").AsInt32();

            // PRODUKTART_BEZ here and KONTROLLART_BEZ below hold description text of up to 200
            // characters.
            Alter.Table("LM_PROBENAHMEN")
                .AddColumn("PRODUKTART_BEZ").AsString(200);

            Alter.Table("LM_KONTROLLEN")
                .AddColumn("KONTROLLART_BEZ").AsString(200);

            // 2011-07-25
            Alter.Table("MASSNAHMEN")
                .AddColumn("MASSNAHMENART_BEZ").AsString(200);
        }

        /// <summary>
        /// Columns are dropped in the reverse of the order they were added. The NAME value
        /// set in Up stays as it is.
        /// </summary>
        public override void Down()
        {
            // Dropping BETREIBER also removes IX_BETREIBER_EXTERNALID, which is why there is no
            // separate Delete.Index for it.
            Delete.Table("BETREIBER");
            // The index is deleted before BETREIBER_ID because it is built on that column.
            Delete.Index("IX_BETRIEBE_BETREIBER_ID").OnTable("BETRIEBE").OnColumn("BETREIBER_ID");
            Delete.Column("BETREIBER_ID").FromTable("BETRIEBE");
            // MASSNAHMEN lost two columns in Up, STATE and MASSNAHMENART_BEZ, and each one is
            // removed by its own step.
            Delete.Column("STATE").FromTable("MASSNAHMEN");
            Delete.Column("STATE").FromTable("WEITERE_TAETIGKEITEN");
            Delete.Column("PRODUKTART_BEZ").FromTable("LM_PROBENAHMEN");
            Delete.Column("KONTROLLART_BEZ").FromTable("LM_KONTROLLEN");
            Delete.Column("MASSNAHMENART_BEZ").FromTable("MASSNAHMEN");
        }
    }
}
