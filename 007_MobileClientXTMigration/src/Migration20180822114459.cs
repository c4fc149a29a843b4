/*
 * Creates the catalog table CAT_PRODUKTKLASSEN_MARKTKONTR in the same shape as the other catalog
 * tables: a 32-character string key ID, NAME, SHORTNAME, CODE, EXTERNALID, POS defaulting to -1,
 * DELETED defaulting to 0 and two timestamps, plus indexes on EXTERNALID, CODE and DELETED.
 */
using System;

using FluentMigrator;
using FluentMigrator.Expressions;
using FluentMigrator.Runner;
using FluentMigrator.Runner.Initialization;
using MobileClientXT.Foundation;

namespace MobileClientXT.Migration
{
    [Migration(20180822114459)]
    public class Migration20180822114459 : FluentMigrator.Migration
    {

        /// <summary>
        /// Update information and sqlcommands
        /// </summary>
        public override void Up()
        {
/* ***********************/
/* CAT_PRODUKTKLASSEN_MARKTKONTR   */
/* ***********************/
            Create.Table("CAT_PRODUKTKLASSEN_MARKTKONTR")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("CODE").AsString(128)
                .WithColumn("EXTERNALID").AsInt64()
                .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                .WithColumn("DELETED").AsInt32().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();
            
            // These index names use the shorter prefix CAT_PRODUKTKLASSEN_M instead of the full
            // table name, so a later migration that drops or alters them must use these exact
            // names; EXTERNALID is unique here, as in the other catalog tables.
            Create.Index("CAT_PRODUKTKLASSEN_M_INDEX01").OnTable("CAT_PRODUKTKLASSEN_MARKTKONTR").OnColumn("EXTERNALID").Ascending().WithOptions().Unique();
            Create.Index("CAT_PRODUKTKLASSEN_M_INDEX02").OnTable("CAT_PRODUKTKLASSEN_MARKTKONTR").OnColumn("CODE");
            Create.Index("CAT_PRODUKTKLASSEN_M_INDEX03").OnTable("CAT_PRODUKTKLASSEN_MARKTKONTR").OnColumn("DELETED");
        }

        public override void Down()
        {

        }
    }
}
