/*
 * Redefines PU_ANZAHL, BM_ANZAHL and VM_ANZAHL on LM_PROBENAHMEN as double-precision columns, so
 * they can hold fractional values. Down makes no change.
 */
using MobileClientXT.Foundation;

namespace MobileClientXT.Migration
{
    [FluentMigrator.Migration(20120307094023)]
    public class Migration_20120307094023 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("LM_PROBENAHMEN").AlterColumn("PU_ANZAHL").AsDouble();
            Alter.Table("LM_PROBENAHMEN").AlterColumn("BM_ANZAHL").AsDouble();
            Alter.Table("LM_PROBENAHMEN").AlterColumn("VM_ANZAHL").AsDouble();
        }

        public override void Down()
        {
        }
    }
}
