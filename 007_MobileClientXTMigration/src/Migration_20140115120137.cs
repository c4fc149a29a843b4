/*
 * Adds a nullable Int16 IS_UNTERSCHRIEBEN column to FM_KONTROLLEN, LM_KONTROLLEN, LM_PROBENAHMEN
 * and FM_PROBENAHMEN, and Down drops it from the same four tables. The column has no default, so
 * rows already stored read as NULL until written.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20140115120137)]
    public class Migration_20140115120137 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("FM_KONTROLLEN")
                .AddColumn("IS_UNTERSCHRIEBEN").AsInt16();

            Alter.Table("LM_KONTROLLEN")
                .AddColumn("IS_UNTERSCHRIEBEN").AsInt16();

            Alter.Table("LM_PROBENAHMEN")
                .AddColumn("IS_UNTERSCHRIEBEN").AsInt16();

            Alter.Table("FM_PROBENAHMEN")
                .AddColumn("IS_UNTERSCHRIEBEN").AsInt16();
        }

        /// <summary>
        /// Dropping the column discards whatever values were stored in it, on all four tables.
        /// </summary>
        public override void Down()
        {
            Delete.Column("IS_UNTERSCHRIEBEN")
                  .FromTable("FM_KONTROLLEN");

            Delete.Column("IS_UNTERSCHRIEBEN")
                  .FromTable("LM_KONTROLLEN");

            Delete.Column("IS_UNTERSCHRIEBEN")
                  .FromTable("LM_PROBENAHMEN");

            Delete.Column("IS_UNTERSCHRIEBEN")
                  .FromTable("FM_PROBENAHMEN");
        }
    }
}
