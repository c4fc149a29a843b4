/*
 * Overall points are the sum of all position Points plus the Betrieb's BaseRiskPoints, and
 * checklist points are the same sum without the base. For example, positions 3 and 4 with base 5
 * give 12 overall and 7 for the checklist. Null inputs give 0.
 */
using System.Linq;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.Controllers.RiskAssessmentControllers.Calculation
{
    public class RiskAssessmentPointsCalculationStandard : IRiskAssessmentPointsCalculation
    {
        public double CalculateOverallPoints(RiskAssessmentResult temporaryRiskAssessmentResult)
        {
            //=K17 + $C$7                 
            if (temporaryRiskAssessmentResult != null && temporaryRiskAssessmentResult.RiskAssessmentPositions != null && temporaryRiskAssessmentResult.Betrieb != null)
                return temporaryRiskAssessmentResult.RiskAssessmentPositions.Sum(v => v.Points) + temporaryRiskAssessmentResult.Betrieb.BaseRiskPoints;
            return 0;
        }

        public double CalculateCheckListPoints(RiskAssessmentResult temporaryRiskAssessmentResult)
        {
            if (temporaryRiskAssessmentResult != null && temporaryRiskAssessmentResult.RiskAssessmentPositions != null)
                return temporaryRiskAssessmentResult.RiskAssessmentPositions.Sum(v => v.Points);
            return 0;
        }
    }
}
