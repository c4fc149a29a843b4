/*
 * Creates the catalog table CAT_QM_AAW and the link table KONTROLLEN_CAT_QM_AAW, which pairs
 * inspection IDs with catalog entries, along with their indexes.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// TAM-275
    /// </summary>
    [FluentMigrator.Migration(20160616134415)]
    public class Migration20160616134415 : FluentMigrator.Migration
    {
        /// <summary>
        /// Spielt die Migration aus.
        /// </summary>
        public override void Up()
        {
            // CODE and EXTERNALID are required. POS defaults to -1 and DELETED to 0 when an insert
            // leaves them out.
            Create.Table("CAT_QM_AAW")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                .WithColumn("CODE").AsString(128).NotNullable()
                .WithColumn("EXTERNALID").AsInt64().NotNullable()
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();
            // This index on CODE is given no name, so FluentMigrator generates one, whereas the
            // EXTERNALID index is named explicitly.
            Create.Index().OnTable("CAT_QM_AAW").OnColumn("CODE");
            Create.Index("IX_CAT_QM_AAW_EXTID").OnTable("CAT_QM_AAW").OnColumn("EXTERNALID");

            // Both columns are marked PrimaryKey, which makes a composite key, so each pair of
            // KONTROLLEN_ID and CAT_QM_AAW_ID can be stored only once.
            Create.Table("KONTROLLEN_CAT_QM_AAW")
                .WithColumn("KONTROLLEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("CAT_QM_AAW_ID").AsString(32).NotNullable().PrimaryKey();
            // Separate single-column indexes allow lookups from the inspection side and from the
            // catalog side.
            Create.Index("IX_KONTR_CAT_QM_AAW_KID").OnTable("KONTROLLEN_CAT_QM_AAW").OnColumn("KONTROLLEN_ID");
            Create.Index("IX_KONTR_CAT_QM_AAW_CID").OnTable("KONTROLLEN_CAT_QM_AAW").OnColumn("CAT_QM_AAW_ID");
        }

        public override void Down()
        {
        }
    }
}
