namespace MobileClientXT.Domain
{
    /// <summary>
    /// Kontrollpunkt bei der Futtermittelkontrolle
    /// </summary>
    public class FmKontrollPunkt
        : KontrollPunktBase
    {
        /// <summary>
        /// Position der Kennzeichnungskontrolle
        /// </summary>
        public FmKennzeichnungsKontrollPosition KennzeichnungsKontrollPosition { get; set; }
    }
}
