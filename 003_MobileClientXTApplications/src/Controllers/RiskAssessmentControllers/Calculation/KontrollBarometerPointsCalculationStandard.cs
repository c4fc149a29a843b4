/*
 * Computes control-barometer points by summing the Points of every position except the first, so
 * the first position never counts. A null result or null positions give 0. For example, positions
 * 5, 2 and 3 give 5.
 */
using System;
using System.Linq;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.Controllers.RiskAssessmentControllers.Calculation
{
    public class KontrollBarometerPointsCalculationStandard : IRiskAssessmentPointsCalculation
    {
        public double CalculateOverallPoints(RiskAssessmentResult temporaryRiskAssessmentResult)
        {
            if (temporaryRiskAssessmentResult != null && temporaryRiskAssessmentResult.RiskAssessmentPositions != null)
                return temporaryRiskAssessmentResult.RiskAssessmentPositions.Skip(1).Sum(v => v.Points);
            return 0;
        }

        public double CalculateCheckListPoints(RiskAssessmentResult temporaryRiskAssessmentResult)
        {
            throw new NotImplementedException();
        }
    }
}
