namespace MobileClientXT.Domain.Settings
{
    /// <summary>
    /// Berechnungsart der Risikobeurteilung; Standard ist der Vorgabewert.
    /// </summary>
    public enum RiskAssessmentCalculation
    {
        Standard,
        Bayern
    }
}
