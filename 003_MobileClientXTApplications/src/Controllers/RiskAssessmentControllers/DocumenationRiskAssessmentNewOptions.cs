/*
 * Extends DocumentationNewOptions with three settable references: a Betrieb, a KontrolleBase named
 * Kontrolle, and a RiskAssessmentResult used as Template.
 */
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.Controllers.RiskAssessmentControllers
{
    public class DocumenationRiskAssessmentNewOptions : DocumentationNewOptions
    {
        public Betrieb Betrieb { get; set; }
        public KontrolleBase Kontrolle { get; set; }
        public RiskAssessmentResult Template { get; set; }
    }
}
