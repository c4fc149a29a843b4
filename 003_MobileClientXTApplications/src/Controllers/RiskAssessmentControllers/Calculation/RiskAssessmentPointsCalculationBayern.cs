/*
 * Computes Bayern risk points by scaling a checklist score into the Betrieb's base risk range.
 * CalculateOverallPoints deserializes the checklist definition and sums the highest reachable risk
 * per row through FindMaxPoints. It then maps the summed position points linearly from 0..max onto
 * BaseRiskPoints..BaseRiskPointsBis, rounding away from zero. CalculateCheckListPoints returns
 * only the raw sum of position points.
 */
using System;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;
using MobileClientXT.Domain.External.Generated.checkliste;

namespace MobileClientXT.Applications.Controllers.RiskAssessmentControllers.Calculation
{
    public class RiskAssessmentPointsCalculationBayern : IRiskAssessmentPointsCalculation
    {
        #region IRiskAssessmentPointsCalculation Members

        /// <summary>
        /// Recurses through nested rows and adds up their maxima. A leaf row counts only when its
        /// first cell is a choice cell, and then adds the largest risk among its values; any other
        /// leaf adds 0.
        /// </summary>
        private double FindMaxPoints(zeilenTyp row)
        {
            double localPoints = 0;
            if(row.zeile.Count > 0)
            {
                localPoints += row.zeile.Sum(x => FindMaxPoints(x));
            }
            else if(row.zellen.Count > 0 && row.zellen[0] is zelleTypAuswahl)
            {
                var choices = row.zellen[0] as zelleTypAuswahl;
                if(choices != null && choices.wert != null)
                {
                    localPoints += choices.wert.Max(x => x.risiko);
                }
            }
            return localPoints;
        }

        public double CalculateOverallPoints(RiskAssessmentResult temporaryRiskAssessmentResult)
        {
            if (temporaryRiskAssessmentResult != null && temporaryRiskAssessmentResult.RiskAssessmentPositions != null && temporaryRiskAssessmentResult.Betrieb != null && temporaryRiskAssessmentResult.RisikoBeurteilungsartenCatalogEntry != null && temporaryRiskAssessmentResult.RisikoBeurteilungsartenCatalogEntry.CheckListCatalogEntry != null)
            {
                checkliste checklist = AdvancedSerializationService<checkliste>.Deserialize(temporaryRiskAssessmentResult.RisikoBeurteilungsartenCatalogEntry.CheckListCatalogEntry.Definition);
                double maxPoints = checklist == null ? 0 : checklist.zeile.Sum(x => FindMaxPoints(x));
                double points = temporaryRiskAssessmentResult.Betrieb.BaseRiskPoints;
                double totalPoints = temporaryRiskAssessmentResult.RiskAssessmentPositions.Sum(v => v.Points);

                // With no scorable rows the range cannot be scaled, so the rounded base risk
                // points are returned, which also avoids dividing by zero.
                if (maxPoints == 0)
                    return Math.Round(points, MidpointRounding.AwayFromZero);

                //=if(D38 - D37 > 5; "[Wert D38-D37 fehlerhaft]";JA([Rohrwert Bereich von2]+(([Rohrwert Bereich bis2]
                //-[Rohrwert Bereich von2])*K22/Risikobewertung!N23)))
                return Math.Round(points + ((temporaryRiskAssessmentResult.Betrieb.BaseRiskPointsBis - temporaryRiskAssessmentResult.Betrieb.BaseRiskPoints) * totalPoints) / maxPoints, MidpointRounding.AwayFromZero);
            }
            // A missing result, position list, Betrieb, catalog entry or checklist entry gives 0.
            return 0;
        }

        public double CalculateCheckListPoints(RiskAssessmentResult temporaryRiskAssessmentResult)
        {
            if(temporaryRiskAssessmentResult != null && temporaryRiskAssessmentResult.RiskAssessmentPositions != null)
                return temporaryRiskAssessmentResult.RiskAssessmentPositions.Sum(v => v.Points);
            return 0;
        }

        #endregion
    }
}
