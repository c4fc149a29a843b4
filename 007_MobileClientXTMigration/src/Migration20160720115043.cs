namespace MobileClientXT.Migration
{
    using FluentMigrator;

    /// <summary>
    /// Übernommene Methode zum Erweitern von Tabellen um die
    /// Ermittlung der Zuständigkeiten bezogenen Belegnummer.
    /// </summary>
    [Migration(20160720115043)]
    public class Migration20160720115043 : Migration
    {
        #region public methods

        /// <summary>
        /// Erweiterung der Tabellen um eine Spalte zur Ermittung zur Zuständigkeitsbezogenen Daten.
        /// </summary>
        public override void Up()
        {
            // Nullable column with no default, so existing control rows get NULL.
            Alter.Table("LM_KONTROLLEN")
                .AddColumn("BELEGNUMMER")
                .AsString(50);

            Alter.Table("FM_KONTROLLEN")
                .AddColumn("BELEGNUMMER")
                .AsString(50);

            Alter.Table("TAM_KONTROLLEN")
                .AddColumn("BELEGNUMMER")
                .AsString(50);

            Alter.Table("DM_KONTROLLEN")
                .AddColumn("BELEGNUMMER")
                .AsString(50);

            // Measure records get the same 50-character column as the four control tables.
            Alter.Table("MASSNAHMEN")
              .AddColumn("BELEGNUMMER")
              .AsString(50);
        }

        /// <summary>
        /// Empty Down; the added columns stay on rollback.
        /// </summary>
        public override void Down()
        {
        }

        #endregion public methods
    }
}
