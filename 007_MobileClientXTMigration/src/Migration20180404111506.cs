/*
 * Changes BEMERKUNG and BEANSTANDUNGEN in LM_PROBENAHMEN and FM_PROBENAHMEN to a text BLOB type
 * and keeps their data. Each of the four columns goes through the same four steps: add a _TMP
 * column of the new type, copy the old values into it, drop the old column, and rename the _TMP
 * column to the old name.
 */
namespace MobileClientXT.Migration
{
    using FluentMigrator;

    [Migration(20180404111506)]
    public class Migration20180404111506 : Migration
    {
        public override void Up()
        {
          // AsCustom passes the type text to the database exactly as written, so the migrator does
          // no type mapping for it.
          Alter.Table("LM_PROBENAHMEN")
            .AddColumn("BEMERKUNG_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
          // The copy has to run before the drop, or the existing text is lost. The UPDATE has no
          // WHERE clause, so it copies every row.
          Execute.Sql("UPDATE LM_PROBENAHMEN SET BEMERKUNG_TMP = BEMERKUNG");
          Delete.Column("BEMERKUNG").FromTable("LM_PROBENAHMEN");
          // The rename works only after the drop, because the old name is free only then.
          Rename.Column("BEMERKUNG_TMP").OnTable("LM_PROBENAHMEN").To("BEMERKUNG");

          Alter.Table("LM_PROBENAHMEN")
            .AddColumn("BEANSTANDUNGEN_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
          Execute.Sql("UPDATE LM_PROBENAHMEN SET BEANSTANDUNGEN_TMP = BEANSTANDUNGEN");
          Delete.Column("BEANSTANDUNGEN").FromTable("LM_PROBENAHMEN");
          Rename.Column("BEANSTANDUNGEN_TMP").OnTable("LM_PROBENAHMEN").To("BEANSTANDUNGEN");

          Alter.Table("FM_PROBENAHMEN")
            .AddColumn("BEMERKUNG_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
          Execute.Sql("UPDATE FM_PROBENAHMEN SET BEMERKUNG_TMP = BEMERKUNG");
          Delete.Column("BEMERKUNG").FromTable("FM_PROBENAHMEN");
          Rename.Column("BEMERKUNG_TMP").OnTable("FM_PROBENAHMEN").To("BEMERKUNG");

          Alter.Table("FM_PROBENAHMEN")
            .AddColumn("BEANSTANDUNGEN_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
          Execute.Sql("UPDATE FM_PROBENAHMEN SET BEANSTANDUNGEN_TMP = BEANSTANDUNGEN");
          Delete.Column("BEANSTANDUNGEN").FromTable("FM_PROBENAHMEN");
          Rename.Column("BEANSTANDUNGEN_TMP").OnTable("FM_PROBENAHMEN").To("BEANSTANDUNGEN");
        }

        public override void Down()
        {
        }
    }
}
