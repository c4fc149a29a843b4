namespace MobileClientXT.Domain
{
    /// <summary>
    /// Eintrag der Schlachttierliste einer Hyg-Probenplanposition (HygProbenplanPositionTier.SchlachtTierlisten).
    /// Nichts liest bisher Angaben daraus.
    /// </summary>
    public class Subject : DomainType
    {
    }
}
