/*
 * Computes two point totals as doubles from a temporary RiskAssessmentResult: an overall one and a
 * checklist one.
 */
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.Controllers.RiskAssessmentControllers.Calculation
{
    public interface IRiskAssessmentPointsCalculation
    {
        double CalculateOverallPoints(RiskAssessmentResult temporaryRiskAssessmentResult);
        double CalculateCheckListPoints(RiskAssessmentResult temporaryRiskAssessmentResult);
    }
}
