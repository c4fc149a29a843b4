namespace MobileClientXT.Domain.Settings
{
    /// <summary>
    /// Lizenzierte Erweiterungen der Kontrolle.
    /// </summary>
    public enum LicensedKontrolleExtension
    {
        Bpk,
        BAU_KONTRAKTOR,
        OBRIFEN,
        TALVATO
    }
}
