/*
 * Migration that adds four columns to BETRIEBSPERSONAL and removes IS_VERANTWORTLICHER_HVA from
 * the LM, FM and TAM control tables. Down reverses both steps. Each table change is its own Alter
 * or Delete expression, issued in the order written.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// Adds columns to Betriebspersonal
    /// </summary>
    [Migration(20140728164151)]
    public class Migration20140728164151 : FluentMigrator.Migration
    { 

        /// <summary>
        /// Performes the migration up
        /// </summary>
        public override void Up()
        {
            // The name prefix and suffix columns hold up to 20 characters. The two IS_ flags are
            // Int16, like the IS_CHECKLISTKB and DELETED columns elsewhere in this project.
            Alter.Table("BETRIEBSPERSONAL")
                .AddColumn("NAME_VORSATZ").AsString(20);
            Alter.Table("BETRIEBSPERSONAL")
                .AddColumn("NAME_ZUSATZ").AsString(20);
            Alter.Table("BETRIEBSPERSONAL")
                .AddColumn("IS_INHABER").AsInt16();
            Alter.Table("BETRIEBSPERSONAL")
                .AddColumn("IS_BETREIBERPERSONAL").AsInt16();

            // Dropping the flag discards its stored values in all three tables. Nothing copies
            // them anywhere before the drop.
            Delete.Column("IS_VERANTWORTLICHER_HVA").FromTable("LM_KONTROLLEN");
            Delete.Column("IS_VERANTWORTLICHER_HVA").FromTable("FM_KONTROLLEN");
            Delete.Column("IS_VERANTWORTLICHER_HVA").FromTable("TAM_KONTROLLEN");

        }

        /// <summary>
        /// Performes the migration down
        /// </summary>
        public override void Down()
        {
            // Rollback drops the four BETRIEBSPERSONAL columns, and whatever they held is lost.
            Delete.Column("NAME_VORSATZ").FromTable("BETRIEBSPERSONAL");
            Delete.Column("NAME_ZUSATZ").FromTable("BETRIEBSPERSONAL");
            Delete.Column("IS_INHABER").FromTable("BETRIEBSPERSONAL");
            Delete.Column("IS_BETREIBERPERSONAL").FromTable("BETRIEBSPERSONAL");

            // The flag comes back with its old Int16 type, but the values that Up dropped are not
            // restored.
            Alter.Table("LM_KONTROLLEN")
                .AddColumn("IS_VERANTWORTLICHER_HVA").AsInt16();
            Alter.Table("FM_KONTROLLEN")
                .AddColumn("IS_VERANTWORTLICHER_HVA").AsInt16();
            Alter.Table("TAM_KONTROLLEN")
                .AddColumn("IS_VERANTWORTLICHER_HVA").AsInt16();
        }
    }
}
