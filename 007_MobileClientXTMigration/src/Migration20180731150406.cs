/*
 * Creates the RECHTSNORMEN, RECHTSNORM_TEXTE, RECHTSNORM_VERSTOESSE and RECHTSNORM_VERWEISE
 * tables, each keyed by a 32-character string ID and stamped with CREATED_ON and UPDATED_ON. Rows
 * refer to one another only through plain string columns such as KEY, PARENT_KEY, SOURCE_KEY,
 * DEST_KEY and RECHTSNORMEN_ID. There are no foreign-key constraints, so the database does not
 * check these links. Each table is indexed on EXTERNAL_ID and on its key columns right after it is
 * created.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// The runner orders migrations by this number and records it once applied, so it has to be
    /// unique among the migrations.
    /// </summary>
    [Migration(20180731150406)]
    public class Migration20180731150406 : FluentMigrator.Migration
    {
        public override void Up()
        {
            // Columns without NotNullable are created nullable, so ID is the only required value
            // in this table; POS and the typed columns may also be NULL.
            Create.Table(@"RECHTSNORMEN")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("EXTERNAL_ID").AsString(32)
                .WithColumn("SCHLUESSEL").AsString(32)
                .WithColumn("KEY").AsString(128)
                .WithColumn("VERSION").AsString(20)
                .WithColumn("RECHTSNORM_TYP").AsInt16()
                .WithColumn("NAME").AsString(256)
                .WithColumn("SHORT_NAME").AsString(128)
                .WithColumn("ABK_AMTLICH").AsString(64)
                .WithColumn("ABK_UEBLICH").AsString(64)
                .WithColumn("GULTIG_VON").AsDateTime() //NULL
                .WithColumn("GULTIG_BIS").AsDateTime() //NULL
                .WithColumn("PARENT_KEY").AsString(128)
                .WithColumn("POS").AsInt32()
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();
            Create.Index("IX_RECHTSNORMEN_EXID").OnTable("RECHTSNORMEN").OnColumn("EXTERNAL_ID");
            Create.Index("IX_RECHTSNORMEN_PKEY").OnTable("RECHTSNORMEN").OnColumn("PARENT_KEY");

            Create.Table(@"RECHTSNORM_TEXTE")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("EXTERNAL_ID").AsString(32)
                .WithColumn("RECHTSNORMEN_ID").AsString(32) //NULL
                .WithColumn("NAME").AsString(256)
                .WithColumn("SHORT_NAME").AsString(128)
                .WithColumn("RECHTSNORMTEXT_TYP").AsInt16()
                .WithColumn("TEXT_NUMMER").AsString(50)
                .WithColumn("KEY").AsString(128)
                .WithColumn("PARENT_KEY").AsString(128)
                .WithColumn("POS").AsInt32()
                .WithColumn("HTML_CONTENT").AsCustom("BLOB SUB_TYPE TEXT")
                .WithColumn("IS_SANKTION").AsBoolean().WithDefaultValue(false)
                .WithColumn("IS_FAVORIT").AsBoolean().WithDefaultValue(false)
                .WithColumn("FAVORIT_BEMERKUNG").AsCustom("BLOB SUB_TYPE TEXT") //NULL
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();
            Create.Index("IX_RECHTSNORM_TEXTE_EXID").OnTable("RECHTSNORM_TEXTE").OnColumn("EXTERNAL_ID");
            Create.Index("IX_RECHTSNORM_TEXTE_KEY").OnTable("RECHTSNORM_TEXTE").OnColumn("KEY");
            Create.Index("IX_RECHTSNORM_TEXTE_PKEY").OnTable("RECHTSNORM_TEXTE").OnColumn("PARENT_KEY");

            Create.Table(@"RECHTSNORM_VERSTOESSE")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("EXTERNAL_ID").AsString(32)
                .WithColumn("KEY").AsString(128).NotNullable()
                .WithColumn("CAT_KONTROLLPUNKTE_ID").AsString(32)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();
            // Without a name, FluentMigrator derives the index name itself.
            Create.Index().OnTable("RECHTSNORM_VERSTOESSE").OnColumn("KEY");
            Create.Index("IX_RECHTSNORM_VERSTOSS_EXID").OnTable("RECHTSNORM_VERSTOESSE").OnColumn("EXTERNAL_ID");

            Create.Table(@"RECHTSNORM_VERWEISE")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString(128)
                .WithColumn("EXTERNAL_ID").AsString(32)
                .WithColumn("SOURCE_KEY").AsString(128).NotNullable()
                .WithColumn("DEST_KEY").AsString(128).NotNullable()
                .WithColumn("RECHTSNORMEN_ID").AsString(32) //NULL
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();
            Create.Index().OnTable("RECHTSNORM_VERWEISE").OnColumn("SOURCE_KEY");
            Create.Index().OnTable("RECHTSNORM_VERWEISE").OnColumn("DEST_KEY");
            Create.Index("IX_RECHTSNORM_VERWEISE_EXID").OnTable("RECHTSNORM_VERWEISE").OnColumn("EXTERNAL_ID");
        }

        /// <summary>
        /// Down drops nothing, so rolling back past this version leaves all four tables and their
        /// indexes in place.
        /// </summary>
        public override void Down()
        {
        }
    }
}
