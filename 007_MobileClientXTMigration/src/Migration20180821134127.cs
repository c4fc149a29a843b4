/*
 * Creates the catalog table CAT_FREIE_AUFTRAEGE with the same columns, defaults and indexes as the
 * catalog tables of migration 20180820110127: a 32-character string key ID, POS defaulting to -1,
 * DELETED defaulting to 0, and indexes on EXTERNALID, CODE and DELETED.
 */
using System;

using FluentMigrator;
using FluentMigrator.Expressions;
using FluentMigrator.Runner;
using FluentMigrator.Runner.Initialization;
using MobileClientXT.Foundation;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// Its number is larger than 20180820110127, so FluentMigrator applies it after that migration.
    /// </summary>
    [Migration(20180821134127)]
    public class Migration20180821134127 : FluentMigrator.Migration
    {

        /// <summary>
        /// Update information and sqlcommands
        /// </summary>
        public override void Up()
        {
/* ***********************/
/* CAT_FREIE_AUFTRAEGE   */
/* ***********************/
            Create.Table("CAT_FREIE_AUFTRAEGE")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("CODE").AsString(128)
                .WithColumn("EXTERNALID").AsInt64()
                .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                .WithColumn("DELETED").AsInt32().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();
            
            // The unique index rejects a second row with the same EXTERNALID, while the CODE and
            // DELETED indexes below allow repeated values.
            Create.Index("CAT_FREIE_AUFTRAEGE_INDEX01").OnTable("CAT_FREIE_AUFTRAEGE").OnColumn("EXTERNALID").Ascending().WithOptions().Unique();
            Create.Index("CAT_FREIE_AUFTRAEGE_INDEX02").OnTable("CAT_FREIE_AUFTRAEGE").OnColumn("CODE");
            Create.Index("CAT_FREIE_AUFTRAEGE_INDEX03").OnTable("CAT_FREIE_AUFTRAEGE").OnColumn("DELETED");
        }

        public override void Down()
        {

        }
    }
}
