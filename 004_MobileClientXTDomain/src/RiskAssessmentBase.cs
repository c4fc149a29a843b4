namespace MobileClientXT.Domain
{
    /// <summary>
    /// Risikoeinschätzung
    /// </summary>
    public class RiskAssessmentBase
        : TaetigkeitBase
    {

        /// <summary>
        /// Risiokeeinschätzungen
        /// </summary>
        public RiskAssessmentBase()
        {
        }
    }
}
