/*
 * Adds two string columns to NRKP_PROBENAHMEN and a remark column to NRKP_MATERIAL. Down makes no
 * change.
 */
namespace MobileClientXT.Migration
{
    using FluentMigrator;

    [Migration(20160627115058)]
    public class Migration20160627115058 : Migration
    {
        public override void Up()
        {
            Alter.Table("NRKP_PROBENAHMEN")
                .AddColumn("C_GZP_ID").AsString(32)
                .AddColumn("TIERHALTER_BALVI_NUMMER").AsString(64);

            // BLOB SUB_TYPE TEXT is Firebird's text blob type and is passed to the database as
            // written.
            Alter.Table("NRKP_MATERIAL")
                .AddColumn("BEMERKUNG").AsCustom("BLOB SUB_TYPE TEXT");
        }

        public override void Down()
        {
            // NOP
        }
    }
}
