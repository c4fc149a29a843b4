/*
 * Stores one number of a business together with the name of its number kind.
 */
namespace MobileClientXT.Domain
{
    public class BetriebsNummer : DomainType
    {       
        #region Properties
        public Betrieb Betrieb { get; set; }
        public string NummernArtBezeichnung { get; set; }
        public string Nummer { get; set; }
        #endregion
    }
}
