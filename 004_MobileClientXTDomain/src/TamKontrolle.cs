/*
 * TAM inspection, adding only the count AnzahlAnlagen to KontrolleBase.
 */
namespace MobileClientXT.Domain
{
    #region TAM Tabakwaren

    public class TamKontrolle : KontrolleBase
    {

        public int AnzahlAnlagen { get; set; }

        public TamKontrolle() : base()
        {

        }
    }
    #endregion
}
