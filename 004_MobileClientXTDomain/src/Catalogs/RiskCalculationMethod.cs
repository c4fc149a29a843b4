namespace MobileClientXT.Domain.Catalogs
{
    /// <summary>
    /// Berechnungsmethode der Risikoklassen; KbStandard ist der Vorgabewert.
    /// </summary>
    public enum RiskCalculationMethod
    {
        KbStandard,
        KbMethod2
    }
}
