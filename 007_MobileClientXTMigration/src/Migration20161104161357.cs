/*
 * Adds a non-unique, explicitly named index on EXTERNAL_ID to each of eleven tables: four
 * KONTROLLEN tables, WEITERE_TAETIGKEITEN, five PROBENAHMEN tables and RISIKO_BEWERTUNGEN. These
 * tables spell the column EXTERNAL_ID, unlike the EXTERNALID column of the CAT_ tables. Up fails
 * if any of these tables lacks that column.
 */
using System;
using FluentMigrator;

namespace MobileClientXT.Migration
{
	[Migration(20161104161357)]
    public class Migration20161104161357 : FluentMigrator.Migration
	{
		public override void Up()
		{
            // Index External Id Kontrollen
		    Create.Index("IX_LM_KONTROLLEN_EXT_ID").OnTable("LM_KONTROLLEN").OnColumn("EXTERNAL_ID");
		    Create.Index("IX_FM_KONTROLLEN_EXT_ID").OnTable("FM_KONTROLLEN").OnColumn("EXTERNAL_ID");
		    Create.Index("IX_TAM_KONTROLLEN_EXT_ID").OnTable("TAM_KONTROLLEN").OnColumn("EXTERNAL_ID");
		    Create.Index("IX_DM_KONTROLLEN_EXT_ID").OnTable("DM_KONTROLLEN").OnColumn("EXTERNAL_ID");

            // Index External Id WT
		    Create.Index("IX_WT_EXT_ID").OnTable("WEITERE_TAETIGKEITEN").OnColumn("EXTERNAL_ID");

            // Index External Id Probenahmen
            Create.Index("IX_LM_PROBENAHMEN_EXT_ID").OnTable("LM_PROBENAHMEN").OnColumn("EXTERNAL_ID");
            // Firebird index names must be unique across the whole database, so each name carries
            // its table's prefix.
            Create.Index("IX_HYG_PROBENAHMEN_EXT_ID").OnTable("HYG_PROBENAHMEN").OnColumn("EXTERNAL_ID");
            Create.Index("IX_NRKP_PROBENAHMEN_EXT_ID").OnTable("NRKP_PROBENAHMEN").OnColumn("EXTERNAL_ID");
            Create.Index("IX_FM_PROBENAHMEN_EXT_ID").OnTable("FM_PROBENAHMEN").OnColumn("EXTERNAL_ID");
            Create.Index("IX_DM_PROBENAHMEN_EXT_ID").OnTable("DM_PROBENAHMEN").OnColumn("EXTERNAL_ID");

            // Index External Id Risikobeurteilungen
		    Create.Index("IX_RISIKOBEURTEILUNGEN_EXT_ID").OnTable("RISIKO_BEWERTUNGEN").OnColumn("EXTERNAL_ID");
		}

		public override void Down()
		{
		}
	}
}
