/*
 * Defines one FluentMigrator migration whose Up step creates nine catalogue tables with the same
 * column layout. Each table has a 32-character string key, a name, a short name, a position, a
 * required code, a required 64-bit external id, a small-integer DELETED column defaulting to 0,
 * and created/updated timestamps. Each table then gets two non-unique indexes, one on CODE and one
 * on EXTERNALID. The runner finds the class through its attribute and calls Up when this version
 * is not yet recorded as applied.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{


    /// <summary>
    /// The version number sets where this migration runs among the others and is the value the
    /// runner records as applied, so it must stay unique and unchanged once deployed.
    /// </summary>
    [FluentMigrator.Migration(20160121152755)]
    public class Migration20160121152755 : FluentMigrator.Migration
    {

        /// <summary>
        /// The Create calls only queue expressions, which the runner then executes in the order
        /// written. Each index therefore comes after the table it names; moving an index above its
        /// table would make it run against a table that does not exist yet.
        /// </summary>
        public override void Up()
        {

            // ID is the only key. CODE and EXTERNALID are NotNullable but carry no unique
            // constraint, so two rows may share a code or an external id. An insert that omits
            // DELETED stores 0 there.
            Create.Table("CAT_GESCHLECHT")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("POS").AsInt32()
                .WithColumn("CODE").AsString(128).NotNullable()
                .WithColumn("EXTERNALID").AsInt64().NotNullable()
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();

            // No name is passed here, so FluentMigrator derives the index name from its naming
            // convention. This differs from the EXTERNALID index below, which is named explicitly.
            Create.Index()
                .OnTable("CAT_GESCHLECHT")
                .OnColumn("CODE");

            // Because this name is given explicitly, a later migration that drops or alters this
            // index has to use exactly this string.
            Create.Index("IX_CAT_GESCHLECHT_EXTID")
                .OnTable("CAT_GESCHLECHT")
                .OnColumn("EXTERNALID");

            // This table repeats the CAT_GESCHLECHT layout and index pair. A change to the shared
            // layout has to be made in each of the nine blocks, since nothing in this class
            // factors it out.
            Create.Table("CAT_NRKP_PROBENARTEN")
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
                .OnTable("CAT_NRKP_PROBENARTEN")
                .OnColumn("CODE");

            // This explicit name uses PROBENART where the table name has PROBENARTEN. Anything
            // that refers to the index by name must use this spelling, not one built from the
            // table name.
            Create.Index("IX_CAT_NRKP_PROBENART_EXTID")
                .OnTable("CAT_NRKP_PROBENARTEN")
                .OnColumn("EXTERNALID");

            // This table and the one after it use the same column set. Only the table name and the
            // index names separate them.
            Create.Table("CAT_HF_GEFLUEGEL")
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
                .OnTable("CAT_HF_GEFLUEGEL")
                .OnColumn("CODE");

            Create.Index("IX_CAT_HF_GEFLUEGEL_EXTID")
                .OnTable("CAT_HF_GEFLUEGEL")
                .OnColumn("EXTERNALID");

            Create.Table("CAT_HF_WILD")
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
                .OnTable("CAT_HF_WILD")
                .OnColumn("CODE");

            Create.Index("IX_CAT_HF_WILD_EXTID")
                .OnTable("CAT_HF_WILD")
                .OnColumn("EXTERNALID");

            // The column widths match the other tables here: 32 for ID, 255 for NAME, and 128 for
            // SHORTNAME and CODE.
            Create.Table("CAT_STOFFGRUPPEN")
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
                .OnTable("CAT_STOFFGRUPPEN")
                .OnColumn("CODE");

            Create.Index("IX_CAT_STOFFGRUPPEN_EXTID")
                .OnTable("CAT_STOFFGRUPPEN")
                .OnColumn("EXTERNALID");

            // The EXTERNALID index name follows the IX_<table>_EXTID form exactly for this table.
            Create.Table("CAT_PROBENAHME_ORT")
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
                .OnTable("CAT_PROBENAHME_ORT")
                .OnColumn("CODE");

            Create.Index("IX_CAT_PROBENAHME_ORT_EXTID")
                .OnTable("CAT_PROBENAHME_ORT")
                .OnColumn("EXTERNALID");

            // This table uses the same column layout, the same non-unique CODE index and the same
            // named EXTERNALID index as the blocks above.
            Create.Table("CAT_NRKP_MATERIAL")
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
                .OnTable("CAT_NRKP_MATERIAL")
                .OnColumn("CODE");

            Create.Index("IX_CAT_NRKP_MATERIAL_EXTID")
                .OnTable("CAT_NRKP_MATERIAL")
                .OnColumn("EXTERNALID");

            Create.Table("CAT_HYG_TIERART")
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
                .OnTable("CAT_HYG_TIERART")
                .OnColumn("CODE");

            Create.Index("IX_CAT_HYG_TIERART_EXTID")
                .OnTable("CAT_HYG_TIERART")
                .OnColumn("EXTERNALID");

            // This is the last of the nine tables created in this method, and it has the same
            // layout as the rest.
            Create.Table("CAT_TIERHALTER")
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
                .OnTable("CAT_TIERHALTER")
                .OnColumn("CODE");

            // This is the final queued expression. Once Up returns, the runner executes the whole
            // queue and then records this migration's version.
            Create.Index("IX_CAT_TIERHALTER_EXTID")
                .OnTable("CAT_TIERHALTER")
                .OnColumn("EXTERNALID");

        }

        public override void Down()
        {
        }
    }
}
