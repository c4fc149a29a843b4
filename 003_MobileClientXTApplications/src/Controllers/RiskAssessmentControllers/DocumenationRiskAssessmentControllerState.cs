/*
 * Extends the base controller state with a single settable IsWithInitialValues flag.
 */
namespace MobileClientXT.Applications.Controllers.RiskAssessmentControllers
{
    public class DocumenationRiskAssessmentControllerState : ControllerBase.ControllerStateBase
    {
        public bool IsWithInitialValues { get; set; }
    }
}
