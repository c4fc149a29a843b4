namespace MobileClientXT.Domain.Settings
{
    /// <summary>
    /// Berechnungsart des Kontrollbarometers.
    /// </summary>
    public enum KontrollBarometerCalculation
    {
        None,
        Relevant
    }
}
