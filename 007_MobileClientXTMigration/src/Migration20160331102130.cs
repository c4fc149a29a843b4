/*
 * Deletes rows from BETRIEBS_BESUCHE_TAETIGKEITEN whose referenced activity no longer exists. Each
 * pair links a value stored in TAETIGKEIT_CLASS_NAME to the table that holds that kind of
 * activity, and Up runs one DELETE per pair.
 */
using System;
using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// Am Besuch hängende Tätigkeiten löschen, wenn ihr Objekt nicht mehr existiert
    /// </summary>
    [FluentMigrator.Migration(20160331102130)]
    public class Migration20160331102130 : FluentMigrator.Migration
    {
        /// <summary>
        /// Spielt die Migration aus.
        /// </summary>
        public override void Up()
        {
            // Item1 must equal TAETIGKEIT_CLASS_NAME exactly, and Item2 is inserted as the table
            // name; rows whose class name is not in this list are not touched.
            var tuples = new System.Collections.Generic.List<Tuple<string, string>>();
            tuples.Add(new Tuple<string, string>("MobileClientXT.Domain.LmKontrolle", "LM_KONTROLLEN"));
            tuples.Add(new Tuple<string, string>("MobileClientXT.Domain.LmProbenahme", "LM_PROBENAHMEN"));
            tuples.Add(new Tuple<string, string>("MobileClientXT.Domain.FmKontrolle", "FM_KONTROLLEN"));
            tuples.Add(new Tuple<string, string>("MobileClientXT.Domain.FmProbenahme", "FM_PROBENAHMEN"));
            tuples.Add(new Tuple<string, string>("MobileClientXT.Domain.TamKontrolle", "TAM_KONTROLLEN"));
            tuples.Add(new Tuple<string, string>("MobileClientXT.Domain.RiskAssessmentResult", "RISIKO_BEWERTUNGEN"));
            tuples.Add(new Tuple<string, string>("MobileClientXT.Domain.WeitereTaetigkeit", "WEITERE_TAETIGKEITEN"));

            foreach (var tuple in tuples)
            {
                // For the first pair, this deletes the visit rows of class LmKontrolle whose
                // TAETIGKEIT_ID matches no ID in LM_KONTROLLEN.
                this.Execute.Sql("DELETE FROM BETRIEBS_BESUCHE_TAETIGKEITEN bt where bt.TAETIGKEIT_CLASS_NAME='" +
                         tuple.Item1 + "' and not exists (SELECT ID FROM " + tuple.Item2 +
                         " t WHERE t.ID = bt.TAETIGKEIT_ID) ");
            }
        }

        public override void Down()
        {

        }
    }
}
