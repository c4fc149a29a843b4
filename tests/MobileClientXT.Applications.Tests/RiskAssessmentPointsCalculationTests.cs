/*
 * Builds risk assessment results in memory and checks the point sums of three calculations. The
 * standard calculation adds the business type's base points to the position points. The
 * Kontrollbarometer calculation sums only the positions marked relevant. The Bayern calculation
 * reads a serialized checklist from the catalog entry to find the reachable maximum. It then
 * places the reached share of that maximum between the base points and the upper bound of the
 * business type.
 */
using System;
using System.Collections.Generic;
using MobileClientXT.Applications.Controllers.RiskAssessmentControllers.Calculation;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.External.Generated.checkliste;
using MobileClientXT.Foundation;
using Xunit;

namespace MobileClientXT.Applications.Tests
{
    /// <summary>
    /// Risk points of a risk assessment: the standard sum and the Bavarian scaling into the
    /// business type's point range.
    /// </summary>
    public class RiskAssessmentPointsCalculationTests
    {
        /// <summary>
        /// The Betrieb gets a single business type, flagged as the risk type, that carries the base
        /// points and the upper bound; each value in points becomes one position.
        /// </summary>
        private static RiskAssessmentResult Result(double basis, double bis, params double[] points)
        {
            var betrieb = new Betrieb();
            betrieb.BetriebsartList.Add(new Betriebsart { IsRisikoBetriebsArt = true, RisikoBasisPunkte = basis, RisikoPunkteBis = bis });
            var result = new RiskAssessmentResult { Betrieb = betrieb };
            foreach (var p in points)
            {
                result.RiskAssessmentPositions.Add(new RiskAssessmentPositon { Points = p });
            }
            return result;
        }

        [Fact]
        public void Standard_adds_the_base_points_of_the_business_type_to_the_position_points()
        {
            var calculation = new RiskAssessmentPointsCalculationStandard();
            // Base 5 with positions 2 and 10: the checklist points are 2 + 10 = 12, and the
            // overall points add the base, 12 + 5 = 17; the upper bound of 0 plays no part.
            var result = Result(5, 0, 2, 10);

            Assert.Equal(17, calculation.CalculateOverallPoints(result));
            Assert.Equal(12, calculation.CalculateCheckListPoints(result));
        }

        [Fact]
        public void Kontrollbarometer_counts_only_the_positions_marked_relevant()
        {
            // Positions 3, 2 and 5, of which only the first two are marked below; the expected 5
            // is 3 + 2, so the unmarked 5 is left out.
            var result = Result(5, 0, 3, 2, 5);
            result.RiskAssessmentPositions[0].IsKontrollbarometerRelevant = true;
            result.RiskAssessmentPositions[1].IsKontrollbarometerRelevant = true;

            Assert.Equal(5, new KontrollBarometerPointsCalculationMarkedRelevant().CalculateOverallPoints(result));
        }

        [Fact]
        public void Bayern_scales_the_reached_share_of_the_checklist_maximum_into_the_point_range()
        {
            // Two rows whose highest choices are worth 6 and 4: at most 10 points can be reached.
            Func<double[], zeilenTyp> row = risks =>
            {
                var auswahl = new zelleTypAuswahl { wert = new List<zelleTypAuswahlWert>() };
                // XmlSerializer writes risiko only when risikoSpecified is true, so without it the
                // serialized checklist would carry no risks.
                foreach (var r in risks) auswahl.wert.Add(new zelleTypAuswahlWert { risiko = r, risikoSpecified = true });
                return new zeilenTyp { zellen = new List<zelleTyp> { auswahl }, zeile = new List<zeilenTyp>() };
            };
            // The highest risk is 6 in the first row and 4 in the second.
            var checklist = new checkliste { zeile = new List<zeilenTyp> { row(new double[] { 0, 6 }), row(new double[] { 4, 1 }) } };
            // Base 20, upper bound 40, and positions 3 and 1, which reach 4 points.
            var result = Result(20, 40, 3, 1);
            // The checklist reaches the calculation only as UTF-8 bytes of its serialized XML,
            // held as the definition of the checklist catalog entry.
            result.RisikoBeurteilungsartenCatalogEntry = new RisikoBeurteilungsartenCatalogEntry
            {
                CheckListCatalogEntry = new CheckListCatalogEntry { Definition = System.Text.Encoding.UTF8.GetBytes(AdvancedSerializationService<checkliste>.Serialize(checklist)) }
            };

            // 4 of 10 points reached: 20 + (40 - 20) * 4 / 10 = 28.
            Assert.Equal(28, new RiskAssessmentPointsCalculationBayern().CalculateOverallPoints(result));
        }
    }
}
