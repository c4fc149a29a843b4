namespace MobileClientXT.Domain
{
    /// <summary>
    /// Kontrollpunkt bei der LMÜ-Kontrolle
    /// </summary>
    public class LmKontrollPunkt
        : KontrollPunktBase
    {
    }
}
