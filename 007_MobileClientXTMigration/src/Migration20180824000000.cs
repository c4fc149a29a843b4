using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// Added for this project: the later migrations widen these tables and columns, but no shipped
    /// migration creates them. Each one is created only where it is missing, so databases that
    /// already have it stay as they are.
    /// </summary>
    [Migration(20180824000000)]
    public class Migration20180824000000 : global::FluentMigrator.Migration
    {
        public override void Up()
        {
            if (!Schema.Table("PROBENPLAN_ETIKETTEN").Exists())
            {
                Create.Table("PROBENPLAN_ETIKETTEN")
                    .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                    .WithColumn("ETIKETTENTEXT").AsString(100);
            }

            if (!Schema.Table("REFERENZNUMMERN").Exists())
            {
                Create.Table("REFERENZNUMMERN")
                    .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                    .WithColumn("TEXT").AsString(100);
            }

            AddColumnIfMissing("LM_PROBENPLAN_POSITIONEN", "SACHBEARBEITER", 128);
            AddColumnIfMissing("HYG_PROBENPLAN_POSITIONEN", "SACHBEARBEITER", 128);
            AddColumnIfMissing("LM_PROBENPLAN_POSITIONEN", "LABOR_SAMML_ID", 64);
            AddColumnIfMissing("HYG_PROBENPLAN_POSITIONEN", "LABOR_SAMML_ID", 64);
            AddColumnIfMissing("NRKP_PROBENPLAN_POSITIONEN", "LABOR_SAMML_ID", 64);
            AddColumnIfMissing("BETRIEBE", "ANMELDUNG_PRUEFENER", 128);
            AddColumnIfMissing("CENTRAL_CONFIG_ITEMS", "VALUE", 256);
        }

        public override void Down()
        {
        }

        private void AddColumnIfMissing(string table, string column, int size)
        {
            if (!Schema.Table(table).Column(column).Exists())
            {
                Alter.Table(table).AddColumn(column).AsString(size);
            }
        }
    }
}
