/*
 * User settings for the TAM department; it adds nothing to FachbereichUserSettings beyond its own
 * type.
 */
using static MobileClientXT.Foundation.FbGlobal;
using MobileClientXT.Domain.Reports;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Checklists;

namespace MobileClientXT.Domain.Settings
{
    #region TAM Tabakwaren


    public class TamFachbereichUserSettings : FachbereichUserSettings
    {
        public TamFachbereichUserSettings()
            : base()
        {
        }
    }
    #endregion
}
