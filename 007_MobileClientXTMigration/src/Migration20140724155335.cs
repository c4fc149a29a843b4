/*
 * Defines a FluentMigrator migration that creates the CAT_LIEFERANTEN table and its two indexes,
 * and drops the table again on rollback. The migration is identified by the version number in its
 * attribute. Up builds the table in one fluent chain and then adds the indexes, and Down only
 * needs to drop the table.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// Creates table CAT_LIEFERANTEN
    /// </summary>
    [Migration(20140724155335)]
    public class Migration20140724155335 : FluentMigrator.Migration
    {
        /// <summary>
        /// Performes the migration up
        /// </summary>
        public override void Up()
        {
            // ID, CODE and EXTERNALID are the only columns declared not nullable, and ID is the
            // 32-character string primary key. POS gets -1 and DELETED gets 0 when an insert
            // leaves them out.
            Create.Table("CAT_LIEFERANTEN")
                  .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                  .WithColumn("NAME").AsString(255)
                  .WithColumn("SHORTNAME").AsString(128)
                  .WithColumn("CODE").AsString(128).NotNullable()
                  .WithColumn("EXTERNALID").AsInt64().NotNullable()
                  .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                  .WithColumn("LIEFERANT_NUMMER").AsString(64)
                  .WithColumn("STRASSE").AsString(64)
                  .WithColumn("HAUSNUMMER").AsString(32)
                  .WithColumn("ORTSTEIL").AsString(64)
                  .WithColumn("ORT").AsString(96)
                  .WithColumn("PLZ").AsString(32)
                  .WithColumn("LAND").AsString(64)
                  .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                  .WithColumn("CREATED_ON").AsDateTime()
                  .WithColumn("UPDATED_ON").AsDateTime();

            // The CODE index gets a generated name, while the EXTERNALID index is named
            // IX_CAT_LIEFERANTEN_EXID explicitly. Both need the table created above to exist
            // first.
            Create.Index().OnTable("CAT_LIEFERANTEN").OnColumn("CODE");
            Create.Index("IX_CAT_LIEFERANTEN_EXID").OnTable("CAT_LIEFERANTEN").OnColumn("EXTERNALID");
        }

        /// <summary>
        /// Performes the migration down
        /// </summary>
        public override void Down()
        {
            // Dropping the table also drops both indexes, so Down needs no separate index deletes.
            Delete.Table("CAT_LIEFERANTEN");
        }
    }
}
