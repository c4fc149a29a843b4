/*
 * Stores one named property and its value for a business, with an external id.
 */
namespace MobileClientXT.Domain
{
    public class BetriebsMerkmal : ExternalAssociatedDomainType
    {
        #region Properties
        public Betrieb Betrieb { get; set; }
        public string Eigenschaft { get; set; }
        public string Wert { get; set; }
        #endregion
    }
}
