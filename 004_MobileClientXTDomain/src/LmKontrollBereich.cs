namespace MobileClientXT.Domain
{
    /// <summary>
    /// Kontrollbereich für die LMÜ
    /// </summary>
    public class LmKontrollBereich
        : KontrollBereichBase
    {
    }
}
