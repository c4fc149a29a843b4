/*
 * TAM-specific control area; it adds nothing to KontrollBereichBase.
 */
namespace MobileClientXT.Domain
{
    #region TAM Tabakwaren

    public class TamKontrollBereich : KontrollBereichBase
    {
        public TamKontrollBereich() : base()
        {
        }
    }

    #endregion
}
