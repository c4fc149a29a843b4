/*
 * Creates the CAT_HYG_MATERIAL category table, copies every row of CAT_MATERIAL into it, and then
 * drops CAT_MATERIAL. The steps must run in this order: the copy needs the new table in place and
 * the old one still present.
 */
namespace MobileClientXT.Migration
{
    using FluentMigrator;

    /// <summary>
    ///     Klasse zum anlegen neuer Tabelle CAT_HYG_MATERIAL
    ///     welche die KAtegorie der Materialien abbildet.
    /// </summary>
    [Migration(20160801145259)]
    public class Migration20160801145259 : Migration
    {
        #region public methods

        /// <summary>
        ///     Add table...
        /// </summary>
        public override void Up()
        {
            Create.Table("CAT_HYG_MATERIAL")

                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)

                .WithColumn("POS").AsInt32()
                .WithColumn("CODE").AsString(128).NotNullable()
                .WithColumn("EXTERNALID").AsInt64().NotNullable()
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();

            Create.Index()
                .OnTable("CAT_HYG_MATERIAL")
                .OnColumn("CODE");

            Create.Index("IX_CAT_HYG_MATERIAL_EXTID")
            .OnTable("CAT_HYG_MATERIAL")
            .OnColumn("EXTERNALID");

            // SELECT * maps columns by position, so CAT_MATERIAL must have the same ten columns,
            // in the same order and with compatible types, as the table created above.
            Execute.Sql("INSERT INTO CAT_HYG_MATERIAL SELECT * FROM CAT_MATERIAL ");	// Ziel, Auswahl

            Delete.Table("CAT_MATERIAL");
        }

        /// <summary>
        /// Down is empty, so the dropped CAT_MATERIAL table and its rows are not restored.
        /// </summary>
        public override void Down()
        {
        }

        #endregion public methods
    }
}
