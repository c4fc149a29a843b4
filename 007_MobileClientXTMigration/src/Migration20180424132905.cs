/*
 * Adds four columns to BETRIEBE and two to FM_KONTROLLEN. Each Alter.Table chain adds its columns
 * within one expression, and the two chains run in the order written.
 */
namespace MobileClientXT.Migration
{
    using FluentMigrator;

    [Migration(20180424132905)]
    public class Migration20180424132905 : Migration
    {
        public override void Up()
        {
          // The IS_ Int16 columns default to 0 when an insert omits them. AUFTRAG_ID is 32
          // characters wide in both tables, the same width as the ID keys created in the other
          // migrations.
          Alter.Table("BETRIEBE")
            .AddColumn("AUFTRAG_ID").AsString(32)
            .AddColumn("AUFTRAG_NUMMER").AsString(128)
            .AddColumn("AUFTRAG_PROZESSCODE").AsString(128)
            .AddColumn("IS_EIGENER_AUFTRAG").AsInt16().WithDefaultValue(0);

          Alter.Table("FM_KONTROLLEN")
            .AddColumn("AUFTRAG_ID").AsString(32)
            .AddColumn("IS_MASSNAHME_INNENDIENST").AsInt16().WithDefaultValue(0);
        }

        public override void Down()
        {
        }
    }
}
