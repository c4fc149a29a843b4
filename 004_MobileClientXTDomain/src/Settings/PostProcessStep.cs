namespace MobileClientXT.Domain.Settings
{
    /// <summary>
    /// Nachgelagerte Prozessschritte, die die Lizenz freischaltet.
    /// </summary>
    public enum PostProcessStep
    {
        RiskassessmentToKontrolle
    }
}
