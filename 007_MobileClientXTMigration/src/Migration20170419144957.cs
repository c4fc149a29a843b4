/*
 * Adds the boolean column USE_IN_KENNZICHNUNGS_KONTROLLE to CAT_KONTROLLPUNKTE, defaulting to
 * false.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20170419144957)]
    public class Migration20170419144957 : global::FluentMigrator.Migration
    {
        public override void Up()
        {
            // The flag columns elsewhere in this document are Int16, but this one uses AsBoolean.
            Alter.Table("CAT_KONTROLLPUNKTE")
                .AddColumn("USE_IN_KENNZICHNUNGS_KONTROLLE").AsBoolean().WithDefaultValue(false);
        }

        public override void Down()
        {
        }
    }
}
