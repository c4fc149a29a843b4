/*
 * TAM-specific control point; it adds nothing to KontrollPunktBase.
 */
namespace MobileClientXT.Domain
{
    #region TAM Tabakwaren

    public class TamKontrollPunkt : KontrollPunktBase
    {
        public TamKontrollPunkt() : base()
        {
        }
    }
    #endregion
}
