/*
 * Creates thirteen single-column indexes across nine tables, mostly on STATE columns and on ID
 * columns named after other tables, such as BETRIEBE_ID. All of the work happens in Up as a
 * sequence of independent Create.Index calls, and each index name in the sequence is different
 * from the others.
 */
using System;
using FluentMigrator;
using MobileClientXT.Foundation; 

namespace MobileClientXT.Migration
{
	/// <summary>
	/// FluentMigrator applies this version after Migration_20120111124219 because migration numbers
	/// run in ascending order.
	/// </summary>
	[Migration(20120120150255)]
	public class Migration_20120120150255 : FluentMigrator.Migration
	{
		#region implemented abstract members of IMigration
		public override void Up ()
		{

			// Each index covers exactly one column, so the name only has to identify the table and
			// column.
			Create.Index ("IX_WEITERE_TAETIGKEITEN_STATE")
			   .OnTable ("WEITERE_TAETIGKEITEN")
			   .OnColumn ("STATE");

			Create.Index ("IX_RISIKO_BEWERTUNGS_P_RBID")
			   .OnTable ("RISIKO_BEWERTUNGS_POSITIONEN")
			   .OnColumn ("RISIKO_BEWERTUNG_ID");

			// RISIKO_BEWERTUNGEN gets three separate indexes (BETRIEBE_ID, STATE,
			// LM_KONTROLLEN_ID) rather than one composite index, so a filter on any one of these
			// columns can use its own index.
			Create.Index ("IX_RISIKO_BEW_BETRIEBE_ID")
			   .OnTable ("RISIKO_BEWERTUNGEN")
			   .OnColumn ("BETRIEBE_ID");
						
			Create.Index ("IX_RISIKO_BEW_STATE")
			   .OnTable ("RISIKO_BEWERTUNGEN")
			   .OnColumn ("STATE");

			Create.Index ("IX_RISIKO_BEW_LMK_ID")
			   .OnTable ("RISIKO_BEWERTUNGEN")
			   .OnColumn ("LM_KONTROLLEN_ID");
			
			Create.Index ("IX_PROBENPLAN_POSITIONEN_STATE")
			   .OnTable ("PROBENPLAN_POSITIONEN")
			   .OnColumn ("STATE");
			   
			Create.Index ("IX_MASSNAHMEN_TAETIGKEIT_TYPE")
			   .OnTable ("MASSNAHMEN")
			   .OnColumn ("TAETIGKEIT_TYPE");
			   
			Create.Index ("IX_MASSNAHMEN_STATE")
			   .OnTable ("MASSNAHMEN")
			   .OnColumn ("STATE");
			
			Create.Index ("IX_LM_PROBENAHMEN_BETRIEBE_ID")
			   .OnTable ("LM_PROBENAHMEN")
			   .OnColumn ("BETRIEBE_ID");
			   
			Create.Index ("IX_LM_PROBENAHMEN_STATE")
			   .OnTable ("LM_PROBENAHMEN")
			   .OnColumn ("STATE");
			
			Create.Index ("IX_LM_KONTROLLEN_STATE")
			   .OnTable ("LM_KONTROLLEN")
			   .OnColumn ("STATE");

			Create.Index ("IX_BETRIEBSARTEN_BETRIEBE_ID")
			   .OnTable ("BETRIEBSARTEN")
			   .OnColumn ("BETRIEBE_ID");

			Create.Index ("IX_BETRIEBS_KB_BETRIEBE_ID")
			   .OnTable ("BETRIEBS_KONTROLLBEREICHE")
			   .OnColumn ("BETRIEBE_ID");
		}
		public override void Down ()
		{
		}
		#endregion
	}
}
