/*
 * Migration that replaces the person name and salutation columns of the LM, FM and TAM control
 * tables with two 32-character ID columns, BETRIEBSPERSONAL_ID_V and BETRIEBSPERSONAL_ID_A. The
 * same set of changes is applied to each of the three tables in turn. A change for one table
 * therefore has to be repeated for the other two, and Down has to mirror Up's column names.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// Adds columns to Kontrolle tables for betriebspersonalIds and removed outdated
    /// </summary>
    [Migration(20140806145716)]
    public class Migration20140806145716 : FluentMigrator.Migration
    { 

        /// <summary>
        /// Performes the migration up
        /// </summary>
        public override void Up()
        {
            // Each table gets one _V and one _A column of 32 characters. No foreign key or index
            // is declared on them here.
            Alter.Table("LM_KONTROLLEN")
                .AddColumn("BETRIEBSPERSONAL_ID_V").AsString(32);
            Alter.Table("LM_KONTROLLEN")
                .AddColumn("BETRIEBSPERSONAL_ID_A").AsString(32);

            Alter.Table("FM_KONTROLLEN")
                .AddColumn("BETRIEBSPERSONAL_ID_V").AsString(32);
            Alter.Table("FM_KONTROLLEN")
                .AddColumn("BETRIEBSPERSONAL_ID_A").AsString(32);

            Alter.Table("TAM_KONTROLLEN")
                .AddColumn("BETRIEBSPERSONAL_ID_V").AsString(32);
            Alter.Table("TAM_KONTROLLEN")
                .AddColumn("BETRIEBSPERSONAL_ID_A").AsString(32);

            // Up does not copy the names into the new ID columns before these deletes, so the
            // stored names and salutations are gone once it runs. Five columns are dropped per
            // table, fifteen in all.
            Delete.Column("VERANTWORTLICHER_VNAME").FromTable("LM_KONTROLLEN");
            Delete.Column("VERANTW_ANREDE").FromTable("LM_KONTROLLEN");
            Delete.Column("ANWESENDER_NNAME").FromTable("LM_KONTROLLEN");
            Delete.Column("ANWESENDER_VNAME").FromTable("LM_KONTROLLEN");
            Delete.Column("ANWESENDER_ANREDE").FromTable("LM_KONTROLLEN");

            // Same five drops as for LM_KONTROLLEN, applied to FM_KONTROLLEN.
            Delete.Column("VERANTWORTLICHER_VNAME").FromTable("FM_KONTROLLEN");
            Delete.Column("VERANTW_ANREDE").FromTable("FM_KONTROLLEN");
            Delete.Column("ANWESENDER_NNAME").FromTable("FM_KONTROLLEN");
            Delete.Column("ANWESENDER_VNAME").FromTable("FM_KONTROLLEN");
            Delete.Column("ANWESENDER_ANREDE").FromTable("FM_KONTROLLEN");

            // Same five drops again, this time for TAM_KONTROLLEN.
            Delete.Column("VERANTWORTLICHER_VNAME").FromTable("TAM_KONTROLLEN");
            Delete.Column("VERANTW_ANREDE").FromTable("TAM_KONTROLLEN");
            Delete.Column("ANWESENDER_NNAME").FromTable("TAM_KONTROLLEN");
            Delete.Column("ANWESENDER_VNAME").FromTable("TAM_KONTROLLEN");
            Delete.Column("ANWESENDER_ANREDE").FromTable("TAM_KONTROLLEN");
        }

        /// <summary>
        /// Performes the migration down
        /// </summary>
        public override void Down()
        {
            // Down removes the ID columns, and any references stored in them are lost; the name
            // and salutation columns come back empty.
            Delete.Column("BETRIEBSPERSONAL_ID_V").FromTable("LM_KONTROLLEN");
            Delete.Column("BETRIEBSPERSONAL_ID_A").FromTable("LM_KONTROLLEN");

            Delete.Column("BETRIEBSPERSONAL_ID_V").FromTable("FM_KONTROLLEN");
            Delete.Column("BETRIEBSPERSONAL_ID_A").FromTable("FM_KONTROLLEN");

            Delete.Column("BETRIEBSPERSONAL_ID_V").FromTable("TAM_KONTROLLEN");
            Delete.Column("BETRIEBSPERSONAL_ID_A").FromTable("TAM_KONTROLLEN");

            // Down re-adds the five columns in one chained Alter per table, with lengths 64, 16,
            // 48, 48 and 16. Up drops the columns without stating their sizes, so these widths are
            // the only record of them in this migration.
            Alter.Table("LM_KONTROLLEN")
                .AddColumn("VERANTWORTLICHER_VNAME").AsString(64)
                .AddColumn("VERANTW_ANREDE").AsString(16)
                .AddColumn("ANWESENDER_NNAME").AsString(48)
                .AddColumn("ANWESENDER_VNAME").AsString(48)
                .AddColumn("ANWESENDER_ANREDE").AsString(16);

            // Same five columns and widths as for LM_KONTROLLEN. Keep the three lists in step.
            Alter.Table("FM_KONTROLLEN")
                .AddColumn("VERANTWORTLICHER_VNAME").AsString(64)
                .AddColumn("VERANTW_ANREDE").AsString(16)
                .AddColumn("ANWESENDER_NNAME").AsString(48)
                .AddColumn("ANWESENDER_VNAME").AsString(48)
                .AddColumn("ANWESENDER_ANREDE").AsString(16);

            // The TAM_KONTROLLEN list must match the other two, both in names and in lengths.
            Alter.Table("TAM_KONTROLLEN")
                .AddColumn("VERANTWORTLICHER_VNAME").AsString(64)
                .AddColumn("VERANTW_ANREDE").AsString(16)
                .AddColumn("ANWESENDER_NNAME").AsString(48)
                .AddColumn("ANWESENDER_VNAME").AsString(48)
                .AddColumn("ANWESENDER_ANREDE").AsString(16);
        }
    }
}
