namespace MobileClientXT.Migration
{
    using FluentMigrator;

    /// <summary>
    ///     Migration Skript zum Anlegen der Kategorietabelle für NRKP Tierarten. Für den NRKP Probenplan scheint die Tierart via Intersection geregelt zu sein.
    ///     Diese Tabelle ist aber für Fremdprojekte enthalten.
    /// </summary>
    [Migration(20160708094825)]
    public class Migration20160708094825 : Migration
    {
        #region public methods

        /// <summary>
        ///     Im Upgradepfad von alten Versionen existiert die Tabelle ggf. bereits. Wird hier gelöscht.
        /// </summary>
        public override void Up()
        {
            // Existence check keeps Up from failing on databases that never had the old table.
            if (Schema.Table("CAT_NRKP_TIERART").Exists())
            {
                // Drops the table with its rows; old species data is not copied into the new
                // table.
                Delete.Table("CAT_NRKP_TIERART");
            }

            // Plural name avoids clashing with the old singular table if the delete above is
            // skipped.
            Create.Table("CAT_NRKP_TIERARTEN")

                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)

                .WithColumn("POS").AsInt32()
                .WithColumn("CODE").AsString(128).NotNullable()
                .WithColumn("EXTERNALID").AsInt64().NotNullable()
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();

            // Unnamed index on CODE; its name is generated, and it does not enforce uniqueness.
            Create.Index()
                .OnTable("CAT_NRKP_TIERARTEN")
                .OnColumn("CODE");

            Create.Index("IX_CAT_NRKP_TIERARTEN_EXTID")
            .OnTable("CAT_NRKP_TIERARTEN")
            .OnColumn("EXTERNALID");
        }

        /// <summary>
        ///     Nicht umkehrbar.
        /// </summary>
        public override void Down()
        {
        }

        #endregion public methods
    }
}
