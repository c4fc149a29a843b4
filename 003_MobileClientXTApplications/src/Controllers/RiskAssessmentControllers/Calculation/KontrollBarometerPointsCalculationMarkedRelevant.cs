/*
 * Adds up the Points of every risk assessment position flagged IsKontrollbarometerRelevant. For
 * example, positions with 3 (relevant), 5 (not relevant) and 2 (relevant) give 5. A null result,
 * or a null position list, gives 0.
 */
using System;
using System.Linq;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.Controllers.RiskAssessmentControllers.Calculation
{
    public class KontrollBarometerPointsCalculationMarkedRelevant : IRiskAssessmentPointsCalculation
    {
        #region IRiskAssessmentPointsCalculation

        public double CalculateOverallPoints(RiskAssessmentResult temporaryRiskAssessmentResult)
        {
            if (temporaryRiskAssessmentResult != null && temporaryRiskAssessmentResult.RiskAssessmentPositions != null)
                return temporaryRiskAssessmentResult.RiskAssessmentPositions.Where(position => position.IsKontrollbarometerRelevant).Sum(position => position.Points);

            return 0;
        }

        public double CalculateCheckListPoints(RiskAssessmentResult temporaryRiskAssessmentResult)
        {
            // Checklist points are not computed by this calculation, so any call raises
            // NotSupportedException.
            throw new NotSupportedException();
        }

        #endregion
    }
}
