/*
 * Creates UNTERSUCHUNGSAUFTRAGSPOSITIONEN, whose rows pair a PROBENPLAN_POSITION_ID with a
 * CAT_UNTERSUCHUNGSAUFTRAG_ID and carry a SOLL count, and then drops PPLAN_POS_CAT_UAUFTRAEGE.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20150727104211)]
    public class Migration20150727104211 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Create.Table("UNTERSUCHUNGSAUFTRAGSPOSITIONEN")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime()
                .WithColumn("PROBENPLAN_POSITION_ID").AsString(32).NotNullable()
                .WithColumn("CAT_UNTERSUCHUNGSAUFTRAG_ID").AsString(32).NotNullable()
                .WithColumn("SOLL").AsInt32()
                ;

            // The old table is dropped without copying its rows into the new table, so any pairs
            // stored in it are discarded.
            Delete.Table("PPLAN_POS_CAT_UAUFTRAEGE");
        }

        public override void Down()
        {
        }
    }
}
