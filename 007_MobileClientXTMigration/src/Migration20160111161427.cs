/*
 * Creates DM_KENNZ_KONTROLL_POSITIONEN, whose rows hold a required KONTROLL_PUNKT_ID and optional
 * 32-character ids of a CAT_DUENGEMITTELARTEN entry, a DM_SORTIMENTS_POSITIONEN row and a
 * DM_PROBENAHMEN row. It then indexes those three optional id columns.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20160111161427, TransactionBehavior.Default)]
    public class Migration20160111161427 : FluentMigrator.Migration
    {
        public override void Up()
        {
            // BEMERKUNG is a Firebird text blob and EXTENDED_PROPERTIES_DATA a binary blob, both
            // declared through AsCustom, so neither has a VARCHAR length limit. CREATED_ON and
            // UPDATED_ON are NOT NULL without a default, so every insert must set them.
            Create.Table("DM_KENNZ_KONTROLL_POSITIONEN")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("HANDELS_BEZEICHNUNG").AsString(256)
                .WithColumn("BEMERKUNG").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 256")
                .WithColumn("KONTROLL_PUNKT_ID").AsString(32).NotNullable()
                .WithColumn("CAT_DUENGEMITTELARTEN_ID").AsString(32)
                .WithColumn("DM_SORTIMENTS_POSITIONEN_ID").AsString(32)
                .WithColumn("DM_PROBENAHMEN_ID").AsString(32)
                .WithColumn("EXTENDED_PROPERTIES_DATA").AsCustom("BLOB SUB_TYPE BINARY SEGMENT SIZE 1024")
                .WithColumn("CREATED_ON").AsDateTime().NotNullable()
                .WithColumn("UPDATED_ON").AsDateTime().NotNullable()
                ;

            // Only the three optional reference columns are indexed; KONTROLL_PUNKT_ID is not.
            Create.Index("IX_DM_KENNZ_KONTROLL_PO_CAT_DM").OnTable("DM_KENNZ_KONTROLL_POSITIONEN").OnColumn("CAT_DUENGEMITTELARTEN_ID");
            Create.Index("IX_DM_KENNZ_KONTROLL_PO_PROBEN").OnTable("DM_KENNZ_KONTROLL_POSITIONEN").OnColumn("DM_PROBENAHMEN_ID");
            Create.Index("IX_DM_KENNZ_KONTROLL_PO_SORT").OnTable("DM_KENNZ_KONTROLL_POSITIONEN").OnColumn("DM_SORTIMENTS_POSITIONEN_ID");
        }

        public override void Down()
        {
            ;
        }
    }
}
